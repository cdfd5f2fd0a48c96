namespace VALVITIX.Office.Fix
{
    partial class FrmMain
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
            this.btnFixMSOffice = new System.Windows.Forms.Button();
            this.btnFixWps = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnFixMSOffice
            // 
            this.btnFixMSOffice.Image = global::VALVITIX.Office.Fix.Properties.Resources.fix;
            this.btnFixMSOffice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFixMSOffice.Location = new System.Drawing.Point(12, 12);
            this.btnFixMSOffice.Name = "btnFixMSOffice";
            this.btnFixMSOffice.Size = new System.Drawing.Size(160, 30);
            this.btnFixMSOffice.TabIndex = 0;
            this.btnFixMSOffice.Text = "修复Microsoft Office";
            this.btnFixMSOffice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFixMSOffice.UseVisualStyleBackColor = true;
            this.btnFixMSOffice.Click += new System.EventHandler(this.btnFixMSOffice_Click);
            // 
            // btnFixWps
            // 
            this.btnFixWps.Image = global::VALVITIX.Office.Fix.Properties.Resources.manualFix_16x16_nor;
            this.btnFixWps.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFixWps.Location = new System.Drawing.Point(184, 12);
            this.btnFixWps.Name = "btnFixWps";
            this.btnFixWps.Size = new System.Drawing.Size(160, 30);
            this.btnFixWps.TabIndex = 1;
            this.btnFixWps.Text = "修复WPS";
            this.btnFixWps.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFixWps.UseVisualStyleBackColor = true;
            this.btnFixWps.Click += new System.EventHandler(this.btnFixWps_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(12, 54);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(560, 300);
            this.txtOutput.TabIndex = 2;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 366);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.btnFixWps);
            this.Controls.Add(this.btnFixMSOffice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Office修复工具";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnFixMSOffice;
        private System.Windows.Forms.Button btnFixWps;
        private System.Windows.Forms.TextBox txtOutput;
    }
}
