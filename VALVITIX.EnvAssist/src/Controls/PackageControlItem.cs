/*
 * A list row that shows one package: its name, an install status, local and server versions, a
 * download size and an action button drawn as a progress bar. Callers push data in through
 * SetPackageState, SetButtonState and SetDownloadProgress, and a left mouse-down on the button
 * invokes the InstallButtonClicked delegate. Clicking anywhere on the row highlights it and clears
 * the highlight on sibling rows. The PackageInfo stored by SetPackageState is read later by the
 * hover handlers and the fix-tool launcher, so SetPackageState must run before the user can hover
 * or click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VALVITIX.EnvAssist.Definitions;
using VALVITIX.EnvAssist.Definitions.Solutions;

 namespace VALVITIX.EnvAssist.Controls
{
    public partial class PackageControlItem : UserControl,IErrorInfo
    {
       
        /// <summary>
        /// Fraction (0 to 1) last drawn by SetDownloadProgress; reset to zero when SetButtonState
        /// enters the Download state.
        /// </summary>
        float lastProgressValue = 0f;
        /// <summary>
        /// Holds the last state passed to SetButtonState, including states it has no branch for.
        /// </summary>
        PackageFixState _curButtonState = PackageFixState.Download;
        public PackageFixState CurButtonState
        {
            get { return _curButtonState; }
        }
        private PackageInfo _curPackageInfo = null;

        public string PackageName
        {
            get { return labelPackageName.Text; }
            set { labelPackageName.Text = value; }
        }
        /// <summary>
        /// 安装按钮被点击时调用的函数
        /// </summary>
        public Action InstallButtonClicked = null;
        /// <summary>
        /// The designer already wires lblDesc's Click to PackageControlItem_Click, so it is left
        /// out of this array; every other listed child forwards its clicks the same way so the
        /// whole row acts as one click target.
        /// </summary>
        public PackageControlItem(string packageName)
        {
            InitializeComponent();
            this.customProgressBarState.ForeCorners = VALVITIX.Windows.Controls.XmProgressBarEx.CornerType.None;
            this.customProgressBarState.BackCorners = VALVITIX.Windows.Controls.XmProgressBarEx.CornerType.None;
            this.PackageName = packageName;

            Control[] arrCtl = { panel1, panel2, panel3, panel4, transPanelIcon, labelPackageName, labelError, labelPackageLocalVersion, labelPackageServerVersion, labelSize,tableLayoutPanel1 };
            foreach(var item in arrCtl)
            {
                item.Click += new EventHandler(PackageControlItem_Click);
            }
        }

        private void PackageControlItem_Click(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                // GetType() is compared exactly, so sibling rows are only deselected when the
                // parent is exactly a Panel or a FlowLayoutPanel; subclasses of either skip the
                // loop, though this row still becomes selected.
                if (this.Parent.GetType() == typeof(Panel) || this.Parent.GetType() == typeof(FlowLayoutPanel))
                {
                    // FlowLayoutPanel derives from Panel, so this cast succeeds for both accepted
                    // parent types.
                    Panel parent = this.Parent as Panel;
                    for (int i = 0; i < parent.Controls.Count; i++)
                    {
                        PackageControlItem ctl = parent.Controls[i] as PackageControlItem;
                        if (ctl != null && ctl != this)
                        {
                            ctl.SetPackageSelected(false);
                        }
                    }
                }
            }

            SetPackageSelected(true);
        }

        public void SetPackageState(PackageInfo packageInfo)
        {
            labelFix.Visible = false;
            lblDesc.Visible = true;
            // Checks run in order: not installed, then version mismatch, then integrity; a package
            // failing both version and integrity shows only the version status and never offers
            // the fix link.
            if (packageInfo.IsInstalled)
            {
                if (!packageInfo.IsVersionMatch)
                {
                    this.labelError.ForeColor = System.Drawing.Color.OrangeRed;
                    this.labelPackageName.Text = packageInfo.Name;
                    this.labelError.Visible = true;
                    this.labelError.Text = "版本不符";
                }
                else if (!packageInfo.IsIntegrityMatch)
                {
                    this.labelError.ForeColor = System.Drawing.Color.OrangeRed;
                    this.labelPackageName.Text = packageInfo.Name;
                    this.labelError.Visible = true;
                    this.labelError.Text = "已损坏";
                    // The fix link replaces lblDesc in the same spot, so the two are toggled
                    // together.
                    if(!string.IsNullOrWhiteSpace(packageInfo.FixTool))
                    {
                        labelFix.Visible = true;
                        lblDesc.Visible = false; 
                    }
                }
                else
                {
                    this.labelError.ForeColor = System.Drawing.Color.MediumSeaGreen;
                    this.labelPackageName.Text = packageInfo.Name;
                    this.labelError.Visible = true;
                    this.labelError.Text = "正常";
                }
            }
            else
            {
                this.labelError.ForeColor = System.Drawing.Color.OrangeRed;
                this.labelPackageName.Text = packageInfo.Name;
                this.labelError.Visible = true;
                this.labelError.Text = "未安装";
            }

            _curPackageInfo = packageInfo;
        }

        public void SetLocalVersion(string ver)
        {
            string valVer = "未知";
            if (!string.IsNullOrWhiteSpace(ver))
            {
                valVer = ver;
            }
            this.labelPackageLocalVersion.Text = valVer;
        }


        /// <summary>
        /// Unlike SetLocalVersion, only null falls back to the placeholder; an empty or blank
        /// string is shown as is.
        /// </summary>
        public void SetServerVersion(string ver)
        {
            string valVer = "未知";
            if (ver != null)
            {
                valVer = ver;
            }
            this.labelPackageServerVersion.Text = valVer;
        }

        /// <summary>
        /// Percent is treated as a fraction where 1 means a full bar; negative input is clamped to
        /// 0.
        /// </summary>
        public void SetButtonState(PackageFixState type, float percent)
        {
            if (percent < 0f)
                percent = 0f;
            if (type == PackageFixState.Download)
            {
                // A new download starts the drawn progress from zero again.
                this.lastProgressValue = 0f;
                this.customProgressBarState.Percent = percent;
                this.customProgressBarState.ProgressText = "下载";
                this.toolTip1.SetToolTip(this.customProgressBarState, "点击下载");
            }
            else if (type == PackageFixState.Downloading)
            {
                // A zero or negative fraction is drawn as a full bar rather than an empty one.
                this.customProgressBarState.Percent = percent <= 0 ? 1f : percent;
                this.customProgressBarState.ProgressText = "下载中";
                // ChangeToolTip only calls SetToolTip when the text differs, since this state can
                // be set repeatedly during a download.
                this.ChangeToolTip(this.customProgressBarState, "正在下载，请稍后");
            }
            else if (type == PackageFixState.WaittingForInstall)
            {
                this.customProgressBarState.Percent = 1f;
                this.customProgressBarState.ProgressText = "等待安装";
                this.toolTip1.SetToolTip(this.customProgressBarState, "等待安装");
            }
            else if (type == PackageFixState.Visit)
            {
                this.customProgressBarState.Percent = 1f;
                this.customProgressBarState.ProgressText = "下载";
                this.toolTip1.SetToolTip(this.customProgressBarState, "点击查看帮助信息");
            }
            else if (type == PackageFixState.Error)
            {
                // This branch ignores percent and keeps whatever fill the bar already had; the
                // tooltip shows ErrorInfo's message only when ErrorInfo has been set.
                this.customProgressBarState.ProgressText = "修复失败";
                if(ErrorInfo != null)
                    this.toolTip1.SetToolTip(this.customProgressBarState,ErrorInfo.Message);
            }
            else if (type == PackageFixState.Installing)
            {
                this.customProgressBarState.Percent = percent;
                this.customProgressBarState.ProgressText = "安装中";
                this.toolTip1.SetToolTip(this.customProgressBarState, "正在安装，请稍后");
            }
            else if (type == PackageFixState.Completed)
            {
                this.customProgressBarState.Percent = 1f;
                this.customProgressBarState.ProgressText = "完成";
                this.toolTip1.SetToolTip(this.customProgressBarState, "完成");
            }
            else if (type == PackageFixState.Md5Checking)
            {
                this.customProgressBarState.Percent = percent;
                this.customProgressBarState.ProgressText = "文件校验中";
                this.toolTip1.SetToolTip(this.customProgressBarState, "文件校验中");
            }
            else if (type == PackageFixState.NoOperation)
            {
                this.customProgressBarState.Percent = 1f;
                this.customProgressBarState.ProgressText = "无";
                this.toolTip1.SetToolTip(this.customProgressBarState, "");
            }
            else if (type == PackageFixState.ReInstall)
            {
                this.customProgressBarState.Percent = 1f;
                this.customProgressBarState.ProgressText = "重新安装";
                this.toolTip1.SetToolTip(this.customProgressBarState, "点击重新安装");
            }
            else if (type == PackageFixState.UnInstalling)
            {
                this.customProgressBarState.Percent = 1f;
                this.customProgressBarState.ProgressText = "正在卸载";
                this.toolTip1.SetToolTip(this.customProgressBarState, "正在卸载");
            }
            _curButtonState = type;
        }

        /// <summary>
        /// Compares the current tooltip with the new one and skips SetToolTip when they are equal.
        /// </summary>
        private void ChangeToolTip(Control control,string tip)
        {
            string curTip = toolTip1.GetToolTip(control);
            if(curTip != tip)
            {
                toolTip1.SetToolTip(control, tip);
            }
        }

       

        /// <summary>
        /// The size label is refreshed on every call, even when totalBytes is zero or less, and
        /// only the bar is skipped then. The bar is redrawn only when progress has moved at least
        /// 0.01 past the last drawn value, e.g. with 200 MB total, 1 MB (0.005) leaves the bar as
        /// is while 3 MB (0.015) redraws it.
        /// </summary>
        public void SetDownloadProgress(long curBytes,long totalBytes)
        {
            this.labelSize.Text = string.Format("{0}/{1}", this.SizeToDescription(curBytes), this.SizeToDescription(totalBytes));
            if (totalBytes <= 0)
                return;
            float nowProgress = (float)((double)curBytes / totalBytes);
            if (nowProgress - this.lastProgressValue >= 0.01)
            {
                this.customProgressBarState.Percent = nowProgress;
                this.lastProgressValue = nowProgress;
            }
        }

        /// <summary>
        /// Thresholds are strict, so exactly 1024 bytes prints as "1024.00B" while 1536 prints as
        /// "1.50KB". The number always has two decimals, formatted with the current culture's
        /// separator.
        /// </summary>
        private string SizeToDescription(double size)
        {
            double realSize = 0;
            string strSize = "";
            // 1024*1024*1024 is 1073741824, which still fits in an int, so this constant does not
            // overflow.
            if (size > 1024 * 1024 * 1024)
            {
                realSize = size / 1024.0 / 1024 / 1024;
                strSize = "GB";
            }
            else if (size > 1024 * 1024)
            {
                realSize = size / 1024.0 / 1024;
                strSize = "MB";
            }
            else if (size > 1024)
            {
                realSize = size / 1024.0;
                strSize = "KB";
            }
            else
            {
                realSize = size;
                strSize = "B";
            }
            return realSize.ToString("0.00") + strSize;
        }

        public void ClearDownloadProgress()
        {
            this.labelSize.Text = string.Empty;
        }

        public void ClearVersion()
        {
            this.labelPackageLocalVersion.Text = string.Empty;
        }

        public void SetDescription(string desc)
        {
            this.toolTip1.SetToolTip(this.labelPackageName, desc);
        }

        /// <summary>
        /// The selected grey matches the separator colour panel2 uses; deselection takes the
        /// parent's background, or white when there is no parent.
        /// </summary>
        public void SetPackageSelected(bool selected)
        {
            if (selected)
            {
                this.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
            }
            else
            {
                if(this.Parent != null)
                {
                    this.BackColor = this.Parent.BackColor;
                }
                else
                {
                    this.BackColor = System.Drawing.Color.White;
                }
            }
        }

        /// <summary>
        /// The text is cut to fit 300 pixels; the full description goes into the tooltip only when
        /// it was shortened.
        /// </summary>
        public void SetLblDescription(string desc)
        {
            this.lblDesc.Text = GetShorterText(desc, lblDesc.Font, 300);
            if (this.lblDesc.Text != desc)
            {
                ChangeToolTip(lblDesc, desc);
            }
        }

        /// <summary>
        /// Drops one character at a time from the end and appends "..." until the measured width
        /// fits. If even "..." alone is wider than maxWidth, the loop ends and the full text is
        /// returned unchanged.
        /// </summary>
        private string GetShorterText(string text,Font font,int maxWidth)
        {
            int realW = TextRenderer.MeasureText(text, font).Width;
            if (realW > maxWidth)
            {
                for (int i = text.Length - 1; i >= 0; i--)
                {
                    string val = text.Substring(0, i);
                    val += "...";
                    int valW = TextRenderer.MeasureText(val, font).Width;
                    if (valW <= maxWidth)
                    {
                        return val;
                    }
                }
            }
            return text;
        }

        private void customProgressBarState_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Called on any left mouse-down on the button, whatever the current button state; choosing
        /// the action from CurButtonState is left to the subscriber.
        /// </summary>
        private void PostInstallButtonClicked()
        {
            if (InstallButtonClicked != null)
            {
                InstallButtonClicked();
            }
        }

        /// <summary>
        /// Hovering over a finished download-type package relabels the button from Completed to
        /// ReInstall, and MouseLeave swaps it back. Running packages, packages with no solutions
        /// and packages whose first solution is not a download are left alone. _curPackageInfo is
        /// read without a null check, so SetPackageState must have been called first.
        /// </summary>
        private void customProgressBarState_MouseEnter(object sender, EventArgs e)
        {
            if (_curPackageInfo.IsRunning)
                return;
            if (_curPackageInfo.Solutions == null || _curPackageInfo.Solutions.Count == 0)
                return;
            //安装状态
            if (_curPackageInfo.Solutions[0].Type != SolutionType.Download)
                return;
            if (_curButtonState == PackageFixState.Completed)
            {
                SetButtonState(PackageFixState.ReInstall, 1f);
            }
        }

        private void customProgressBarState_MouseLeave(object sender, EventArgs e)
        {
            if (_curPackageInfo.IsRunning)
                return;
            if (_curPackageInfo.Solutions == null || _curPackageInfo.Solutions.Count == 0)
                return;
            //安装状态
            if (_curPackageInfo.Solutions[0].Type != SolutionType.Download)
                return;
            // Only the ReInstall state set by the hover goes back to Completed; any other state is
            // left as is.
            if (_curButtonState == PackageFixState.ReInstall)
            {
                SetButtonState(PackageFixState.Completed, 1f);
            }
        }

        private void labelFixDesc_Click(object sender, EventArgs e)
        {
            if (this._curPackageInfo == null)
                return;
            if (string.IsNullOrWhiteSpace(_curPackageInfo.FixTool))
                return;

            try
            {
                // FixTool is a path relative to the application's startup folder. The owning
                // form's window handle is passed as a decimal number after "/hwnd".
                string fixPath = Application.StartupPath + "\\" + _curPackageInfo.FixTool;
                string arg = "/hwnd "+this.FindForm().Handle.ToString();
                System.Diagnostics.Process.Start(fixPath,arg);
            }
            catch (Exception ex)
            {
                // Any launch failure, such as a missing executable, is reported in an error box
                // instead of being thrown to the caller.
                VALVITIX.Windows.Dialogs.MsgBoxEx.Error("启动修复工具失败，" + ex.Message, null);
            }
        }

        /// <summary>
        /// Part of IErrorInfo; SetButtonState reads it for the Error state's tooltip, so it should
        /// be set before that state is applied.
        /// </summary>
        public Exception ErrorInfo
        {
            get;
            set;
        }

        private void customProgressBarState_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                PostInstallButtonClicked();
            }
        }
    }
}
