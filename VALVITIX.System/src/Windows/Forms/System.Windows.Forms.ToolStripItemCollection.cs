/*
 * Adds a text item to a menu or toolbar and attaches its click handler in one call, returning the
 * item.
 */
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public static class ToolStripItemCollectionExtension
    {
        public static ToolStripItem Add(this ToolStripItemCollection items, string text, EventHandler clickEventHandler)
        {
            ToolStripItem item = items.Add(text);
            item.Click += clickEventHandler;
            return item;
        }
    }
}
