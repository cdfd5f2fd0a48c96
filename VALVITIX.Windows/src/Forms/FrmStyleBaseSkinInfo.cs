using System.Drawing;

namespace VALVITIX.Windows.Forms
{
    /// <summary>
    /// FrmStyleBase 的皮肤：图标、标题背景和边框。
    /// 边框三项总会被 LoadSkin 采用，所以默认值与 FrmStyleBase 自身的默认值相同。
    /// </summary>
    public class FrmStyleBaseSkinInfo
    {
        /// <summary>窗体图标，为 null 时不替换</summary>
        public Icon Icon { get; set; }
        /// <summary>标题背景图，为 null 时不替换</summary>
        public Image TitleBackgroundImg { get; set; }
        /// <summary>标题背景色，为 Color.Empty 时不替换</summary>
        public Color TitleBackColor { get; set; } = Color.Empty;
        /// <summary>是否显示窗体边框</summary>
        public bool IsShowFormBorder { get; set; } = true;
        /// <summary>窗体激活时的边框颜色</summary>
        public Color FormActivatedBorderColor { get; set; } = Color.DodgerBlue;
        /// <summary>窗体非激活时的边框颜色</summary>
        public Color FormDeactivatedBorderColor { get; set; } = Color.Gray;
    }
}
