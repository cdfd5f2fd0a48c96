namespace VALVITIX.Windows.Forms
{
    partial class FrmSplashBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        protected VALVITIX.Windows.Controls.XmPictureButton transPanel1;
        protected VALVITIX.Windows.Controls.XmPictureButton transLabel1;
        protected VALVITIX.Windows.Controls.XmPictureButton transLabel2;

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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.transPanel1 = new VALVITIX.Windows.Controls.XmPictureButton();
            this.transLabel1 = new VALVITIX.Windows.Controls.XmPictureButton();
            this.transLabel2 = new VALVITIX.Windows.Controls.XmPictureButton();
            ((System.ComponentModel.ISupportInitialize)(this.transPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel2)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelTitle
            // 
            this.PanelTitle.Size = new System.Drawing.Size(405, 39);
            // 
            // transPanel1
            // 
            this.transPanel1.BackColor = System.Drawing.Color.Transparent;
            this.transPanel1.ControlText = "";
            this.transPanel1.ControlText2 = "";
            this.transPanel1.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanel1.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanel1.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanel1.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanel1.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanel1.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanel1.DisableImg = null;
            this.transPanel1.DownImg = null;
            this.transPanel1.HoverImg = null;
            this.transPanel1.Location = new System.Drawing.Point(32, 43);
            this.transPanel1.Name = "transPanel1";
            this.transPanel1.NorImg = null;
            this.transPanel1.Pushed = false;
            this.transPanel1.Size = new System.Drawing.Size(78, 70);
            this.transPanel1.TabIndex = 0;
            this.transPanel1.TabStop = false;
            // 
            // transLabel1
            // 
            this.transLabel1.BackColor = System.Drawing.Color.Transparent;
            this.transLabel1.ControlText = "正在加载...";
            this.transLabel1.ControlText2 = "";
            this.transLabel1.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transLabel1.ControlText2ForeColor = System.Drawing.Color.White;
            this.transLabel1.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transLabel1.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transLabel1.ControlTextForeColor = System.Drawing.Color.White;
            this.transLabel1.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transLabel1.DisableImg = null;
            this.transLabel1.DownImg = null;
            this.transLabel1.HoverImg = null;
            this.transLabel1.Location = new System.Drawing.Point(120, 106);
            this.transLabel1.Name = "transLabel1";
            this.transLabel1.NorImg = null;
            this.transLabel1.Pushed = false;
            this.transLabel1.Size = new System.Drawing.Size(273, 27);
            this.transLabel1.TabIndex = 3;
            this.transLabel1.TabStop = false;
            // 
            // transLabel2
            // 
            this.transLabel2.BackColor = System.Drawing.Color.Transparent;
            this.transLabel2.ControlText = "系统名称";
            this.transLabel2.ControlText2 = "";
            this.transLabel2.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transLabel2.ControlText2ForeColor = System.Drawing.Color.White;
            this.transLabel2.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transLabel2.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transLabel2.ControlTextForeColor = System.Drawing.Color.White;
            this.transLabel2.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transLabel2.DisableImg = null;
            this.transLabel2.DownImg = null;
            this.transLabel2.Font = new System.Drawing.Font("微软雅黑", 18F);
            this.transLabel2.ForeColor = System.Drawing.Color.White;
            this.transLabel2.HoverImg = null;
            this.transLabel2.Location = new System.Drawing.Point(116, 43);
            this.transLabel2.Name = "transLabel2";
            this.transLabel2.NorImg = null;
            this.transLabel2.Pushed = false;
            this.transLabel2.Size = new System.Drawing.Size(277, 52);
            this.transLabel2.TabIndex = 4;
            this.transLabel2.TabStop = false;
            // 
            // FrmSplashBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::VALVITIX.Windows.Properties.Resources.bj;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(405, 178);
            this.Controls.Add(this.transLabel2);
            this.Controls.Add(this.transLabel1);
            this.Controls.Add(this.transPanel1);
            this.Name = "FrmSplashBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FrmSplash";
            this.Title = "FrmSplash";
            this.TitleVisible = false;
            this.Controls.SetChildIndex(this.transPanel1, 0);
            this.Controls.SetChildIndex(this.transLabel1, 0);
            this.Controls.SetChildIndex(this.transLabel2, 0);
            this.Controls.SetChildIndex(this.PanelTitle, 0);
            ((System.ComponentModel.ISupportInitialize)(this.transPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transLabel2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
