using System;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 系统环境工具
    /// </summary>
    public static class EnvironmentUtil
    {
        /// <summary>
        /// 是否64位操作系统
        /// </summary>
        public static bool Is64BitOperatingSystem()
        {
            // True on 64-bit Windows even when this process runs as 32-bit.
            return Environment.Is64BitOperatingSystem;
        }
    }
}
