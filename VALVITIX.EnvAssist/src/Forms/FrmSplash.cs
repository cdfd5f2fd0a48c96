using VALVITIX.Windows.Forms;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 启动环境检测主窗体前显示的启动窗体
    /// </summary>
    public partial class FrmSplash : FrmSplashBase
    {
        /// <summary>
        /// All layout, images and text come from the designer file.
        /// </summary>
        public FrmSplash()
        {
            InitializeComponent();
        }
    }
}
