/*
 * An internal exception type that only passes a message, and optionally a cause, to Exception.
 */
using System;

namespace VALVITIX.Office.Fix.Core
{
    internal class WpsNotInstalledException: Exception
    {
        public WpsNotInstalledException(string message): base(message)
        {
        }

        /// <summary>
        /// The cause becomes InnerException, so the underlying failure stays available.
        /// </summary>
        public WpsNotInstalledException(string message, Exception inner): base(message, inner)
        {   
        }
    }
}
