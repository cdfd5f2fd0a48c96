using System;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// 用户取消操作异常类
    /// </summary>
    class UserCancelledException : Exception
    {
        /// <summary>
        /// The message becomes Exception.Message for the cancelled operation.
        /// </summary>
        public UserCancelledException(string msg): base(msg)
        {
        }
    }
}
