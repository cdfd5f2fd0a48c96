using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using TDLib.SimpleUpdate.Outers.Utils;
using VALVITIX.Utils;

namespace TDLib.SimpleUpdate.Definitions
{
    /// <summary>
    /// 一次检查更新/执行更新的上下文。默认值对应在宿主程序进程内（寄生）运行。
    /// </summary>
    public class UpdateContext
    {
        public string AppName;
        /// <summary>
        /// 已安装程序的文件路径
        /// </summary>
        public string AppPath;
        public string ApplicationDirectory;
        public Version CurrentVersion;
        /// <summary>
        /// Defaults to the running process. The /checkupdate mode replaces it with the host's /pid
        /// so that process can be ended after an update starts.
        /// </summary>
        public int AppProcessId = Process.GetCurrentProcess().Id;
        public bool IsParasiticProcess = true;
        public bool IsDebug;

        public string UpdateDownloadUrl;
        public string UpdateInfoFilePath;
        public string UpdateInfoTextContent;
        public UpdateInfo UpdateInfo;
        public List<PackageInfo> Packages;

        public bool IsInUpdateMode;
        public bool IsUpdateNeeded;
        public bool IsMeetMinVersion;
        public bool ForceUpdate;
        public bool IsBeginUpdateActivated;
        public bool CheckUpdateSuccess;
        public Exception CheckUpdateException;
        public bool BeginUpdateSuccess;
        public Exception BeginUpdateException;

        public UpdateContext()
        {
            InitializeCurrentVersion(Application.ExecutablePath);
        }

        /// <summary>
        /// 从已安装的程序文件读取路径、目录和版本号
        /// </summary>
        public void InitializeCurrentVersion(string appPath)
        {
            AppPath = Path.GetFullPath(appPath);
            ApplicationDirectory = Path.GetDirectoryName(AppPath);
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(AppPath);
            CurrentVersion = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
        }

        /// <summary>
        /// 互斥名：随程序路径和版本变化，同一程序同一版本的检查和更新进程共用
        /// </summary>
        public string MutexName
        {
            get { return "TDLib.SimpleUpdate_" + Md5Util.Calc(AppPath.ToLowerInvariant(), true) + "_" + CurrentVersion; }
        }

        /// <summary>
        /// 本进程的更新临时目录（位于系统临时目录下）
        /// </summary>
        public string UpdateTempRoot
        {
            get
            {
                // Keyed by this process's id, so the checker and the updater it starts each use a
                // different folder. This is why the info file path is passed on the command line.
                string dir = Path.Combine(Path.GetTempPath(), "TDLib.SimpleUpdate", Process.GetCurrentProcess().Id.ToString());
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public WebClient CreateWebClient()
        {
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            // Asks intermediate caches not to serve a stored copy of the update info or a package.
            client.Headers[HttpRequestHeader.CacheControl] = "no-cache";
            return client;
        }

        public void DoOutput(string message)
        {
            Console.WriteLine(message);
            Logger.GetLoggerManager().Debug(message);
        }

        public void DoOutput(string message, Exception ex)
        {
            Console.WriteLine(message + ex);
            Logger.GetLoggerManager().Error(message, ex);
        }
    }
}
