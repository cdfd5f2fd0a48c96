using System;

namespace VALVITIX.CommandParser
{
    /// <summary>
    /// 标记一个命令类：名称及其在命令行中的别名
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class CommandAttribute : Attribute
    {
        public string Name { get; private set; }

        public string[] Aliases { get; private set; }

        /// <summary>
        /// CommandBuilder matches only Aliases, so the command's own name must also appear there to
        /// be found.
        /// </summary>
        public CommandAttribute(string name, params string[] aliases)
        {
            Name = name;
            Aliases = aliases;
        }
    }
}
