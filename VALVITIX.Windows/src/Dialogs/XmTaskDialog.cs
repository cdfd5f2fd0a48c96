/*
 * Shows a modal message box on the styled base form. ShowTaskDialog reads an XmTaskDialogInfo,
 * picks and relabels the standard buttons, and can add command buttons and a collapsible
 * error-text section. It then sizes the form from the top down and calls ShowDialog. The
 * constructor runs Init, so the DialogResult-to-button map exists before custom texts are applied.
 * SetButtonsVisible fills _visibleButtons in on-screen left-to-right order, and SetDefaultButton
 * indexes into that list; every standard button click and every command button ends in
 * SetDialogResult, which sets the value ShowDialog returns and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VALVITIX.Windows.Controls;
using VALVITIX.Windows.Forms;
using System.Media;

namespace VALVITIX.Windows.Dialogs
{
    /// <summary>
    /// 简单对话框
    /// </summary>
    public partial class XmTaskDialog : FrmStyleBase
    {
        /// <summary>
        /// The width is applied in the constructor, and every width calculation in ShowTaskDialog
        /// starts from it. The height is only a floor: the computed content height replaces it when
        /// it is larger.
        /// </summary>
        private static readonly int DefaultWidth = 420;
        private static readonly int DefaultHeight = 150;

        /// <summary>
        /// 当前可见的按钮
        /// </summary>
        private List<Control> _visibleButtons = new List<Control>();

        /// <summary>
        /// DialogResult对应的按钮对象
        /// </summary>
        private Dictionary<DialogResult, Control> _buttonTypeControlMap = new Dictionary<DialogResult, Control>();

        public XmTaskDialog()
        {
            // InitializeComponent must come first, because Init and the width setting refer to the
            // buttons and labels it creates.
            InitializeComponent();

            //让窗体再任务栏显示
            ShowInTaskbar = true;
            this.Width = DefaultWidth;
            Init();
        }

        private void Init()
        {
            // Dictionary.Add throws on a duplicate key, so Init must run only once per instance;
            // the constructor is its only caller.
            _buttonTypeControlMap.Add(DialogResult.OK, buttonOK);
            _buttonTypeControlMap.Add(DialogResult.Yes, buttonYes);
            _buttonTypeControlMap.Add(DialogResult.Abort, buttonAbort);
            _buttonTypeControlMap.Add(DialogResult.Retry, buttonRetry);
            _buttonTypeControlMap.Add(DialogResult.Ignore, buttonIgnore);
            _buttonTypeControlMap.Add(DialogResult.No, buttonNo);
            _buttonTypeControlMap.Add(DialogResult.Cancel, buttonCancel);
            // Esc 按下可见的取消按钮
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Runs on the Load event wired in InitializeComponent, just before the form is first
        /// shown.
        /// </summary>
        private void XmTaskDialog_Load(object sender, EventArgs e)
        {
            EnableShadow();
        }

        public DialogResult ShowTaskDialog(XmTaskDialogInfo info)
        {
            // Without an owner the dialog centers on the screen and is marked topmost; with an
            // owner it centers over that window.
            if (info.Owner == null)
            {
                StartPosition = FormStartPosition.CenterScreen;
                XmIsTopMost = true;
            }
            else
            {

                StartPosition = FormStartPosition.CenterParent;
            }

            Title = info.Caption;
            headerLabel.Text = info.Text;



            //设置按钮外观
            SetButtonsVisible(info.Buttons);
            //自定义按钮文本
            SetButtonsCustomText(info.ButtonsCustomText);
            //按钮自适应宽度
            AutoResizeButtons();
            //设置默认焦点按钮
            SetDefaultButton(info.DefaultButton);

            //取得错误标签宽度
            headerLabel.Width = this.Width - headerLabel.Left - 14;
            // With the form at width 420, headerLabel.Width has just become 420 - 55 - 14 = 351.
            // With no icon, rightMargin is 420 - 406 = 14, Left moves to 12 and the width becomes
            // 420 - 14 - 12 = 394. The error link and group box are shifted to the same column.
            if (info.Icon == MessageBoxIcon.None)
            {
                int rightMargin = this.Width - headerLabel.Right;
                headerLabel.Left = headerImage.Left;
                headerLabel.Width = this.Width - rightMargin - headerLabel.Left;
                errorViewLinklabel.Left = headerLabel.Left;
                errorGroupbox.Left = headerLabel.Left;
                errorGroupbox.Width = headerLabel.Width;
            }
            else
            {
                headerImage.Image = GetHeaderImage(info.Icon);
                errorGroupbox.Width = headerLabel.Width;
            }

            //取得对话框高度
            int requiredHeight = 0;
            // requiredHeight accumulates the client height from the top down.
            requiredHeight += headerLabel.Top;
            // Capping the width makes the label wrap, so GetPreferredSize returns the wrapped
            // height; the 1000 cap limits very long text.
            headerLabel.MaximumSize = new Size(headerLabel.Width, 1000);
            headerLabel.Height = headerLabel.GetPreferredSize(Size.Empty).Height;
            requiredHeight += headerLabel.Height + 5;
            Control nextControl = headerLabel;
            if (info.CommandButtons == null || info.CommandButtons.Length == 0)
            {
                panelCommandButtons.Visible = false;
            }
            else
            {
                // Each command button is 39 high with a 5-pixel gap. Button i sits at Top 1 + 44 *
                // i (0 gives 1, 1 gives 45), and the panel height is n * 44.
                int buttonHeight = 39;
                panelCommandButtons.Visible = true;
                for (int i = 0; i < info.CommandButtons.Length; i++)
                {
                    XmTaskDialogCommandButtonInfo buttonInfo = info.CommandButtons[i];
                    var button = new XmButtonEx2();
                    button.Left = 1;
                    button.Top = 1 + (buttonHeight + 5) * i;
                    button.ShowBorderWhenMouseEnter = true;
                    button.Width = panelCommandButtons.Width - 2;
                    button.Height = buttonHeight;
                    button.HeaderImage = buttonInfo.HeaderImage;
                    button.HeaderText = buttonInfo.HeaderText;
                    // buttonInfo is declared inside the loop, so each handler captures its own
                    // entry. The finally block sets the result and closes the form even when
                    // ButtonClicked throws, and the exception still propagates afterwards.
                    button.XmClicked += (sender, args) =>
                    {
                        try
                        {
                            if (buttonInfo.ButtonClicked != null)
                            {
                                buttonInfo.ButtonClicked(sender, args);
                            }
                        }
                        finally
                        {
                            //设置返回值,关闭窗体
                            SetDialogResult(buttonInfo.ButtonDialogResult);
                        }
                    };
                    panelCommandButtons.Controls.Add(button);
                }

                // The panel starts 10 below the label and becomes nextControl, so the error link
                // is placed under the command buttons instead of under the label.
                panelCommandButtons.Top = headerLabel.Bottom + 10;
                requiredHeight += 5;
                panelCommandButtons.Height = info.CommandButtons.Length * (buttonHeight + 5);
                nextControl = panelCommandButtons;
                requiredHeight += panelCommandButtons.Height + 5;
            }

            // Only non-blank error text shows the link. The link sits 10 below whichever control
            // is last, and the group box sits 5 below the link.
            if (!string.IsNullOrWhiteSpace(info.ErrorText))
            {
                errorViewLinklabel.Top = nextControl.Bottom + 10;
                requiredHeight += errorViewLinklabel.Height + 10;
                errorGroupbox.Top = errorViewLinklabel.Bottom + 5;
                errorTextBox.Text = info.ErrorText;
                errorViewLinklabel.Text = "查看详细信息";
                // Details start collapsed and their height is not counted in requiredHeight. The link click
                // adds it later.
                errorGroupbox.Visible = false;
            }
            else
            {
                errorViewLinklabel.Visible = false;
                errorGroupbox.Visible = false;
            }

            // Adds the bottom button strip, which is 36 high in the designer. Example: a one-line
            // label 12 high gives 52 + 17 + 41 = 110, so the form gets the 150 floor.
            requiredHeight += flowLayoutPanel2.Height + 5;

            //设置对话框大小
            this.Height = Math.Max(requiredHeight, DefaultHeight);

            // When the content is shorter than DefaultHeight, the surplus is added to the error
            // link and group so they move down by that amount, e.g. requiredHeight 120 gives heightDif 30.
            int heightDif = this.Height - requiredHeight;
            // The error link and group box are only moved down; the header and command buttons
            // keep their positions.
            if (heightDif > 0)
            {
                errorViewLinklabel.Top += heightDif;
                errorGroupbox.Top += heightDif;
            }

            //发出对话框声响
            if (info.Icon == MessageBoxIcon.Question)
            {
                SystemSounds.Question.Play();
            }
            else if (info.Icon == MessageBoxIcon.Asterisk)
            {
                SystemSounds.Asterisk.Play();
            }
            else
            {
                // Every other icon, including None and Hand, plays the exclamation sound.
                SystemSounds.Exclamation.Play();
            }

            // The return value is whatever DialogResult was set before the form closed.
            return ShowDialog(info.Owner);
        }

        /// <summary>
        /// 设置可见按钮
        /// </summary>
        private void SetButtonsVisible(MessageBoxButtons buttons)
        {
            // The designer leaves all seven buttons visible, so they are all hidden first and only
            // the chosen set is shown.
            foreach (Control c in flowLayoutPanel2.Controls)
            {
                c.Visible = false;
            }

            // Buttons are added in on-screen left-to-right order. The strip flows right to left
            // from the designer's add order, Cancel first.
            if (buttons == MessageBoxButtons.OK)
            {
                buttonOK.Visible = true;
                _visibleButtons.Add(buttonOK);
            }
            else if (buttons == MessageBoxButtons.OKCancel)
            {
                buttonOK.Visible = true;
                buttonCancel.Visible = true;
                _visibleButtons.Add(buttonOK);
                _visibleButtons.Add(buttonCancel);
            }
            else if (buttons == MessageBoxButtons.AbortRetryIgnore)
            {
                buttonAbort.Visible = true;
                buttonRetry.Visible = true;
                buttonIgnore.Visible = true;
                _visibleButtons.Add(buttonAbort);
                _visibleButtons.Add(buttonRetry);
                _visibleButtons.Add(buttonIgnore);
            }
            else if (buttons == MessageBoxButtons.YesNoCancel)
            {
                buttonYes.Visible = true;
                buttonNo.Visible = true;
                buttonCancel.Visible = true;
                _visibleButtons.Add(buttonYes);
                _visibleButtons.Add(buttonNo);
                _visibleButtons.Add(buttonCancel);
            }
            else if (buttons == MessageBoxButtons.YesNo)
            {
                buttonYes.Visible = true;
                buttonNo.Visible = true;
                _visibleButtons.Add(buttonYes);
                _visibleButtons.Add(buttonNo);
            }
            else if (buttons == MessageBoxButtons.RetryCancel)
            {
                buttonRetry.Visible = true;
                buttonCancel.Visible = true;
                _visibleButtons.Add(buttonRetry);
                _visibleButtons.Add(buttonCancel);
            }
            else
            {
                // An unlisted MessageBoxButtons value falls back to OK alone.
                buttonOK.Visible = true;
                _visibleButtons.Add(buttonOK);
            }

            if (_visibleButtons.Count > 0)
            {
                // The last entry is always the rightmost visible button. Its right margin grows
                // from 3 to 6 so it keeps a gap from the panel edge.
                _visibleButtons.Last().Margin = new Padding(3, 5, 6, 3);
            }

        }

        /// <summary>
        /// 设置按钮自定义文本
        /// </summary>
        /// <param name="buttonsCutomText">DialogResult对应文本集合</param>
        private void SetButtonsCustomText(Dictionary<DialogResult, string> buttonsCutomText)
        {
            if (buttonsCutomText == null || buttonsCutomText.Count == 0) return;

            foreach (var kv in buttonsCutomText)
            {
                // Keys with no mapped button, such as DialogResult.None, are skipped.
                if (_buttonTypeControlMap.ContainsKey(kv.Key))
                {
                    _buttonTypeControlMap[kv.Key].Text = kv.Value;
                }
            }
        }

        /// <summary>
        /// 按钮按文本自适应大小
        /// </summary>
        private void AutoResizeButtons()
        {
            int padding = 8;   //左右文本到按钮边界的距离

            // All seven buttons are measured, hidden ones included, so a custom text widens a
            // button whether or not it is shown.
            for (int i = 0; i < flowLayoutPanel2.Controls.Count; i++)
            {
                Control control = flowLayoutPanel2.Controls[i];
                Size size = TextRenderer.MeasureText(control.Text, control.Font);
                // A button grows only when its text plus 8 on each side exceeds its width.
                // Example: text 70 wide gives 86, which is more than 75, so the width becomes 70 +
                // 40 = 110.
                if (size.Width + padding * 2 > control.Width)
                {
                    control.Width = size.Width + padding * 5;
                }
            }
        }

        /// <summary>
        /// 将指定按钮设为默认按钮
        /// </summary>
        /// <param name="defaultButton"></param>
        private void SetDefaultButton(MessageBoxDefaultButton defaultButton)
        {
            // Button1 and any unlisted value select index 0, the leftmost visible button.
            int index = 0;
            if (defaultButton == MessageBoxDefaultButton.Button3)
            {
                index = 2;
            }
            else if (defaultButton == MessageBoxDefaultButton.Button2)
            {
                index = 1;
            }
            else if (defaultButton == MessageBoxDefaultButton.Button1)
            {
                index = 0;
            }

            // If the index is past the visible buttons, no control is focused. For example,
            // Button3 with YesNo has only two entries, so nothing is set.
            if (_visibleButtons.Count > index)
            {
                this.ActiveControl = _visibleButtons[index];
            }
        }

        /// <summary>
        /// 通过标识取头像
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        private Image GetHeaderImage(MessageBoxIcon icon)
        {
            // Hand, Error and Stop share one underlying value, as do Asterisk and Information, and
            // Exclamation and Warning, so these four cases cover all the standard icons.
            switch (icon)
            {
                case MessageBoxIcon.None:
                    return null;
                case MessageBoxIcon.Hand:
                    return GetSystemImageFromRes("Error");
                case MessageBoxIcon.Question:
                    return GetSystemImageFromRes("Question");
                case MessageBoxIcon.Exclamation:
                    return GetSystemImageFromRes("Warning");
                case MessageBoxIcon.Asterisk:
                    return GetSystemImageFromRes("Information");
            }

            return null;
        }

        internal static Bitmap GetSystemImageFromRes(string name)
        {
            // Each call builds a new Bitmap from the embedded PNG whose manifest name is the fixed
            // prefix plus the name plus ".png". For example, "Error" reads
            // "...SystemImages.Error.png".
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("VALVITIX.Windows.Resources.Xm.SystemImages." + name + ".png"));
        }

        #region 事件
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SetDialogResult(DialogResult.OK);
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            SetDialogResult(DialogResult.Yes);
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            SetDialogResult(DialogResult.Abort);
        }

        private void buttonRetry_Click(object sender, EventArgs e)
        {
            SetDialogResult(DialogResult.Retry);
        }

        private void buttonIgnore_Click(object sender, EventArgs e)
        {
            SetDialogResult(DialogResult.Ignore);
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            SetDialogResult(DialogResult.No);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            SetDialogResult(DialogResult.Cancel);
        }

        /// <summary>
        /// Every standard button handler and every command button handler ends here, so this is the
        /// only place the dialog's result is set and the form is closed.
        /// </summary>
        private void SetDialogResult(DialogResult result)
        {
            DialogResult = result;
            Close();
        }

        private void errorViewLinklabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The group box height (158) plus 5 is added or removed on each toggle. ShowTaskDialog
            // leaves that space out of requiredHeight, so the form ends up the same size after an
            // even number of clicks.
            errorGroupbox.Visible = !errorGroupbox.Visible;
            if (errorGroupbox.Visible)
            {
                this.Height += errorGroupbox.Height + 5;
                errorViewLinklabel.Text = "隐藏详细信息";
            }
            else
            {
                this.Height -= errorGroupbox.Height + 5;
                errorViewLinklabel.Text = "查看详细信息";
            }
        }

        private void errorTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            //全选
            if (e.Control && e.KeyCode == Keys.A)
            {
                // Handles Ctrl+A for the read-only error text only; other keys keep the text box's
                // own behavior.
                errorTextBox.SelectAll();
            }
        }
        #endregion
    }
}
