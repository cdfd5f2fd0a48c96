/*
 * Changes a label's text color with the mouse. Once bound, the label takes the hover color on
 * enter and the pressed color on mouse down, and returns to the normal color on mouse up or leave.
 * One helper can be bound to several labels, and changing its color properties later affects all
 * of them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace System.Windows.Forms
{
    #region LabelControlHelper

    public class LabelHelper
    {
        public Color ForeColoreNor { get; set; }
        public Color ForeColoreHover { get; set; }
        public Color ForeColoreDown { get; set; }

        public LabelHelper()
        {
            ForeColoreNor = Color.Black;
            ForeColoreHover = Color.DodgerBlue;
            ForeColoreDown = Color.CornflowerBlue;
        }

        public void BindForeColorMouseEvent(Label lbl)
        {
            lbl.MouseEnter += Lbl_MouseEnter;
            lbl.MouseLeave += Lbl_MouseLeave;
            lbl.MouseDown += Lbl_MouseDown;
            lbl.MouseUp += Lbl_MouseUp;
        }

        private void Lbl_MouseUp(object sender, MouseEventArgs e)
        {
            SetForeColor(sender, ForeColoreNor);
        }
        private void Lbl_MouseDown(object sender, MouseEventArgs e)
        {
            SetForeColor(sender, ForeColoreDown);
        }
        private void Lbl_MouseLeave(object sender, EventArgs e)
        {
            SetForeColor(sender, ForeColoreNor);
        }
        private void Lbl_MouseEnter(object sender, EventArgs e)
        {
            SetForeColor(sender, ForeColoreHover);
        }
        private void SetForeColor(object sender, Color c)
        {
            // Setting a color property to Color.Empty turns that state change off and leaves the
            // current color.
            if (c != Color.Empty)
            {
                (sender as Label).ForeColor = c;
            }
        }
    }

    #endregion
}
