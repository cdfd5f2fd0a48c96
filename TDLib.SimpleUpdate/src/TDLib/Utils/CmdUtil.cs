using System.Diagnostics;

namespace TDLib.Utils
{
    /// <summary>
    /// 启动进程
    /// </summary>
    public static class CmdUtil
    {
        public static Process Run(string file, string args, bool hidden)
        {
            return Run(file, args, hidden, false, false);
        }

        /// <param name="hidden">不显示窗口</param>
        /// <param name="useShellExecute">使用 Shell 启动</param>
        /// <param name="runAsAdmin">以管理员身份启动（需 useShellExecute）</param>
        public static Process Run(string file, string args, bool hidden, bool useShellExecute, bool runAsAdmin)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = useShellExecute;
            if (hidden)
            {
                // CreateNoWindow applies only without the shell and WindowStyle only with it, so
                // both are set to hide the window in either mode.
                info.CreateNoWindow = true;
                info.WindowStyle = ProcessWindowStyle.Hidden;
            }
            if (runAsAdmin)
            {
                info.Verb = "runas";
            }
            // Declining the elevation prompt makes this throw rather than return.
            return Process.Start(info);
        }
    }
}
