/*
 * Writes formatted log entries to a console window that it allocates for the process. The
 * constructor allocates the console, strips one item from that window's system menu and sets its
 * title. Dispose frees the console at most once. Shown and IsDisposed record that state under a
 * per-instance lock. Write reuses the base class formatting and prints the result.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace VALVITIX.Log
{
    /// <summary>
    /// 控制台日志
    /// </summary>
    public class LoggerConsole : AbstractLogger
    {
        [DllImport("Kernel32.dll")]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        private static extern bool FreeConsole();

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string className, string titleName);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, IntPtr bRevert);

        [DllImport("user32.dll")]
        private static extern IntPtr RemoveMenu(IntPtr hWnd, uint menuId, uint command);

        [DllImport("Kernel32.dll")]
        private static extern bool SetConsoleTitle(string title);

        /// <summary>
        /// 控制台窗口是否弹出
        /// </summary>
        public bool Shown { get; private set; }

        /// <summary>
        /// 是否已调用Dispose方法
        /// </summary>
        public bool IsDisposed { get; private set; }

        object _lockObj = new object();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title">控制台标题</param>
        public LoggerConsole(string title)
        {
            if (!Shown && !IsDisposed)
            {
                lock (_lockObj)
                {
                    if (!Shown && !IsDisposed)
                    {
                        Shown = true;

                        AllocConsole();

                        // The window is found by a title equal to the executable's full path,
                        // which is why this runs before SetConsoleTitle changes the title. Item
                        // 0xF060 is then removed from its system menu, by command (flag 0).
                        RemoveMenu(GetSystemMenu(FindWindow(null, Process.GetCurrentProcess().MainModule.FileName), IntPtr.Zero), 0xF060, 0);

                        // With a null or empty title, the console keeps the title it had.
                        if (!string.IsNullOrEmpty(title))
                        {
                            SetConsoleTitle(title);
                        }
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Acts only on a console this instance showed, so a second Dispose call does nothing.
            if (!IsDisposed && Shown)
            {
                lock (_lockObj)
                {
                    if (!IsDisposed && Shown)
                    {
                        IsDisposed = true;
                        Shown = false;

                        // After FreeConsole, Write still calls Console.WriteLine, but no longer
                        // through this console window.
                        FreeConsole();
                    }
                }
            }
        }

        public override void Write(LogType logType, string sourceClassName, object message, Exception exception)
        {
            string content = this.FormatLogContent(logType, sourceClassName, message, exception);
            // A null message produces null content, and nothing is printed.
            if (content == null) return;

            // The content already ends in CRLF, so WriteLine leaves a blank line after each entry.
            Console.WriteLine(content);
        }
    }
}
