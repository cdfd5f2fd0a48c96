/*
 * Describes a solution that downloads a file: the name to save it under, the install arguments, an
 * Md5 string, a ContinueMode, and lists of actions to run before installing and when uninstalling.
 */
using System;
using System.Collections.Generic;
using VALVITIX.EnvAssist.Definitions.Contracts;

namespace VALVITIX.EnvAssist.Definitions.Solutions
{
    public class DownloadSolution : AbstractSolution
    {
        public override SolutionType Type
        {
            get { return SolutionType.Download; }
        }

        /// <summary>
        /// 下载后保存的文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 下载完毕后的安装参数
        /// </summary>
        public string Arguments { get; set; }

        public string Md5 { get; set; }

        public ContinueMode ContinueMode { get; set; }

        /// <summary>
        /// 安装前执行的指令
        /// </summary>
        public List<BeforeAction> BeforeActions { set; get; }

        /// <summary>
        /// 卸载动作
        /// </summary>
        public List<UninstallAction> UninstallActions { set; get; }

        /// <summary>
        /// Returns the text after the last slash of Url, so "a/b/setup.exe" gives "setup.exe". A
        /// null Url, a Url without a slash, or one ending in a slash gives an empty string.
        /// </summary>
        public string GetFileNameFromUrl()
        {
            if (this.Url == null)
                return string.Empty;
            int tagIndex = this.Url.LastIndexOf("/");
            if (tagIndex == -1 || tagIndex == this.Url.Length - 1)
                return string.Empty;

            return this.Url.Substring(tagIndex + 1, this.Url.Length - tagIndex - 1);
        }
    }
}
