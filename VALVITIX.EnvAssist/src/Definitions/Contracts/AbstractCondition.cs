/*
 * Base class for conditions, holding the expected values and operations, the option that picks
 * fixed or range comparison, the comparer in ValueType, and a Path whose meaning each subclass
 * defines. Subclasses supply GetSysValue to read the actual value and IsMatch to judge it, and
 * ValueType must be provided before IsMatch uses it.
 */
using System;
using VALVITIX.EnvAssist.Definitions.ValueTypes;
using VALVITIX.EnvAssist.Definitions.Conditions;
using VALVITIX.EnvAssist.Definitions.OperationOptions;

namespace VALVITIX.EnvAssist.Definitions.Contracts
{
    [Serializable]
    public abstract class AbstractCondition : ICondition
    {
        public OperationType[] Operation { get; set; }

        public abstract bool IsMatch();

        public abstract ConditionType Type { get; }

        public IValueType ValueType { get; set; }

        public OperationOption OperationOption { get; set; }

        public string Path { get; set; }

        public object[] Value { get; set; }

        /// <summary>
        /// 设置值类型
        /// </summary>
        /// <param name="vte"></param>
        public void SetValueTypeEnum(ValueTypeEnum vte)
        {
            // Creates a new comparer for each of the five known ValueTypeEnum instances and throws
            // for any other value; calling it again replaces the earlier comparer.
            if (vte == ValueTypeEnum.Date)
            {
                this.ValueType = new DateType();
            }
            else if (vte == ValueTypeEnum.Number)
            {
                this.ValueType = new NumberType();
            }
            else if (vte == ValueTypeEnum.String)
            {
                this.ValueType = new StringType();
            }
            else if (vte == ValueTypeEnum.Version)
            {
                this.ValueType = new VersionType();
            }
            else if (vte == ValueTypeEnum.Boolean)
            {
                this.ValueType = new BooleanType();
            }
            else
            {
                throw new Exception("无效值类型：" + vte);
            }
        }

        /// <summary>
        /// 返回系统值
        /// </summary>
        /// <returns></returns>
        public abstract object GetSysValue();
    }
}
