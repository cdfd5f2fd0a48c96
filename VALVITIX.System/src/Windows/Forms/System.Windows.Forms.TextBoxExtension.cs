/*
 * Extension methods on TextBox for three things: a grey cue text sent through the native edit
 * control, file drops that fill the box with a file's path or contents, and Ctrl+A to select all.
 * The drop helpers build on Control.SetFileDropAction and, like it, add new handlers each time
 * they are called.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
    public static class TextBoxExtension
    {
        // 设置水印
        private const uint ECM_FIRST = 0x1500;
        private const uint EM_SETCUEBANNER = ECM_FIRST + 1; //水印
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, [MarshalAs(UnmanagedType.LPWStr)]string lParam);
        /// <param name="tb">TextBox对象</param>
        /// <param name="watemark">文本框灰色提示</param>
        public static void SetWatermark(this TextBox tb, string watemark)
        {
            if (tb == null)
            {
                throw new ArgumentNullException("tb");
            }
            // Reading Handle creates the native control if needed, so the message has a window to
            // go to.
            SendMessage(tb.Handle, EM_SETCUEBANNER, 0, watemark);
        }




        // 拖放响应绑定
        public static void SetFileDropContent(this TextBox tb, Encoding encoding)
        {
            tb.SetFileDropAction(paths =>
            {
                // The box is cleared first, so dropping a folder leaves it empty.
                tb.Clear();

                if (paths.Length > 0)
                {
                    string path = paths[0];
                    // Only the first dropped path is used, and a folder is skipped because
                    // ReadAllText would fail on it.
                    bool isDirectory = (File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
                    if (isDirectory)
                        return;
                    tb.Text = File.ReadAllText(path, encoding);
                }
            });
        }

        public static void SetFileDropPath(this TextBox tb)
        {
            tb.SetFileDropAction(paths =>
            {
                tb.Clear();

                if (paths.Length > 0)
                {
                    tb.Text = paths[0];
                }
            });
        }

        public static void EnableSelectAll(this TextBox tb)
        {
            if (tb == null)
            {
                throw new ArgumentNullException("tb");
            }
            tb.KeyDown += (sender, e) =>
            {
                if (e.Control && e.KeyCode == Keys.A)
                {
                    tb.SelectAll();
                }
            };
        }
    }
}
