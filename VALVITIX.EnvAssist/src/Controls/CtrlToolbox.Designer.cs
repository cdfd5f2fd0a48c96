namespace VALVITIX.EnvAssist.Controls
{
    partial class CtrlToolbox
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
            this.labelToolbox = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelToolbox
            // 
            this.labelToolbox.BackColor = System.Drawing.Color.Transparent;
            this.labelToolbox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelToolbox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelToolbox.ForeColor = System.Drawing.Color.White;
            this.labelToolbox.Location = new System.Drawing.Point(0, 0);
            this.labelToolbox.Name = "labelToolbox";
            this.labelToolbox.Size = new System.Drawing.Size(61, 20);
            this.labelToolbox.TabIndex = 0;
            this.labelToolbox.Text = "工具箱 ▼";
            this.labelToolbox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelToolbox.Click += new System.EventHandler(this.labelToolbox_Click);
            // 
            // CtrlToolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelToolbox);
            this.Name = "CtrlToolbox";
            this.Size = new System.Drawing.Size(61, 20);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label labelToolbox;
    }
}
