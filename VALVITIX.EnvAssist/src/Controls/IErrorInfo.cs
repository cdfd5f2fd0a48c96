/*
 * Contract for a member that carries an exception as its error information.
 */
using System;

namespace VALVITIX.EnvAssist.Controls
{
    public interface IErrorInfo
    {
        Exception ErrorInfo { get; set; }
    }
}
