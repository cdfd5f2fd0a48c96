namespace VALVITIX.EnvAssist.Definitions.Solutions
{
    /// <summary>
    /// Runs before the installer. WaitMaxSec bounds how long to wait for it.
    /// </summary>
    public class BeforeAction
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { set; get; }

        /// <summary>
        /// 指令参数
        /// </summary>
        public string Arguments { set; get; }

        /// <summary>
        /// 最大等待时间
        /// </summary>
        public int WaitMaxSec { set; get; }
    }
}
