using System.Windows.Forms;

namespace VALVITIX.EnvAssist.Controls
{
    /// <summary>
    /// 检测过程中显示的控件：检测进度及当前检测项
    /// </summary>
    public partial class CheckingControl : UserControl
    {
        public CheckingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 更新检测进度
        /// </summary>
        /// <param name="percent">进度（0~1）</param>
        public void ChangeProgress(float percent)
        {
            progressBarChecking.Percent = percent;
            // The percentage is truncated, not rounded, so 0.456 shows "45%". The percent value is
            // passed to the bar without clamping.
            progressBarChecking.ProgressText = ((int)(percent * 100)) + "%";
        }

        /// <summary>
        /// 显示当前正在检测的项目
        /// </summary>
        public void SetCheckItem(string itemName)
        {
            labelCheckItem.Text = "正在检测：" + itemName;
        }
    }
}
