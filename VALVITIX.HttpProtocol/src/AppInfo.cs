/*
 * Holds one app-mapping entry read from JSON: a code, display and lookup names, the executable
 * file name, and candidate install paths.
 */
using Newtonsoft.Json;

namespace VALVITIX.HttpProtocol
{
    class AppInfo
    {
        [JsonProperty("code")]
        public string Code;
        [JsonProperty("name")]
        public string Name;
        [JsonProperty("regName")]
        public string RegName;
        [JsonProperty("fileName")]
        public string FileName;
        [JsonProperty("defaultInstallPaths")]
        public string[] DefaultInstallPath;
    }
}
