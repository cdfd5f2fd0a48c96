using System;

namespace VALVITIX.EnvAssist.FixTools
{
    /// <summary>
    /// 修复工具通用接口
    /// </summary>
    interface IFixTool
    {
        /// <summary>
        /// 工具名称
        /// </summary>
        String Name { get; }

        /// <summary>
        /// 检查此工具是否需要修复
        /// </summary>
        /// <returns></returns>
        bool Check();

        /// <summary>
        /// 修复，同步/异步
        /// </summary>
        void Fix();
    }
}
