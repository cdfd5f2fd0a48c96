/*
 * Startup options read from JSON: the role under the key "r" and the region under "region".
 */
using Newtonsoft.Json;
using VALVITIX.EnvAssist.Definitions.Roles;
using VALVITIX.EnvAssist.Definitions.Regions;

namespace VALVITIX.EnvAssist.Definitions
{
    public class StartupArgument
    {
        [JsonProperty("r")]
        public RoleType Role;

        [JsonProperty("region")]
        public RegionType Region;
    }
}
