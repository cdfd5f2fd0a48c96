/*
 * Static wrappers over MessageBox.Show that fix the caption, icon and buttons for each kind of
 * message. Every shortcut passes through the chain of Show overloads, each filling in one more
 * default. The chain ends at the owner overload, which turns text and caption into strings and
 * makes the single MessageBox call. Callers may pass any object.
 */
using System;
using System.Windows.Forms;

namespace VALVITIX.Windows.Dialogs
{
    public class MsgBox
    {
        /// <summary>
        /// 出现错误的对话框
        /// </summary>
        /// <param name="text">对话框显示的文本 ex.Message</param> 
        public static DialogResult Error(object text, Exception ex)
        {
            string msg = text.ToString();
            // The exception message and stack trace are each appended on their own line after the
            // text. With a null exception, only the text is shown.
            if (ex != null)
            {
                msg += "\r\n" + ex.Message;
                msg += "\r\n" + ex.StackTrace;
            }
            return MsgBox.Error(msg);
        }
        /// <summary>
        /// 出现错误的对话框
        /// </summary>
        /// <param name="text">对话框显示的文本 ex.Message</param> 
        public static DialogResult Error(object text)
        {
            // The Hand icon is the same value as MessageBoxIcon.Error.
            return Show(text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        /// <summary>
        /// 显示警告对话框
        /// </summary>	
        public static DialogResult Warning(object text)
        {
            return Show(text, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// 显示询问对话框(OKCancel)
        /// </summary>
        public static DialogResult Question(object text, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // Shows OK and Cancel buttons with the first button as default, so pressing Enter
            // returns OK.
            return MsgBox.Question(text, MessageBoxButtons.OKCancel, defaultButton);
        }
        /// <summary>
        /// 显示询问对话框(YesNo/OKCancel)
        /// </summary>
        public static DialogResult Question(object text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // Callers that pass YesNo get Yes or No back rather than OK or Cancel, and must
            // compare against those values.
            return Show(text, "询问", buttons, MessageBoxIcon.Question, defaultButton);
        }
        /// <summary>
        /// 显示提示对话框
        /// </summary>
        public static DialogResult Info(object text)
        {
            // Asterisk is the same value as MessageBoxIcon.Information.
            return Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// 显示对话框
        /// </summary>
        public static DialogResult Show(object text, object caption)
        {
            // Shows only an OK button, with the information icon added by the next overload.
            return MsgBox.Show(text, caption, MessageBoxButtons.OK);
        }
        /// <summary>
        /// 显示对话框
        /// </summary>
        public static DialogResult Show(object text, object caption, MessageBoxButtons buttons)
        {
            return MsgBox.Show(text, caption, buttons, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// 显示对话框
        /// </summary>
        public static DialogResult Show(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // Passes a null owner window to the final overload.
            return MsgBox.Show(null, text, caption, buttons, icon, defaultButton);
        }
        /// <summary>
        /// 显示对话框
        /// </summary>
        public static DialogResult Show(IWin32Window owner, object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // Because both start as empty strings, a null text or caption shows as blank. Any
            // other object shows its ToString result; for example, the integer 5 shows as "5".
            string msg = string.Empty, title = string.Empty;
            if (text != null)
            {
                msg = text.ToString();
            }
            if (caption != null)
            {
                title = caption.ToString();
            }
            // This is the only place a box is shown, and its result passes unchanged back through
            // every wrapper.
            return MessageBox.Show(owner, msg, title, buttons, icon, defaultButton);
        }
    }
}
