using System;
using System.Windows.Forms;
using VALVITIX.EnvAssist.Controls;
using VALVITIX.EnvAssist.Definitions;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 修复状态变化：包、其控件及进度（progress/total）
    /// </summary>
    public class FixStateChangedEventArgs : EventArgs
    {
        public PackageFixState State { get; private set; }

        public Control PackageControl { get; private set; }

        public PackageInfo PackageInfo { get; private set; }

        public long Progress { get; private set; }

        public long Total { get; private set; }

        /// <summary>
        /// 无总量时progress即为0~1的进度
        /// </summary>
        public FixStateChangedEventArgs(PackageFixState state, Control packageControl, PackageInfo packageInfo, long progress)
            : this(state, packageControl, packageInfo, progress, 1)
        {
        }

        /// <summary>
        /// Total is the expected amount. Zero or below means it is unknown.
        /// </summary>
        public FixStateChangedEventArgs(PackageFixState state, Control packageControl, PackageInfo packageInfo, long progress, long total)
        {
            State = state;
            PackageControl = packageControl;
            PackageInfo = packageInfo;
            Progress = progress;
            Total = total;
        }

        /// <summary>
        /// 进度（0~1），总量未知时为0
        /// </summary>
        public float GetPercent()
        {
            // The division is done in double so large counts keep precision. For example, 512 of
            // 2048 gives 0.25.
            return Total <= 0 ? 0f : (float)((double)Progress / Total);
        }
    }
}
