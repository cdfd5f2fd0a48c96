/*
 * Appends entries to a FileDialog's Filter string, and clears that string.
 */
using System;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public static class FileDialogExtension
    {
        public static void AddFilter(this FileDialog dialog, string desc, params string[] exts)
        {
            if (exts.Length == 0)
                return;
            // Builds "desc (exts)|exts": desc "Text" with "*.txt" and "*.log" gives "Text
            // (*.txt;*.log)|*.txt;*.log".
            string filter = string.Format("{0} ({1})|{1}", desc, string.Join(";", exts));
            if (string.IsNullOrEmpty(dialog.Filter))
            {
                dialog.Filter = filter;
            }
            else
            {
                // A '|' separates entries, and one is added unless the existing filter already
                // ends with one.
                if (!dialog.Filter.EndsWith("|"))
                {
                    dialog.Filter += "|";
                }
                dialog.Filter += filter;
            }
        }

        public static void ClearFilter(this FileDialog dialog)
        {
            dialog.Filter = string.Empty;
        }
    }
}
