/*
 * Lists the region versions as static instances, each holding an id and a display name, with
 * Newtonsoft.Json handling them through EnumTypeJsonConverter given this type.
 */
using Newtonsoft.Json;

namespace VALVITIX.EnvAssist.Definitions.Regions
{
    [JsonConverter(typeof(EnumTypeJsonConverter), typeof(RegionType))]
    public class RegionType : AbstractEnumType
    {
        /// <summary>
        /// Both constructors are private, so no code outside this class can add regions.
        /// </summary>
        private RegionType(string id) : base(id)
        {
        }


        private RegionType(string id, string name) : base(id, name)
        {
        }
        public static readonly RegionType BeiJingVersion = new RegionType("beijing", "北京CA版");
        public static readonly RegionType ShanXiVersion = new RegionType("shanxi", "山西CA版");
    }
}
