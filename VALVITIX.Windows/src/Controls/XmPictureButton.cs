using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// 图片按钮：按 默认/悬浮/按下/禁用 状态切换图片，并可在图片上绘制两段文字。
    /// Pushed 为 true 时一直显示按下图片（用作标签页按钮）。
    /// </summary>
    public class XmPictureButton : PictureBox
    {
        private Image _norImg;
        private Image _hoverImg;
        private Image _downImg;
        private Image _disableImg;
        private bool _pushed;
        private bool _isMouseEnter;
        private bool _isMouseDown;

        private string _controlText = string.Empty;
        private string _controlText2 = string.Empty;
        private Font _controlTextFont;
        private Font _controlText2Font;
        private Color _controlTextForeColor = Color.White;
        private Color _controlText2ForeColor = Color.White;
        private Point _controlTextLocation = Point.Empty;
        private Point _controlText2Location = Point.Empty;

        public XmPictureButton()
        {
            _controlTextFont = Font;
            _controlText2Font = Font;
        }

        #region 图片

        [Category("XmButton"), Description("默认时的图片")]
        public Image NorImg
        {
            get { return _norImg; }
            set { _norImg = value; UpdateImage(); }
        }

        [Category("XmButton"), Description("鼠标悬浮时的图片")]
        public Image HoverImg
        {
            get { return _hoverImg; }
            set { _hoverImg = value; UpdateImage(); }
        }

        [Category("XmButton"), Description("鼠标按下或处于按下状态时的图片")]
        public Image DownImg
        {
            get { return _downImg; }
            set { _downImg = value; UpdateImage(); }
        }

        [Category("XmButton"), Description("禁用时的图片")]
        public Image DisableImg
        {
            get { return _disableImg; }
            set { _disableImg = value; UpdateImage(); }
        }

        [Category("XmButton"), Description("是否处于按下状态")]
        public bool Pushed
        {
            get { return _pushed; }
            set { _pushed = value; UpdateImage(); }
        }

        #endregion

        #region 文字

        [Category("XmText"), Description("第一段文字")]
        public string ControlText
        {
            get { return _controlText; }
            set { _controlText = value; Invalidate(); }
        }

        [Category("XmText"), Description("第二段文字")]
        public string ControlText2
        {
            get { return _controlText2; }
            set { _controlText2 = value; Invalidate(); }
        }

        [Category("XmText"), Description("第一段文字的字体")]
        public Font ControlTextFont
        {
            get { return _controlTextFont; }
            set { _controlTextFont = value; Invalidate(); }
        }

        [Category("XmText"), Description("第二段文字的字体")]
        public Font ControlText2Font
        {
            get { return _controlText2Font; }
            set { _controlText2Font = value; Invalidate(); }
        }

        [Category("XmText"), Description("第一段文字的颜色")]
        public Color ControlTextForeColor
        {
            get { return _controlTextForeColor; }
            set { _controlTextForeColor = value; Invalidate(); }
        }

        [Category("XmText"), Description("第二段文字的颜色")]
        public Color ControlText2ForeColor
        {
            get { return _controlText2ForeColor; }
            set { _controlText2ForeColor = value; Invalidate(); }
        }

        [Category("XmText"), Description("第一段文字的位置")]
        public Point ControlTextLocation
        {
            get { return _controlTextLocation; }
            set { _controlTextLocation = value; Invalidate(); }
        }

        [Category("XmText"), Description("第二段文字的位置")]
        public Point ControlText2Location
        {
            get { return _controlText2Location; }
            set { _controlText2Location = value; Invalidate(); }
        }

        #endregion

        /// <summary>
        /// 按当前状态选择图片：禁用 > 按下/Pushed > 悬浮 > 默认；该状态没有图片时退回默认图片，
        /// 都没有时保留 Image 原值。
        /// </summary>
        private void UpdateImage()
        {
            Image img = null;
            if (!Enabled)
                img = _disableImg;
            else if (_pushed || _isMouseDown)
                img = _downImg;
            else if (_isMouseEnter)
                img = _hoverImg;
            if (img == null)
                img = _norImg;
            if (img != null && Image != img)
                Image = img;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _isMouseEnter = true;
            UpdateImage();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _isMouseEnter = false;
            _isMouseDown = false;
            UpdateImage();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _isMouseDown = true;
                UpdateImage();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _isMouseDown = false;
            UpdateImage();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            UpdateImage();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            DrawText(pe.Graphics, _controlText, _controlTextFont, _controlTextForeColor, _controlTextLocation);
            DrawText(pe.Graphics, _controlText2, _controlText2Font, _controlText2ForeColor, _controlText2Location);
        }

        private static void DrawText(Graphics g, string text, Font font, Color color, Point location)
        {
            if (string.IsNullOrEmpty(text)) return;
            using (Brush brush = new SolidBrush(color))
            {
                g.DrawString(text, font, brush, location);
            }
        }
    }
}
