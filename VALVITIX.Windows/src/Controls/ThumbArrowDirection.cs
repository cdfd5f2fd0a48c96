namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// 滑块箭头的方向
    /// </summary>
    public enum ThumbArrowDirection
    {
        /// <summary>无箭头（矩形）</summary>
        None,
        /// <summary>向左</summary>
        Left,
        /// <summary>向右</summary>
        Right,
        /// <summary>向上</summary>
        Up,
        /// <summary>向下</summary>
        Down
    }
}
