using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VALVITIX.EnvAssist.Definitions;
using VALVITIX.EnvAssist.Definitions.Solutions;

namespace VALVITIX.EnvAssist.Controls
{
    /// <summary>
    /// 检测完成后显示的控件：异常数量、每个检测包一行（PackageControlItem）、重新检测及全部安装按钮
    /// </summary>
    public partial class CheckResultControl : UserControl
    {
        /// <summary>
        /// Each action stays null until its setter is called, and the matching button does nothing
        /// until then.
        /// </summary>
        private Action _recheckAction = null;
        private Action _oneKeyInstallAction = null;
        private Action<PackageControlItem, PackageInfo> _installButtonClicked = null;

        public CheckResultControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置异常（未安装、版本不符、已损坏）的包数量
        /// </summary>
        public void SetErrorPackageCount(int count)
        {
            // Zero and negative counts both show the normal message.
            if (count > 0)
            {
                labelErrorCount.ForeColor = System.Drawing.Color.OrangeRed;
                labelErrorCount.Text = "发现 " + count + " 项异常，请点击“全部安装”进行修复";
            }
            else
            {
                labelErrorCount.ForeColor = System.Drawing.Color.MediumSeaGreen;
                labelErrorCount.Text = "运行环境正常";
            }
        }

        /// <summary>
        /// 添加一个检测包，显示其检测结果
        /// </summary>
        public void AddPackage(PackageInfo packageInfo)
        {
            var item = CreatePackageItem(packageInfo);
            // 处理函数在点击时读取，可在添加之后再设置
            item.InstallButtonClicked = () => _installButtonClicked?.Invoke(item, packageInfo);
            // New rows take the current width here. Later panel resizes update every row in
            // flowLayoutPanelPackages_Resize.
            item.Width = GetItemWidth(item);
            flowLayoutPanelPackages.Controls.Add(item);
        }

        /// <summary>
        /// 按包的状态、版本、说明和解决方案建一行（检测结果与更新提示共用）
        /// </summary>
        public static PackageControlItem CreatePackageItem(PackageInfo packageInfo)
        {
            var item = new PackageControlItem(packageInfo.Name);
            // 一键安装按 Tag 取回每行对应的包
            item.Tag = packageInfo;
            item.SetPackageState(packageInfo);
            item.SetLocalVersion(packageInfo.GetLocalVersion());
            // A non-empty RequiredVersionDesc replaces the server version in the second version
            // column.
            item.SetServerVersion(string.IsNullOrEmpty(packageInfo.RequiredVersionDesc) ? packageInfo.GetServerVersion() : packageInfo.RequiredVersionDesc);
            item.SetLblDescription(packageInfo.Description ?? string.Empty);
            item.SetDescription(packageInfo.Description);
            item.ClearDownloadProgress();

            // The order matters. A package with no solutions shows NoOperation. After that only
            // the first solution's type is checked, so a Visit package shows Visit even when
            // IsMatched would be true.
            if (packageInfo.Solutions == null || packageInfo.Solutions.Count == 0)
                item.SetButtonState(PackageFixState.NoOperation, 1f);
            else if (packageInfo.Solutions[0].Type == SolutionType.Visit)
                item.SetButtonState(PackageFixState.Visit, 1f);
            else if (packageInfo.IsMatched())
                item.SetButtonState(PackageFixState.Completed, 1f);
            else
                item.SetButtonState(PackageFixState.Download, 1f);
            return item;
        }

        /// <summary>
        /// 设置“重新检测”按钮执行的动作
        /// </summary>
        public void SetRecheckAction(Action action)
        {
            _recheckAction = action;
        }

        /// <summary>
        /// 设置“全部安装”按钮执行的动作
        /// </summary>
        public void SetOneKeyInstallAction(Action action)
        {
            _oneKeyInstallAction = action;
        }

        /// <summary>
        /// 设置每个包的安装按钮被点击时执行的动作
        /// </summary>
        public void SetInstallButtonClicked(Action<PackageControlItem, PackageInfo> action)
        {
            _installButtonClicked = action;
        }

        /// <summary>
        /// 按显示顺序获取所有包控件
        /// </summary>
        public List<PackageControlItem> GetPackageItems()
        {
            // Rows are read back from the panel's controls, and any control that is not a
            // PackageControlItem is skipped.
            return flowLayoutPanelPackages.Controls.OfType<PackageControlItem>().ToList();
        }

        public void SetOneInstallButtonText(string text)
        {
            buttonOneKeyInstall.Text = text;
        }

        public void SetMainTip(string tip)
        {
            labelMainTip.Text = tip;
        }

        private void buttonRecheck_Click(object sender, EventArgs e)
        {
            _recheckAction?.Invoke();
        }

        private void buttonOneKeyInstall_Click(object sender, EventArgs e)
        {
            _oneKeyInstallAction?.Invoke();
        }

        private void flowLayoutPanelPackages_Resize(object sender, EventArgs e)
        {
            foreach (Control item in flowLayoutPanelPackages.Controls)
            {
                item.Width = GetItemWidth(item);
            }
        }

        /// <summary>
        /// 每行占满列表宽度，并为竖直滚动条留出位置
        /// </summary>
        private int GetItemWidth(Control item)
        {
            // For example, an 800-pixel client width, no padding, a 3-pixel margin on each side
            // and a 17-pixel scroll bar give 800 - 0 - 6 - 17 = 777. The scroll bar width is
            // subtracted whether or not a scroll bar is shown.
            return flowLayoutPanelPackages.ClientSize.Width - flowLayoutPanelPackages.Padding.Horizontal - item.Margin.Horizontal - SystemInformation.VerticalScrollBarWidth;
        }
    }
}
