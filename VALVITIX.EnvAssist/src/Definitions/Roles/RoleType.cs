/*
 * Enumerates user roles as static instances, each built from an id and a display name;
 * Newtonsoft.Json reads and writes them through EnumTypeJsonConverter, which receives this type as
 * its argument.
 */
using Newtonsoft.Json;

namespace VALVITIX.EnvAssist.Definitions.Roles
{
    [JsonConverter(typeof (EnumTypeJsonConverter), typeof (RoleType))]
    public class RoleType : AbstractEnumType
    {
        /// <summary>
        /// Private constructors mean code outside this class cannot create further roles.
        /// </summary>
        private RoleType(string id) : base(id)
        {
        }

 
        private RoleType(string id, string name) : base(id, name)
        {
        }

        public static readonly RoleType Agency = new RoleType("agency", "代理机构");
        public static readonly RoleType Bidder = new RoleType("bidder", "投标人");
        public static readonly RoleType Pro = new RoleType("pro", "专家");
        public static readonly RoleType Inviter = new RoleType("inviter", "招标人");
        /// <summary>
        /// Full is a separate value with its own id, "full".
        /// </summary>
        public static readonly RoleType Full = new RoleType("full", "全部角色");

    }
}
