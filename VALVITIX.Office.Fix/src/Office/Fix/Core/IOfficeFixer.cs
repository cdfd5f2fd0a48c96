using System;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// 消息输出类型
    /// </summary>
    enum OfficeOutputType
    {
        Text,
        MsgBox
    }


    /// <summary>
    /// Fix(string) takes an installation folder. Fix() has the implementation locate the
    /// installation itself.
    /// </summary>
    interface IOfficeFixer
    {
        /// <summary>
        /// office修复输出事件
        /// </summary>
        event EventHandler<OfficeOutputEventArgs> OfficeOutput;



        /// <summary>
        /// 修复
        /// </summary>
        /// <param name="officeInstallDir">office安装目录</param>
        void Fix(string officeInstallDir);

        /// <summary>
        /// 修复
        /// </summary>
        void Fix();

    }
}
