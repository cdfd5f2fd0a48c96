/*
 * Starts the updater as a Windows Forms process whose behaviour is chosen by command-line
 * switches. With /startupdate it stores the installed app's path, the update info file and the app
 * name in the shared Updater context. It then waits up to three seconds for another updater that
 * holds the lock file, takes the lock itself and shows the update form. With /checkupdate it binds
 * the context to the calling app's process id, starts an update check and runs a message loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TDLib.SimpleUpdate.Forms;

namespace TDLib.SimpleUpdate
{
    public static class Program
    {
        /// <summary>
        /// 程序入口
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles and the text rendering default must be set before any window is
            // created, which happens inside RunFromArgs.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            RunFromArgs(args);
        }
        /// <summary>
        /// 以命令行参数的方式运行
        /// </summary>
        /// <param name="args"></param>
        public static void RunFromArgs(string[] args)
        {
            string debug = GetParaValue(args, "/debug");
            // "/debug" alone or with any value but "false" turns debug mode on.
            if (debug != null) Updater.Instance.Context.IsDebug = !debug.Equals("false", StringComparison.InvariantCultureIgnoreCase);
            if (Updater.Instance.Context.IsDebug)
            {
                Updater.Instance.Context.DoOutput("调试模式已开启！");
            }
            if (args.Length == 0)
            {
                Updater.Instance.Context.DoOutput("不能直接启动！");
            }
            else
            {
                if (GetParaValue(args, "/startupdate") != null)
                {
                    // 更新新版本
                    // /apppath: 已安装的应用程序的文件绝对路径
                    string appPath = GetParaValue(args, "/apppath");
                    string infoPath = GetParaValue(args, "/infopath");
                    string appName = GetParaValue(args, "/appName");
                    // /apppath and /infopath are required, while /appName may be absent and is
                    // then stored as null. A switch given without a value returns an empty string
                    // and passes this check.
                    if (appPath == null || infoPath == null)
                    {
                        Updater.Instance.Context.DoOutput(string.Format("参数无效,/apppath:{0},/infopath:{1}", appPath, infoPath));
                        return;
                    }
                    Updater.Instance.Context.InitializeCurrentVersion(appPath);
                    Updater.Instance.Context.UpdateInfoFilePath = infoPath;
                    Updater.Instance.Context.AppName = appName;

                    Updater.Instance.Context.DoOutput("互斥名：" + Updater.Instance.Context.MutexName);

                    // The lock file path is set from MutexName before any IsFileLocked or LockFile
                    // call, so every check below uses the same file.
                    TDLib.Utils.FileLocker.SetCustomLockedFilePath(Updater.Instance.Context.MutexName);

                    // This thread polls every 200 ms, and the main thread joins it for at most 3
                    // seconds. The lock is then tested once more, so a lock still held after 3 s
                    // ends this process, while a released one lets it lock and continue.
                    System.Threading.Thread tJudge = new System.Threading.Thread(() =>
                    {
                        while (TDLib.Utils.FileLocker.IsFileLocked()) // 如果有首个启动的自动更新程序
                        {
                            System.Threading.Thread.Sleep(200);
                            Outers.Utils.Logger.GetLoggerManager().Debug("等待另一个自动更新程序结束...");
                        }
                    });
                    tJudge.IsBackground = true; // 不让等待线程阻止本进程退出
                    tJudge.Start();
                    tJudge.Join(3000);
                    if (TDLib.Utils.FileLocker.IsFileLocked())
                    {
                        Updater.Instance.Context.DoOutput("另一个自动更新程序正在运行，即将退出！");
                        return;
                    }
                    TDLib.Utils.FileLocker.LockFile();
                    Application.Run(new FrmUpdate());
                }
                else if (GetParaValue(args, "/checkupdate") != null)
                {
                    string urlOrPath = GetParaValue(args, "/url");
                    string appPath = GetParaValue(args, "/appPath");
                    string appPid = GetParaValue(args, "/pid");
                    int pid;
                    // int.TryParse also fails for a missing /pid (null) or an empty value, and the
                    // check then stops.
                    if (!int.TryParse(appPid, out pid))
                    {
                        Updater.Instance.Context.DoOutput("pid参数无效:" + appPid);
                        return;
                    }
                    Updater.Instance.Context.IsParasiticProcess = false;
                    Updater.Instance.Context.AppProcessId = pid;
                    Updater.Instance.Context.InitializeCurrentVersion(appPath);
                    Updater.Instance.BeginCheckUpdate(urlOrPath);
                    // Application.Run keeps a message loop going on this thread until the
                    // application context ends.
                    Application.Run(new Outers.UIs.XmApplicationContextInvisiable(new Form()));
                }
                else
                {
                    Updater.Instance.Context.DoOutput("参数无效,不包含/startupdate");
                }
            }
        }
        /// <summary>
        /// 从参数列表中获取某个参数的值
        /// </summary>
        /// <param name="args">参数列表</param>
        /// <param name="paraKey">参数key</param>
        /// <returns></returns>
        private static string GetParaValue(string[] args, string paraKey)
        {
            for (int i = 0; i < args.Length; i++)
            {
                // Only the key argument is trimmed; the value returned from args[i + 1] is not,
                // and the first matching key wins. For args {"/startupdate", "/apppath",
                // "C:\a.exe"}, "/startupdate" gives "" and "/apppath" gives "C:\a.exe".
                string arg = args[i].Trim('\r').Trim('\n').Trim();
                if (arg.Equals(paraKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    // A switch that is last, or followed by another switch, returns an empty
                    // string, not null, so "present without value" can be told apart from
                    // "absent". An existing file or folder path (which starts with "/" on Unix)
                    // is a value, not a switch.
                    if (i == args.Length - 1) return string.Empty;
                    if (args[i + 1].StartsWith("/") && !File.Exists(args[i + 1]) && !Directory.Exists(args[i + 1])) return string.Empty;
                    return args[i + 1];
                }
            }
            // null means the switch is absent.
            return null;
        }
    }
}
