/*
 * Converts one enum-like type, fixed at construction, to and from JSON. Writing uses reflection to
 * read the value's Ids list and emits its first entry. Reading accepts a string or integer token
 * and passes its text to AbstractEnumType.Parse with the target type. Any other token reads as
 * null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VALVITIX.EnvAssist.Definitions
{
    /// <summary>
    /// 枚举类型Json转换器
    /// </summary>
    class EnumTypeJsonConverter : JsonConverter
    {
        private Type _targetType = null;
        public EnumTypeJsonConverter(Type type)
        {
            _targetType = type;
        }

        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            Type type = value.GetType();
            //对应的Id列表
            List<String> ids = (List<String>)type.GetProperty("Ids").GetValue(value, null);
            // Only the first Id is written, so any other Ids of the value never appear in the
            // JSON.
            writer.WriteValue(ids[0]);
        }

        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.String || reader.TokenType == JsonToken.Integer)
            {
                String value = reader.Value.ToString();
                return AbstractEnumType.Parse(_targetType, value);
            }

            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == _targetType;
        }
    }
}
