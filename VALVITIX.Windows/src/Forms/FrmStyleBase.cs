/*
 * Turns a borderless WinForms form into a skinned window. It builds its own title strip, with a
 * caption label and a right-to-left row of minimize, maximize and close picture buttons, and draws
 * a one-pixel rounded outline whose colour depends on whether the form is active. Each public
 * property stores its value in a private field and copies it onto the matching child control only
 * when the value actually changes. The constructor has a fixed order: paint styles, designer
 * setup, title drag binding, maximized bounds, the Resize hook, and finally the current skin.
 * Resize, Activated and Deactivate keep the control-box position, the maximize/restore images and
 * the border colour in step with the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using VALVITIX.Windows.Controls;
using VALVITIX.Windows.Properties;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 类名：FormBaseStyle<br></br>
    /// 属性：<br></br>
    /// 功能：Vista风格窗体<br></br>
    /// 创建时间：2015-6-16<br></br>
    /// 修改时间：2015-6-16<br></br>
    /// </summary>
    public class FrmStyleBase : FrmBase
    {
        #region 属性

        protected override Padding DefaultPadding
        {
            get
            {
                // With the defaults _borderWidth = 1 and _captionHeight = 0 this yields left 1,
                // top 0, right 1, bottom 2. Docked content therefore stays clear of the painted
                // outline, and DrawBorder likewise trims two pixels from the bottom of its
                // rectangle.
                return new Padding(this._borderWidth, this._captionHeight, this._borderWidth, this._borderWidth+1);
            }
        }
        /// <summary>
        /// 获取或设置标题高度
        /// </summary>
        [Category("XmTitle"), Description("标题高度")]
        public int TitleHeight
        {
            get { return _titleHeight; }
            set
            {
                // Only PanelTitle's height follows this value; the caption label keeps its own
                // height, set through TitleTextHeight.
                if (_titleHeight != value)
                {
                    this._titleHeight = value;
                    this.PanelTitle.Height = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置标题背景图
        /// </summary>
        [Category("XmTitle"), Description("标题背景图")]
        public Image TitleBackgroundImg
        {
            get { return _titleBackgroundImg; }
            set
            {
                // The image goes straight onto PanelTitle, which the designer sets to stretch its
                // background image over the whole strip.
                if (this._titleBackgroundImg != value)
                {
                    this._titleBackgroundImg = value;
                    this.PanelTitle.BackgroundImage = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置标题位置
        /// </summary>
        [Category("XmTitle"), Description("标题位置")]
        public Point TitleLocation
        {
            get { return _titleLocation; }
            set 
            {
                if (this._titleLocation != value)
                {
                    this._titleLocation = value;
                    this.PanelTitle.Location = value;
                    // Keeps the strip reaching the form's right edge, e.g. form Width 546 with X =
                    // 20 gives a panel 526 wide. FrmStyleBase_Resize applies the same formula on
                    // every resize.
                    this.PanelTitle.Width = this.Width - value.X ;
                }
                
            }
        }

        /// <summary>
        /// 获取或设置标题是否可见
        /// </summary>
        public bool TitleVisible
        {
            get { return _titleVisible; }
            set
            {
                if (this._titleVisible != value)
                {
                    this._titleVisible = value;
                    // Hiding PanelTitle also hides the caption label and the control box, because
                    // both are children of that panel.
                    this.PanelTitle.Visible = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置标题背景色
        /// </summary>
        [Category("XmTitle"), Description("标题背景色")]
        public Color TitleBackColor
        {
            get { return _titleBackColor; }
            set 
            {
                if (this._titleBackColor != value)
                {
                    this._titleBackColor = value;
                    this.PanelTitle.BackColor = value;
                }
                
            }
        }
        /// <summary>
        /// 获取或设置标题文字
        /// </summary>
        [Category("XmTitle"), Description("获取或设置标题文字")]
        public new string Text
        {
            // Because this property hides Form.Text rather than overriding it, code holding the
            // form through a Form or Control reference reaches base.Text and leaves labelTitle
            // unchanged.
            get { return this._text; }
            set
            {
                // InitializeComponent ends with this.Text = "FormBaseStyle", which runs this
                // setter, so the label's designer text "Title" is replaced with that value until a
                // caller sets Text or Title.
                if (this._text != value)
                {
                    this._text = value;
                    this.labelTitle.Text = value;
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置标题文字
        /// </summary>
        [Category("XmTitle"), Description("获取或设置标题文字")]
        public string Title
        {
            // Title and Text share the single _text field, so setting either updates the label and
            // the window text together.
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// 获取或设置标题文字宽度
        /// </summary>
        [Category("XmTitle"), Description("标题文字宽度")]
        public int TitleTextWidth
        {
            get { return _titleTextWidth; }
            set 
            {
                if (this._titleTextWidth != value)
                {
                    this._titleTextWidth = value;
                    // FrmStyleBase_Resize later recomputes labelTitle.Width from the form width,
                    // so this width is overwritten on the next resize while the field keeps the
                    // old number.
                    this.labelTitle.Width = value;
                }
                
            }
        }

        /// <summary>
        /// 获取或设置标题文字高度
        /// </summary>
        [Category("XmTitle"), Description("标题文字高度")]
        public int TitleTextHeight
        {
            get { return _titleTextHeight; }
            set 
            {
                if (this._titleTextHeight != value)
                {
                    this._titleTextHeight = value;
                    this.labelTitle.Height = value;
                }
                
            }
        }

        /// <summary>
        /// 获取或设置标题文字前景色
        /// </summary>
        [Category("XmTitle"), Description("标题文字前景色")]
        public Color TitleTextForeColor
        {
            get { return _titleTextForeColor; }
            set 
            {
                if (this._titleTextForeColor != value)
                {
                    this._titleTextForeColor = value;
                    this.labelTitle.ForeColor = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置标题文字位置
        /// </summary>
        [Category("XmTitle"), Description("标题文字位置")]
        public Point TitleTextLocation
        {
            get { return _titleTextLocation; }
            set 
            {
                if (this._titleTextLocation != value)
                {
                    this._titleTextLocation = value;
                    // The location is relative to PanelTitle, because labelTitle is a child of
                    // that panel.
                    this.labelTitle.Location = value;
                }
               
            }
        }

        /// <summary>
        /// 获取或设置标题文字是否可见
        /// </summary>
        [Category("XmTitle"), Description("是否显示标题文字")]
        public bool TitleTextVisible
        {
            get { return _titleTextVisible; }
            set 
            {
                if (this._titleTextVisible != value)
                {
                    this._titleTextVisible = value;
                    this.labelTitle.Visible = value;
                    
                }
            }
        }
        /// <summary>
        /// 获取或设置最小化按钮是否可见
        /// </summary>
        [Category("XmButton"), Description("显示或隐藏最小化按钮")]
        public bool MinimizeBoxVisible
        {
            get { return _minimizeBoxVisible; }
            set 
            {
                if (this._minimizeBoxVisible != value)
                {
                    this._minimizeBoxVisible = value;
                    // The control-box FlowLayoutPanel lays out right to left, so hiding a button
                    // shifts the remaining buttons to the right within the strip.
                    this.transPanelMin.Visible = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置最大化、还原按钮是否可见
        /// </summary>
        [Category("XmButton"), Description("显示或隐藏最大化按钮")]
        public bool MaximizeBoxVisible
        {
            get { return _maximizeBoxVisible; }
            set
            {
                if (this._maximizeBoxVisible != value)
                {
                    this._maximizeBoxVisible = value;
                    this.transPanelMax.Visible = value;
                }
            }
        }
        /// <summary>
        /// 获取或设置关闭按钮是否可见
        /// </summary>
        [Category("XmButton"), Description("显示或隐藏关闭按钮")]
        public bool CloseBoxVisible
        {
            get { return _closeBoxVisible; }
            set 
            {
                if (this._closeBoxVisible != value)
                {
                    this._closeBoxVisible = value;
                    this.transPanelClose.Visible = value;
                }
            }
        }
        /// <summary>
        /// 获取或设置最大化最小化关闭按钮距右侧和上侧的偏移量
        /// </summary>
        [Category("XmButton"), Description("获取或设置最大化、最小化、关闭按钮的距右侧和上方的偏移量")]
        public Point ControlBoxAnchorOffset
        {
            get { return _controlBoxAnchorOffset; }
            set 
            {
                if (this._controlBoxAnchorOffset != value)
                {
                    this._controlBoxAnchorOffset = value;
                    // base.OnResize raises Resize, which runs FrmStyleBase_Resize and moves the
                    // control-box strip to the new offset without any real size change.
                    base.OnResize(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// 最小化按钮默认时的图片
        /// </summary>
        [Category("XmButton"), Description("获取或设置最小化按钮默认时的图标")]
        public Image MinimizeBoxNorImg
        {
            get { return _minimizeBoxNorImg; }
            set 
            {
                if (_minimizeBoxNorImg != value)
                {
                    this._minimizeBoxNorImg = value;
                    // Only the minimize button's images are pushed directly; the maximize button
                    // shares one control between two image sets and goes through
                    // UpdateMaximizeBoxImage instead.
                    this.transPanelMin.NorImg = value;
                }
            }
        }
        /// <summary>
        /// 最小化按钮鼠标按下时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置最小化按钮鼠标按下时的图标")]
        public Image MinimizeBoxDownImg
        {
            get { return _minimizeBoxDownImg; }
            set 
            {
                if (_minimizeBoxDownImg != value)
                {
                    this._minimizeBoxDownImg = value;
                    this.transPanelMin.DownImg = value;
                }
            }
        }
        /// <summary>
        /// 最小化按钮鼠标悬浮时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置最小化按钮鼠标悬浮时的图标")]
        public Image MinimizeBoxHoverImg
        {
            get { return _minimizeBoxHoverImg; }
            set 
            {
                if (_minimizeBoxHoverImg != value)
                {
                    this._minimizeBoxHoverImg = value;
                    this.transPanelMin.HoverImg = value;
                }
            }
        }
        /// <summary>
        /// 最大化按钮默认图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置最大化按钮默认图标")]
        public Image MaximizeBoxNorImg
        {
            get { return _maximizeBoxNorImg; }
            set 
            {
                if (_maximizeBoxNorImg != value)
                {
                    this._maximizeBoxNorImg = value;
                    // UpdateMaximizeBoxImage picks the image set from WindowState. A new maximize
                    // image set while the form is maximized is stored but stays hidden until the
                    // window returns to Normal.
                    this.UpdateMaximizeBoxImage();
                }
            }
        }
        /// <summary>
        /// 最大化按钮鼠标按下时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置最大化按钮鼠标按下时的图标")]
        public Image MaximizeBoxDownImg
        {
            get { return _maximizeBoxDownImg; }
            set 
            {
                if (_maximizeBoxDownImg != value)
                {
                    this._maximizeBoxDownImg = value;
                    this.UpdateMaximizeBoxImage();
                }
            }
        }
        /// <summary>
        /// 最大化按钮鼠标悬浮时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置最大化按钮鼠标悬浮时的图标")]
        public Image MaximizeBoxHoverImg
        {
            get { return _maximizeBoxHoverImg; }
            set 
            {
                if (_maximizeBoxHoverImg != value)
                {
                    this._maximizeBoxHoverImg = value;
                    this.UpdateMaximizeBoxImage();
                }
            }
        }
        /// <summary>
        /// 还原按钮默认图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置还原按钮默认图标")]
        public Image RestoreBoxNorImg
        {
            get { return _restoreBoxNorImg; }
            set 
            {
                if (_restoreBoxNorImg != value)
                {
                    this._restoreBoxNorImg = value;
                    // The restore images show only while WindowState is Maximized; in Normal state
                    // this call re-applies the maximize set and the new image just waits in the
                    // field.
                    this.UpdateMaximizeBoxImage();
                }
            }
        }
        /// <summary>
        /// 还原按钮鼠标按下时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置还原按钮鼠标按下时的图标")]
        public Image RestoreBoxDownImg
        {
            get { return _restoreBoxDownImg; }
            set 
            {
                if (_restoreBoxDownImg != value)
                {
                    this._restoreBoxDownImg = value;
                    this.UpdateMaximizeBoxImage();
                }
            }
        }
        /// <summary>
        /// 还原按钮鼠标悬浮时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置还原按钮鼠标悬浮时的图标")]
        public Image RestoreBoxHoverImg
        {
            get { return _restoreBoxHoverImg; }
            set 
            {
                if (_restoreBoxHoverImg != value)
                {
                    this._restoreBoxHoverImg = value;
                    this.UpdateMaximizeBoxImage();
                }
            }
        }
        /// <summary>
        /// 关闭按钮默认图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置关闭按钮默认图标")]
        public Image CloseBoxNorImg
        {
            get { return _closeBoxNorImg; }
            set 
            {
                if (_closeBoxNorImg != value)
                {
                    this._closeBoxNorImg = value;
                    this.transPanelClose.NorImg = value;
                }
            }
        }
        /// <summary>
        /// 关闭按钮鼠标按下时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置关闭按钮鼠标按下时的图标")]
        public Image CloseBoxDownImg
        {
            get { return _closeBoxDownImg; }
            set 
            {
                if (_closeBoxDownImg != value)
                {
                    this._closeBoxDownImg = value;
                    this.transPanelClose.DownImg = value;
                }
            }
        }
        /// <summary>
        /// 关闭按钮鼠标悬浮时的图标
        /// </summary>
        [Category("XmButton"), Description("获取或设置关闭按钮鼠标悬浮时的图标")]
        public Image CloseBoxHoverImg
        {
            get { return _closeBoxHoverImg; }
            set 
            {
                if (_closeBoxHoverImg != value)
                {
                    this._closeBoxHoverImg = value;
                    this.transPanelClose.HoverImg = value;
                }
            }
        }
        /// <summary>
        /// 是否显示窗体边框
        /// </summary>
        [Category("XmButton"), Description("是否显示边框")]
        public bool IsShowFormBorder
        {
            get { return _isShowFormBorder; }
            set 
            {
                if (_isShowFormBorder != value)
                {
                    this._isShowFormBorder = value;
                    // Invalidate leads to OnPaint, which draws the outline only while the flag is
                    // true. Switching it off removes the line because the repaint no longer draws
                    // it.
                    base.Invalidate();
                }
            }
        }
        /// <summary>
        /// 窗体激活时的边框颜色
        /// </summary>
        [Category("XmButton"), Description("窗体激活时的边框颜色")]
        public Color FormActivatedBorderColor
        {
            get { return _formActivatedBorderColor; }
            set 
            {
                if (_formActivatedBorderColor != value)
                {
                    this._formActivatedBorderColor = value;
                    // DrawBorder() paints at once through CreateGraphics in whichever of the two
                    // colours _isFormActivated selects. Setting the colour of the inactive state
                    // therefore draws nothing new while the form is active.
                    if (this.IsShowFormBorder)
                    {
                        this.DrawBorder();
                    }
                }
            }
        }
        /// <summary>
        /// 窗体处于非激活时的边框颜色
        /// </summary>
        [Category("XmButton"), Description("窗体非激活时的边框颜色")]
        public Color FormDeactivatedBorderColor
        {
            get { return _formDeactivatedBorderColor; }
            set 
            {
                if (_formDeactivatedBorderColor != value)
                {
                    this._formDeactivatedBorderColor = value;
                    if (this.IsShowFormBorder)
                    {
                        this.DrawBorder();
                    }
                }
            }
        }
        #endregion


        #region 变量

        /// <summary>
        /// Starts null; the designer's Text assignment is the first write to it.
        /// </summary>
        private string _text;//标题文字内容
        private int _titleHeight = 39;//标题高度
        private Point _titleLocation = new Point(0, 0);//标题位置
        private Color _titleBackColor = Color.White;//标题背景色
        private bool _titleVisible = true;//标题是否可见
        /// <summary>
        /// Same resource the designer assigns to PanelTitle.BackgroundImage, so the field and the
        /// panel agree before any skin is applied.
        /// </summary>
        private Image _titleBackgroundImg = Resources.bj;//标题背景图
        private Label labelTitle;//标题文字

        /// <summary>
        /// Matches the label size set in InitializeComponent, 445 by 39.
        /// </summary>
        private int _titleTextWidth = 445;//标题文字宽度
        private int _titleTextHeight = 39;//标题文字高度
        private Color _titleTextForeColor = Color.White;//标题文字前景色

        private Point _titleTextLocation = new Point(10, 0);//标题文字位置
        private bool _titleTextVisible = true;//标题文字是否可见

        private bool _minimizeBoxVisible = true;//最小化按钮是否可见
        /// <summary>
        /// Null here means the getter reports null even though the designer gave transPanelMin its
        /// own images; the setter's guard only pushes non-matching values.
        /// </summary>
        private Image _minimizeBoxNorImg = null;//最小化按钮默认图标
        private Image _minimizeBoxDownImg = null;//最小化按钮鼠标按下时的图标
        private Image _minimizeBoxHoverImg = null;//最小化按钮鼠标悬浮时的图标

        private bool _maximizeBoxVisible = true;//最大化按钮是否可见
        private Image _maximizeBoxNorImg = Resources.最大化_nor;//最大化按钮默认图标
        private Image _maximizeBoxDownImg = Resources.最大化_down;//最大化按钮鼠标按下时的图标
        /// <summary>
        /// The hover and pressed states deliberately reuse the same down image, mirroring the
        /// designer values for transPanelMax.
        /// </summary>
        private Image _maximizeBoxHoverImg = Resources.最大化_down;//最大化按钮鼠标悬浮时的图标

        private Image _restoreBoxNorImg = Resources.还原_nor;//还原按钮默认图标鼠标
        private Image _restoreBoxDownImg = Resources.还原_down;//还原按钮鼠标按下时的图标
        private Image _restoreBoxHoverImg = Resources.还原_down;//还原按钮鼠标悬浮时的图标

        /// <summary>
        /// Protected so derived forms can reach the caption buttons directly, e.g. to add handlers
        /// or change tooltips.
        /// </summary>
        protected XmPictureButton transPanelMax;
        private bool _closeBoxVisible = true;//关闭按钮是否可见
        private Image _closeBoxNorImg = null;//关闭按钮默认图标
        private Image _closeBoxDownImg = null;//关闭按钮鼠标按下时的图标
        private Image _closeBoxHoverImg = null;//关闭按钮鼠标悬浮时的图标

        /// <summary>
        /// X is the gap from the title strip's right edge to the control box and Y is its top;
        /// FrmStyleBase_Resize reads both.
        /// </summary>
        private Point _controlBoxAnchorOffset = new Point(10, 10);//控制框的锚点偏移量

        protected XmPictureButton transPanelMin;
        protected XmPictureButton transPanelClose;
        private ToolTip toolTip1;//提示
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanelControlBox;

        /// <summary>
        /// These two values feed only DefaultPadding.
        /// </summary>
        private int _borderWidth = 1;
        private int _captionHeight = 0;
        private Color _formActivatedBorderColor = Color.DodgerBlue;//窗体激活时的边框颜色
        private Color _formDeactivatedBorderColor = Color.Gray;//窗体处于非激活时的边框颜色
        private bool _isShowFormBorder = true;
        /// <summary>
        /// False until the first Activated event, so any paint before activation draws the outline
        /// in the inactive colour.
        /// </summary>
        private bool _isFormActivated = false;
        protected PanelEnhanced PanelTitle;
        #endregion

        /// <summary>
        /// FormBaseStyle构造函数
        /// </summary>
        public FrmStyleBase()
        {
            // Paint styles are set before the designer code runs.
            this.SetStyles();
            InitializeComponent();
            // Passes the title panel and caption label to BindMoveWindowEvents from FrmBase, so
            // those surfaces, not the control-box buttons, get the move-window handlers.
            this.BindMoveWindowEvents(new Control[] { PanelTitle, labelTitle });
            // The field already defaults to true, so the setter's equality check leaves
            // transPanelMax as the designer made it.
            this.MaximizeBoxVisible = true;
            // Maximizing fills the primary screen's working area, read once here. Later taskbar or
            // display changes, or a form shown on another monitor, are not reflected.
            this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
            // Hooked after InitializeComponent, so the ClientSize assignment there does not run
            // the handler; the first layout pass happens on a later resize.
            this.Resize += new EventHandler(FrmStyleBase_Resize);
            // Runs last so skin values override the designer defaults; a null CurrentSkin leaves
            // the defaults in place.
            this.LoadSkin(FrmStyleBaseSkinEngine.CurrentSkin);
        }
        private void SetStyles()
        {
            // ResizeRedraw makes each resize repaint the whole form, which redraws the outline at
            // the new edges. The buffering styles cut flicker from the custom paint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }
        /// <summary>
        /// 载入皮肤
        /// </summary>
        /// <param name="skinInfo">皮肤资源</param>
        public void LoadSkin(FrmStyleBaseSkinInfo skinInfo)
        {
            // A null skin changes nothing, not even the border settings below.
            if (skinInfo == null) return;
            if (skinInfo.TitleBackgroundImg != null)
            {
                this.TitleBackgroundImg = skinInfo.TitleBackgroundImg;
            }
            if (skinInfo.Icon != null)
            {
                this.Icon = skinInfo.Icon;
            }
            // Color.Empty acts as "not specified" and keeps the current title colour. The border
            // settings below have no such check and are always applied.
            if (skinInfo.TitleBackColor != Color.Empty)
            {
                this.TitleBackColor = skinInfo.TitleBackColor;
            }
            // The order matters. Applying IsShowFormBorder first means the two colour setters
            // redraw immediately only if the skin enables the border.
            this.IsShowFormBorder = skinInfo.IsShowFormBorder;
            this.FormActivatedBorderColor = skinInfo.FormActivatedBorderColor;
            this.FormDeactivatedBorderColor = skinInfo.FormDeactivatedBorderColor ;
        }
        private void transPanelClose_Click(object sender, EventArgs e)
        {
            // For a form shown with ShowDialog, setting DialogResult closes it and ShowDialog
            // returns Cancel. Otherwise the form is closed directly.
            if (this.Modal)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
                this.Close();
        }
        private void transPanelMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        private void transPanelMax_Click(object sender, EventArgs e)
        {
            // Only Maximized and Normal toggle; a click in Minimized state changes nothing.
            if (this.WindowState == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Normal;
            else if (this.WindowState == FormWindowState.Normal)
                this.WindowState = FormWindowState.Maximized;
        }
        void FrmStyleBase_Resize(object sender, EventArgs e)
        {
            // A WindowState change raises Resize, so this swaps the maximize and restore images
            // right after each maximize or restore.
            UpdateMaximizeBoxImage();

            PanelTitle.Width = this.Width - _titleLocation.X;
            // Example: a form 546 wide with _titleLocation.X 0 gives PanelTitle 546. With the
            // control box 83 wide and the default offset (10, 10), its Left is 546 - 83 - 10 = 453
            // and its Top is 10.
            flowLayoutPanelControlBox.Left = PanelTitle.Width - flowLayoutPanelControlBox.Width - _controlBoxAnchorOffset.X;
            flowLayoutPanelControlBox.Top= _controlBoxAnchorOffset.Y;
            // Same form: 546 - 10 - 90 = 446. The 90 leaves room at the right for the control box,
            // whatever TitleTextWidth holds.
            this.labelTitle.Width = this.Width - this.labelTitle.Left - 90;
        }

        private void FrmStyleBase_Activated(object sender, EventArgs e)
        {
            // The flag is set before drawing so DrawBorder picks the active colour.
            this._isFormActivated = true;
            if (this.IsShowFormBorder)
            {
                this.DrawBorder();
            }
        }

        private void FrmStyleBase_Deactivate(object sender, EventArgs e)
        {
            // Drawing here over the existing line recolours it at once instead of waiting for the
            // next paint.
            this._isFormActivated = false;
            if (this.IsShowFormBorder)
            {
                this.DrawBorder();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The outline is drawn before base.OnPaint, so Paint handlers of derived forms draw on
            // top of it.
            if (this._isShowFormBorder)
            {
                this.DrawBorder(e.Graphics);
            }
            base.OnPaint(e);
        }

        private void DrawBorder()
        {
            // Drawing through CreateGraphics lasts only until the next paint; OnPaint draws the
            // outline again, so it persists.
            using (Graphics graphics = this.CreateGraphics())
            {
                this.DrawBorder(graphics);
            }
        }

        private void DrawBorder(Graphics gs)
        {
            // The caller's smoothing mode is restored at the end so later drawing on the same
            // Graphics, such as base.OnPaint, is unaffected.
            SmoothingMode gsSmoothingMode = gs.SmoothingMode;
            gs.SmoothingMode = SmoothingMode.AntiAlias;
            // Example: a 546 x 338 client area becomes 545 x 336, so the right edge line falls on
            // the last pixel column and the bottom line sits two rows above the bottom.
            Rectangle borderRec = this.ClientRectangle;
            borderRec.Width--;
            borderRec.Height-=2;
            using GraphicsPath border = CreatePath(borderRec, 1, RoundStyle.All);

            // A 0.5-width pen with anti-aliasing gives a thin, softened one-pixel line in the
            // colour for the current activation state.
            if (this._isFormActivated)
            {
                using (Pen pen = new Pen(this._formActivatedBorderColor, 0.5f)) gs.DrawPath(pen, border);
            }
            else
            {
                using (Pen pen = new Pen(this._formDeactivatedBorderColor, 0.5f)) gs.DrawPath(pen, border);
            }
            gs.SmoothingMode = gsSmoothingMode;
        }

        private GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style)
        {
            // The caller owns the returned path and must dispose it, as DrawBorder does with a
            // using declaration.
            GraphicsPath makePath = new GraphicsPath();
            switch (style)
            {
                case RoundStyle.None:
                    makePath.AddRectangle(rect);
                    break;
                case RoundStyle.All:
                    // The radius argument is used as the arc's bounding-box size, so radius 1
                    // gives 1 x 1 corner boxes and nearly square corners. Consecutive arcs are
                    // joined by straight edges that GraphicsPath inserts automatically.
                    makePath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    makePath.AddArc(rect.Right - radius, rect.Y, radius, radius, 270, 90);
                    makePath.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0, 90);
                    makePath.AddArc(rect.X, rect.Bottom - radius, radius, radius, 90, 90);
                    break;
                case RoundStyle.Top:
                    makePath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    makePath.AddArc(rect.Right - radius, rect.Y, radius, radius, 270, 90);
                    // After the two top arcs this line starts at the bottom-right corner, so the
                    // right side comes from the automatic join; CloseFigure then draws the left
                    // side.
                    makePath.AddLine(rect.Right, rect.Bottom, rect.X, rect.Bottom);
                    break;
                case RoundStyle.Right:
                    // The left side is drawn first; the bottom edge comes from CloseFigure, which
                    // joins the last arc back to the bottom-left start.
                    makePath.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
                    makePath.AddArc(rect.Right - radius, rect.Y, radius, radius, 270, 90);
                    makePath.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0, 90);
                    break;
                case RoundStyle.Left:
                    makePath.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    makePath.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
                    makePath.AddArc(rect.X, rect.Bottom - radius, radius, radius, 90, 90);
                    break;
                case RoundStyle.Bottom:
                    makePath.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
                    makePath.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0, 90);
                    makePath.AddArc(rect.X, rect.Bottom - radius, radius, radius, 90, 90);
                    break;
                case RoundStyle.BottomLeft:
                    makePath.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
                    makePath.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
                    makePath.AddArc(rect.X, rect.Bottom - radius, radius, radius, 90, 90);
                    break;
                case RoundStyle.BottomRight:
                    makePath.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
                    makePath.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
                    makePath.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0, 90);
                    break;
                default:
                    // An unlisted style leaves the path empty, and CloseFigure then has no figure
                    // to close.
                    break;
            }
            makePath.CloseFigure();
            return makePath;
        }

        private void UpdateMaximizeBoxImage()
        {
            // In Minimized state neither branch runs, so the button keeps whichever images it had
            // before minimizing.
            if (this.WindowState == FormWindowState.Maximized)
            {
                // The tooltip text follows the button's role, switching to the restore label while
                // maximized.
                toolTip1.SetToolTip(transPanelMax, "还原");
                this.transPanelMax.DownImg = _restoreBoxDownImg;
                this.transPanelMax.HoverImg = _restoreBoxHoverImg;
                this.transPanelMax.NorImg = _restoreBoxNorImg;

            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                toolTip1.SetToolTip(transPanelMax, "最大化");
                this.transPanelMax.DownImg = _maximizeBoxDownImg;
                this.transPanelMax.HoverImg = _maximizeBoxHoverImg;
                this.transPanelMax.NorImg = _maximizeBoxNorImg;
            }
           
        }

        /// <summary>
        /// 去除标题的闪烁
        /// </summary>
        /// <param name="anti"></param>
        public void AntiTitlePanelTwinkle(bool anti)
        {
            // PanelTitle is created in InitializeComponent, so this check matters only for calls
            // before construction completes.
            if (PanelTitle != null)
                PanelTitle.AntiTwinkle = anti;
        }    

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, because it was created with this container, so disposing
            // it disposes the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.transPanelMax = new VALVITIX.Windows.Controls.XmPictureButton();
            this.transPanelMin = new VALVITIX.Windows.Controls.XmPictureButton();
            this.transPanelClose = new VALVITIX.Windows.Controls.XmPictureButton();
            this.PanelTitle = new VALVITIX.Windows.Controls.PanelEnhanced();
            this.flowLayoutPanelControlBox = new System.Windows.Forms.FlowLayoutPanel();
            this.labelTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelClose)).BeginInit();
            this.PanelTitle.SuspendLayout();
            this.flowLayoutPanelControlBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // transPanelMax
            // 
            this.transPanelMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.transPanelMax.BackColor = System.Drawing.Color.Transparent;
            this.transPanelMax.ControlText = "";
            this.transPanelMax.ControlText2 = "";
            this.transPanelMax.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanelMax.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanelMax.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanelMax.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanelMax.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanelMax.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanelMax.DisableImg = null;
            this.transPanelMax.DownImg = global::VALVITIX.Windows.Properties.Resources.最大化_down;
            this.transPanelMax.HoverImg = global::VALVITIX.Windows.Properties.Resources.最大化_down;
            this.transPanelMax.Image = global::VALVITIX.Windows.Properties.Resources.最大化_nor;
            this.transPanelMax.Location = new System.Drawing.Point(38, 3);
            this.transPanelMax.Name = "transPanelMax";
            this.transPanelMax.NorImg = global::VALVITIX.Windows.Properties.Resources.最大化_nor;
            this.transPanelMax.Pushed = false;
            this.transPanelMax.Size = new System.Drawing.Size(18, 18);
            this.transPanelMax.TabIndex = 7;
            this.transPanelMax.TabStop = false;
            this.toolTip1.SetToolTip(this.transPanelMax, "最大化");
            this.transPanelMax.Click += new System.EventHandler(this.transPanelMax_Click);
            // 
            // transPanelMin
            // 
            this.transPanelMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.transPanelMin.BackColor = System.Drawing.Color.Transparent;
            this.transPanelMin.ControlText = "";
            this.transPanelMin.ControlText2 = "";
            this.transPanelMin.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanelMin.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanelMin.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanelMin.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanelMin.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanelMin.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanelMin.DisableImg = null;
            this.transPanelMin.DownImg = global::VALVITIX.Windows.Properties.Resources.最小化_down;
            this.transPanelMin.HoverImg = global::VALVITIX.Windows.Properties.Resources.最小化_down;
            this.transPanelMin.Image = global::VALVITIX.Windows.Properties.Resources.最小化_nor;
            this.transPanelMin.Location = new System.Drawing.Point(14, 3);
            this.transPanelMin.Name = "transPanelMin";
            this.transPanelMin.NorImg = global::VALVITIX.Windows.Properties.Resources.最小化_nor;
            this.transPanelMin.Pushed = false;
            this.transPanelMin.Size = new System.Drawing.Size(18, 12);
            this.transPanelMin.TabIndex = 6;
            this.transPanelMin.TabStop = false;
            this.toolTip1.SetToolTip(this.transPanelMin, "最小化");
            this.transPanelMin.Click += new System.EventHandler(this.transPanelMin_Click);
            // 
            // transPanelClose
            // 
            this.transPanelClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.transPanelClose.BackColor = System.Drawing.Color.Transparent;
            this.transPanelClose.ControlText = "";
            this.transPanelClose.ControlText2 = "";
            this.transPanelClose.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanelClose.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanelClose.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanelClose.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanelClose.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanelClose.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanelClose.DisableImg = null;
            this.transPanelClose.DownImg = global::VALVITIX.Windows.Properties.Resources.关闭_down;
            this.transPanelClose.HoverImg = global::VALVITIX.Windows.Properties.Resources.关闭_down;
            this.transPanelClose.Image = global::VALVITIX.Windows.Properties.Resources.关闭_nor;
            this.transPanelClose.Location = new System.Drawing.Point(62, 3);
            this.transPanelClose.Name = "transPanelClose";
            this.transPanelClose.NorImg = global::VALVITIX.Windows.Properties.Resources.关闭_nor;
            this.transPanelClose.Pushed = false;
            this.transPanelClose.Size = new System.Drawing.Size(18, 15);
            this.transPanelClose.TabIndex = 5;
            this.transPanelClose.TabStop = false;
            this.toolTip1.SetToolTip(this.transPanelClose, "关闭");
            this.transPanelClose.Click += new System.EventHandler(this.transPanelClose_Click);
            // 
            // PanelTitle
            // 
            this.PanelTitle.BackColor = System.Drawing.Color.Transparent;
            this.PanelTitle.BackgroundImage = global::VALVITIX.Windows.Properties.Resources.bj;
            this.PanelTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PanelTitle.Controls.Add(this.flowLayoutPanelControlBox);
            this.PanelTitle.Controls.Add(this.labelTitle);
            this.PanelTitle.Location = new System.Drawing.Point(0, 0);
            this.PanelTitle.Margin = new System.Windows.Forms.Padding(0);
            this.PanelTitle.Name = "PanelTitle";
            this.PanelTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.PanelTitle.Size = new System.Drawing.Size(546, 39);
            this.PanelTitle.TabIndex = 1;
            // 
            // flowLayoutPanelControlBox
            // 
            this.flowLayoutPanelControlBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanelControlBox.Controls.Add(this.transPanelClose);
            this.flowLayoutPanelControlBox.Controls.Add(this.transPanelMax);
            this.flowLayoutPanelControlBox.Controls.Add(this.transPanelMin);
            this.flowLayoutPanelControlBox.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanelControlBox.Location = new System.Drawing.Point(455, 8);
            this.flowLayoutPanelControlBox.Name = "flowLayoutPanelControlBox";
            this.flowLayoutPanelControlBox.Size = new System.Drawing.Size(83, 21);
            this.flowLayoutPanelControlBox.TabIndex = 8;
            this.flowLayoutPanelControlBox.WrapContents = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(10, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(445, 39);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.Text = "Title";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmStyleBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(249)))));
            this.ClientSize = new System.Drawing.Size(546, 338);
            this.Controls.Add(this.PanelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmStyleBase";
            this.Text = "FormBaseStyle";
            this.Activated += new System.EventHandler(this.FrmStyleBase_Activated);
            this.Deactivate += new System.EventHandler(this.FrmStyleBase_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.transPanelMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelClose)).EndInit();
            this.PanelTitle.ResumeLayout(false);
            this.flowLayoutPanelControlBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

      
    }

}
