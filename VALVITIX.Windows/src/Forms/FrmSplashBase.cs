/*
 * Shows a centred, borderless splash window without a title bar. SetLoadingText replaces the
 * loading caption (initially "正在加载...") through the base class's RunTaskInvoke, and SetProgress
 * does nothing unless a subclass overrides it.
 */
using System.Windows.Forms;

namespace VALVITIX.Windows.Forms
{
    public partial class FrmSplashBase : FrmStyleBase
    {
        public FrmSplashBase()
        {
            InitializeComponent();
            this.EnableShadow(); this.StartPosition = FormStartPosition.CenterScreen;
            this.TitleVisible = false;
            this.IsShowFormBorder = false;
        }

        /// <summary>
        /// 设置 加载项 显示的文字
        /// </summary>
        public void SetLoadingText(string text)
        {
            base.RunTaskInvoke(
                () =>
                {
                    // transLabel1 is the designer's loading-text label at (120, 106).
                    this.transLabel1.ControlText = text;
                }); 
        }

        /// <summary>
        /// 设置 进度指针
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetProgress(double value)
        {
            
        }
    }
}
