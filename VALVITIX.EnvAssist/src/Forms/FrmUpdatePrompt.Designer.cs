namespace VALVITIX.EnvAssist.Forms
{
    partial class FrmUpdatePrompt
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelTip = new System.Windows.Forms.Label();
            this.flowLayoutPanelPackages = new System.Windows.Forms.FlowLayoutPanel();
            this.comboBoxDays = new System.Windows.Forms.ComboBox();
            this.buttonRemindLater = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTip
            // 
            this.labelTip.AutoSize = true;
            this.labelTip.Location = new System.Drawing.Point(12, 12);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(300, 12);
            this.labelTip.TabIndex = 0;
            this.labelTip.Text = "检测到以下组件版本不符或已损坏，建议立即安装：";
            // 
            // flowLayoutPanelPackages
            // 
            this.flowLayoutPanelPackages.AutoScroll = true;
            this.flowLayoutPanelPackages.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelPackages.Location = new System.Drawing.Point(12, 36);
            this.flowLayoutPanelPackages.Name = "flowLayoutPanelPackages";
            this.flowLayoutPanelPackages.Size = new System.Drawing.Size(846, 270);
            this.flowLayoutPanelPackages.TabIndex = 1;
            this.flowLayoutPanelPackages.WrapContents = false;
            // 
            // comboBoxDays
            // 
            this.comboBoxDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDays.Items.AddRange(new object[] {
            "1天后",
            "3天后",
            "7天后",
            "30天后"});
            this.comboBoxDays.Location = new System.Drawing.Point(520, 320);
            this.comboBoxDays.Name = "comboBoxDays";
            this.comboBoxDays.Size = new System.Drawing.Size(90, 20);
            this.comboBoxDays.TabIndex = 2;
            // 
            // buttonRemindLater
            // 
            this.buttonRemindLater.Location = new System.Drawing.Point(620, 318);
            this.buttonRemindLater.Name = "buttonRemindLater";
            this.buttonRemindLater.Size = new System.Drawing.Size(110, 25);
            this.buttonRemindLater.TabIndex = 3;
            this.buttonRemindLater.Text = "稍后提醒";
            this.buttonRemindLater.UseVisualStyleBackColor = true;
            this.buttonRemindLater.Click += new System.EventHandler(this.buttonRemindLater_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(748, 318);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(110, 25);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FrmUpdatePrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(870, 356);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRemindLater);
            this.Controls.Add(this.comboBoxDays);
            this.Controls.Add(this.flowLayoutPanelPackages);
            this.Controls.Add(this.labelTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUpdatePrompt";
            this.Text = "组件更新提示";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelTip;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPackages;
        private System.Windows.Forms.ComboBox comboBoxDays;
        private System.Windows.Forms.Button buttonRemindLater;
        private System.Windows.Forms.Button buttonClose;
    }
}
