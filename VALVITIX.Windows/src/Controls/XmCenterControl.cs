/*
 * Moves a control to the centre of a parent along either or both axes and returns its new
 * Location. The one-argument form uses child.Parent. The other form takes any parent, which lets a
 * Form be placed over another window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// 控件的水平或垂直居中
    /// </summary>
    public static class XmCenterControl
    {
        /// <summary>
        /// 控件对象将窗口进行水平和垂直居中。此方法内部会根据child的Parent属性来获取其父元素。
        /// </summary>
        /// <param name="child">要进行水平或垂直居中的子控件对象。</param>
        /// <param name="isHorizontalCenter">是否进行水平居中。</param>
        /// <param name="isVerticalCenter">是否进行垂直居中。</param>
        /// <returns></returns>
        public static Point SetCenterParent(Control child, bool isHorizontalCenter = true, bool isVerticalCenter = true)
        {
            return SetCenterParent(child, child.Parent, isHorizontalCenter, isVerticalCenter);
        }

        /// <summary>
        /// 控件对象将窗口进行水平和垂直居中。
        /// </summary>
        /// <param name="child">要进行水平或垂直居中的子控件对象。</param>
        /// <param name="parent">父控件容器，如果在子控件调用的时候已经检测出Parent了，请勿直接传入null，可以直接写child.Parent</param>
        /// <param name="isHorizontalCenter">是否进行水平居中。如果为true则水平居中，如果为false则水平上保持不变。</param>
        /// <param name="isVerticalCenter">是否进行垂直居中。如果为true则垂直居中，如果为false则垂直上保持不变。</param>
        /// <returns></returns>
        public static Point SetCenterParent(Control child, Control parent, bool isHorizontalCenter = true, bool isVerticalCenter = true)
        {
            // With no parent, nothing is moved and Point.Empty is returned.
            if (parent == null)
                return Point.Empty;

            int childLeft = child.Left;
            int childTop = child.Top;
            if (isHorizontalCenter)
            {
                // Integer division truncates; for example, a client width of 801 and a child of
                // 200 give 300. A child wider than the parent gets a negative left. A Form is
                // measured against the parent's outer width, and other controls against its client
                // area.
                childLeft = ((child is Form ? parent.Width : parent.ClientSize.Width) - child.Width) / 2;
            }
            if (isVerticalCenter)
            {
                childTop = ((child is Form ? parent.Height : parent.ClientSize.Height) - child.Height) / 2;
            }

            //如果是窗体则修正窗体位置
            if (child is Form)
            {
                // A Form's position is not relative to the parent, so the parent's own Left and
                // Top are added to place it over the parent.
                childLeft += parent.Left;
                childTop += parent.Top;
            }

            child.Left = childLeft;
            child.Top = childTop;

            return child.Location;
        }
    }
}
