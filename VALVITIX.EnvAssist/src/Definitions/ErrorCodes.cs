/*
 * Defines the error codes as shared ErrorCodes instances. Each is built from a one-element id
 * array holding its code text plus a name that describes the error, both passed to the
 * AbstractEnumType constructor. The public constructor allows further codes to be created outside
 * this class.
 */
using System;

namespace VALVITIX.EnvAssist.Definitions
{
    /// <summary>
    /// 错误码
    /// </summary>
    public class ErrorCodes : AbstractEnumType
    {
        private ErrorCodes(String id)
            : base(id)
        { }

        public ErrorCodes(string[] ids, string name)
            : base(ids, name)
        { }

        /// <summary>
        /// 参数长度错误
        /// </summary>
        public static readonly ErrorCodes Err_ArgumentsLength = new ErrorCodes(new[] { "0x000" }, "参数长度错误");

        /// <summary>
        /// 参数时间戳超时
        /// </summary>
        public static readonly ErrorCodes Err_ArgumentsTimeOut = new ErrorCodes(new[] { "0x001" }, "参数时间戳超时");

        /// <summary>
        /// 无效用户
        /// </summary>
        public static readonly ErrorCodes Err_InvalidUser = new ErrorCodes(new[] { "0x002" }, "无效用户");

        /// <summary>
        /// 自身参数处理异常
        /// </summary>
        public static readonly ErrorCodes Err_SelfArgumentInvalid = new ErrorCodes(new[] { "0x003" }, "自身参数处理异常");
    }
}
