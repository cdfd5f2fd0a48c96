/*
 * Opens a context menu just below a control at its left edge, using a point relative to the
 * control.
 */
using System.Windows.Forms;
using System.Drawing;

namespace System.Windows.Forms
{
    public static class ContextMenuStripExtension
    {
        public static void ShowBelow(this ContextMenuStrip cms, Control control)
        {
            Point ptButton = new Point(0, control.Height);
            cms.Show(control, ptButton);
        }
    }
}
