/*
 * Shared comparison logic for value types. Compare sends a fixed comparison to the first value and
 * operation, and a range comparison to both of the first two pairs. Conversion and single
 * comparisons are left to the subclasses.
 */
using System;
using VALVITIX.EnvAssist.Definitions.ValueTypes;
using VALVITIX.EnvAssist.Definitions.OperationOptions;

namespace VALVITIX.EnvAssist.Definitions.Contracts
{
    /// <summary>
    /// 值类型抽象类
    /// </summary>
    [Serializable]
    public abstract class AbstractValueType : IValueType
    {
        public abstract ValueTypeEnum Type { get; }

        public abstract bool CompareByFixed(object sysValue, object expectValue, OperationType expectOperation);

        public abstract object Convert(object value);

        public virtual bool Compare(object sysValue, OperationOption operationOption,
            object[] expectValues, OperationType[] expectOperations)
        {
            if (operationOption == OperationOption.Fixed)
            {
                return this.CompareByFixed(sysValue, expectValues[0], expectOperations[0]);
            }
            else if (operationOption == OperationOption.Range)
            {
                return this.CompareByRange(sysValue, expectValues, expectOperations);
            }
            else
            {
                throw new Exception("无效的OperationOption：" + operationOption);
            }
        }

        public virtual bool CompareByRange(object sysValue, object[] expectValues, OperationType[] expectOperations)
        {
            // Both bounds must hold: with Greater 1.0 and Less 2.0 on NumberType, 1.5 passes,
            // while 2.5 fails on the second pair. The arrays need at least two entries, and any
            // later entries are ignored.
            for (int i = 0; i < 2; i++)
            {
                if (!this.CompareByFixed(sysValue, expectValues[i], expectOperations[i]))
                    return false;
            }
            return true;
        }
    }
}
