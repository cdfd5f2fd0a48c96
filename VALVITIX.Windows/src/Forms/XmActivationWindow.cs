using System;
using System.Windows.Forms;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 激活窗体并显示到最前面
    /// </summary>
    public static class XmActivationWindow
    {
        /// <summary>
        /// 还原（若已最小化）、显示并激活句柄所属的窗体
        /// </summary>
        public static void ActivateWindow(IntPtr handle)
        {
            Form form = Control.FromHandle(handle) as Form;
            // A handle that is not owned by a form in this process gives null, and nothing
            // happens.
            if (form == null) return;
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            // Show covers a hidden form; BringToFront and Activate then raise it and focus it.
            form.Show();
            form.BringToFront();
            form.Activate();
        }
    }
}
