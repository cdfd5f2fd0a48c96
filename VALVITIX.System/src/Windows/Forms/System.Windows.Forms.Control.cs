/*
 * Extension methods on Control for tooltips, screen position and file drag-and-drop. Every tooltip
 * goes through one static ToolTip shared by all controls. SetFileDropAction enables dropping and
 * hooks DragEnter and DragDrop, so only file drops are accepted and passed to the caller's action.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace System.Windows.Forms
{
    public static class ControlExtension
    {
        /// <summary>
        /// 设置Control使用提示功能
        /// </summary>
        public static void SetToolTip(this Control control, string caption)
        {
            _toolTip.SetToolTip(control, caption);
        }

        /// <summary>
        /// 获取Control的绝对位置
        /// </summary>
        public static Point GetScreenLocation(this Control control)
        {
            if (control.Parent == null)
                throw new Exception("Parent属性为null，无法调用GetScreenLocation()函数");

            // Location is relative to the parent, so the parent converts it. A control at (10, 20)
            // in a parent whose client area starts at screen (100, 200) gives (110, 220).
            return control.Parent.PointToScreen(control.Location);
        }

        /// <summary>
        /// 设置拖文件时的响应
        /// </summary>
        /// <param name="action">操作，操作的string[]参数，是拖进来的文件路径集合</param>
        public static void SetFileDropAction(this Control control, Action<string[]> action)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            control.AllowDrop = true;

            // Effect stays None for data that is not a file drop, which refuses the drop, so such
            // data never reaches DragDrop.
            control.DragEnter += (sender, e) =>
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.All;
                }
            };
            control.DragDrop += (sender, e) =>
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                    action(paths);
                }
            };
        }

        // static
        private static ToolTip _toolTip = new ToolTip();
    }
}
