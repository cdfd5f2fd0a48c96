/*
 * Defines the comparison operations as shared OperationType instances, together with the date
 * value type. Each operation accepts several spellings, and the attribute makes
 * EnumTypeJsonConverter handle its JSON reading and writing. DateType converts both sides to
 * DateTime using two fixed formats and then applies one of six ordering or equality operations.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using VALVITIX.EnvAssist.Definitions.Contracts;
using VALVITIX.EnvAssist.Definitions.ValueTypes;

namespace VALVITIX.EnvAssist.Definitions
{
    /// <summary>
    /// Each shared instance lists an English name, Chinese names and, where present, symbols; the
    /// &lt; and &gt; symbols also appear entity-escaped, as &amp;lt; and &amp;gt;.
    /// </summary>
    [JsonConverter(typeof(EnumTypeJsonConverter), typeof(OperationType))]
    [Serializable]
    public class OperationType : AbstractEnumType
    {
        private OperationType(string id)
            : base(id)
        { }

        public OperationType(string[] ids)
            : base(ids)
        {
        }

        public static readonly OperationType Exists = new OperationType(new[] { "Exists", "存在" });
        public static readonly OperationType NotExists = new OperationType(new[] { "NotExists", "不存在" });
        public static readonly OperationType Equals = new OperationType(new[] { "Equals", "=", "等于" });
        public static readonly OperationType NotEquals = new OperationType(new[] { "NotEquals", "!=", "<>", "&lt;&gt;", "不等于" });
        public static readonly OperationType Greater = new OperationType(new[] { "Greater", "&gt;", "大于" });
        public static readonly OperationType Less = new OperationType(new[] { "Less", "&lt;", "小于" });
        public static readonly OperationType GreaterOrEquals = new OperationType(new[] { "GreaterOrEquals", "&gt;=", "大于等于" });
        public static readonly OperationType LessOrEquals = new OperationType(new[] { "LessOrEquals", "&lt;=", "小于等于" });
        public static readonly OperationType Contains = new OperationType(new[] { "Contains", "包含" });
        public static readonly OperationType NotContains = new OperationType(new[] { "NotContains", "不包含" });
        public static readonly OperationType FileVersionEquals = new OperationType(new[] { "FileVersionEquals", "文件版本等于" });
        public static readonly OperationType FileVersionGreater = new OperationType(new[] { "FileVersionGreater", "文件版本大于" });
        public static readonly OperationType FileVersionGreaterOrEquals = new OperationType(new[] { "FileVersionGreaterOrEquals", "文件版本大于等于" });
    }

    [Serializable]
    public class DateType : AbstractValueType
    {
        public override ValueTypeEnum Type
        {
            get { return ValueTypeEnum.Date; }
        }

        /// <summary>
        /// Tries the zero-padded format first and then the short one, returning the first
        /// successful parse. "2020/01/05 08:03:00" matches the first format, "2020/1/5 8:3:0"
        /// matches the second, and text without a time part throws.
        /// </summary>
        public override object Convert(object value)
        {
            string strDate = value.ToString();
            DateTime dateTime;
            string[] formatArray = new[] { "yyyy/MM/dd HH:mm:ss", "yyyy/M/d H:m:s" };
            foreach (string format in formatArray)
            {
                try
                {
                    dateTime = DateTime.ParseExact(strDate, format, CultureInfo.InvariantCulture);
                    return dateTime;
                }
                catch (Exception)
                {
                }
            }
            throw new Exception("不支持的日期格式：" + value);
        }

        /// <summary>
        /// Both sides go through Convert, so a value in an unsupported format throws before any
        /// comparison; the Contains and Exists operations throw here as unsupported.
        /// </summary>
        public override bool CompareByFixed(object sysValue, object expectValue, OperationType expectOperation)
        {
            DateTime sys_value = (DateTime)Convert(sysValue);
            DateTime expect_value = (DateTime)Convert(expectValue);

            if (expectOperation == OperationType.Equals)
            {
                return sys_value == expect_value;
            }
            else if (expectOperation == OperationType.NotEquals)
            {
                return sys_value != expect_value;
            }
            else if (expectOperation == OperationType.Greater)
            {
                return sys_value > expect_value;
            }
            else if (expectOperation == OperationType.Less)
            {
                return sys_value < expect_value;
            }
            else if (expectOperation == OperationType.GreaterOrEquals)
            {
                return sys_value >= expect_value;
            }
            else if (expectOperation == OperationType.LessOrEquals)
            {
                return sys_value <= expect_value;
            }
            else
            {
                throw new Exception("不支持的比较类型：" + expectOperation);
            }
        }
    }
}
