/*
 * Defines two operation options, each built from an id and a display name, and serialized by
 * Newtonsoft.Json through EnumTypeJsonConverter, which receives this type.
 */
using System;
using Newtonsoft.Json;

namespace VALVITIX.EnvAssist.Definitions.OperationOptions
{
    [Serializable]
    [JsonConverter(typeof(EnumTypeJsonConverter), typeof(OperationOption))]
    public class OperationOption : AbstractEnumType
    {
        /// <summary>
        /// Public constructor, so other code can create further options.
        /// </summary>
        public OperationOption(String id, String name) : base(id, name)
        {
        }

        public static readonly OperationOption Fixed = new OperationOption("Fixed","固定值");

        public static readonly OperationOption Range = new OperationOption("Range","范围值");
    }
}
