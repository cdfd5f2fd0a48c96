namespace VALVITIX.EnvAssist.Forms
{
    partial class FrmSplashMini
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
            ((System.ComponentModel.ISupportInitialize)(this.transPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel2)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelTitle
            // 
            this.PanelTitle.Size = new System.Drawing.Size(320, 30);
            // 
            // transPanel1
            // 
            this.transPanel1.Visible = false;
            // 
            // transLabel1
            // 
            this.transLabel1.ControlText = "正在启动...";
            this.transLabel1.ControlTextFont = new System.Drawing.Font("微软雅黑", 9F);
            this.transLabel1.ControlTextForeColor = System.Drawing.Color.DimGray;
            this.transLabel1.Location = new System.Drawing.Point(16, 44);
            this.transLabel1.Size = new System.Drawing.Size(290, 24);
            // 
            // transLabel2
            // 
            this.transLabel2.Visible = false;
            // 
            // FrmSplashMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.ClientSize = new System.Drawing.Size(320, 80);
            this.MaximizeBoxVisible = false;
            this.MinimizeBoxVisible = false;
            this.Name = "FrmSplashMini";
            this.Text = "示例招标采购平台环境检测助手";
            this.Title = "示例招标采购平台环境检测助手";
            this.TitleHeight = 30;
            this.TitleVisible = true;
            ((System.ComponentModel.ISupportInitialize)(this.transPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
