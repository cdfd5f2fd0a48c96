/*
 * Switches a button to system drawing and sends its native window a message through user32
 * SendMessage, the route AddShieldIcon uses to change the button's native look.
 */
using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
    public static class ButtonExtension
    {
        [DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private extern static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        public static void AddShieldIcon(this Button btn)
        {
            btn.FlatStyle = FlatStyle.System;
            SendMessage(btn.Handle, 0x1600 + 12, 0, int.MaxValue);
        }
    }
}
