using System;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// This carries a message from a fixer. Type chooses a text line or a message box.
    /// </summary>
    class OfficeOutputEventArgs : EventArgs
    {
        public OfficeOutputType Type;

        public string Message { get; private set; }

        /// <summary>
        /// The type defaults to Text.
        /// </summary>
        public OfficeOutputEventArgs(string msg)
            : this(msg, OfficeOutputType.Text)
        {
        }

        public OfficeOutputEventArgs(string msg, OfficeOutputType type)
        {
            this.Message = msg;
            this.Type = type;
        }
    }
}
