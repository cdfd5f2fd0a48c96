// Stand-in for InputSimulator (namespace WindowsInput), a mouse device driver wrapper that no package
// registry serves. A plain device stand-in: it moves the managed cursor; a click reaches no device.
using System.Drawing;
using System.Windows.Forms;

namespace WindowsInput
{
    public class InputSimulator
    {
        public InputSimulator()
        {
            Mouse = new MouseSimulator();
        }

        public MouseSimulator Mouse { get; private set; }
    }

    public class MouseSimulator
    {
        /// <summary>
        /// Absolute coordinates run from 0 to 65535 across the primary screen.
        /// </summary>
        public MouseSimulator MoveMouseTo(double absoluteX, double absoluteY)
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            Cursor.Position = new Point((int)(absoluteX * bounds.Width / 65535), (int)(absoluteY * bounds.Height / 65535));
            return this;
        }

        public MouseSimulator LeftButtonClick()
        {
            return this;
        }
    }
}
