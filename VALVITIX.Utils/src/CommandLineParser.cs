using System;
using System.Collections.Generic;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 命令行解析
    /// </summary>
    public static class CommandLineParser
    {
        /// <summary>
        /// 把命令行拆成 [程序路径, 参数]。带引号的路径取到下一个引号为止；
        /// 不带引号时取到 ".exe" 为止，没有 ".exe" 则取到第一个空格为止。
        /// </summary>
        public static List<string> ParsePathAndArgument(string commandLine)
        {
            // A null or blank command line yields ["", ""].
            var line = (commandLine ?? string.Empty).Trim();
            int end;
            string path;
            if (line.StartsWith("\""))
            {
                // "C:\a b\x.exe" -q gives ["C:\a b\x.exe", "-q"]. Without a closing quote, the
                // rest of the line is the path.
                end = line.IndexOf('"', 1);
                if (end < 0) end = line.Length;
                path = line.Substring(1, end - 1);
                end = Math.Min(end + 1, line.Length);
            }
            else
            {
                // The first ".exe" anywhere counts. For example, C:\x.exe/s gives ["C:\x.exe",
                // "/s"].
                end = line.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
                end = end >= 0 ? end + 4 : line.IndexOf(' ');
                if (end < 0) end = line.Length;
                path = line.Substring(0, end);
            }
            return new List<string> { path, line.Substring(end).Trim() };
        }
    }
}
