/*
 * Holds the value-type identifiers and the comparers for booleans, numbers, strings and versions.
 * Each comparer converts both the system value and the expected value with its own Convert, then
 * applies one operation, and throws for any operation it does not support; range checks come from
 * AbstractValueType. Booleans allow only equality tests, numbers compare as float, strings also
 * allow containment tests, and versions are padded to four parts before being compared as
 * System.Version.
 */
using System;
using VALVITIX.EnvAssist.Definitions.Contracts;
using VALVITIX.EnvAssist.Definitions.OperationOptions;
using Newtonsoft.Json;

namespace VALVITIX.EnvAssist.Definitions.ValueTypes
{
    /// <summary>
    /// Five shared identifiers behind a private constructor, so no others can be made outside the
    /// class; AbstractCondition.SetValueTypeEnum maps each one to its comparer.
    /// </summary>
    [JsonConverter(typeof(EnumTypeJsonConverter), typeof(ValueTypeEnum))]
    [Serializable]
    public class ValueTypeEnum : AbstractEnumType
    {
        private ValueTypeEnum(string id)
            : base(id)
        { }
        public static readonly ValueTypeEnum Number = new ValueTypeEnum("Number");
        public static readonly ValueTypeEnum String = new ValueTypeEnum("String");
        public static readonly ValueTypeEnum Date = new ValueTypeEnum("Date");
        public static readonly ValueTypeEnum Version = new ValueTypeEnum("Version");
        public static readonly ValueTypeEnum Boolean = new ValueTypeEnum("Boolean");
    }

    [Serializable]
    public class BooleanType : AbstractValueType
    {
        public override ValueTypeEnum Type
        {
            get { return ValueTypeEnum.Boolean; }
        }

        /// <summary>
        /// Text must read true or false in any letter case, a number gives true when it is nonzero,
        /// and any other text throws.
        /// </summary>
        public override object Convert(object value)
        {
            // A missing value counts as false.
            if (value == null)
                return false;
            return System.Convert.ToBoolean(value);
        }

        /// <summary>
        /// Only Equals and NotEquals are accepted; a null on either side compares as false.
        /// </summary>
        public override bool CompareByFixed(object sysValue, object expectValue, OperationType expectOperation)
        {
            bool sys_value = (bool)Convert(sysValue);
            bool expect_value = (bool)Convert(expectValue);

            if (expectOperation == OperationType.Equals)
            {
                return sys_value == expect_value;
            }
            else if (expectOperation == OperationType.NotEquals)
            {
                return sys_value != expect_value;
            }
            else
            {
                throw new Exception("不支持的比较类型：" + expectOperation);
            }
        }
    }

    [Serializable]
    public class NumberType : AbstractValueType
    {
        public override ValueTypeEnum Type
        {
            get { return ValueTypeEnum.Number; }
        }

        /// <summary>
        /// Convert.ToSingle turns null into 0 and parses text with the current culture, so "3"
        /// Greater "2.5" compares 3 with 2.5 and returns true.
        /// </summary>
        public override object Convert(object value)
        {
            return System.Convert.ToSingle(value);
        }

        public override bool CompareByFixed(object sysValue, object expectValue, OperationType expectOperation)
        {
            float sys_value = (float)Convert(sysValue);
            float expect_value = (float)Convert(expectValue);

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

    [Serializable]
    public class StringType : AbstractValueType
    {
        public override ValueTypeEnum Type
        {
            get { return ValueTypeEnum.String; }
        }

        public override object Convert(object value)
        {
            if (value == null)
                return string.Empty;
            return System.Convert.ToString(value);
        }

        /// <summary>
        /// Equality and containment are ordinal and case-sensitive. A null on either side becomes
        /// an empty string, so Contains with an empty expected value is always true and NotContains
        /// always false.
        /// </summary>
        public override bool CompareByFixed(object sysValue, object expectValue, OperationType expectOperation)
        {
            string sys_value = (string)Convert(sysValue);
            string expect_value = (string)Convert(expectValue);

            if (expectOperation == OperationType.Equals)
            {
                return sys_value == expect_value;
            }
            else if (expectOperation == OperationType.NotEquals)
            {
                return sys_value != expect_value;
            }
            else if (expectOperation == OperationType.Contains)
            {
                return sys_value.Contains(expect_value);
            }
            else if (expectOperation == OperationType.NotContains)
            {
                return !sys_value.Contains(expect_value);
            }
            else
            {
                throw new Exception("不支持的比较类型：" + expectOperation);
            }
        }
    }

    [Serializable]
    public class VersionType : AbstractValueType
    {
        public override ValueTypeEnum Type
        {
            get { return ValueTypeEnum.Version; }
        }

        public override object Convert(object value)
        {
            // A missing, empty or whitespace-only value has no version.
            string strVersion = System.Convert.ToString(value).Trim();
            if (strVersion.Length == 0)
                return null;
            strVersion = this.FixVersionText(strVersion);
            // Version.Parse throws when a part is not a non-negative integer; "1.2a" becomes
            // "1.2a.0.0" and fails here.
            return System.Version.Parse(strVersion);
        }

        public override bool CompareByFixed(object sysValue, object expectValue, OperationType expectOperation)
        {
            System.Version sys_value = (System.Version)Convert(sysValue);
            System.Version expect_value = (System.Version)Convert(expectValue);

            // A missing version matches no comparison but NotEquals.
            if (sys_value == null || expect_value == null)
                return expectOperation == OperationType.NotEquals;

            // The FileVersion operations behave exactly like their plain counterparts in this
            // comparer.
            if (expectOperation == OperationType.Equals || expectOperation == OperationType.FileVersionEquals)
            {
                return sys_value == expect_value;
            }
            else if (expectOperation == OperationType.NotEquals)
            {
                return sys_value != expect_value;
            }
            else if (expectOperation == OperationType.Greater || expectOperation == OperationType.FileVersionGreater)
            {
                return sys_value > expect_value;
            }
            else if (expectOperation == OperationType.Less)
            {
                return sys_value < expect_value;
            }
            else if (expectOperation == OperationType.GreaterOrEquals || expectOperation == OperationType.FileVersionGreaterOrEquals)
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

        /// <summary>
        /// 将符合版本文本中最多的四组数字，不足补零
        /// </summary>
        /// <param name="versionText"></param>
        /// <returns></returns>
        private string FixVersionText(string versionText)
        {
            string nVersionText = string.Empty;
            string[] versionTextArray = versionText.Split(".".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < versionTextArray.Length; i++)
            {
                if (i > 3)
                    break;
                nVersionText += versionTextArray[i] + ".";
            }
            for (int i = versionTextArray.Length + 1; i <= 4; i++)
            {
                nVersionText += "0.";
            }
            nVersionText = nVersionText.TrimEnd(".".ToCharArray());
            return nVersionText;
        }
    }
}
