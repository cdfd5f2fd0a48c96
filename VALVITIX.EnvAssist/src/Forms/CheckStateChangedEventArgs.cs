using System;
using VALVITIX.EnvAssist.Definitions;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 检测状态变化：正在检测第index个（共count个）包
    /// </summary>
    public class CheckStateChangedEventArgs : EventArgs
    {
        public PackageCheckState PackageState { get; private set; }

        public PackageInfo PackageInfo { get; private set; }

        public int Index { get; private set; }

        public int Count { get; private set; }

        public CheckStateChangedEventArgs(PackageCheckState state, PackageInfo packageInfo, int index, int count)
        {
            PackageState = state;
            PackageInfo = packageInfo;
            Index = index;
            Count = count;
        }

        /// <summary>
        /// 检测进度（0~1）
        /// </summary>
        public float GetPercent()
        {
            // With no packages the check counts as done. Otherwise index 3 of 12 gives 0.25, and
            // the float cast keeps integer division from giving 0.
            return Count == 0 ? 1f : (float)Index / Count;
        }
    }
}
