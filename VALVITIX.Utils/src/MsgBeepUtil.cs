using System.Runtime.InteropServices;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 信息提示音
    /// </summary>
    public static class MsgBeepUtil
    {
        /// <summary>
        /// 提示声音效果
        /// </summary>
        public enum BeepType : uint
        {
            /// <summary>
            /// 磁盘报警声
            /// </summary>
            MB_ICONASTERISK = 0x40,
            /// <summary>
            /// 策略执行声
            /// </summary>
            MB_ICONEXCLAMATION = 0x30,
            /// <summary>
            /// 警告声
            /// </summary>
            MB_ICONHAND = 0x10,
            /// <summary>
            /// 转折声
            /// </summary>
            MB_ICONQUESTION = 0x20
        }

        ///<summary> 
        ///Beep提示声
        ///</summary> 
        /// <param name="uType">预定义标准声音</param>
        /// <returns>成功或失败</returns>
        [DllImportAttribute("user32.dll", EntryPoint = "MessageBeep", CallingConvention = CallingConvention.StdCall)]
        public static extern bool Beep(BeepType uType);
    }
}
