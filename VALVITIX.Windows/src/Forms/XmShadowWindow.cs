using System;
using System.Runtime.InteropServices;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 窗体阴影：给窗口类加上 CS_DROPSHADOW。阴影只能由 Windows 画出，其它平台（Mono）上窗体保持原样。
    /// </summary>
    public static class XmShadowWindow
    {
        private const int GCL_STYLE = -26;
        private const int CS_DROPSHADOW = 0x00020000;

        [DllImport("user32.dll", EntryPoint = "GetClassLong")]
        private static extern int GetClassLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetClassLong")]
        private static extern int SetClassLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public static void EnableWindowShadow(IntPtr handle)
        {
            // On other platforms the window is left untouched.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            // The class style is shared by every window of that window class, so all of them get
            // the shadow. OR keeps the existing style bits.
            SetClassLong(handle, GCL_STYLE, GetClassLong(handle, GCL_STYLE) | CS_DROPSHADOW);
        }
    }
}
