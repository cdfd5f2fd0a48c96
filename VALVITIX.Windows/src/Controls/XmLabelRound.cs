/*
 * A Label that paints itself and then outlines its display rectangle with a one-pixel border whose
 * corners can be rounded. Setting BorderColor, Radius or RoundStyle stores the value and
 * invalidates the control, so the next OnPaint rebuilds the border from the current fields. The
 * path and pen are made on each paint and disposed right after drawing.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace VALVITIX.Windows.Controls
{
    public class XmLabelRound : Label
    {
        #region Constructors
        public XmLabelRound()
        {
            // This gives green text at 100x33 to match the green border default. The styles set
            // below route all painting through OnPaint into a back buffer, repaint on every resize
            // so the border follows the new size, and allow a semi-transparent BackColor.
            this.ForeColor = Color.Green;
            this.Size = new Size(100, 33);
            this.TextAlign = ContentAlignment.MiddleCenter;//文本居中
            //设置绘画样式
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
        #endregion


        #region Properties

        [DefaultValue(false), Description("获取或设置一个值，该值指示是否自动调整控件的大小以显示其完整内容。")]
        public new bool AutoSize
        {
            // The getter writes the stored value back into base.AutoSize on every read, so a
            // change made only on the base property is reverted the next time AutoSize is read.
            get
            {
                base.AutoSize = _autoSize;
                return _autoSize;
            }
            set
            {
                base.AutoSize = value;
                _autoSize = value;
            }
        }

        /// <summary>
        /// 控件边框颜色
        /// </summary>
        [Category("XmBase"), Description("控件边框颜色"), DefaultValue(typeof(Color), "Green")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                // Invalidate queues a repaint so the new colour shows; Radius and RoundStyle
                // follow the same pattern.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 圆角弧度大小
        /// </summary>
        [Category("XmBase"), Description("圆角弧度大小"), DefaultValue(typeof(int), "3")]
        public int Radius
        {
            get { return _radius; }
            set
            {
                // This is the width and height of each corner arc's bounding box, so the visible
                // curve radius is half this value. A value of 0 or below draws square corners.
                _radius = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 圆角样式
        /// </summary>
        [Category("XmBase"), Description("圆角样式"), DefaultValue(typeof(XmLabelRoundStyle), "All")]
        public XmLabelRoundStyle RoundStyle
        {
            get { return _roundStyle; }
            set
            {
                _roundStyle = value;
                this.Invalidate();
            }
        }
        #endregion

        #region 私有成员
        /// <summary>
        /// These defaults match the DefaultValue attributes above, so the designer treats the
        /// starting values as unchanged.
        /// </summary>
        private Color _borderColor = Color.Green;
        private int _radius = 3;
        private XmLabelRoundStyle _roundStyle = XmLabelRoundStyle.All;
        private bool _autoSize = false;
        #endregion

        #region 绘制边框

        /// <summary>
        /// 控件的绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base label draws the text first, so the border is painted on top of it.
            base.OnPaint(e);
            //--画边框
            DrawBorder(e.Graphics, base.DisplayRectangle, this._roundStyle, this._radius, this._borderColor);
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="roundStyle"></param>
        /// <param name="radius"></param>
        /// <param name="borderColor"></param>
        private void DrawBorder(Graphics g, Rectangle rect, XmLabelRoundStyle roundStyle, int radius, Color borderColor)
        {
            //Zoom区域往内缩一个像素(正常情况往内缩一个像素正好不会被遮挡)
            rect.Width -= 1;
            // For example, a 100x33 display rectangle at the origin is outlined on x 0 to 99 and y
            // 0 to 32.
            rect.Height -= 1;
            // correction is false, so offset in the path builder is 0 and the shrinking above is
            // the only adjustment.
            using (GraphicsPath path = CreateBorderPath(rect, radius, roundStyle, false))
            {
                using (Pen pen = new Pen(borderColor))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// 根据 RoundStyle 创建 GraphicsPath
        /// </summary>
        /// <param name="rect">区域</param>
        /// <param name="radius">圆角半径</param>
        /// <param name="style">圆角样式</param>
        /// <param name="correction">是否微调(OnPaint、 OnPaintBackground)</param>
        /// <returns></returns>
        private GraphicsPath CreateBorderPath(Rectangle rect, int radius, XmLabelRoundStyle style, bool correction)
        {
            GraphicsPath path = new GraphicsPath();
            // A non-positive radius gives a plain rectangle whatever the style.
            if (radius <= 0)
            {
                path.AddRectangle(rect);
            }
            else
            {
                int offset = correction ? 1 : 0;
                switch (style)
                {
                    case XmLabelRoundStyle.None:
                        path.AddRectangle(rect);
                        break;
                    case XmLabelRoundStyle.All:
                        // Arcs are added clockwise from the top-left, and the gaps between them
                        // become straight edges when GraphicsPath joins consecutive segments.
                        path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                        path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                        path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0,
                            90);
                        path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                        break;
                    case XmLabelRoundStyle.Left:
                        path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                        // Only the left corners are rounded. The top edge is the join into this
                        // line, and the left edge is the closing segment.
                        path.AddLine(rect.Right - offset, rect.Y, rect.Right - offset, rect.Bottom - offset);
                        path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                        break;
                    case XmLabelRoundStyle.Right:
                        path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                        path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0,
                            90);
                        path.AddLine(rect.X, rect.Bottom - offset, rect.X, rect.Y);
                        break;
                    case XmLabelRoundStyle.Top:
                        path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                        path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                        path.AddLine(rect.Right - offset, rect.Bottom - offset, rect.X, rect.Bottom - offset);
                        break;
                    case XmLabelRoundStyle.Bottom:
                        path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0,
                            90);
                        path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                        path.AddLine(rect.X, rect.Y, rect.Right - offset, rect.Y);
                        break;
                }
            }
            // A style with no case above leaves the path empty, so no border is drawn.
            path.CloseFigure();
            return path;
        }
        #endregion
    }
}
