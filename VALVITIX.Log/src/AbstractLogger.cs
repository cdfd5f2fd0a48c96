/*
 * Base for the loggers that turns one log entry into text and leaves output and cleanup to
 * subclasses. Subclasses call FormatLogContent from their Write and skip writing when it returns
 * null.
 */
using System;
using System.Globalization;

namespace VALVITIX.Log
{
    /// <summary>
    /// 抽象的日志记录器
    /// </summary>
    public abstract class AbstractLogger : ILogger
    {
        /// <summary>
        /// 格式化日志内容
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="sourceClassName">源类名称</param>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        /// <returns></returns>
        protected string FormatLogContent(LogType logType, string sourceClassName, object message, Exception exception)
        {
            // A null message means there is nothing to log, and callers treat the null result as
            // "write nothing".
            if (message == null) return null;

            // The timestamp uses invariant culture with milliseconds. For example, WARN from "A.B"
            // with message "x" gives "<time> [4] WARN A.B - x" plus CRLF.
            string content = string.Format("{0} [4] {1} {2} - {3}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff", CultureInfo.InvariantCulture), logType.ToString(), sourceClassName, message);
            if (exception != null)
            {
                // Adds the exception type and message, then the stack trace, each on its own
                // CRLF-ended line.
                content += string.Format("{0}:{1}\r\n", exception.GetType().ToString(), exception.Message);
                content += string.Format("{0}\r\n", exception.StackTrace);
            }
            return content;
        }

        #region ILogger 成员

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="sourceClassName">源类名称</param>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        public abstract void Write(LogType logType, string sourceClassName, object message, Exception exception);

        #endregion

        #region IDisposable 成员

        public abstract void Dispose();

        #endregion
    }
}
