/*
 * Builds closed GraphicsPath outlines for custom-drawn controls: a rectangle with chosen rounded
 * corners, a slider thumb with one pointed end, and a small downward triangle made of shrinking
 * horizontal strokes. Each method starts a new path and adds segments in drawing order, so
 * GraphicsPath joins consecutive segments with straight lines. CloseFigure then connects the last
 * point to the first. The returned path is disposable and belongs to the caller.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// GraphicsPath 帮助类
    /// </summary>
    public static class GraphicsPathHelper
    {
        /// <summary>
        /// 根据 RoundStyle 创建 GraphicsPath
        /// </summary>
        /// <param name="rect">区域</param>
        /// <param name="radius">圆角半径</param>
        /// <param name="style">圆角样式</param>
        /// <param name="correction">是否微调(OnPaint、 OnPaintBackground)</param>
        /// <returns></returns>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            GraphicsPath path = new GraphicsPath();
            // With correction, the right and bottom edges move in by one pixel. For example, with
            // rect.Right 100 the right-hand arcs end at 99 instead of 100.
            int offset = correction ? 1 : 0;
            switch (style)
            {
                case RoundStyle.None:
                    path.AddRectangle(rect);
                    break;
                case RoundStyle.All:
                    // Each arc's bounding square is radius by radius, so the visible corner curve
                    // has half that radius; radius 8 gives a 4-pixel curve. Arcs run clockwise
                    // from the top-left (start angle 180), and the gaps between them become the
                    // straight edges.
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    break;
                case RoundStyle.Left:
                    // Only the left corners are rounded. The top edge is the join into the
                    // right-edge line, and the closing segment runs up the left side.
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddLine(rect.Right - offset, rect.Y, rect.Right - offset, rect.Bottom - offset);
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    break;
                case RoundStyle.Right:
                    path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    // The left edge is drawn from bottom to top so the figure stays clockwise
                    // before CloseFigure returns to the top-right arc.
                    path.AddLine(rect.X, rect.Bottom - offset, rect.X, rect.Y);
                    break;
                case RoundStyle.Top:
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                    path.AddLine(rect.Right - offset, rect.Bottom - offset, rect.X, rect.Bottom - offset);
                    break;
                case RoundStyle.Bottom:
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - offset, rect.Y);
                    break;
                case RoundStyle.BottomLeft:
                    // Only the bottom-left corner is rounded. The top and right edges are explicit
                    // lines, and the bottom edge is the closing segment back to the arc's start.
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - offset, rect.Y);
                    path.AddLine(rect.Right - offset, rect.Y, rect.Right - offset, rect.Bottom - offset);
                    break;
                case RoundStyle.BottomRight:
                    // Only the bottom-right corner is rounded. The bottom edge is the join into
                    // the left-edge line, and closing the figure draws the right edge.
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    path.AddLine(rect.X, rect.Bottom - offset, rect.X, rect.Y);
                    path.AddLine(rect.X, rect.Y, rect.Right - offset, rect.Y);
                    break;
            }
            // A style with no case above leaves the path empty, and the figure is closed anyway.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// 创建滚动条滑块的 GraphicsPath (矩形描边箭头)
        /// </summary>
        /// <param name="rect">区域</param>
        /// <param name="arrowDirection">箭头方向</param>
        /// <returns></returns>
        public static GraphicsPath CreateTrackBarThumbPath(Rectangle rect, ThumbArrowDirection arrowDirection)
        {
            GraphicsPath path = new GraphicsPath();
            // This is the centre of rect; the arrow tip sits on its Y for left and right, and on
            // its X for up and down.
            PointF point = new PointF(rect.X + rect.Width / 2F, rect.Y + rect.Height / 2F);
            float offset = 0;
            switch (arrowDirection)
            {
                case ThumbArrowDirection.Left:
                case ThumbArrowDirection.Right:
                    // The slant reaches from the tip to 4 pixels short of the centre. For example,
                    // width 20 gives offset 6, so a Left arrow's slants meet the top and bottom at
                    // X + 6.
                    offset = rect.Width / 2F - 4F;
                    break;
                case ThumbArrowDirection.Up:
                case ThumbArrowDirection.Down:
                    offset = rect.Height / 2F - 4F;
                    break;
            }
            switch (arrowDirection)
            {
                case ThumbArrowDirection.None:
                    path.AddRectangle(rect);
                    break;
                case ThumbArrowDirection.Left:
                    // The tip is at the middle of the left edge. The top and bottom edges come
                    // from the joins between these three lines.
                    path.AddLine(rect.X, point.Y, rect.X + offset, rect.Y);
                    path.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
                    path.AddLine(rect.X + offset, rect.Bottom, rect.X, point.Y);
                    break;
                case ThumbArrowDirection.Right:
                    path.AddLine(rect.Right, point.Y, rect.Right - offset, rect.Bottom);
                    path.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
                    path.AddLine(rect.Right - offset, rect.Y, rect.Right, point.Y);
                    break;
                case ThumbArrowDirection.Up:
                    path.AddLine(point.X, rect.Y, rect.X, rect.Y + offset);
                    path.AddLine(rect.X, rect.Bottom, rect.Right, rect.Bottom);
                    path.AddLine(rect.Right, rect.Y + offset, point.X, rect.Y);
                    break;
                case ThumbArrowDirection.Down:
                    path.AddLine(point.X, rect.Bottom, rect.X, rect.Bottom - offset);
                    path.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
                    path.AddLine(rect.Right, rect.Bottom - offset, point.X, rect.Bottom);
                    break;
            }
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// 创建一个7x4(7列、4行)倒立的等腰直角三角旗帜形状，放在 7x7 的矩形里，常用来当做向下箭头图标使用
        /// </summary>
        /// <param name="rect">区域</param>
        /// <returns></returns>
        public static GraphicsPath Create7x4In7x7DownTriangleFlag(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            // This centres the 7x7 box in rect, and the extra 2 puts the four rows on rows 2 to 5
            // of it. For example, a 16x16 rect at the origin gives left 4 and top 6.
            int left = rect.X + (rect.Width - 7) / 2;
            int top = rect.Y + (rect.Height - 7) / 2 + 2;
            //左上角的心点位置
            int rowLeft = left;
            //右上角的心点位置
            int rowRight = left + 6;
            // Rows shrink by one pixel on each side. For left 4 and top 6 they span x 4–10, 5–9,
            // 6–8 and 7–7 on y 6 to 9.
            for (int i = 0; i < 4; i++)
            {
                // Alternating the direction makes each row start next to where the previous row
                // ended, so the joins are one-pixel diagonal steps rather than lines back across
                // the shape.
                if (i % 2 == 0)
                {
                    path.AddLine(rowLeft, top, rowRight, top);
                }
                else
                {
                    //下一行会发生向右平移，所以交换开始点和结束点
                    path.AddLine(rowRight, top, rowLeft, top);
                }
                rowLeft++;
                rowRight--;
                top++;
            }
            path.CloseFigure();
            return path;
        }
    }
}
