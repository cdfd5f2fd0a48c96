namespace VALVITIX.EnvAssist.Forms
{
    partial class FrmGuide
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTip = new System.Windows.Forms.Label();
            this.buttonAgency = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonInviter = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonBidder = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonPro = new VALVITIX.Windows.Controls.XmButtonEx();
            this.SuspendLayout();
            // 
            // PanelTitle
            // 
            this.PanelTitle.Size = new System.Drawing.Size(480, 39);
            // 
            // labelTip
            // 
            this.labelTip.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.labelTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelTip.Location = new System.Drawing.Point(24, 56);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(432, 80);
            this.labelTip.TabIndex = 0;
            this.labelTip.Text = "请登录示例招标采购平台，在平台中点击“环境检测”启动本工具。\r\n\r\n您也可以选择您的角色，直接开始检测：";
            // 
            // buttonAgency
            // 
            this.buttonAgency.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.buttonAgency.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonAgency.ActiveForeColor = System.Drawing.Color.White;
            this.buttonAgency.BackColor = System.Drawing.Color.Transparent;
            this.buttonAgency.ClickBackColor = System.Drawing.Color.RoyalBlue;
            this.buttonAgency.ClickBorderColor = System.Drawing.Color.RoyalBlue;
            this.buttonAgency.ClickForeColor = System.Drawing.Color.White;
            this.buttonAgency.DefaultBackColor = System.Drawing.Color.White;
            this.buttonAgency.DefaultBorder = System.Drawing.Color.DodgerBlue;
            this.buttonAgency.DefaultForeColor = System.Drawing.Color.DodgerBlue;
            this.buttonAgency.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.buttonAgency.Location = new System.Drawing.Point(24, 150);
            this.buttonAgency.Name = "buttonAgency";
            this.buttonAgency.Radius = 5;
            this.buttonAgency.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonAgency.Size = new System.Drawing.Size(96, 34);
            this.buttonAgency.TabIndex = 1;
            this.buttonAgency.Text = "代理机构";
            this.buttonAgency.UnderLineWhenMouseEnter = false;
            this.buttonAgency.UseVisualStyleBackColor = false;
            this.buttonAgency.Click += new System.EventHandler(this.buttonAgency_Click);
            // 
            // buttonInviter
            // 
            this.buttonInviter.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.buttonInviter.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonInviter.ActiveForeColor = System.Drawing.Color.White;
            this.buttonInviter.BackColor = System.Drawing.Color.Transparent;
            this.buttonInviter.ClickBackColor = System.Drawing.Color.RoyalBlue;
            this.buttonInviter.ClickBorderColor = System.Drawing.Color.RoyalBlue;
            this.buttonInviter.ClickForeColor = System.Drawing.Color.White;
            this.buttonInviter.DefaultBackColor = System.Drawing.Color.White;
            this.buttonInviter.DefaultBorder = System.Drawing.Color.DodgerBlue;
            this.buttonInviter.DefaultForeColor = System.Drawing.Color.DodgerBlue;
            this.buttonInviter.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.buttonInviter.Location = new System.Drawing.Point(136, 150);
            this.buttonInviter.Name = "buttonInviter";
            this.buttonInviter.Radius = 5;
            this.buttonInviter.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonInviter.Size = new System.Drawing.Size(96, 34);
            this.buttonInviter.TabIndex = 2;
            this.buttonInviter.Text = "招标人";
            this.buttonInviter.UnderLineWhenMouseEnter = false;
            this.buttonInviter.UseVisualStyleBackColor = false;
            this.buttonInviter.Click += new System.EventHandler(this.buttonInviter_Click);
            // 
            // buttonBidder
            // 
            this.buttonBidder.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.buttonBidder.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonBidder.ActiveForeColor = System.Drawing.Color.White;
            this.buttonBidder.BackColor = System.Drawing.Color.Transparent;
            this.buttonBidder.ClickBackColor = System.Drawing.Color.RoyalBlue;
            this.buttonBidder.ClickBorderColor = System.Drawing.Color.RoyalBlue;
            this.buttonBidder.ClickForeColor = System.Drawing.Color.White;
            this.buttonBidder.DefaultBackColor = System.Drawing.Color.White;
            this.buttonBidder.DefaultBorder = System.Drawing.Color.DodgerBlue;
            this.buttonBidder.DefaultForeColor = System.Drawing.Color.DodgerBlue;
            this.buttonBidder.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.buttonBidder.Location = new System.Drawing.Point(248, 150);
            this.buttonBidder.Name = "buttonBidder";
            this.buttonBidder.Radius = 5;
            this.buttonBidder.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonBidder.Size = new System.Drawing.Size(96, 34);
            this.buttonBidder.TabIndex = 3;
            this.buttonBidder.Text = "投标人";
            this.buttonBidder.UnderLineWhenMouseEnter = false;
            this.buttonBidder.UseVisualStyleBackColor = false;
            this.buttonBidder.Click += new System.EventHandler(this.buttonBidder_Click);
            // 
            // buttonPro
            // 
            this.buttonPro.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.buttonPro.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonPro.ActiveForeColor = System.Drawing.Color.White;
            this.buttonPro.BackColor = System.Drawing.Color.Transparent;
            this.buttonPro.ClickBackColor = System.Drawing.Color.RoyalBlue;
            this.buttonPro.ClickBorderColor = System.Drawing.Color.RoyalBlue;
            this.buttonPro.ClickForeColor = System.Drawing.Color.White;
            this.buttonPro.DefaultBackColor = System.Drawing.Color.White;
            this.buttonPro.DefaultBorder = System.Drawing.Color.DodgerBlue;
            this.buttonPro.DefaultForeColor = System.Drawing.Color.DodgerBlue;
            this.buttonPro.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.buttonPro.Location = new System.Drawing.Point(360, 150);
            this.buttonPro.Name = "buttonPro";
            this.buttonPro.Radius = 5;
            this.buttonPro.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonPro.Size = new System.Drawing.Size(96, 34);
            this.buttonPro.TabIndex = 4;
            this.buttonPro.Text = "专家";
            this.buttonPro.UnderLineWhenMouseEnter = false;
            this.buttonPro.UseVisualStyleBackColor = false;
            this.buttonPro.Click += new System.EventHandler(this.buttonPro_Click);
            // 
            // FrmGuide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(480, 210);
            this.Controls.Add(this.buttonAgency);
            this.Controls.Add(this.buttonInviter);
            this.Controls.Add(this.buttonBidder);
            this.Controls.Add(this.buttonPro);
            this.Controls.Add(this.labelTip);
            this.MaximizeBoxVisible = false;
            this.MinimizeBoxVisible = false;
            this.Name = "FrmGuide";
            this.Text = "示例招标采购平台环境检测助手";
            this.Title = "示例招标采购平台环境检测助手";
            this.Controls.SetChildIndex(this.PanelTitle, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelTip;
        private VALVITIX.Windows.Controls.XmButtonEx buttonAgency;
        private VALVITIX.Windows.Controls.XmButtonEx buttonInviter;
        private VALVITIX.Windows.Controls.XmButtonEx buttonBidder;
        private VALVITIX.Windows.Controls.XmButtonEx buttonPro;
    }
}
