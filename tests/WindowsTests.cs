using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VALVITIX.Windows.Controls;
using VALVITIX.Windows.Dialogs;
using VALVITIX.Windows.Forms;
using Xunit;

namespace VALVITIX.Tests
{
    public class WindowsTests
    {
        // Corners in the order top-left, top-right, bottom-right, bottom-left: true = rounded.
        [Theory]
        [InlineData(RoundStyle.None, false, false, false, false)]
        [InlineData(RoundStyle.All, true, true, true, true)]
        [InlineData(RoundStyle.Top, true, true, false, false)]
        [InlineData(RoundStyle.Right, false, true, true, false)]
        [InlineData(RoundStyle.Left, true, false, false, true)]
        [InlineData(RoundStyle.Bottom, false, false, true, true)]
        [InlineData(RoundStyle.BottomLeft, false, false, false, true)]
        [InlineData(RoundStyle.BottomRight, false, false, true, false)]
        public void PathRoundsTheCornersOfItsStyle(RoundStyle style, bool tl, bool tr, bool br, bool bl)
        {
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(new Rectangle(0, 0, 100, 50), 20, style, false))
            {
                Assert.True(path.IsVisible(50, 25));
                // Pixels one in from each corner lie outside a radius-20 arc, so each is inside
                // the path only when its corner is square.
                Assert.Equal(new[] { !tl, !tr, !br, !bl },
                    new[] { path.IsVisible(1, 1), path.IsVisible(98, 1), path.IsVisible(98, 48), path.IsVisible(1, 48) });
            }
        }

        /// <summary>Runs act on the task dialog once its modal loop is running.</summary>
        private static DialogResult ShowAndAct(Func<DialogResult> show, Action<XmTaskDialog> act)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the dialog's
            // modal loop and act runs on that thread.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (o, e) =>
            {
                var dialog = Application.OpenForms.OfType<XmTaskDialog>().FirstOrDefault();
                // The dialog can appear in OpenForms before it is shown, so wait for the next tick
                // until it is visible.
                if (dialog == null || !dialog.Visible) return;
                // Stop before acting so act runs exactly once, even if it closes the dialog or
                // pumps messages.
                timer.Stop();
                act(dialog);
            };
            timer.Start();
            // show blocks until the dialog closes. The timer is disposed even if show throws.
            try { return show(); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Depth-first search in Controls order. Returns the first match, or null if there is none.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                var found = c as T ?? Find<T>(c);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void CommandButtonRunsItsHandlerAndClosesWithItsResult()
        {
            bool clicked = false;
            var button = new XmTaskDialogCommandButtonInfo { HeaderText = "北京CA版", ButtonDialogResult = DialogResult.Yes };
            button.ButtonClicked += (o, e) => clicked = ((Control)o).FindForm() is XmTaskDialog;
            // OnClick is protected on Control, so it is invoked through reflection to raise Click
            // without a mouse.
            var result = ShowAndAct(
                () => MsgBoxEx.ShowInternal(null, "请选择", "提示", null, MessageBoxButtons.OK, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1, new[] { button }),
                d => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Find<XmButtonEx2>(d), new object[] { EventArgs.Empty }));
            Assert.True(clicked);
            Assert.Equal(DialogResult.Yes, result);
        }

        [Fact]
        public void ConfirmReturnsCancelForItsCancelButton()
        {
            var result = ShowAndAct(() => MsgBoxEx.Confirm("确定要退出?"), d => ((Button)d.CancelButton).PerformClick());
            Assert.Equal(DialogResult.Cancel, result);
        }

        public class TestSplash : FrmSplashBase { }

        [Fact]
        public void SplashRefusesASecondOneUntilClosed()
        {
            bool? byCloseSplash = null;
            SplashFormHelper.ShowSplash<TestSplash>(b => byCloseSplash = b);
            try
            {
                Assert.Throws<Exception>(() => SplashFormHelper.ShowSplash<TestSplash>());
            }
            finally
            {
                SplashFormHelper.CloseSplash();
            }
            Assert.True(byCloseSplash);
            SplashFormHelper.ShowSplash<TestSplash>();
            SplashFormHelper.CloseSplash();
        }

        [Fact]
        public void SplashClosedByTheUserCanBeShownAgain()
        {
            bool? byCloseSplash = null;
            SplashFormHelper.ShowSplash<TestSplash>(b => byCloseSplash = b);
            // Reads the helper's private static field to reach the open splash form.
            var splash = (Form)typeof(SplashFormHelper).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Close is marshalled to the thread that owns the splash form.
            splash.Invoke(new Action(splash.Close));
            // The callback arrives asynchronously, so wait up to 100 × 50 ms = 5 s for it.
            for (int i = 0; i < 100 && byCloseSplash == null; i++)
                System.Threading.Thread.Sleep(50);
            // False means the form closed some other way than through CloseSplash.
            Assert.False(byCloseSplash);
            SplashFormHelper.ShowSplash<TestSplash>();
            SplashFormHelper.CloseSplash();
        }

        [Fact]
        public void AntiTwinklePanelFillsItsBackColor()
        {
            using (var panel = new PanelEnhanced { AntiTwinkle = true, BackColor = Color.Red, Size = new Size(20, 20) })
            using (var bitmap = new Bitmap(20, 20))
            {
                panel.DrawToBitmap(bitmap, new Rectangle(0, 0, 20, 20));
                // Compare ARGB values, because Color equality also compares names and a pixel read
                // back never equals Color.Red.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
            }
        }
    }
}
