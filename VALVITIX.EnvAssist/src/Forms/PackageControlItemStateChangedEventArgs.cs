/*
 * Event data pairing a package with the control that displays it. MainBusiness raises it after a
 * repair has re-evaluated the package.
 */
using System;
using VALVITIX.EnvAssist.Definitions;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 包检查项控件的数据发生变化
    /// </summary>
    public class PackageControlItemStateChangedEventArgs : EventArgs
    {
        public PackageInfo PackageInfo;

        public System.Windows.Forms.Control PackageControl;

        public PackageControlItemStateChangedEventArgs(PackageInfo packageInfo, System.Windows.Forms.Control packageControl)
        {
            this.PackageInfo = packageInfo;
            this.PackageControl = packageControl;
        }
    }
}
