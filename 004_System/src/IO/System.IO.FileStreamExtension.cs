using System;
using System.IO;
using System.Text;

namespace System.IO
{
    public static class XmFileStreamExtension
    {
        public static void Write(this FileStream fs, string text, Encoding encoding)
        {
            byte[] bytes = encoding.GetBytes(text);
            fs.Write(bytes, 0, bytes.Length);
        }
        public static void WriteLine(this FileStream fs, string text, Encoding encoding)
        {
            // Always appends CRLF.
            text = text + "\r\n";
            fs.Write(text, encoding);
        }

        public static void Write<T>(this FileStream fs, Func<T, byte[]> getBytesFunc, T value)
        {
            byte[] bytes = getBytesFunc(value);
            fs.Write(bytes, 0, bytes.Length);
        }

        public static T Read<T>(this FileStream fs, Func<byte[], int, T> convertToFunc, int length)
        {
            byte[] bytes = new byte[length];
            // Ignores Read's return value, so a short read leaves zero bytes at the end of the
            // buffer.
            fs.Read(bytes, 0, bytes.Length);
            return convertToFunc(bytes, 0);
        }

    }
}
