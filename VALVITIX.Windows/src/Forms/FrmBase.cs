/*
 * Base form giving derived windows shared behavior. It loads a default icon from the entry
 * assembly's embedded resources and offers background-thread and UI-thread runners. Top-most
 * placement is applied when the form is first shown, and borderless forms get extra handling. The
 * constructor creates the move and double-click-maximize helpers, which BindMoveWindowEvents later
 * attaches to chosen controls. For borderless forms, CreateParams adds a style bit, and WndProc
 * passes messages to the resize helper when IsResizableWhenBorderNone is set.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace VALVITIX.Windows.Forms
{
    public class FrmBase : Form
    {
        private bool _xmIsTopMost = false;
        private XmMovableWindow _movableWindow = null;
        private XmDoubleClickMaximumWindow _dclickMaxWindow = null;
        private bool _isResizableWhenBorderNone = false;

        public FrmBase()
        {
            // DefaultIconResName is static, so it must be set before a form is constructed; each
            // form reads it only here, in its constructor.
            if (DefaultIconResName != null)
            {
                LoadIconFromRes(DefaultIconResName);
            }
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += FrmBase_Shown;

            // Both helpers are created during construction, so BindMoveWindowEvents and
            // EnableMaximum find them already in place.
            _movableWindow = new XmMovableWindow(this);
            _dclickMaxWindow = new XmDoubleClickMaximumWindow(this);
        }

        private void FrmBase_Shown(object sender, EventArgs e)
        {
            // Top-most is applied only here, and Shown fires once per form, so changing
            // XmIsTopMost after the form has first appeared does not change the window.
            if (_xmIsTopMost)
            {
                XmTopMostWindow.SetTopoMost(this.Handle);
            }
        }

        public static string DefaultIconResName = null;

        #region 线程方法
        /// <summary>
        /// 执行耗时异步任务
        /// </summary>
        /// <param name="action">要执行的任务</param>
        /// <returns></returns>
        public Thread RunTaskThread(Action action)
        {
            return RunTaskThread(action, ApartmentState.MTA);
        }
        /// <summary>
        /// 执行异步任务
        /// </summary>
        /// <param name="action"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public Thread RunTaskThread(Action action, ApartmentState state)
        {
            // The thread is a background thread, so it does not keep the process alive; pass STA
            // through the second overload when the action uses components that need a
            // single-threaded apartment.
            var thread = new Thread(() =>
            {
                action();
            });
            thread.SetApartmentState(state);
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }
        /// <summary>
        /// 在UI线程执行
        /// </summary>
        /// <param name="action"></param>
        public void RunTaskInvoke(Action action)
        {
            // Invoke is synchronous, so a worker thread calling this waits until the action
            // finishes on the UI thread; on the UI thread the action simply runs inline.
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }
        }
        #endregion 线程方法

        #region 绑定控件事件，用于自由移动窗口

        /// <summary>
        /// 启用标题栏双击最大化
        /// </summary>
        [System.ComponentModel.Category("XmBase"), System.ComponentModel.Description("启用标题栏双击最大化")]
        public bool EnableMaximum
        {
            get
            {
                if (_dclickMaxWindow == null) return false;
                return _dclickMaxWindow.Enabled;
            }
            set
            {
                if (_dclickMaxWindow == null) return;
                _dclickMaxWindow.Enabled = value;
            }
        }
        /// <summary>
        /// 窗口是否总在最前面
        /// </summary>
        [System.ComponentModel.Category("XmBase"), System.ComponentModel.Description("是否窗口置顶")]
        public bool XmIsTopMost
        {
            get
            {
                return _xmIsTopMost;
            }
            set
            {
                _xmIsTopMost = value;
            }
        }
        [System.ComponentModel.Category("XmBase"), System.ComponentModel.Description("窗体无边框时，是否支持窗体尺寸调整")]
        public bool IsResizableWhenBorderNone
        {
            get
            {
                return _isResizableWhenBorderNone;
            }
            set
            {
                _isResizableWhenBorderNone = value;
            }
        }

        #endregion

        #region 加载图片和ICON资源

        protected void LoadIconFromRes(String resName)
        {
            Icon = GetIconFromRes(resName);
        }

        /// <summary>
        /// GetResStream returns null when no resource name matches, so resName must exist in the
        /// entry assembly's manifest resources.
        /// </summary>
        protected Icon GetIconFromRes(String resName)
        {
            return new Icon(GetResStream(resName));
        }

        protected Image GetImageFromRes(String resName)
        {
            return Image.FromStream(GetResStream(resName));
        }

        public static string GetResFullName(String resName)
        {
            var names = Assembly.GetEntryAssembly().GetManifestResourceNames();
            // Partial match: this returns the first manifest name containing resName, so
            // "logo.ico" matches "App.Resources.logo.ico", or null when nothing matches; a short
            // name can also hit an unrelated resource listed earlier.
            return names.ToList().Find(m => m.Contains(resName));
        }

        protected System.IO.Stream GetResStream(String resName)
        {
            String fullName = GetResFullName(resName);
            if (fullName == null) return null;
            return Assembly.GetEntryAssembly().GetManifestResourceStream(fullName);
        }
        #endregion

        protected void SetDefaultCancelButton()
        {
            // An existing visible cancel button is kept; otherwise a button that is never added to
            // Controls becomes CancelButton, so Escape still reaches its Click handler.
            if (CancelButton != null && ((Control)CancelButton).Visible)
                return;
            Button btn = new Button();
            btn.Click += delegate(object o, EventArgs args)
            {
                // A modal dialog closes by setting DialogResult, while a modeless form must call
                // Close.
                if (Modal)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    Close();
                }
            };
            CancelButton = btn;
        }

        #region 解决窗体无标题栏后最小化问题
        protected override CreateParams CreateParams
        {
            get
            {
                // CreateParams is read when the window handle is created; for borderless forms one
                // style bit is OR'ed in, which is what lets such a window minimize, as the region
                // title says.
                if (FormBorderStyle == FormBorderStyle.None)
                {
                    CreateParams cp = base.CreateParams;
                    cp.Style |= 0x00020000;
                    return cp;
                }
                else
                {
                    return base.CreateParams;
                }
            }
        }
        #endregion

        #region 解决无标题栏时，任意拉伸窗口
        protected override void WndProc(ref Message m)
        {
            // Base handling runs first; the resize helper then gets the message by ref, so it sees
            // and can overwrite the result the base produced.
            base.WndProc(ref m);
            if (FormBorderStyle == FormBorderStyle.None && _isResizableWhenBorderNone)
            {
                XmResizableWindow.HandleResizeMessage(this, ref m);
            }
        }
        #endregion

        #region 窗体初始化后添加控件移动及各种辅助功能

        /// <summary>
        /// 绑定窗体移动事件到指定控件
        /// </summary>
        /// <param name="controls"></param>
        protected void BindMoveWindowEvents(params Control[] controls)
        {
            // Each control both drags the window and maximizes it on double-click; whether the
            // double-click acts depends on EnableMaximum.
            _movableWindow.BindMoveWindowEvents(controls);
            _dclickMaxWindow.BindDoubleClickMaximum(controls);
        }

        /// <summary>
        /// This reads Handle, which forces handle creation if the window does not have one yet.
        /// </summary>
        protected void EnableShadow()
        {
            // 附加窗体阴影
            XmShadowWindow.EnableWindowShadow(Handle);
        }
        #endregion

    }
}
