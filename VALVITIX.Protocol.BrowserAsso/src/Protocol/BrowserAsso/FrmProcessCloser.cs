/*
 * Lists which of the given processes are still running and sets DialogResult to OK once none are
 * left, which closes a form shown with ShowDialog. Each dictionary key is a process name, compared
 * case-insensitively and without extension, and each value is a label shown beside it. Every timer
 * tick re-reads the process table and rebuilds the list. The _formClosingByManual flag tells the
 * closing handler whether to ask for confirmation. It is cleared only when the timer finds no live
 * processes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VALVITIX.Windows.Dialogs;

namespace VALVITIX.Protocol.BrowserAsso
{
    public partial class FrmProcessCloser : Form
    {
        public FrmProcessCloser(Dictionary<string, string> checkingItems)
        {
            InitializeComponent();
            // The caller's dictionary reference replaces the empty one from the field initializer.
            this._checkingItems = checkingItems;

            // The designer sets no Interval, so the Timer default of 100 ms applies.
            this.timerChecker.Enabled = true;
        }

        Dictionary<string, string> _checkingItems = new Dictionary<string, string>();

        private void timerChecker_Tick(object sender, EventArgs e)
        {
            this.listBox1.Items.Clear();
            GetAliveProcessCount(this._checkingItems, (pair) =>
            {
                // For example, the entry {"abc", "Label"} with abc running shows as "abc(Label)".
                this.listBox1.Items.Add(string.Format("{0}({1})", pair.Key, pair.Value));
            });
            if (this.listBox1.Items.Count == 0)
            {
                this.timerChecker.Enabled = false;
                // The flag is cleared before DialogResult is set, because setting it raises
                // FormClosing and an automatic close must not prompt.
                this._formClosingByManual = false;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 获取存活的进程数
        /// </summary>
        /// <returns></returns>
        public int GetAliveProcessCount(Dictionary<string, string> checkingItems, Action<KeyValuePair<string, string>> aliveProcess)
        {
            int count = 0;
            var processes = Process.GetProcesses().ToList();
            foreach (var item in checkingItems)
            {
                // The count is per dictionary entry, not per process, so three running instances
                // of one name still add only 1.
                if (processes.Exists(process => process.ProcessName.Equals(item.Key, StringComparison.InvariantCultureIgnoreCase)))
                {
                    if (aliveProcess != null)
                        aliveProcess(item);
                    count++;
                }
            }
            processes.Clear();
            return count;
        }

        private bool _formClosingByManual = true;

        private void FrmProcessCloser_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._formClosingByManual)
            {
                if (MsgBox.Question("确定要取消修复操作？") == DialogResult.Cancel)
                {
                    // Cancelling keeps the form open and the timer polling. Confirming lets the
                    // close go ahead with a result other than OK.
                    e.Cancel = true;
                }
            }
        }
    }
}
