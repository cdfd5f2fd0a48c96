using System;
using System.Windows.Forms;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 修复后错误包数量变化，ResultControl为显示结果的控件
    /// </summary>
    public class ErrorPackagesCountChangedEventArgs : EventArgs
    {
        /// <summary>
        /// FrmMain's handler reads this as a CheckResultControl.
        /// </summary>
        public Control ResultControl { get; private set; }

        public ErrorPackagesCountChangedEventArgs(Control resultControl)
        {
            ResultControl = resultControl;
        }
    }
}
