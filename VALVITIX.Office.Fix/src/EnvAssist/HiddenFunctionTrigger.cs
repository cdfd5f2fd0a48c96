/*
 * Raises Triggered when, after a right-button double-click on the bound control, the keys typed on
 * its form spell today's day of the month.
 */
using System;
using System.Windows.Forms;

namespace VALVITIX.EnvAssist
{
    class HiddenFunctionTrigger
    {
        string _input = string.Empty;
        bool _acceptInput = false;
        public event EventHandler Triggered;

        /// <summary>
        /// The control must already sit on a form when Bind runs, since FindForm's result is used
        /// directly.
        /// </summary>
        public void Bind(Control control)
        {
            control.MouseDoubleClick += Control_MouseDoubleClick;
            var frm = control.FindForm();

            frm.KeyPreview = true;
            frm.KeyDown += Form_KeyDown;
        }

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
            if (_acceptInput == false)
            {
                return;
            }
            // KeyCode cast to char gives the digit for top-row number keys, Keys.D7 being '7'. On
            // the 7th one press fires; on the 15th it takes D1 then D5.
            _input += ((char)e.KeyCode).ToString();
            if (_input.Length > 2)
            {
                _input = string.Empty;
                _acceptInput = false;
            }
            if (_input == DateTime.Now.Day.ToString())
            {
                if (Triggered != null)
                {
                    Triggered(this, EventArgs.Empty);
                }
            }
        }
    }
}
