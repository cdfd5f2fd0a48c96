using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TDLib.SimpleUpdate.Definitions;

namespace TDLib.SimpleUpdate.Forms
{
    /// <summary>
    /// 更新窗口：显示正在下载的更新包及其进度，更新结束后关闭
    /// </summary>
    public partial class FrmUpdate : Form
    {
        public FrmUpdate()
        {
            InitializeComponent();
        }

        private void FrmUpdate_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Updater.Instance.Context.AppName))
            {
                Text = Updater.Instance.Context.AppName + " - 自动更新";
            }
            Updater.Instance.PackageDownloadProgressChanged += Updater_PackageDownloadProgressChanged;
            Updater.Instance.UpdateFinished += Updater_UpdateFinished;
            Updater.Instance.BeginUpdate();
        }

        private void Updater_PackageDownloadProgressChanged(object sender, EventArgs e)
        {
            // 事件异步送达，包可能已下载完成：此时显示最后完成的包
            List<PackageInfo> packages = Updater.Instance.Context.Packages;
            // Progress events come on the UI thread, because the worker is started from Load. That
            // is why the controls are set directly.
            PackageInfo package = packages.Find(p => p.IsDownloading) ?? packages.FindLast(p => p.IsDownloaded);
            if (package == null) return;
            lblPackage.Text = "正在下载：" + package.FileName;
            // For example, 512 of 2048 bytes gives 25. The cap holds the bar at 100 when more
            // arrives than declared. A size of 0 shows 0.
            int percent = package.PackageSize > 0 ? (int)Math.Min(100, package.DownloadedSize * 100 / package.PackageSize) : 0;
            progressBar.Value = percent;
            lblProgress.Text = string.Format("{0} / {1} 字节（{2}%）", package.DownloadedSize, package.PackageSize, percent);
        }

        private void Updater_UpdateFinished(object sender, EventArgs e)
        {
            Close();
        }
    }
}
