using System;
using VALVITIX.Windows.Forms;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 程序启动时显示的小启动窗体，窗体本身由 SplashFormHelper 在独立线程中显示
    /// </summary>
    public partial class FrmSplashMini : FrmSplashBase
    {
        /// <summary>
        /// 用户关闭启动窗体时触发（调用 CloseSplash 关闭时不触发）
        /// </summary>
        public static event EventHandler OnClosedByUser;

        public FrmSplashMini()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示启动窗体
        /// </summary>
        public static void ShowSplash()
        {
            // The callback flag is true only when CloseSplash closed the form. Any other close
            // raises OnClosedByUser.
            SplashFormHelper.ShowSplash<FrmSplashMini>(closedByCloseSplash =>
            {
                if (!closedByCloseSplash)
                {
                    // The event is static, so it has no instance to pass and the sender is null.
                    OnClosedByUser?.Invoke(null, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// 设置启动窗体上的提示文字
        /// </summary>
        public static void SetSplashTip(string tip)
        {
            SplashFormHelper.SetTip(tip);
        }

        /// <summary>
        /// 关闭启动窗体
        /// </summary>
        public static void CloseSplash()
        {
            SplashFormHelper.CloseSplash();
        }
    }
}
