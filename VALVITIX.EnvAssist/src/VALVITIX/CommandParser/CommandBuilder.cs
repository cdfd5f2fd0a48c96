using System;
using System.Linq;

namespace VALVITIX.CommandParser
{
    /// <summary>
    /// 根据第一个参数找到对应的命令，并用其选项解析其余参数
    /// </summary>
    public class CommandBuilder
    {
        private Action<string> _unknownCommandHandler;

        public CommandBuilder SetUnknownCommandHandler(Action<string> handler)
        {
            _unknownCommandHandler = handler;
            return this;
        }

        public AbstractCommand GetCommand(string[] args)
        {
            // With no arguments, only a command that has an empty-string alias can match.
            var name = args.Length > 0 ? args[0] : string.Empty;
            // Only this assembly is scanned, case-insensitively. If aliases collide, the first
            // type found wins.
            var type = typeof(CommandBuilder).Assembly.GetTypes().FirstOrDefault(t =>
                !t.IsAbstract && typeof(AbstractCommand).IsAssignableFrom(t) &&
                t.GetCustomAttributes(typeof(CommandAttribute), false).Cast<CommandAttribute>()
                    .Any(a => a.Aliases.Contains(name, StringComparer.OrdinalIgnoreCase)));

            if (type == null)
            {
                // The handler receives the whole command line, including the unmatched first word.
                _unknownCommandHandler?.Invoke(string.Join(" ", args));
                return new UnknownCommand();
            }

            // Passing true allows a non-public parameterless constructor. A command without any
            // parameterless constructor throws here.
            var command = (AbstractCommand)Activator.CreateInstance(type, true);
            command.Parse(args.Skip(1));
            return command;
        }

        /// <summary>
        /// 未知命令：已交给未知命令处理器，执行时只返回失败码
        /// </summary>
        private class UnknownCommand : AbstractCommand
        {
            public override int Execute()
            {
                return -1;
            }
        }
    }
}
