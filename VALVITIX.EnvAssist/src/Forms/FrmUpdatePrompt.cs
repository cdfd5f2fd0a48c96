using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using VALVITIX.AppSettings;
using VALVITIX.EnvAssist.Controls;
using VALVITIX.EnvAssist.Definitions;
using VALVITIX.Windows.Forms;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 组件更新提示：列出版本不符或已损坏的已安装组件，可逐个安装，或稍后提醒
    /// </summary>
    public partial class FrmUpdatePrompt : FrmBase
    {
        private MainBusiness _mainBusiness;

        public FrmUpdatePrompt(List<PackageInfo> packages, MainBusiness mainBusiness)
        {
            InitializeComponent();
            _mainBusiness = mainBusiness;
            // Selecting index 0 in a DropDownList keeps SelectedIndex valid.
            // buttonRemindLater_Click uses it to index its day array.
            this.comboBoxDays.SelectedIndex = 0;

            foreach (var package in packages)
            {
                var item = CheckResultControl.CreatePackageItem(package);
                item.InstallButtonClicked = () =>
                {
                    // Clicks on a package that is already being fixed are ignored.
                    if (!package.IsRunning)
                        _mainBusiness.FixPackage(package, item);
                };
                this.flowLayoutPanelPackages.Controls.Add(item);
            }

            _mainBusiness.FixStateChanged += mainBusiness_FixStateChanged;
            _mainBusiness.PackageControlItemStateChanged += mainBusiness_PackageControlItemStateChanged;
            // Detach on close so MainBusiness no longer holds this form or updates its controls
            // after disposal.
            this.FormClosed += (s, e) =>
            {
                _mainBusiness.FixStateChanged -= mainBusiness_FixStateChanged;
                _mainBusiness.PackageControlItemStateChanged -= mainBusiness_PackageControlItemStateChanged;
            };
        }

        /// <summary>
        /// 安装进度
        /// </summary>
        void mainBusiness_FixStateChanged(object sender, FixStateChangedEventArgs e)
        {
            var item = e.PackageControl as PackageControlItem;
            if (item == null) return;
            // FixPackage raises these events on its worker thread. The item is only touched inside
            // RunTaskInvoke.
            RunTaskInvoke(() =>
            {
                if (e.State == PackageFixState.Downloading)
                    item.SetDownloadProgress(e.Progress, e.Total);
                else if (e.State == PackageFixState.Completed || e.State == PackageFixState.Error)
                    item.SetPackageState(e.PackageInfo);
                item.SetButtonState(e.State, e.GetPercent());
            });
        }

        /// <summary>
        /// 安装后重新检测的结果
        /// </summary>
        void mainBusiness_PackageControlItemStateChanged(object sender, PackageControlItemStateChangedEventArgs e)
        {
            var item = e.PackageControl as PackageControlItem;
            if (item == null) return;
            RunTaskInvoke(() =>
            {
                item.SetPackageState(e.PackageInfo);
                item.ClearDownloadProgress();
                item.SetLocalVersion(e.PackageInfo.GetLocalVersion());
            });
        }

        /// <summary>
        /// 稍后提醒：记下当前时间和间隔天数，到期前不再检测
        /// </summary>
        private void buttonRemindLater_Click(object sender, EventArgs e)
        {
            // The array order must match the combo items: index 2 ("7天后") gives 7.
            var days = new[] { 1, 3, 7, 30 }[this.comboBoxDays.SelectedIndex];
            // A fixed format with the invariant culture keeps the stored text independent of
            // regional settings.
            UserConfigStorage.Instance.SetValue("NowTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            UserConfigStorage.Instance.SetValue("RemindDaysAfter", days);
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
