/*
 * Wraps MessageBox.Show in static helpers, each with a fixed caption and icon for one kind of
 * message: error, warning, question or information. Every overload funnels into the owner-taking
 * Show, which turns text and caption into strings and returns the button the user picked.
 */
using System;
using System.Windows.Forms;

namespace VALVITIX.Windows.Dialogs
{
    class MsgBox
    {
        /// <summary>
        /// Appends the exception's message and stack trace on their own lines under the given text;
        /// with a null exception only the text is shown.
        /// </summary>
        public static DialogResult Error(object text, Exception ex)
        {
            string message = text.ToString();
            if (ex != null)
            {
                message += "\r\n" + ex.Message;
                message += "\r\n" + ex.StackTrace;
            }
            return Error(message);
        }
        public static DialogResult Error(object text)
        {
            return Show(text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public static DialogResult Warning(object text)
        {
            return Show(text, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Defaults to OK and Cancel; the other overload lets the caller choose buttons such as
        /// Yes/No.
        /// </summary>
        public static DialogResult Question(object text, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return Question(text, MessageBoxButtons.OKCancel, defaultButton);
        }
        public static DialogResult Question(object text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return Show(text, "询问", buttons, MessageBoxIcon.Question, defaultButton);
        }
        public static DialogResult Info(object text)
        {
            return Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static DialogResult Show(object text, object caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }
        public static DialogResult Show(object text, object caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.Information);
        }
        /// <summary>
        /// A null owner shows the box the same way as the overloads that take no owner.
        /// </summary>
        public static DialogResult Show(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return Show(null, text, caption, buttons, icon, defaultButton);
        }
        public static DialogResult Show(IWin32Window owner, object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            string message = string.Empty;
            string title = string.Empty;
            // Null text or caption is shown as an empty string; any other object shows its
            // ToString result.
            if (text != null)
            {
                message = text.ToString();
            }

            if (caption != null)
            {
                title = caption.ToString();
            }
            return MessageBox.Show(owner, message, title, buttons, icon, defaultButton);
        }
    }
}
