using System;
using System.Windows.Forms;
using VALVITIX.Office.Fix.Core;
using VALVITIX.Utils;
using VALVITIX.Windows.Dialogs;

namespace VALVITIX.Office.Fix
{
    public partial class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
        }

        private void btnFixMSOffice_Click(object sender, EventArgs e)
        {
            RunFixer(new MSOfficeFixer());
        }

        private void btnFixWps_Click(object sender, EventArgs e)
        {
            RunFixer(new WPSFixer());
        }

        /// <summary>
        /// 在后台线程中修复，输出与提示回到界面线程
        /// </summary>
        private void RunFixer(IOfficeFixer fixer)
        {
            btnFixMSOffice.Enabled = btnFixWps.Enabled = false;
            txtOutput.Clear();
            fixer.OfficeOutput += Fixer_OfficeOutput;
            ThreadUtil.Run(() =>
            {
                try
                {
                    fixer.Fix();
                    AppendOutput("修复完成");
                    this.Invoke(new Action(() => MsgBox.Info("修复完成！")));
                }
                catch (OfficeNotInstalledException ex)
                {
                    this.Invoke(new Action(() => MsgBox.Error(ex.Message)));
                }
                catch (WpsNotInstalledException ex)
                {
                    this.Invoke(new Action(() => MsgBox.Error(ex.Message)));
                }
                catch (Exception ex)
                {
                    this.Invoke(new Action(() => MsgBox.Error("修复失败", ex)));
                }
                finally
                {
                    this.Invoke(new Action(() => btnFixMSOffice.Enabled = btnFixWps.Enabled = true));
                }
            });
        }

        private void Fixer_OfficeOutput(object sender, OfficeOutputEventArgs e)
        {
            if (e.Type == OfficeOutputType.MsgBox)
            {
                // 等用户确认后修复才继续
                this.Invoke(new Action(() => MsgBox.Info(e.Message)));
            }
            else
            {
                AppendOutput(e.Message);
            }
        }

        private void AppendOutput(string message)
        {
            this.Invoke(new Action(() => txtOutput.AppendText(message + Environment.NewLine)));
        }
    }
}
