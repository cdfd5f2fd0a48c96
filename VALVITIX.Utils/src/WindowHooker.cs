using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 窗口钩子：本程序每打开一个窗体，就通过 OnHookControl 通知一次（在调用 Hook 的界面线程上）
    /// </summary>
    public class WindowHooker
    {
        private readonly List<Form> _hookedForms = new List<Form>();

        public event EventHandler<HookControlEventArgs> OnHookControl;

        public void Hook()
        {
            Application.Idle += Application_Idle;
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            var openForms = Application.OpenForms.Cast<Form>().ToList();
            _hookedForms.RemoveAll(f => !openForms.Contains(f));
            foreach (var form in openForms)
            {
                if (_hookedForms.Contains(form)) continue;
                _hookedForms.Add(form);
                if (OnHookControl != null)
                {
                    OnHookControl(this, new HookControlEventArgs(form));
                }
            }
        }
    }

    public class HookControlEventArgs : EventArgs
    {
        public Control Control { get; private set; }

        public HookControlEventArgs(Control control)
        {
            this.Control = control;
        }
    }
}
