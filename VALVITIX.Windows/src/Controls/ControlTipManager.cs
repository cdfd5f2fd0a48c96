/*
 * Shows a per-control tip in one display control or tool strip item while the mouse is over a
 * registered control, and clears it when the mouse leaves. SetControlTip records the text and
 * hooks the control's mouse events. The handlers then read the shared map and write through the
 * one setter chosen at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// 获取鼠标经过指定控件时的提示信息
    /// </summary>
    public class ControlTipManager
    {
        /// <summary>
        /// Keys are the registered controls, and a key being present also means its mouse handlers
        /// are already attached.
        /// </summary>
        private Dictionary<Control, string> _controlTips = new Dictionary<Control, string>();
        private Action<string> _setTipAction;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="showTipControl">用来显示提示信息的控件</param>
        public ControlTipManager(Control showTipControl)
        {
            if (showTipControl == null)
            {
                throw new ArgumentNullException("showTipControl");
            }
            // The lambda captures the display target, so both constructors produce the same kind
            // of setter for the handlers.
            _setTipAction = str => showTipControl.Text = str;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="showTipControl">用来显示提示信息的控件</param>
        public ControlTipManager(ToolStripItem showTipControl)
        {
            if (showTipControl == null)
            {
                throw new ArgumentNullException("showTipControl");
            }
            _setTipAction = str => showTipControl.Text = str;
        }

        /// <summary>
        /// 设置指定控件的提示信息
        /// </summary>
        /// <param name="control">要设置的控件</param>
        /// <param name="tip">提示信息</param>
        public void SetControlTip(Control control, string tip)
        {
            // Registering a control again only replaces its text, so each control gets its
            // handlers once. A null control makes the dictionary throw ArgumentNullException.
            if (_controlTips.ContainsKey(control))
            {
                _controlTips[control] = tip;
            }
            else
            {
                _controlTips.Add(control, tip);
                control.MouseEnter += Control_MouseEnter;
                control.MouseLeave += Control_MouseLeave;
            }
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            _setTipAction(string.Empty);
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            Control control = sender as Control;
            // The tip is looked up on every enter, so text changed through SetControlTip shows on
            // the next hover.
            _setTipAction(_controlTips[control]);
        }
    }
}
