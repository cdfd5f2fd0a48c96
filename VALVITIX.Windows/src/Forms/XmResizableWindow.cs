using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 无边框窗体的尺寸调整：对默认处理后的 WM_NCHITTEST 结果改写，鼠标在窗体边缘时返回对应的边框区域
    /// </summary>
    public static class XmResizableWindow
    {
        private const int WM_NCHITTEST = 0x0084;
        private const int HTLEFT = 10, HTRIGHT = 11, HTTOP = 12, HTTOPLEFT = 13, HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15, HTBOTTOMLEFT = 16, HTBOTTOMRIGHT = 17;
        /// <summary>
        /// 边缘可拖动的宽度
        /// </summary>
        private const int GripSize = 5;

        public static void HandleResizeMessage(Form form, ref Message m)
        {
            // Only forms in the normal state get edge hits; maximized or minimized forms keep the
            // default result.
            if (m.Msg != WM_NCHITTEST || form.WindowState != FormWindowState.Normal) return;
            long lParam = m.LParam.ToInt64();
            // lParam holds screen X in the low 16 bits and Y in the high 16 bits, each signed. The
            // short casts keep negative positions on monitors left of or above the primary one.
            Point point = form.PointToClient(new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF)));
            // Within GripSize of an edge counts as that edge. For example, width 400 makes X ≥ 395
            // the right edge.
            bool left = point.X <= GripSize, right = point.X >= form.ClientSize.Width - GripSize;
            bool top = point.Y <= GripSize, bottom = point.Y >= form.ClientSize.Height - GripSize;
            int hit = 0;
            // A corner needs two edges, and top or bottom is tested first.
            if (top) hit = left ? HTTOPLEFT : right ? HTTOPRIGHT : HTTOP;
            else if (bottom) hit = left ? HTBOTTOMLEFT : right ? HTBOTTOMRIGHT : HTBOTTOM;
            else if (left) hit = HTLEFT;
            else if (right) hit = HTRIGHT;
            // With no edge hit, the default result stays.
            if (hit != 0)
            {
                m.Result = (IntPtr)hit;
            }
        }
    }
}
