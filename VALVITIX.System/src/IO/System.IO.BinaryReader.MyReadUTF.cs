/*
 * Exception that ReadUTF throws when the UTF-8 bytes it decodes are malformed or cut short.
 */
using System;

namespace System.IO
{
    public class UTFDataFormatException : Exception
    {
        public UTFDataFormatException(String str) : base(str) { }
    }
}
