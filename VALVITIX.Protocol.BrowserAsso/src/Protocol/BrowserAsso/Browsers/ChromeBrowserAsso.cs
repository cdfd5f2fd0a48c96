using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace VALVITIX.Protocol.BrowserAsso.Browsers
{
    /// <summary>
    /// Chrome 浏览器：用户数据目录下 Local State 文件的 protocol_handler.excluded_schemes 记录各协议
    /// （true 禁止，false 直接打开，没有记录时询问用户）。修改前 Chrome 必须退出，否则它退出时会写回旧值。
    /// </summary>
    public class ChromeBrowserAsso : IBrowserAsso
    {
        /// <summary>
        /// Local State 文件，不存在即未安装 Chrome
        /// </summary>
        private string LocalStateFile
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("LOCALAPPDATA"), "Google", "Chrome", "User Data", "Local State"); }
        }

        public void Asso(string protocol, bool isForbid)
        {
            var file = this.LocalStateFile;
            if (!File.Exists(file))
                return;
            // A malformed file throws here, before anything is written.
            var state = JObject.Parse(File.ReadAllText(file));
            var handler = state["protocol_handler"] as JObject;
            // Missing sections are created so the first setting for any protocol can be stored.
            if (handler == null)
                state["protocol_handler"] = handler = new JObject();
            var schemes = handler["excluded_schemes"] as JObject;
            if (schemes == null)
                handler["excluded_schemes"] = schemes = new JObject();
            // Chrome 以小写协议名查找
            schemes[protocol.ToLowerInvariant()] = isForbid;
            // The whole document is written back in compact form, keeping every other key as it
            // was read.
            File.WriteAllText(file, state.ToString(Formatting.None));
        }

        public bool Check(string protocol)
        {
            var file = this.LocalStateFile;
            // A missing file returns true, so an absent browser never reports a problem.
            if (!File.Exists(file))
                return true;
            var schemes = JObject.Parse(File.ReadAllText(file)).SelectToken("protocol_handler.excluded_schemes") as JObject;
            // Only an explicit false counts as set. A missing entry reads as null and gives false.
            return schemes != null && schemes.Value<bool?>(protocol.ToLowerInvariant()) == false;
        }
    }
}
