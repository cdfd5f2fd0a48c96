/*
 * Signals that a link's app is unknown or not installed.
 */
using System;

namespace VALVITIX.HttpProtocol
{
    public class ProtocolException : Exception
    {
        public ProtocolException(string msg) : base(msg) { }
    }
}
