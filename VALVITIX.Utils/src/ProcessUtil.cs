using System;
using System.Diagnostics;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 进程启动工具
    /// </summary>
    public static class ProcessUtil
    {
        /// <summary>
        /// 启动进程
        /// </summary>
        /// <param name="shell">是否使用Shell启动</param>
        /// <param name="useOutPut">是否把进程的输出转到当前控制台（不弹窗）</param>
        public static Process Run(string file, string args, bool shell, bool useOutPut)
        {
            var info = new ProcessStartInfo(file, args);
            info.UseShellExecute = shell && !useOutPut;
            if (useOutPut)
            {
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
            }

            var p = new Process();
            p.StartInfo = info;
            if (useOutPut)
            {
                p.OutputDataReceived += (s, e) => { if (e.Data != null) Console.WriteLine(e.Data); };
                p.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
            }
            p.Start();
            if (useOutPut)
            {
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
            }
            return p;
        }

        /// <summary>
        /// 以管理员身份启动进程
        /// </summary>
        public static Process RunAsAdmin(string file, string args)
        {
            var info = new ProcessStartInfo(file, args);
            info.UseShellExecute = true;
            info.Verb = "runas";
            return Process.Start(info);
        }
    }
}
