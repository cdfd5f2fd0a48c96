using System;

namespace VALVITIX.Log
{
    /// <summary>
    /// 默认的日志操作者
    /// </summary>
    internal class DefaultLog : ILog
    {
        /// <summary>
        /// 日志记录器
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// 源类的名称
        /// </summary>
        private string _name;

        /// <summary>
        /// 获取记录日志的ILogger
        /// </summary>
        public ILogger Logger { get { return _logger ?? LoggerManager.DefaultLogger; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logger"></param>
        public DefaultLog(ILogger logger, string name)
        {
            // The logger is shared by every DefaultLog handed out for the same target, so this
            // class never disposes it. Null means the current default logger of LoggerManager.
            _logger = logger;
            _name = name;

            // Every level starts enabled; callers switch levels off per instance through the
            // properties below.
            this.IsDebugEnabled = true;
            this.IsErrorEnabled = true;
            this.IsFatalEnabled = true;
            this.IsInfoEnabled = true;
            this.IsWarnEnabled = true;
        }

        #region ILog 成员

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="message">日志内容</param>
        private void WriteLog(LogType logType, object message)
        {
            this.WriteLog(logType, message, null);
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        private void WriteLog(LogType logType, object message, Exception exception)
        {
            // Each level is checked against its own switch; a disabled level returns before the
            // logger sees anything. A new LogType value would pass through unfiltered unless a
            // check is added here.
            if (logType == LogType.DEBUG && !this.IsDebugEnabled) return;
            if (logType == LogType.ERROR && !this.IsErrorEnabled) return;
            if (logType == LogType.FATAL && !this.IsFatalEnabled) return;
            if (logType == LogType.INFO && !this.IsInfoEnabled) return;
            if (logType == LogType.WARN && !this.IsWarnEnabled) return;

            // The null-message check happens in the logger, not here, so a null message still
            // reaches Write and is then dropped there.
            this.Logger.Write(logType, _name, message, exception);
        }


        /// <summary>
        /// Plain settable switches with no locking; a change on one DefaultLog affects only that
        /// instance, not others sharing the same logger.
        /// </summary>
        public bool IsDebugEnabled { get; set; }
        public bool IsInfoEnabled { get; set; }
        public bool IsWarnEnabled { get; set; }
        public bool IsErrorEnabled { get; set; }
        public bool IsFatalEnabled { get; set; }

        /// <summary>
        /// 写一条调试类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        public void Debug(object message)
        {
            this.Debug(message, null);
        }

        /// <summary>
        /// 写一条调试类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        public void Debug(object message, Exception exception)
        {
            this.WriteLog(LogType.DEBUG, message, exception);
        }

        /// <summary>
        /// 写一条调试类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="args">格式化日志内容的参数</param>
        public void DebugFormat(string format, params object[] args)
        {
            // Formatting happens before the level check, so a disabled level still pays for
            // string.Format, and a bad format string throws FormatException even when DEBUG is
            // off.
            this.Debug(string.Format(format, args));
        }

        /// <summary>
        /// 写一条调试类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="arg0">格式化日志内容的参数</param>
        public void DebugFormat(string format, object arg0)
        {
            // Wraps the single argument in an array so that an arg0 which is itself an object[] is
            // passed as one value rather than being expanded into several arguments.
            this.DebugFormat(format, new object[] { arg0 });
        }

        /// <summary>
        /// 写一条消息类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        public void Info(object message)
        {
            this.Info(message, null);
        }

        /// <summary>
        /// 写一条消息类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        public void Info(object message, Exception exception)
        {
            this.WriteLog(LogType.INFO, message, exception);
        }

        /// <summary>
        /// 写一条消息类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="args">格式化日志内容的参数</param>
        public void InfoFormat(string format, params object[] args)
        {
            // Formatting runs before the INFO switch is checked, so format errors throw even when
            // INFO is disabled.
            this.Info(string.Format(format, args));
        }

        /// <summary>
        /// 写一条消息类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="arg0">格式化日志内容的参数</param>
        public void InfoFormat(string format, object arg0)
        {
            // The explicit array keeps a single array argument as one format value.
            this.InfoFormat(format, new object[] { arg0 });
        }

        /// <summary>
        /// 写一条警告类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        public void Warn(object message)
        {
            this.Warn(message, null);
        }

        /// <summary>
        /// 写一条警告类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        public void Warn(object message, Exception exception)
        {
            this.WriteLog(LogType.WARN, message, exception);
        }

        /// <summary>
        /// 写一条警告类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="args">格式化日志内容的参数</param>
        public void WarnFormat(string format, params object[] args)
        {
            // Formatting runs before the WARN switch is checked.
            this.Warn(string.Format(format, args));
        }

        /// <summary>
        /// 写一条警告类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="arg0">格式化日志内容的参数</param>
        public void WarnFormat(string format, object arg0)
        {
            // The explicit array keeps a single array argument as one format value.
            this.WarnFormat(format, new object[] { arg0 });
        }

        /// <summary>
        /// 写一条错误类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        public void Error(object message)
        {
            this.Error(message, null);
        }

        /// <summary>
        /// 写一条错误类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        public void Error(object message, Exception exception)
        {
            this.WriteLog(LogType.ERROR, message, exception);
        }

        /// <summary>
        /// 写一条错误类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="args">格式化日志内容的参数</param>
        public void ErrorFormat(string format, params object[] args)
        {
            // Formatting runs before the ERROR switch is checked; no exception can be attached
            // through the Format overloads.
            this.Error(string.Format(format, args));
        }

        /// <summary>
        /// 写一条错误类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="arg0">格式化日志内容的参数</param>
        public void ErrorFormat(string format, object arg0)
        {
            // The explicit array keeps a single array argument as one format value.
            this.ErrorFormat(format, new object[] { arg0 });
        }

        /// <summary>
        /// 写一条致命类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        public void Fatal(object message)
        {
            this.Fatal(message, null);
        }

        /// <summary>
        /// 写一条致命类型的日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        public void Fatal(object message, Exception exception)
        {
            this.WriteLog(LogType.FATAL, message, exception);
        }

        /// <summary>
        /// 写一条致命类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="args">格式化日志内容的参数</param>
        public void FatalFormat(string format, params object[] args)
        {
            // Formatting runs before the FATAL switch is checked.
            this.Fatal(string.Format(format, args));
        }

        /// <summary>
        /// 写一条致命类型的日志
        /// </summary>
        /// <param name="format">格式化日志内容的格式</param>
        /// <param name="arg0">格式化日志内容的参数</param>
        public void FatalFormat(string format, object arg0)
        {
            // The explicit array keeps a single array argument as one format value.
            this.FatalFormat(format, new object[] { arg0 });
        }
        #endregion
    }
}
