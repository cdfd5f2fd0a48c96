namespace VALVITIX.Protocol.BrowserAsso.Browsers
{
    /// <summary>
    /// 浏览器协议关联
    /// </summary>
    public interface IBrowserAsso
    {
        /// <summary>
        /// 关联协议
        /// </summary>
        /// <param name="protocol">协议</param>
        /// <param name="isForbid">被禁止</param>
        void Asso(string protocol, bool isForbid);

        /// <summary>
        /// 检查浏览器是否已设置为打开该协议
        /// </summary>
        /// <param name="protocol">协议</param>
        bool Check(string protocol);
    }
}
