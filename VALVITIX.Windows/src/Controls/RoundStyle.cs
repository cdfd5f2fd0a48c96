namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// 圆角样式（哪些角画成圆角）
    /// </summary>
    public enum RoundStyle
    {
        /// <summary>四个角都不是圆角</summary>
        None,
        /// <summary>四个角都是圆角</summary>
        All,
        /// <summary>上边两个角</summary>
        Top,
        /// <summary>右边两个角</summary>
        Right,
        /// <summary>左边两个角</summary>
        Left,
        /// <summary>下边两个角</summary>
        Bottom,
        /// <summary>左下角</summary>
        BottomLeft,
        /// <summary>右下角</summary>
        BottomRight
    }
}
