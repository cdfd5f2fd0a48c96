using System;
using System.Threading;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 线程工具
    /// </summary>
    public static class ThreadUtil
    {
        /// <summary>
        /// 在后台线程中执行，返回线程以便调用者中止
        /// </summary>
        public static Thread Run(Action action)
        {
            var t = new Thread(() => action());
            t.IsBackground = true;
            t.Start();
            return t;
        }
    }
}
