/*
 * Plain data holder pairing a region type and a description with the region's roles.
 */
using System;
using System.Collections.Generic;

namespace VALVITIX.EnvAssist.Definitions.Regions
{
    public class RegionInfo
    {
        public RegionType Type;   

        public string Description;  

        public List<RoleInfo> Roles;
    }
}
