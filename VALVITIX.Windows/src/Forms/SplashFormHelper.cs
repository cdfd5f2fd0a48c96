/*
 * Shows one splash form at a time on its own thread, which runs a modal message loop so the splash
 * keeps painting while the caller loads. ShowSplash blocks until the splash has loaded. SetTip,
 * SetProgress and SetOwner then act on the shared static instance. CloseSplash closes the form on
 * its thread, waits for that thread to end and clears the instance.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace VALVITIX.Windows.Forms
{
    public class SplashFormHelper
    {
        private static FrmSplashBase _instance = null;
        private static bool _isCloseByCloseSplashFunction = false;
        private static object _instanceLock = new object();
        private static Thread _thread = null;
        private static AutoResetEvent _autoResetEvent = new AutoResetEvent(true);

        public static void ShowSplash<T>(Action<bool> closeAction = null) where T : FrmSplashBase, new()
        {
            if (_instance != null)
            {
                throw new System.Exception("启动窗体已创建请不要重复创建");
            }

            // The event is created signaled; resetting it here makes the WaitOne below hold until
            // the splash's Load handler sets it.
            _autoResetEvent.Reset();
            _thread = new Thread(() =>
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new T();
                        }
                    }
                }
                _isCloseByCloseSplashFunction = false;
                _instance.Load += delegate(object o, EventArgs args)
                {
                    _autoResetEvent.Set();
                };
                _instance.Closed += delegate(object o, EventArgs args)
                {
                    // A splash closed by the user is forgotten here, so a new one can be shown;
                    // CloseSplash clears its own after the thread ends.
                    if (!_isCloseByCloseSplashFunction)
                    {
                        _instance = null;
                    }
                    // closeAction receives true when CloseSplash closed the form and false when it
                    // was closed any other way.
                    if (closeAction != null)
                    {
                        closeAction(_isCloseByCloseSplashFunction);
                    }
                };
                // ShowDialog runs a message loop on this thread until the form closes, which keeps
                // the thread able to serve Invoke calls.
                _instance.ShowDialog();
            });
            _thread.Start();
            _autoResetEvent.WaitOne();
        }

        public static void SetTip(String tip)
        {
            if (_instance != null)
            {
                _instance.SetLoadingText(tip);
            }
        }

        public static void SetProgress(Double value)
        {
            if (_instance != null)
            {
                _instance.SetProgress(value);
            }
        }

        public static void SetOwner(Form ownerForm)
        {
            // The assignment runs on the splash thread, which owns the splash form.
            // _instance is not checked for null here.
            _instance.Invoke(new Action(() =>
                {
                    _instance.Owner = ownerForm;
                }));
        }

        public static void CloseSplash()
        {
            if (_instance != null)
            {
                lock (_instanceLock)
                {
                    if (_instance != null)
                    {
                        if (_instance.Owner != null)
                        {
                            _instance.Invoke(new Action(() => _instance.Owner = null));
                        }
                        // The flag is set before Close so the Closed handler leaves _instance for
                        // this method to clear after Join.
                        _isCloseByCloseSplashFunction = true;
                        _instance.Invoke(new Action(_instance.Close));
                        // Join waits until ShowDialog has returned and the splash thread has
                        // ended.
                        _thread.Join();
                        _instance = null;
                    }
                }
            }
        }
    }
}
