/*
 * Declares an assembly-internal exception whose constructors pass their arguments straight to the
 * base Exception.
 */
using System;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// Office未安装异常
    /// 当系统中未检测到Microsoft Office时抛出
    /// </summary>
    internal class OfficeNotInstalledException : Exception
    {
        public OfficeNotInstalledException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing exception as InnerException so the original failure stays available
        /// for diagnosis.
        /// </summary>
        public OfficeNotInstalledException(string message, Exception inner) : base(message, inner) { }
    }
}
