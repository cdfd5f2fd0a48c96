using System;
using System.Windows.Forms;
using VALVITIX.EnvAssist.Forms;

namespace VALVITIX.EnvAssist.Controls
{
    /// <summary>
    /// 标题栏上的“工具箱”按钮，点击后列出常用工具
    /// </summary>
    public partial class CtrlToolbox : UserControl
    {
        /// <summary>
        /// Each toolbox creates its own MainBusiness, and uses it only to show the toolbox menu for
        /// this control.
        /// </summary>
        private MainBusiness _mainBusiness = new MainBusiness();

        public CtrlToolbox()
        {
            InitializeComponent();
        }

        private void labelToolbox_Click(object sender, EventArgs e)
        {
            _mainBusiness.ShowToolboxContextMenuStrip(this);
        }
    }
}
