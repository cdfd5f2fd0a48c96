using Microsoft.Win32;

namespace VALVITIX.Protocol.BrowserAsso.Browsers
{
    /// <summary>
    /// Internet Explorer：HKCU\Software\Microsoft\Internet Explorer\ProtocolExecute\协议 的 WarnOnOpen
    /// （0 直接打开，1 或没有记录时先询问用户）
    /// </summary>
    public class IEBrowserAsso : IBrowserAsso
    {
        /// <summary>
        /// 该键不存在即未安装 IE
        /// </summary>
        private const string IEKey = @"Software\Microsoft\Internet Explorer";

        public void Asso(string protocol, bool isForbid)
        {
            // The IE key is opened writable but never created, so nothing is written when IE is
            // absent.
            using (var ie = Registry.CurrentUser.OpenSubKey(IEKey, true))
            {
                if (ie == null)
                    return;
                // IE 没有禁止项，禁止即打开前总是询问
                using (var key = ie.CreateSubKey(@"ProtocolExecute\" + protocol))
                {
                    key.SetValue("WarnOnOpen", isForbid ? 1 : 0, RegistryValueKind.DWord);
                }
            }
        }

        public bool Check(string protocol)
        {
            using (var ie = Registry.CurrentUser.OpenSubKey(IEKey))
            {
                // Without IE there is nothing to ask about, so the check passes.
                if (ie == null)
                    return true;
                using (var key = ie.OpenSubKey(@"ProtocolExecute\" + protocol))
                {
                    // Only a stored DWORD of 0 passes; a missing subkey or value means IE would
                    // ask first.
                    return key != null && object.Equals(key.GetValue("WarnOnOpen"), 0);
                }
            }
        }
    }
}
