/*
 * Provides one-call message dialogs for information, warnings, errors, confirmations and yes/no
 * questions. Each helper picks a fixed caption, icon and button set, and all of them end in
 * ShowInternal. ShowInternal copies the arguments into an XmTaskDialogInfo, shows a new
 * XmTaskDialog and returns the DialogResult it reports. XmTaskDialogCommandButtonInfo entries
 * describe extra command buttons with an image, heading, result and click handler. Only the Error
 * overloads with detail text, and ShowInternal, pass them on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;

namespace VALVITIX.Windows.Dialogs
{
    /// <summary>
    /// XmForm.HTaskDialog任务框用到的信息结构体
    /// </summary>
    public class XmTaskDialogInfo
    {
        /// <summary>
        /// 设置对话框主窗体。
        /// </summary>
        public IWin32Window Owner;
        /// <summary>
        /// 设置对话框显示的说明文字。
        /// </summary>
        public string Text;
        /// <summary>
        /// 设置对话框的标题文字。
        /// </summary>
        public string Caption;
        /// <summary>
        /// 对话框的详细错误信息。
        /// </summary>
        public string ErrorText;
        /// <summary>
        /// 设置对话框的按钮样式。
        /// </summary>
        public MessageBoxButtons Buttons;
        /// <summary>
        /// 自定义按钮的文本（不会同步到指定的按钮返回值，而且在Buttons赋值的时候才会应用这些自定义文本）。
        /// </summary>
        public Dictionary<DialogResult, string> ButtonsCustomText;
        /// <summary>
        /// 设置对话框的图标。
        /// </summary>
        public MessageBoxIcon Icon;
        /// <summary>
        /// 设置对话框的默认的按钮
        /// </summary>
        public MessageBoxDefaultButton DefaultButton;

        //以下是XmTaskDialog新增的特性
        /// <summary>
        /// 自定义的命令按钮组
        /// </summary>
        public XmTaskDialogCommandButtonInfo[] CommandButtons;
    }

    /// <summary>
    /// XmForm.HTaskDialog任务框命令按钮用到的信息结构体
    /// </summary>
    public class XmTaskDialogCommandButtonInfo
    {
        /// <summary>
        /// 按钮标题图片
        /// </summary>
        public Image HeaderImage;
        /// <summary>
        /// 按钮标题
        /// </summary>
        public string HeaderText;
        /// <summary>
        /// 按钮返回值
        /// </summary>
        public DialogResult ButtonDialogResult;
        /// <summary>
        /// 按钮被单击时触发的事件
        /// </summary>
        public EventHandler ButtonClicked;
    }

    /// <summary>
    /// 消息框
    /// </summary>
    public static class MsgBoxEx
    {
        #region Info 提示信息框

        /// <summary>
        /// 显示带有提示信息图标的提示信息框。
        /// </summary>
        /// <param name="text">提示信息框要显示的文本。</param>
        /// <param name="title">提示信息框的标题。</param>
        /// <returns></returns>
        public static DialogResult Info(object text, object title, Form owner = null)
        {
            // Shows an OK-only box with the asterisk icon. owner may be null and is passed on as
            // it is.
            return MsgBoxEx.Info(owner, text, title, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示带有提示信息图标的提示信息框。
        /// </summary>
        /// <param name="text">提示信息框要显示的文本。</param>
        /// <returns></returns>
        public static DialogResult Info(object text, Form owner = null)
        {
            // Supplies the fixed information caption; otherwise this behaves like the overload
            // above.
            return MsgBoxEx.Info(text, "提示信息", owner);
        }

        /// <summary>
        /// 显示只带有确定按钮的信息框。
        /// </summary>
        /// <param name="owner">信息框的所有者窗体。</param>
        /// <param name="text">信息框要显示的文本。</param>
        /// <param name="title">信息框的标题。</param>
        /// <param name="icon">信息框的图标。</param>
        /// <param name="defaultButton">指定默认的按钮。</param>
        /// <returns></returns>
        public static DialogResult Info(IWin32Window owner, object text, object title, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // errorText is an empty string here, while Confirm and Question pass null.
            return ShowInternal(owner, text, title, string.Empty, MessageBoxButtons.OK, icon, defaultButton);
        }

        #endregion

        #region Warning 警告信息框

        /// <summary>
        /// 显示带有警告信息图标的警告信息框。
        /// </summary>
        /// <param name="text">警告信息框要显示的文本。</param>
        /// <returns></returns>
        public static DialogResult Warning(object text, Form owner = null)
        {
            // A warning uses the Info path with the exclamation icon and a fixed warning caption;
            // only OK is shown.
            return MsgBoxEx.Info(owner, text, "警告信息", MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        #endregion

        #region Error 错误信息框

        /// <summary>
        /// 消息框：显示带有错误信息图标的错误信息框。
        /// </summary>
        /// <param name="text">错误信息框要显示的文本。</param>
        /// <param name="ex">要显示其详细信息的异常。</param>
        /// <returns></returns>
        public static DialogResult Error(object text, Exception ex, Form owner = null, XmTaskDialogCommandButtonInfo[] commandButtons = null)
        {
            // Builds a three-line detail text (message, exception type and stack trace) that the
            // string overload passes to the dialog as ErrorText.
            StringBuilder sbDetail = new StringBuilder();
            if (ex != null)
            {
                sbDetail.AppendLine("[异常信息]：" + ex.Message);
                sbDetail.AppendLine("[异常类型]：" + ex.GetType());
                // StackTrace is null for an exception that was never thrown. The concatenation
                // then leaves nothing after the label.
                sbDetail.AppendLine("[调用堆栈]：" + ex.StackTrace);
            }
            else
            {
                // A null exception still yields one fixed line, so this overload always sends
                // detail text.
                sbDetail.AppendLine("发生严重异常，未保留任何堆栈信息");
            }
            return Error(text, sbDetail.ToString(), owner, commandButtons);
        }

        /// <summary>
        /// 消息框：显示带有错误信息图标的错误信息框。
        /// </summary>
        /// <param name="text">错误信息框要显示的文本。</param>
        /// <param name="erroMsg">错误信息。</param>
        /// <returns></returns>
        public static DialogResult Error(object text, string erroMsg, Form owner = null, XmTaskDialogCommandButtonInfo[] commandButtons = null)
        {
            // No defaultButton is passed, so ShowInternal's default of Button2 applies while only
            // OK is shown.
            return MsgBoxEx.ShowInternal(owner, text, "错误信息", erroMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand, commandButtons: commandButtons);
        }

        /// <summary>
        /// 消息框：显示带有错误信息图标的错误信息框。
        /// </summary>
        /// <param name="text">错误信息框要显示的文本。</param>
        /// <returns></returns>
        public static DialogResult Error(object text, Form owner = null)
        {
            // This Error form has no detail text. It reuses Info with the hand icon and a fixed
            // error caption.
            return MsgBoxEx.Info(owner, text, "错误信息", MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        #endregion

        #region Confire/Question 询问信息框（可按Esc键进行取消）

        /// <summary>
        /// 显示带有是否（取消时可按Esc进行快捷取消）操作并伴有询问图标的对话框
        /// </summary>
        /// <param name="text">消息框内显示的信息文本。</param>
        /// <param name="defaultButton">指定默认的按钮。</param>
        /// <returns></returns>
        public static DialogResult Confirm(object text, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2)
        {
            // A null owner resolves to the Form overload below, because null converts to Form but
            // not to the enum.
            return Confirm(text, null, defaultButton);
        }

        /// <summary>
        /// 显示带有是否（取消时可按Esc进行快捷取消）操作并伴有询问图标的对话框
        /// </summary>
        /// <param name="text">消息框内显示的信息文本。</param>
        /// <param name="owner">消息框的所有者窗体。</param>
        /// <param name="defaultButton">指定默认的按钮。</param>
        /// <returns></returns>
        public static DialogResult Confirm(object text, Form owner, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2)
        {
            // Shows OK and Cancel, with Cancel as the default button unless the caller picks
            // another.
            return ShowInternal(owner, text, "询问信息", null, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, defaultButton);
        }

        /// <summary>
        /// 显示带有是否操作并伴有询问图标的对话框
        /// </summary>
        /// <param name="text">要在消息框内显示的信息文本。</param>
        /// <param name="defaultButton">指定默认的按钮。</param>
        /// <returns></returns>
        public static DialogResult Question(object text, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2)
        {
            return Question(text, null, defaultButton);
        }

        /// <summary>
        /// 显示带有是否操作并伴有询问图标的对话框
        /// </summary>
        /// <param name="text">要在消息框内显示的信息文本。</param>
        /// <param name="owner">消息框的所有者窗体。</param>
        /// <param name="defaultButton">指定默认的按钮。</param>
        /// <returns></returns>
        public static DialogResult Question(object text, Form owner, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2)
        {
            // Shows Yes and No, with No as the default button unless another is given.
            return ShowInternal(owner, text, "询问信息", null, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
        }

        #endregion

        /// <summary>
        /// 内部函数仅提供本类里面的几个形式的重载
        /// </summary>
        public static DialogResult ShowInternal(IWin32Window owner, object text, object caption, string errorText, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2, XmTaskDialogCommandButtonInfo[] commandButtons = null, Dictionary<DialogResult, string> buttonsCustomText = null)
        {
            // This is the only entry point that sets buttonsCustomText; every helper above leaves
            // it null.
            XmTaskDialogInfo info = new XmTaskDialogInfo();
            info.Owner = owner;
            // A null text or caption becomes an empty string. Other objects are shown through
            // ToString; for example, the number 42 becomes "42".
            info.Text = text == null ? string.Empty : text.ToString();
            info.Caption = caption == null ? string.Empty : caption.ToString();
            // errorText is copied unchanged, so null and empty each reach the dialog as they were
            // given.
            info.ErrorText = errorText;
            info.Buttons = buttons;
            info.Icon = icon;
            info.DefaultButton = defaultButton;
            info.CommandButtons = commandButtons;
            info.ButtonsCustomText = buttonsCustomText;
            return ShowInternal(info);
        }

        /// <summary>
        /// This overload is chosen over the public one by its single XmTaskDialogInfo argument.
        /// </summary>
        private static DialogResult ShowInternal(XmTaskDialogInfo info)
        {
            // The using block disposes the form after ShowTaskDialog returns, so each call creates
            // a new dialog.
            using (XmTaskDialog form = new XmTaskDialog())
            {
                return form.ShowTaskDialog(info);
            }
        }
    }
}
