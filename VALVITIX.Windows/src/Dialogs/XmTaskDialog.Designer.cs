using System;
using System.Drawing;
using System.Windows.Forms;
using VALVITIX.Windows.Controls;
using VALVITIX.Windows.Forms;

namespace VALVITIX.Windows.Dialogs
{
    public partial class XmTaskDialog
    {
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

        #region 
        private void InitializeComponent()
        {
            this.headerImage = new System.Windows.Forms.PictureBox();
            this.headerLabel = new System.Windows.Forms.Label();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonNo = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonIgnore = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonRetry = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonAbort = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonYes = new VALVITIX.Windows.Controls.XmButtonEx();
            this.buttonOK = new VALVITIX.Windows.Controls.XmButtonEx();
            this.panelSpliter = new System.Windows.Forms.Panel();
            this.errorTextBox = new System.Windows.Forms.TextBox();
            this.errorViewLinklabel = new System.Windows.Forms.LinkLabel();
            this.errorGroupbox = new System.Windows.Forms.GroupBox();
            this.panelCommandButtons = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.headerImage)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.errorGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelTitle
            // 
            this.PanelTitle.Location = new System.Drawing.Point(1, 1);
            this.PanelTitle.Size = new System.Drawing.Size(636, 39);
            // 
            // headerImage
            // 
            this.headerImage.Location = new System.Drawing.Point(12, 52);
            this.headerImage.Name = "headerImage";
            this.headerImage.Size = new System.Drawing.Size(32, 32);
            this.headerImage.TabIndex = 2;
            this.headerImage.TabStop = false;
            // 
            // headerLabel
            // 
            this.headerLabel.Font = new System.Drawing.Font("宋体", 9F);
            this.headerLabel.Location = new System.Drawing.Point(55, 52);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(567, 32);
            this.headerLabel.TabIndex = 3;
            this.headerLabel.Text = "label1";
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bottomPanel.Controls.Add(this.flowLayoutPanel2);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(1, 310);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(634, 36);
            this.bottomPanel.TabIndex = 4;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(249)))));
            this.flowLayoutPanel2.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel2.Controls.Add(this.buttonNo);
            this.flowLayoutPanel2.Controls.Add(this.buttonIgnore);
            this.flowLayoutPanel2.Controls.Add(this.buttonRetry);
            this.flowLayoutPanel2.Controls.Add(this.buttonAbort);
            this.flowLayoutPanel2.Controls.Add(this.buttonYes);
            this.flowLayoutPanel2.Controls.Add(this.buttonOK);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(634, 36);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.ActiveBackColor = System.Drawing.Color.White;
            this.buttonCancel.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonCancel.ActiveForeColor = System.Drawing.Color.Black;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.ClickBackColor = System.Drawing.Color.White;
            this.buttonCancel.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonCancel.ClickForeColor = System.Drawing.Color.Black;
            this.buttonCancel.DefaultBackColor = System.Drawing.Color.White;
            this.buttonCancel.DefaultBorder = System.Drawing.Color.Gray;
            this.buttonCancel.DefaultForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(556, 5);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Radius = 5;
            this.buttonCancel.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UnderLineWhenMouseEnter = false;
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.ActiveBackColor = System.Drawing.Color.White;
            this.buttonNo.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonNo.ActiveForeColor = System.Drawing.Color.Black;
            this.buttonNo.BackColor = System.Drawing.Color.Transparent;
            this.buttonNo.ClickBackColor = System.Drawing.Color.White;
            this.buttonNo.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonNo.ClickForeColor = System.Drawing.Color.Black;
            this.buttonNo.DefaultBackColor = System.Drawing.Color.White;
            this.buttonNo.DefaultBorder = System.Drawing.Color.Gray;
            this.buttonNo.DefaultForeColor = System.Drawing.Color.Black;
            this.buttonNo.Location = new System.Drawing.Point(475, 5);
            this.buttonNo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Radius = 5;
            this.buttonNo.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonNo.Size = new System.Drawing.Size(75, 24);
            this.buttonNo.TabIndex = 5;
            this.buttonNo.Text = "否";
            this.buttonNo.UnderLineWhenMouseEnter = false;
            this.buttonNo.UseVisualStyleBackColor = false;
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // buttonIgnore
            // 
            this.buttonIgnore.ActiveBackColor = System.Drawing.Color.White;
            this.buttonIgnore.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonIgnore.ActiveForeColor = System.Drawing.Color.Black;
            this.buttonIgnore.BackColor = System.Drawing.Color.Transparent;
            this.buttonIgnore.ClickBackColor = System.Drawing.Color.White;
            this.buttonIgnore.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonIgnore.ClickForeColor = System.Drawing.Color.Black;
            this.buttonIgnore.DefaultBackColor = System.Drawing.Color.White;
            this.buttonIgnore.DefaultBorder = System.Drawing.Color.Gray;
            this.buttonIgnore.DefaultForeColor = System.Drawing.Color.Black;
            this.buttonIgnore.Location = new System.Drawing.Point(394, 5);
            this.buttonIgnore.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Radius = 5;
            this.buttonIgnore.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonIgnore.Size = new System.Drawing.Size(75, 24);
            this.buttonIgnore.TabIndex = 4;
            this.buttonIgnore.Text = "忽略";
            this.buttonIgnore.UnderLineWhenMouseEnter = false;
            this.buttonIgnore.UseVisualStyleBackColor = false;
            this.buttonIgnore.Click += new System.EventHandler(this.buttonIgnore_Click);
            // 
            // buttonRetry
            // 
            this.buttonRetry.ActiveBackColor = System.Drawing.Color.White;
            this.buttonRetry.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonRetry.ActiveForeColor = System.Drawing.Color.Black;
            this.buttonRetry.BackColor = System.Drawing.Color.Transparent;
            this.buttonRetry.ClickBackColor = System.Drawing.Color.White;
            this.buttonRetry.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonRetry.ClickForeColor = System.Drawing.Color.Black;
            this.buttonRetry.DefaultBackColor = System.Drawing.Color.White;
            this.buttonRetry.DefaultBorder = System.Drawing.Color.Gray;
            this.buttonRetry.DefaultForeColor = System.Drawing.Color.Black;
            this.buttonRetry.Location = new System.Drawing.Point(313, 5);
            this.buttonRetry.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.buttonRetry.Name = "buttonRetry";
            this.buttonRetry.Radius = 5;
            this.buttonRetry.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonRetry.Size = new System.Drawing.Size(75, 24);
            this.buttonRetry.TabIndex = 3;
            this.buttonRetry.Text = "重试";
            this.buttonRetry.UnderLineWhenMouseEnter = false;
            this.buttonRetry.UseVisualStyleBackColor = false;
            this.buttonRetry.Click += new System.EventHandler(this.buttonRetry_Click);
            // 
            // buttonAbort
            // 
            this.buttonAbort.ActiveBackColor = System.Drawing.Color.White;
            this.buttonAbort.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonAbort.ActiveForeColor = System.Drawing.Color.Black;
            this.buttonAbort.BackColor = System.Drawing.Color.Transparent;
            this.buttonAbort.ClickBackColor = System.Drawing.Color.White;
            this.buttonAbort.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonAbort.ClickForeColor = System.Drawing.Color.Black;
            this.buttonAbort.DefaultBackColor = System.Drawing.Color.White;
            this.buttonAbort.DefaultBorder = System.Drawing.Color.Gray;
            this.buttonAbort.DefaultForeColor = System.Drawing.Color.Black;
            this.buttonAbort.Location = new System.Drawing.Point(232, 5);
            this.buttonAbort.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Radius = 5;
            this.buttonAbort.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonAbort.Size = new System.Drawing.Size(75, 24);
            this.buttonAbort.TabIndex = 2;
            this.buttonAbort.Text = "终止";
            this.buttonAbort.UnderLineWhenMouseEnter = false;
            this.buttonAbort.UseVisualStyleBackColor = false;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // buttonYes
            // 
            this.buttonYes.ActiveBackColor = System.Drawing.Color.White;
            this.buttonYes.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonYes.ActiveForeColor = System.Drawing.Color.Black;
            this.buttonYes.BackColor = System.Drawing.Color.Transparent;
            this.buttonYes.ClickBackColor = System.Drawing.Color.White;
            this.buttonYes.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonYes.ClickForeColor = System.Drawing.Color.Black;
            this.buttonYes.DefaultBackColor = System.Drawing.Color.White;
            this.buttonYes.DefaultBorder = System.Drawing.Color.Gray;
            this.buttonYes.DefaultForeColor = System.Drawing.Color.Black;
            this.buttonYes.Location = new System.Drawing.Point(151, 5);
            this.buttonYes.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Radius = 5;
            this.buttonYes.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonYes.Size = new System.Drawing.Size(75, 24);
            this.buttonYes.TabIndex = 1;
            this.buttonYes.Text = "是";
            this.buttonYes.UnderLineWhenMouseEnter = false;
            this.buttonYes.UseVisualStyleBackColor = false;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.ActiveBackColor = System.Drawing.Color.White;
            this.buttonOK.ActiveBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonOK.ActiveForeColor = System.Drawing.Color.Black;
            this.buttonOK.BackColor = System.Drawing.Color.Transparent;
            this.buttonOK.ClickBackColor = System.Drawing.Color.White;
            this.buttonOK.ClickBorderColor = System.Drawing.Color.DodgerBlue;
            this.buttonOK.ClickForeColor = System.Drawing.Color.Black;
            this.buttonOK.DefaultBackColor = System.Drawing.Color.White;
            this.buttonOK.DefaultBorder = System.Drawing.Color.Gray;
            this.buttonOK.DefaultForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(70, 5);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Radius = 5;
            this.buttonOK.RoundStyle = VALVITIX.Windows.Controls.RoundStyle.All;
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "确定";
            this.buttonOK.UnderLineWhenMouseEnter = false;
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelSpliter
            // 
            this.panelSpliter.BackColor = System.Drawing.Color.Black;
            this.panelSpliter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSpliter.Location = new System.Drawing.Point(1, 309);
            this.panelSpliter.Name = "panelSpliter";
            this.panelSpliter.Size = new System.Drawing.Size(634, 1);
            this.panelSpliter.TabIndex = 5;
            // 
            // errorTextBox
            // 
            this.errorTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.errorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.errorTextBox.Location = new System.Drawing.Point(3, 10);
            this.errorTextBox.Multiline = true;
            this.errorTextBox.Name = "errorTextBox";
            this.errorTextBox.ReadOnly = true;
            this.errorTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.errorTextBox.Size = new System.Drawing.Size(561, 144);
            this.errorTextBox.TabIndex = 6;
            this.errorTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.errorTextBox_KeyDown);
            // 
            // errorViewLinklabel
            // 
            this.errorViewLinklabel.AutoSize = true;
            this.errorViewLinklabel.Location = new System.Drawing.Point(55, 127);
            this.errorViewLinklabel.Name = "errorViewLinklabel";
            this.errorViewLinklabel.Size = new System.Drawing.Size(77, 12);
            this.errorViewLinklabel.TabIndex = 8;
            this.errorViewLinklabel.TabStop = true;
            this.errorViewLinklabel.Text = "查看详细信息";
            this.errorViewLinklabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.errorViewLinklabel_LinkClicked);
            // 
            // errorGroupbox
            // 
            this.errorGroupbox.Controls.Add(this.errorTextBox);
            this.errorGroupbox.Location = new System.Drawing.Point(55, 142);
            this.errorGroupbox.Name = "errorGroupbox";
            this.errorGroupbox.Size = new System.Drawing.Size(567, 158);
            this.errorGroupbox.TabIndex = 9;
            this.errorGroupbox.TabStop = false;
            // 
            // panelCommandButtons
            // 
            this.panelCommandButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCommandButtons.Location = new System.Drawing.Point(55, 90);
            this.panelCommandButtons.Name = "panelCommandButtons";
            this.panelCommandButtons.Size = new System.Drawing.Size(564, 30);
            this.panelCommandButtons.TabIndex = 10;
            // 
            // XmTaskDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(636, 348);
            this.Controls.Add(this.panelCommandButtons);
            this.Controls.Add(this.errorGroupbox);
            this.Controls.Add(this.errorViewLinklabel);
            this.Controls.Add(this.panelSpliter);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.headerImage);
            this.MaximizeBoxVisible = false;
            this.MinimizeBoxVisible = false;
            this.Name = "XmTaskDialog";
            this.Text = "XmTaskDialog";
            this.Title = "XmTaskDialog";
            this.Load += new System.EventHandler(this.XmTaskDialog_Load);
            this.Controls.SetChildIndex(this.PanelTitle, 0);
            this.Controls.SetChildIndex(this.headerImage, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.bottomPanel, 0);
            this.Controls.SetChildIndex(this.panelSpliter, 0);
            this.Controls.SetChildIndex(this.errorViewLinklabel, 0);
            this.Controls.SetChildIndex(this.errorGroupbox, 0);
            this.Controls.SetChildIndex(this.panelCommandButtons, 0);
            ((System.ComponentModel.ISupportInitialize)(this.headerImage)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.errorGroupbox.ResumeLayout(false);
            this.errorGroupbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PictureBox headerImage;
        private Label headerLabel;
        private Panel bottomPanel;
        private Panel panelSpliter;
        private FlowLayoutPanel flowLayoutPanel2;
        private XmButtonEx buttonCancel;
        private XmButtonEx buttonNo;
        private XmButtonEx buttonIgnore;
        private XmButtonEx buttonRetry;
        private XmButtonEx buttonAbort;
        private XmButtonEx buttonYes;
        private XmButtonEx buttonOK;
        private TextBox errorTextBox;
        private LinkLabel errorViewLinklabel;
        private GroupBox errorGroupbox;
        private Panel panelCommandButtons;
    }
}
