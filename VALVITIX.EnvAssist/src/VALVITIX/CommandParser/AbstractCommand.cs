using System.Collections.Generic;
using Mono.Options;

namespace VALVITIX.CommandParser
{
    /// <summary>
    /// 命令基类：子类在构造时定义选项，Execute执行命令并返回退出码
    /// </summary>
    public abstract class AbstractCommand
    {
        protected OptionSet _opts;

        /// <summary>
        /// 用命令的选项解析参数，返回未识别的参数
        /// </summary>
        public List<string> Parse(IEnumerable<string> args)
        {
            // With no options defined, every argument comes back as unrecognised, in a new list.
            return _opts == null ? new List<string>(args) : _opts.Parse(args);
        }

        public abstract int Execute();
    }
}
