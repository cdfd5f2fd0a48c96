using System;

namespace VALVITIX.Log
{
    /// <summary>
    /// 日志操作者接口
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// 获取记录日志的ILogger
        /// </summary>
        ILogger Logger { get; }

        /// <summary>
        /// Warn, Fatal and the Format methods are not part of this interface.
        /// </summary>
        void Debug(object message);
        void Info(object message);
        void Error(object message);
        void Error(object message, Exception exception);
    }
}
