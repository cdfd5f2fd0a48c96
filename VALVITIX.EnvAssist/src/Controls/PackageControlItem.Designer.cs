namespace VALVITIX.EnvAssist.Controls
{
    partial class PackageControlItem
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
            this.components = new System.ComponentModel.Container();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelPackageName = new System.Windows.Forms.Label();
            this.labelPackageLocalVersion = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelFix = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.labelPackageServerVersion = new System.Windows.Forms.Label();
            this.customProgressBarState = new VALVITIX.Windows.Controls.XmProgressBarEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.transPanelIcon = new VALVITIX.Windows.Controls.XmPictureButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblDesc = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelIcon)).BeginInit();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 61);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(820, 1);
            this.panel2.TabIndex = 3;
            // 
            // labelPackageName
            // 
            this.labelPackageName.AutoSize = true;
            this.labelPackageName.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.labelPackageName.Location = new System.Drawing.Point(12, 9);
            this.labelPackageName.Name = "labelPackageName";
            this.labelPackageName.Size = new System.Drawing.Size(112, 20);
            this.labelPackageName.TabIndex = 4;
            this.labelPackageName.Text = "CA应用组件下载";
            // 
            // labelPackageLocalVersion
            // 
            this.labelPackageLocalVersion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPackageLocalVersion.AutoSize = true;
            this.labelPackageLocalVersion.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelPackageLocalVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelPackageLocalVersion.Location = new System.Drawing.Point(61, 6);
            this.labelPackageLocalVersion.Name = "labelPackageLocalVersion";
            this.labelPackageLocalVersion.Size = new System.Drawing.Size(45, 17);
            this.labelPackageLocalVersion.TabIndex = 4;
            this.labelPackageLocalVersion.Text = "1.5.1.2";
            this.labelPackageLocalVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSize
            // 
            this.labelSize.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelSize.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSize.Location = new System.Drawing.Point(568, 0);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(138, 61);
            this.labelSize.TabIndex = 4;
            this.labelSize.Text = "15MB/116MB";
            this.labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelFix
            // 
            this.labelFix.AutoSize = true;
            this.labelFix.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFix.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelFix.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labelFix.Location = new System.Drawing.Point(138, 33);
            this.labelFix.Name = "labelFix";
            this.labelFix.Size = new System.Drawing.Size(75, 20);
            this.labelFix.TabIndex = 7;
            this.labelFix.Text = "[点击修复]";
            this.toolTip1.SetToolTip(this.labelFix, "点击进行修复");
            this.labelFix.Visible = false;
            this.labelFix.Click += new System.EventHandler(this.labelFixDesc_Click);
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelError.ForeColor = System.Drawing.Color.MediumSeaGreen;
            this.labelError.Location = new System.Drawing.Point(13, 33);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(51, 20);
            this.labelError.TabIndex = 6;
            this.labelError.Text = "未安装";
            this.labelError.Visible = false;
            // 
            // labelPackageServerVersion
            // 
            this.labelPackageServerVersion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPackageServerVersion.AutoSize = true;
            this.labelPackageServerVersion.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelPackageServerVersion.Location = new System.Drawing.Point(61, 37);
            this.labelPackageServerVersion.Name = "labelPackageServerVersion";
            this.labelPackageServerVersion.Size = new System.Drawing.Size(45, 17);
            this.labelPackageServerVersion.TabIndex = 4;
            this.labelPackageServerVersion.Text = "1.5.1.2";
            this.labelPackageServerVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // customProgressBarState
            // 
            this.customProgressBarState.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.customProgressBarState.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.customProgressBarState.Location = new System.Drawing.Point(18, 14);
            this.customProgressBarState.Margin = new System.Windows.Forms.Padding(6);
            this.customProgressBarState.Name = "customProgressBarState";
            this.customProgressBarState.Percent = 0F;
            this.customProgressBarState.ProgressBarBackColor = System.Drawing.Color.DarkGray;
            this.customProgressBarState.ProgressBarForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(195)))), ((int)(((byte)(109)))));
            this.customProgressBarState.ProgressText = "安装";
            this.customProgressBarState.ProgressTextForeColor = System.Drawing.Color.White;
            this.customProgressBarState.Radius = 15;
            this.customProgressBarState.Size = new System.Drawing.Size(82, 32);
            this.customProgressBarState.TabIndex = 5;
            this.customProgressBarState.MouseDown += new System.Windows.Forms.MouseEventHandler(this.customProgressBarState_MouseDown);
            this.customProgressBarState.MouseEnter += new System.EventHandler(this.customProgressBarState_MouseEnter);
            this.customProgressBarState.MouseLeave += new System.EventHandler(this.customProgressBarState_MouseLeave);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.customProgressBarState);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(706, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(114, 61);
            this.panel1.TabIndex = 7;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.transPanelIcon);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(71, 61);
            this.panel3.TabIndex = 8;
            // 
            // transPanelIcon
            // 
            this.transPanelIcon.BackColor = System.Drawing.Color.Transparent;
            this.transPanelIcon.ControlText = "";
            this.transPanelIcon.ControlText2 = "";
            this.transPanelIcon.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanelIcon.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanelIcon.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanelIcon.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanelIcon.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanelIcon.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanelIcon.DisableImg = null;
            this.transPanelIcon.DownImg = null;
            this.transPanelIcon.HoverImg = null;
            this.transPanelIcon.Image = global::VALVITIX.EnvAssist.Properties.Resources.下载图标;
            this.transPanelIcon.Location = new System.Drawing.Point(21, 15);
            this.transPanelIcon.Name = "transPanelIcon";
            this.transPanelIcon.NorImg = global::VALVITIX.EnvAssist.Properties.Resources.下载图标;
            this.transPanelIcon.Pushed = false;
            this.transPanelIcon.Size = new System.Drawing.Size(32, 32);
            this.transPanelIcon.TabIndex = 0;
            this.transPanelIcon.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblDesc);
            this.panel4.Controls.Add(this.labelFix);
            this.panel4.Controls.Add(this.labelPackageName);
            this.panel4.Controls.Add(this.labelError);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(71, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(284, 61);
            this.panel4.TabIndex = 9;
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDesc.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblDesc.Location = new System.Drawing.Point(115, 36);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(43, 17);
            this.lblDesc.TabIndex = 8;
            this.lblDesc.Text = "label2";
            this.lblDesc.Click += new System.EventHandler(this.PackageControlItem_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(14, 6);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "已装：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(14, 37);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "最新：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.23005F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.76995F));
            this.tableLayoutPanel1.Controls.Add(this.labelPackageServerVersion, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPackageLocalVersion, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(355, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(213, 61);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // PackageControlItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "PackageControlItem";
            this.Size = new System.Drawing.Size(820, 62);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.transPanelIcon)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private VALVITIX.Windows.Controls.XmPictureButton transPanelIcon;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelPackageName;
        private System.Windows.Forms.Label labelPackageLocalVersion;
        private System.Windows.Forms.Label labelSize;
        private VALVITIX.Windows.Controls.XmProgressBarEx customProgressBarState;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Label labelPackageServerVersion;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelFix;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblDesc;
    }
}
