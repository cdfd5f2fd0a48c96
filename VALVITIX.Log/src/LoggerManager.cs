using System;
using System.Linq;

namespace VALVITIX.Log
{
    /// <summary>
    /// 日志管理类
    /// </summary>
    public class LoggerManager
    {
        #region 公共默认日志

        /// <summary>
        /// One logger shared by every ILog from GetLogger; created on first use unless replaced.
        /// </summary>
        static ILogger _logger = null;

        static object _loggerLockObj = new object();
        /// <summary>
        /// 获取ILog实例
        /// </summary>
        /// <typeparam name="T">调用类的类型</typeparam>
        /// <returns>ILog</returns>
        public static ILog GetLogger<T>()
        {
            return GetLogger(typeof(T));
        }

        /// <summary>
        /// 获取ILog实例
        /// </summary>
        /// <param name="type">调用类的类型</param>
        /// <returns>ILog</returns>
        public static ILog GetLogger(Type type)
        {
            lock (_loggerLockObj)
            {
                //如果未初始化日志器，把LoggerFile做为默认的日志器
                if (_logger == null)
                {
                    _logger = new LoggerFile();
                }
            }

            // The log writes through the current default logger, so a later ReplaceLogger
            // redirects it too.
            return new DefaultLog(null, type.FullName);
        }

        /// <summary>
        /// 当前默认的日志器
        /// </summary>
        internal static ILogger DefaultLogger
        {
            get { lock (_loggerLockObj) return _logger; }
        }

        /// <summary>
        /// 替换默认的日志器
        /// </summary>
        /// <param name="logger">ILogger实例</param>
        public static void ReplaceLogger(ILogger logger)
        {
            lock (_loggerLockObj)
            {
                if (_logger != null)
                {
                    // ILog instances handed out earlier write through the new logger from now on.
                    _logger.Dispose();
                }
                _logger = logger;
            }
        }
        #endregion

        #region 自定义日志

        /// <summary>
        /// Custom loggers are keyed by the lowercased path, so "Log\\A.txt" and "log\\a.txt" share
        /// one LoggerFile. They are never removed or disposed.
        /// </summary>
        static System.Collections.Specialized.HybridDictionary _multiLoggers = new System.Collections.Specialized.HybridDictionary();
        static System.Threading.ReaderWriterLock _multiLoggersLock = new System.Threading.ReaderWriterLock();

        /// <summary>
        /// 获取自定义日志文件名的ILog实例
        /// </summary>
        /// <typeparam name="T">调用类的类型</typeparam>
        /// <param name="logFilePath">日志文件名</param>
        /// <returns>ILog</returns>
        public static ILog GetCustomLogger<T>(string logFilePath)
        {
            return GetCustomLogger(typeof(T), logFilePath);
        }

        /// <summary>
        /// 获取自定义日志文件名的ILog实例
        /// </summary>
        /// <param name="type">调用类的类型</param>
        /// <param name="logFilePath">日志文件名</param>
        /// <returns>ILog</returns>
        public static ILog GetCustomLogger(Type type, string logFilePath)
        {
            // A writer lock is taken even for lookups so that check-and-add is atomic and two
            // threads cannot open the same file twice.
            _multiLoggersLock.AcquireWriterLock(System.Threading.Timeout.Infinite);
            try
            {
                string key = logFilePath.ToLower();

                if (!_multiLoggers.Contains(key))
                {
                    // If the LoggerFile constructor throws, nothing is stored and the next call
                    // tries again.
                    _multiLoggers.Add(key, new LoggerFile(logFilePath));
                }
                return new DefaultLog(_multiLoggers[key] as ILogger, type.FullName);
            }
            finally
            {
                _multiLoggersLock.ReleaseWriterLock();
            }
        }
        #endregion
    }
}
