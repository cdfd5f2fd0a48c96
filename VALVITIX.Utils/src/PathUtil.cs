using System;
using System.IO;
using System.Reflection;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 路径工具
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// 入口程序的完整路径
        /// </summary>
        public static string GetEntryFilePath()
        {
            return Assembly.GetEntryAssembly().Location;
        }

        /// <summary>
        /// 入口程序所在的目录
        /// </summary>
        public static string GetEntryFileDir()
        {
            return Path.GetDirectoryName(GetEntryFilePath());
        }

        /// <summary>
        /// 临时目录下一个新的随机文件名（文件不创建）
        /// </summary>
        /// <param name="ext">扩展名，如 ".reg"</param>
        public static string GetTempRandomFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        }

        /// <summary>
        /// Windows目录（regedit.exe 与 Installer 所在目录），取自 windir 环境变量
        /// </summary>
        public static string GetCurSystemDir()
        {
            return Environment.GetEnvironmentVariable("windir");
        }
    }
}
