/*
 * Raises Triggered when the user double-clicks the bound control with the right button and then
 * types the current day of the month.
 */
using System;
using System.Windows.Forms;

namespace VALVITIX.EnvAssist
{
	/// <summary>
	///     彩蛋触发器
	/// </summary>
	internal class HiddenFunctionTrigger
	{
		/// <summary>
		///     触发
		/// </summary>
		public event EventHandler Triggered;

		/// <summary>
		///     绑定需要触发的控件
		/// </summary>
		/// <param name="control"></param>
		public void Bind(Control control)
		{
			// KeyPreview lets the form see key presses before its focused child, so typed digits
			// are caught wherever focus is. The control must already be on a form when Bind is
			// called.
			control.MouseDoubleClick += Control_MouseDoubleClick;
			var form = control.FindForm();
			form.KeyPreview = true;
			form.KeyDown += Form_KeyDown;
		}

		private string _input = string.Empty;
		private bool _acceptInput = false;

		private void Control_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				_input = string.Empty;
				_acceptInput = true;
			}
		}

		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (!_acceptInput) return;
			// Keys.D0 to Keys.D9 have the same codes as '0' to '9', so pressing 1 then 5 builds
			// "15".
			_input += ((char)e.KeyCode);
			// A third key clears the input and stops capture, so a match needs at most two keys:
			// on the 7th the key 7 alone matches, and on the 15th it takes 1 then 5.
			if (_input.Length > 2)
			{
				_input = string.Empty;
				_acceptInput = false;
			}
			if (_input == DateTime.Now.Day.ToString())
			{
				if (null != Triggered)
				{
					Triggered(this, EventArgs.Empty);
				}
			}
		}
	}
}
