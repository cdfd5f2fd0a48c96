using VALVITIX.Log;

namespace TDLib.SimpleUpdate.Outers.Utils
{
    /// <summary>
    /// 自动更新程序的日志（程序目录下 Log\TDLib.SimpleUpdate.log）
    /// </summary>
    public static class Logger
    {
        public static ILog GetLoggerManager()
        {
            return LoggerManager.GetCustomLogger(typeof(Logger), "Log\\TDLib.SimpleUpdate.log");
        }
    }
}
