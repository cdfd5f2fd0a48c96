using System.Windows.Forms;

namespace TDLib.SimpleUpdate.Outers.UIs
{
    /// <summary>
    /// 不显示窗体的消息循环：窗体不设为 MainForm，因此不会被显示；窗体关闭时消息循环结束
    /// </summary>
    public class XmApplicationContextInvisiable : ApplicationContext
    {
        private readonly Form _form;

        public XmApplicationContextInvisiable(Form form)
        {
            _form = form;
            // Application.Run returns only when this form closes. A form that is never closed
            // keeps the loop running until the process exits.
            _form.FormClosed += (sender, e) => ExitThread();
        }
    }
}
