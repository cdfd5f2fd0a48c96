namespace VALVITIX.EnvAssist.Controls
{
    partial class CheckResultControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelMainTip = new System.Windows.Forms.Label();
            this.labelErrorCount = new System.Windows.Forms.Label();
            this.buttonRecheck = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonOneKeyInstall = new VALVITIX.Windows.Controls.XmButtonEx();
            this.panelLine = new System.Windows.Forms.Panel();
            this.panelList = new System.Windows.Forms.Panel();
            this.flowLayoutPanelPackages = new System.Windows.Forms.FlowLayoutPanel();
            this.panelTop.SuspendLayout();
            this.panelList.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.buttonOneKeyInstall);
            this.panelTop.Controls.Add(this.buttonRecheck);
            this.panelTop.Controls.Add(this.labelErrorCount);
            this.panelTop.Controls.Add(this.labelMainTip);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(948, 80);
            this.panelTop.TabIndex = 0;
            // 
            // labelMainTip
            // 
            this.labelMainTip.AutoSize = true;
            this.labelMainTip.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelMainTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelMainTip.Location = new System.Drawing.Point(24, 10);
            this.labelMainTip.Name = "labelMainTip";
            this.labelMainTip.Size = new System.Drawing.Size(86, 28);
            this.labelMainTip.TabIndex = 0;
            this.labelMainTip.Text = "检测完成";
            // 
            // labelErrorCount
            // 
            this.labelErrorCount.AutoSize = true;
            this.labelErrorCount.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelErrorCount.ForeColor = System.Drawing.Color.MediumSeaGreen;
            this.labelErrorCount.Location = new System.Drawing.Point(26, 46);
            this.labelErrorCount.Name = "labelErrorCount";
            this.labelErrorCount.Size = new System.Drawing.Size(93, 20);
            this.labelErrorCount.TabIndex = 1;
            this.labelErrorCount.Text = "运行环境正常";
            // 
            // buttonRecheck
            // 
            this.buttonRecheck.ActiveBackColor = System.Drawing.Color.RoyalBlue;
            this.buttonRecheck.ActiveBorderColor = System.Drawing.Color.RoyalBlue;
            this.buttonRecheck.ActiveForeColor = System.Drawing.Color.White;
            this.buttonRecheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRecheck.BackColor = System.Drawing.Color.Transparent;
            this.buttonRecheck.ClickBackColor = System.Drawing.Color.DodgerBlue;
            this.buttonRecheck.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonRecheck.ClickForeColor = System.Drawing.Color.White;
            this.buttonRecheck.DefaultBackColor = System.Drawing.Color.DodgerBlue;
            this.buttonRecheck.DefaultBorder = System.Drawing.Color.DodgerBlue;
            this.buttonRecheck.DefaultForeColor = System.Drawing.Color.White;
            this.buttonRecheck.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonRecheck.Location = new System.Drawing.Point(682, 22);
            this.buttonRecheck.Name = "buttonRecheck";
            this.buttonRecheck.Radius = 18;
            this.buttonRecheck.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonRecheck.Size = new System.Drawing.Size(110, 36);
            this.buttonRecheck.TabIndex = 2;
            this.buttonRecheck.Text = "重新检测";
            this.buttonRecheck.UnderLineWhenMouseEnter = false;
            this.buttonRecheck.UseVisualStyleBackColor = false;
            this.buttonRecheck.Click += new System.EventHandler(this.buttonRecheck_Click);
            // 
            // buttonOneKeyInstall
            // 
            this.buttonOneKeyInstall.ActiveBackColor = System.Drawing.Color.MediumSeaGreen;
            this.buttonOneKeyInstall.ActiveBorderColor = System.Drawing.Color.MediumSeaGreen;
            this.buttonOneKeyInstall.ActiveForeColor = System.Drawing.Color.White;
            this.buttonOneKeyInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOneKeyInstall.BackColor = System.Drawing.Color.Transparent;
            this.buttonOneKeyInstall.ClickBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(195)))), ((int)(((byte)(109)))));
            this.buttonOneKeyInstall.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(195)))), ((int)(((byte)(109)))));
            this.buttonOneKeyInstall.ClickForeColor = System.Drawing.Color.White;
            this.buttonOneKeyInstall.DefaultBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(195)))), ((int)(((byte)(109)))));
            this.buttonOneKeyInstall.DefaultBorder = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(195)))), ((int)(((byte)(109)))));
            this.buttonOneKeyInstall.DefaultForeColor = System.Drawing.Color.White;
            this.buttonOneKeyInstall.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOneKeyInstall.Location = new System.Drawing.Point(808, 22);
            this.buttonOneKeyInstall.Name = "buttonOneKeyInstall";
            this.buttonOneKeyInstall.Radius = 18;
            this.buttonOneKeyInstall.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonOneKeyInstall.Size = new System.Drawing.Size(110, 36);
            this.buttonOneKeyInstall.TabIndex = 3;
            this.buttonOneKeyInstall.Text = "全部安装";
            this.buttonOneKeyInstall.UnderLineWhenMouseEnter = false;
            this.buttonOneKeyInstall.UseVisualStyleBackColor = false;
            this.buttonOneKeyInstall.Click += new System.EventHandler(this.buttonOneKeyInstall_Click);
            // 
            // panelLine
            // 
            this.panelLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.panelLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLine.Location = new System.Drawing.Point(0, 80);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(948, 1);
            this.panelLine.TabIndex = 1;
            // 
            // panelList
            // 
            this.panelList.Controls.Add(this.flowLayoutPanelPackages);
            this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelList.Location = new System.Drawing.Point(0, 81);
            this.panelList.Name = "panelList";
            this.panelList.Size = new System.Drawing.Size(948, 458);
            this.panelList.TabIndex = 2;
            // 
            // flowLayoutPanelPackages
            // 
            this.flowLayoutPanelPackages.AutoScroll = true;
            this.flowLayoutPanelPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelPackages.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelPackages.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelPackages.Name = "flowLayoutPanelPackages";
            this.flowLayoutPanelPackages.Padding = new System.Windows.Forms.Padding(20, 0, 10, 0);
            this.flowLayoutPanelPackages.Size = new System.Drawing.Size(948, 458);
            this.flowLayoutPanelPackages.TabIndex = 0;
            this.flowLayoutPanelPackages.WrapContents = false;
            this.flowLayoutPanelPackages.Resize += new System.EventHandler(this.flowLayoutPanelPackages_Resize);
            // 
            // CheckResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelList);
            this.Controls.Add(this.panelLine);
            this.Controls.Add(this.panelTop);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "CheckResultControl";
            this.Size = new System.Drawing.Size(948, 539);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelList.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label labelMainTip;
        private System.Windows.Forms.Label labelErrorCount;
        private VALVITIX.Windows.Controls.XmButtonEx buttonRecheck;
        private VALVITIX.Windows.Controls.XmButtonEx buttonOneKeyInstall;
        private System.Windows.Forms.Panel panelLine;
        private System.Windows.Forms.Panel panelList;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPackages;
    }
}
