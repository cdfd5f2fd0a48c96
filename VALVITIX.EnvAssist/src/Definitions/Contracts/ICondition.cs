/*
 * Contract for one environment condition, holding a path, expected values, operations, an
 * operation option and a value type, with IsMatch reporting whether it holds and GetSysValue
 * reading the system value.
 */
using System;
using VALVITIX.EnvAssist.Definitions.Conditions;
using VALVITIX.EnvAssist.Definitions.ValueTypes;
using VALVITIX.EnvAssist.Utils;
using VALVITIX.EnvAssist.Definitions.OperationOptions;

namespace VALVITIX.EnvAssist.Definitions.Contracts
{
    public interface ICondition
    {
        /// <summary>
        /// 判断条件是否满足
        /// </summary>
        /// <returns>满足则返回true, 否则返回false</returns>
        bool IsMatch();

        OperationType[] Operation { get; set; }

        IValueType ValueType { get; set; }
        OperationOption OperationOption { get; set; }
        ConditionType Type { get; }
        String Path { get; set; }
        object[] Value { get; set; }

        object GetSysValue();
    }
}
