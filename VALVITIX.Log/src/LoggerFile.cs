using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Configuration;

namespace VALVITIX.Log
{
    /// <summary>
    /// 文件日志
    /// </summary>
    internal class LoggerFile : ILogger
    {
        DateTime _logDateBeforeBackup;
        FileStream _stream = null;//保存日志文件流
        string _logDir = null;//日志文件目录
        string _logFileBeforeBackup = null;//最原本的日志文件的路径
        private Encoding _logContentEncoding = Encoding.UTF8;//日志内容编码

        /// <summary>
        /// 构造函数
        /// </summary>
        public LoggerFile()
        {
            // A relative default resolved against the entry assembly's folder; the app setting
            // "VALVITIX.Log.Logger.File" overrides it when present.
            string file = "Log\\log.txt";
            if (ConfigurationManager.AppSettings["VALVITIX.Log.Logger.File"] != null)
                file = ConfigurationManager.AppSettings["VALVITIX.Log.Logger.File"];
            
            // Leading backslashes are stripped so the value is treated as relative rather than as
            // rooted on the current drive.
            file = file.TrimStart(new char[] { '\\' });
            InitLogFile(file);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logFilePath">日志文件路径</param>
        public LoggerFile(string logFilePath)
        {
            InitLogFile(logFilePath);
        }

        /// <summary>
        /// 初始化日志文件
        /// </summary>
        /// <param name="logFilePath">日志文件路径</param>
        private void InitLogFile(string logFilePath)
        {
            _logFileBeforeBackup = logFilePath;
            // A path counts as absolute when its second character is ':' as in
            // "D:\\logs\\a.txt", or when it starts with '/' (Unix); anything else is joined to the
            // entry assembly's folder. A path shorter than two characters throws
            // IndexOutOfRangeException here.
            if (logFilePath.Trim()[1].ToString() != ":" && !logFilePath.StartsWith("/"))
            {
                _logFileBeforeBackup = this.GetEntryFileDir() + "\\" + logFilePath.TrimStart(new char[] { '\\' });
            }

            _logDir = Path.GetDirectoryName(_logFileBeforeBackup);
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(_logDir)) Directory.CreateDirectory(_logDir);

            // The start date decides which day the current file belongs to when it is rolled over
            // in BackupLogFile.
            _logDateBeforeBackup = DateTime.Today;

            // Append mode keeps entries from an earlier run of the same day. FileAccess.Write with
            // the default sharing lets other processes read the file but not open it for writing.
            _stream = new FileStream(_logFileBeforeBackup, FileMode.Append, FileAccess.Write);
        }

        #region ILogger 成员

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="sourceClassName">源类名称</param>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        public void Write(LogType logType, string sourceClassName, object message, Exception exception)
        {
            string content = this.FormatLogContent(logType, sourceClassName, message, exception);
            if (content == null) return;

            // The lock is on the type, so every LoggerFile instance is serialised, including ones
            // writing to different files; rollover and write happen as one step.
            lock (typeof(LoggerFile))
            {
                // Rollover is checked before each write so the first entry of a new day goes into
                // the fresh file.
                BackupLogFile();

                byte[] bytes = _logContentEncoding.GetBytes(content);
                try
                {
                    _stream.Write(bytes, 0, bytes.Length);
                    // Flushing after every entry keeps the file current if the process ends
                    // abruptly.
                    _stream.Flush();
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// 获取程序入口文件所在路径信息
        /// </summary>
        /// <returns></returns>
        public string GetEntryFileDir()
        {
            return Path.GetDirectoryName(this.GetEntryFilePath());
        }

        /// <summary>
        /// 获取程序入口文件信息
        /// </summary>
        /// <returns></returns>
        public string GetEntryFilePath()
        {
            // GetEntryAssembly returns null when the entry point is unmanaged, for example under
            // some hosts, and this line then throws.
            return Assembly.GetEntryAssembly().Location;
        }

        /// <summary>
        /// 格式化日志内容
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="sourceClassName">源类名称</param>
        /// <param name="message">日志内容</param>
        /// <param name="exception">异常</param>
        /// <returns></returns>
        private string FormatLogContent(LogType logType, string sourceClassName, object message, Exception exception)
        {
            if (message == null) return null;

            string content = string.Format("{0} [4] {1} {2} - {3}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff", CultureInfo.InvariantCulture), logType.ToString(), sourceClassName, message);
            if (exception != null)
            {
                content += string.Format("{0}:{1}\r\n", exception.GetType().ToString(), exception.Message);
                content += string.Format("{0}\r\n", exception.StackTrace);
            }
            return content;
        }

        /// <summary>
        /// 备份日志文件
        /// </summary>
        private void BackupLogFile()
        {
            // Rollover happens only when a write arrives; a day with no entries produces no backup
            // file.
            DateTime dt = DateTime.Today;

            //如果跟原来的日志日期一致，不执行备份操作
            if (dt.Equals(_logDateBeforeBackup))
            {
                return;
            }

            _stream.Close();

            //变更日志文件备份名称
            string filenameWithoutExtension = Path.GetFileNameWithoutExtension(_logFileBeforeBackup);
            string extension = Path.GetExtension(_logFileBeforeBackup);
            // The old file's date is appended to its name without a separator, e.g. "log.txt" from
            // 2024-01-05 becomes "log2024.01.05.txt".
            string fileBackupName = filenameWithoutExtension + _logDateBeforeBackup.ToString("yyyy.MM.dd", CultureInfo.InvariantCulture);
            if (!string.IsNullOrWhiteSpace(extension))
            {
                fileBackupName += extension;
            }

            string fileBackupNewPath = _logDir + "\\" + fileBackupName;
            // File.Copy without overwrite throws if a backup with that name already exists. A
            // failed copy or delete leaves the entries in the current file, which is opened again
            // below, so logging goes on.
            try
            {
                File.Copy(_logFileBeforeBackup, fileBackupNewPath);
                File.Delete(_logFileBeforeBackup);
            }
            catch (Exception)
            {
            }

            _logDateBeforeBackup = dt;
            _stream = new FileStream(_logFileBeforeBackup, FileMode.Append, FileAccess.Write);
        }

        public void Dispose()
        {
            lock (typeof(LoggerFile))
            {
                // The stream is set to null so a second Dispose does nothing; a Write after
                // Dispose fails when it uses the null stream.
                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }
            }
        }
    }
}
