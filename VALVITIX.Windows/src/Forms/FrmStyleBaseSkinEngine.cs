namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// 全局皮肤：InitSkin 之后创建的每个 FrmStyleBase 窗体都载入 CurrentSkin。
    /// </summary>
    public static class FrmStyleBaseSkinEngine
    {
        /// <summary>
        /// 当前皮肤，未初始化时为 null（窗体保持设计器中的外观）
        /// </summary>
        public static FrmStyleBaseSkinInfo CurrentSkin { get; private set; }

        /// <summary>
        /// 设置全局皮肤
        /// </summary>
        public static void InitSkin(FrmStyleBaseSkinInfo skinInfo)
        {
            CurrentSkin = skinInfo;
        }
    }
}
