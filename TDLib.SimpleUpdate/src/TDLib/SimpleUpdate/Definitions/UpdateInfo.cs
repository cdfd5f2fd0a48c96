using System.Collections.Generic;

namespace TDLib.SimpleUpdate.Definitions
{
    /// <summary>
    /// 更新信息（AutoUpdateConfig.xml 的内容）
    /// </summary>
    public class UpdateInfo
    {
        public string AppName;
        public string AppVersion;
        public string RequiredMinVersion;
        /// <summary>
        /// True when the forceUpdate element is missing or blank.
        /// </summary>
        public bool ForceUpdate;
        public string FileExecuteAfterUpdate;
        public string FileExecuteArgsAfterUpdate;
        public string UpdateContent;
        public string PackageBaseUrl;
        public string UpdateCompleteTip;
        public bool IsUpdateAppRegDisplayVersion;
        public string AppRegDisplayName;
        public List<PackageInfo> Packages;
    }
}
