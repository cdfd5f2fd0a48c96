using System;
using VALVITIX.EnvAssist.Definitions.OperationOptions;
using VALVITIX.EnvAssist.Definitions.ValueTypes;

namespace VALVITIX.EnvAssist.Definitions.Contracts
{
    /// <summary>
    /// Converts and compares values of one kind for a condition check.
    /// </summary>
    public interface IValueType
    {
        ValueTypeEnum Type { get; }

        /// <summary>
        /// 转换为该类型的系统值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        object Convert(object value);

        /// <summary>
        /// 比较系统值是否满足条件
        /// </summary>
        /// <param name="sysValue">环境中获取的系统值</param>
        /// <param name="operationOption"></param>
        /// <param name="expectValues">条件中定义的期望值</param>
        /// <param name="expectOperations"></param>
        /// <returns>两个值比较的结果，是否满足期望</returns>
        bool Compare(object sysValue, OperationOption operationOption, object[] expectValues, OperationType[] expectOperations);
    }
}
