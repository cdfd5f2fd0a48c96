using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VALVITIX.EnvAssist.Utils
{
    /// <summary>
    /// 读取其他进程通过WM_COPYDATA发来的数据
    /// </summary>
    public static class UserCopyDataUtil
    {
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Field order and types must match the Win32 COPYDATASTRUCT, because the struct is read
        /// straight from the memory LParam points to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        public static bool IsCopyDataMessage(Message m)
        {
            return m.Msg == WM_COPYDATA;
        }

        /// <summary>
        /// 取出消息携带的字节，无数据时返回null
        /// </summary>
        public static byte[] ReceivCopyData(ref Message m)
        {
            if (!IsCopyDataMessage(m) || m.LParam == IntPtr.Zero) return null;

            var cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
            // A missing buffer or a count of zero or less gives null rather than an empty array.
            if (cds.lpData == IntPtr.Zero || cds.cbData <= 0) return null;

            var bytes = new byte[cds.cbData];
            // The bytes are copied out because lpData is only valid while the message is being
            // handled.
            Marshal.Copy(cds.lpData, bytes, 0, cds.cbData);
            return bytes;
        }
    }
}
