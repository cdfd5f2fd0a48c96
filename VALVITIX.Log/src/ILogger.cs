using System;

namespace VALVITIX.Log
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Values are in alphabetical order, not severity order, so comparing them numerically does
        /// not give a level ranking.
        /// </summary>
        DEBUG,
        ERROR,
        FATAL,
        INFO,
        WARN
    }

    /// <summary>
    /// 提供日志记录方式的统一接口
    /// </summary>
    public interface ILogger : IDisposable
    {
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="sourceClassName">源类名称</param>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        void Write(LogType logType, string sourceClassName, object message, Exception exception);
    }
}
