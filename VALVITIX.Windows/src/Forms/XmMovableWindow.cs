using System.Drawing;
using System.Windows.Forms;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 用鼠标左键拖动指定控件来移动窗体（用于无边框窗体的标题栏）
    /// </summary>
    public class XmMovableWindow
    {
        private readonly Form _form;
        private bool _isMoving;
        private Point _startCursor;
        private Point _startLocation;

        public XmMovableWindow(Form form)
        {
            _form = form;
        }

        /// <summary>
        /// 绑定拖动事件到指定控件
        /// </summary>
        public void BindMoveWindowEvents(Control[] controls)
        {
            foreach (Control control in controls)
            {
                control.MouseDown += Control_MouseDown;
                control.MouseMove += Control_MouseMove;
                control.MouseUp += Control_MouseUp;
            }
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            // 最大化时窗体不可移动
            if (e.Button != MouseButtons.Left || _form.WindowState != FormWindowState.Normal) return;
            _isMoving = true;
            // Screen coordinates are used instead of e.Location, because the bound control moves
            // with the form during the drag.
            _startCursor = Control.MousePosition;
            _startLocation = _form.Location;
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isMoving) return;
            Point cursor = Control.MousePosition;
            // The new location is the start location plus the cursor's travel. For example, start
            // (100,50) with the cursor moving from (300,200) to (320,190) gives (120,40).
            _form.Location = new Point(_startLocation.X + cursor.X - _startCursor.X, _startLocation.Y + cursor.Y - _startCursor.Y);
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            _isMoving = false;
        }
    }
}
