using System.Collections.Generic;
using VALVITIX.EnvAssist.Definitions.Roles;
using VALVITIX.EnvAssist.Definitions.Regions;

namespace VALVITIX.EnvAssist.Definitions
{
    /// <summary>
    /// 配置信息
    /// </summary>
    public class ConfigInfo
    {
        /// <summary>
        /// 常见的检查包列表
        /// </summary>
        public List<PackageInfo> Packages;

        /// <summary>
        /// 角色配置信息
        /// </summary>
        public List<RoleInfo> Roles;

        /// <summary>
        /// 区域配置信息
        /// </summary>
        public List<RegionInfo> Regions;
    }
}
