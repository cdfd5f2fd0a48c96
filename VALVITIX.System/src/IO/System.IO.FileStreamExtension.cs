/*
 * Extension methods on FileStream that write text in a chosen encoding, or a value through a
 * caller's byte converter. They also read a fixed-size value back through a converter such as
 * BitConverter.ToInt32. Writes pass the whole byte array to the stream, and Read fills its buffer
 * completely before converting.
 */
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
            // The carriage return and line feed are appended before encoding, so the line ending
            // is encoded the same way as the text.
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
            // Reads until the buffer is full; the end of the file before that leaves no whole
            // value to convert.
            int read = 0, count;
            while (read < length && (count = fs.Read(bytes, read, length - read)) > 0) read += count;
            if (read < length) throw new EndOfStreamException();
            return convertToFunc(bytes, 0);
        }

    }
}
