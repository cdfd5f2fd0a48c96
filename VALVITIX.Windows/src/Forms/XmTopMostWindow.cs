using System;
using System.Windows.Forms;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 窗体置顶
    /// </summary>
    public static class XmTopMostWindow
    {
        /// <summary>
        /// 将句柄所属的窗体设为总在最前面
        /// </summary>
        public static void SetTopoMost(IntPtr handle)
        {
            // Handles not owned by a form in this process are ignored. Nothing here turns TopMost
            // off again.
            Form form = Control.FromHandle(handle) as Form;
            if (form != null)
            {
                form.TopMost = true;
            }
        }
    }
}
