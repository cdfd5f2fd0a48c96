namespace VALVITIX.EnvAssist.Controls
{
    partial class CheckingControl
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.progressBarChecking = new VALVITIX.Windows.Controls.XmProgressBarEx();
            this.labelCheckItem = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelTitle.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelTitle.Location = new System.Drawing.Point(174, 170);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(600, 36);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "正在检测运行环境，请稍候...";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBarChecking
            // 
            this.progressBarChecking.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressBarChecking.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.progressBarChecking.Location = new System.Drawing.Point(224, 222);
            this.progressBarChecking.Name = "progressBarChecking";
            this.progressBarChecking.Percent = 0F;
            this.progressBarChecking.ProgressBarBackColor = System.Drawing.Color.Gainsboro;
            this.progressBarChecking.ProgressBarForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(195)))), ((int)(((byte)(109)))));
            this.progressBarChecking.ProgressText = "0%";
            this.progressBarChecking.ProgressTextForeColor = System.Drawing.Color.Black;
            this.progressBarChecking.Radius = 10;
            this.progressBarChecking.Size = new System.Drawing.Size(500, 20);
            this.progressBarChecking.TabIndex = 1;
            // 
            // labelCheckItem
            // 
            this.labelCheckItem.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelCheckItem.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCheckItem.ForeColor = System.Drawing.Color.Gray;
            this.labelCheckItem.Location = new System.Drawing.Point(224, 254);
            this.labelCheckItem.Name = "labelCheckItem";
            this.labelCheckItem.Size = new System.Drawing.Size(500, 24);
            this.labelCheckItem.TabIndex = 2;
            this.labelCheckItem.Text = "正在准备检测...";
            this.labelCheckItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CheckingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelCheckItem);
            this.Controls.Add(this.progressBarChecking);
            this.Controls.Add(this.labelTitle);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "CheckingControl";
            this.Size = new System.Drawing.Size(948, 539);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label labelTitle;
        private VALVITIX.Windows.Controls.XmProgressBarEx progressBarChecking;
        private System.Windows.Forms.Label labelCheckItem;
    }
}
