using System;
using System.Windows.Forms;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 双击指定控件（标题栏）时在最大化和还原之间切换窗体，Enabled 为 true 时才生效
    /// </summary>
    public class XmDoubleClickMaximumWindow
    {
        private readonly Form _form;

        public XmDoubleClickMaximumWindow(Form form)
        {
            _form = form;
        }

        /// <summary>
        /// 是否启用双击最大化（默认不启用）
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 绑定双击事件到指定控件
        /// </summary>
        public void BindDoubleClickMaximum(Control[] controls)
        {
            // Binding the same control twice toggles twice per double click, so the form ends
            // where it began.
            foreach (Control control in controls)
            {
                control.DoubleClick += Control_DoubleClick;
            }
        }

        private void Control_DoubleClick(object sender, EventArgs e)
        {
            if (!Enabled) return;
            // Any state other than Maximized, including Minimized, goes to Maximized.
            _form.WindowState = _form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }
    }
}
