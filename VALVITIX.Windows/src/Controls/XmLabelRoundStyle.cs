namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// XmLabelRound 边框的圆角样式
    /// </summary>
    public enum XmLabelRoundStyle
    {
        /// <summary>直角矩形</summary>
        None,
        /// <summary>四个角都是圆角</summary>
        All,
        /// <summary>左边两个角</summary>
        Left,
        /// <summary>右边两个角</summary>
        Right,
        /// <summary>上边两个角</summary>
        Top,
        /// <summary>下边两个角</summary>
        Bottom
    }
}
