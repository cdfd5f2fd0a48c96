/*
 * Extension methods on BinaryReader that read data stored most significant byte first, and string
 * fields. The numeric readers share ReadValueInternal, which reverses each value's bytes before
 * BitConverter decodes them. ReadUTF takes a big-endian 16-bit byte count followed by UTF-8 bytes
 * in one-, two- or three-byte forms. ReadString decodes a fixed-width field whole,
 * ReadZeroEndString splits a fixed-width field at zero bytes, and ReadZeroEndStringFirst keeps
 * only the first piece. Each method moves the reader forward by the bytes it asks ReadBytes for,
 * or fewer at end of stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace System.IO
{
    public static class XmBinaryReaderExtension
    {
        public static double ReadDoubleB(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToDouble, 8);
        }
        public static short ReadInt16B(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToInt16, 2);
        }
        public static int ReadInt32B(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToInt32, 4);
        }
        public static long ReadInt64B(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToInt64, 8);
        }
        public static float ReadSingleB(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToSingle, 4);
        }
        public static ushort ReadUInt16B(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToUInt16, 2);
        }
        public static uint ReadUInt32B(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToUInt32, 4);
        }
        public static ulong ReadUInt64B(this BinaryReader reader)
        {
            return reader.ReadValueInternal(BitConverter.ToUInt64, 8);
        }
        /// <summary>
        /// Reads length bytes, reverses them and converts from index 0, because BitConverter uses
        /// host byte order. On a little-endian platform, big-endian input 00 00 01 02 becomes
        /// 0x0102 = 258 for ReadInt32B. If the stream ends early, ReadBytes returns fewer bytes and
        /// BitConverter throws for the short array.
        /// </summary>
        private static T ReadValueInternal<T>(this BinaryReader reader, Func<byte[], int, T> convertFunc, int length)
        {
            byte[] bs = reader.ReadBytes(length);
            Array.Reverse(bs);

            return convertFunc(bs, 0);
        }

        /// <summary>
        /// The string's byte length comes first as a big-endian unsigned 16-bit count, so at most
        /// 65535 bytes follow, and a count of 0 returns an empty string. chararr is sized to the
        /// byte count because each character takes at least one byte.
        /// </summary>
        public static string ReadUTF(this BinaryReader reader)
        {
            int length = reader.ReadUInt16B();

            byte[] bytearr = null;
            char[] chararr = null;
            bytearr = new byte[length];
            chararr = new char[length];


            int c, char2, char3;
            int count = 0;
            int chararr_count = 0;

            bytearr = reader.ReadBytes(length);

            // Fast path: bytes below 128 are copied straight to characters until the first byte
            // with the high bit set, and count is left on that byte for the general loop.
            while (count < length)
            {
                c = bytearr[count] & 0xff;
                if (c > 127) break;
                count++;
                chararr[chararr_count++] = (char)c;
            }

            while (count < length)
            {
                c = bytearr[count] & 0xff;
                // The high four bits choose the form: 0 to 7 is a one-byte character, 12 and 13
                // start a two-byte one, and 14 starts a three-byte one. 8 to 11, the continuation
                // bytes, and 15 are rejected.
                switch (c >> 4)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        /* 0xxxxxxx*/
                        count++;
                        chararr[chararr_count++] = (char)c;
                        break;
                    case 12:
                    case 13:
                        /* 110x xxxx   10xx xxxx*/
                        count += 2;
                        // count already points past the character, so a value above length means
                        // its trailing byte lies outside the field.
                        if (count > length)
                            throw new UTFDataFormatException("malformed input: partial character at end");
                        char2 = bytearr[count - 1];
                        if ((char2 & 0xC0) != 0x80)
                            throw new UTFDataFormatException("malformed input around byte " + count);
                        // Joins 5 payload bits with 6: for example, C3 A9 gives (0x03 << 6) | 0x29
                        // = 0xE9, which is 'é'.
                        chararr[chararr_count++] = (char)(((c & 0x1F) << 6) |
                                                        (char2 & 0x3F));
                        break;
                    case 14:
                        /* 1110 xxxx  10xx xxxx  10xx xxxx */
                        count += 3;
                        if (count > length)
                            throw new UTFDataFormatException("malformed input: partial character at end");
                        char2 = bytearr[count - 2];
                        char3 = bytearr[count - 1];
                        // Both following bytes must have the form 10xxxxxx, and the message
                        // reports the index of the last of the three.
                        if (((char2 & 0xC0) != 0x80) || ((char3 & 0xC0) != 0x80))
                            throw new UTFDataFormatException("malformed input around byte " + (count - 1));
                        // Joins 4 + 6 + 6 bits: for example, E4 B8 AD gives 0x4000 | 0xE00 | 0x2D
                        // = 0x4E2D. No value above 0xFFFF can arise, so each result fits one char.
                        chararr[chararr_count++] = (char)(((c & 0x0F) << 12) |
                                                        ((char2 & 0x3F) << 6) |
                                                        ((char3 & 0x3F) << 0));
                        break;
                    default:
                        /* 10xx xxxx,  1111 xxxx */
                        throw new UTFDataFormatException("malformed input around byte " + count);
                }
            }
            // Only chararr_count characters were filled, which is fewer than length when
            // multi-byte forms occurred.
            return new String(chararr, 0, chararr_count);

        }



        /// <summary>
        /// 把流中的指定位置开始的length个字节当作字符串读取
        /// </summary>
        public static string ReadString(this BinaryReader reader, int length, Encoding encoding)
        {
            // Zero bytes inside the field are decoded as well, and nothing is trimmed.
            byte[] bs = reader.ReadBytes(length);

            return encoding.GetString(bs);
        }

        /// <summary>
        /// 读取当前位置开始的字节流，该字节流是不带结尾的以'\0'结尾的字符串
        /// </summary>
        /// <param name="length">字符串的最大长度</param>
        /// <param name="beginNoneZero">一开始是否是不为0的字符，一些文档中，数据是连续的，文字与文字之间没有0。所以这里有一个字符串区分两种情况。</param>
        public static string ReadZeroEndStringFirst(this BinaryReader reader, int length, Encoding encoding, bool beginNoneZero)
        {
            // When the field yields no string the array is empty, and indexing it throws
            // IndexOutOfRangeException.
            string[] strs = reader.ReadZeroEndString(length, encoding, beginNoneZero);
            return strs[0];
        }
        /// <summary>
        /// 读取当前位置开始的字节流，该字节流是不带结尾的以'\0'结尾的字符串
        /// </summary>
        public static string[] ReadZeroEndString(this BinaryReader reader, int length, Encoding encoding, bool beginNoneZero)
        {
            byte[] bs = reader.ReadBytes(length);

            List<int[]> list = new List<int[]>();
            int beginIndex = -1;
            int endIndex = -1;
            // beginIndex -1 means no string is open. With beginNoneZero the scan waits for a
            // nonzero byte; otherwise a string opens at the first byte.
            if (beginNoneZero)
            {
                beginIndex = -1;
            }
            else
            {
                beginIndex = 0;
            }

            // With beginNoneZero, runs of zeros are skipped, so "\0\0ab\0\0cd" gives "ab" and
            // "cd". Otherwise each zero closes a string and the next one opens right after it, so
            // "ab\0\0cd" gives "ab", "" and "cd".
            for (int i = 0; i < bs.Length; i++)
            {
                if (beginIndex == -1)
                {
                    if (bs[i] != 0)
                    {
                        beginIndex = i;
                    }
                }
                else
                {
                    //已经开始
                    if (bs[i] == 0)
                    {
                        // endIndex is inclusive. A zero right after another zero gives a pair like
                        // {3, 2}, which the decoding below reads as length 0.
                        endIndex = i - 1;

                        list.Add(new int[] { beginIndex, endIndex });

                        endIndex = -1;
                        if (beginNoneZero)
                        {
                            beginIndex = -1;
                        }
                        else
                        {
                            beginIndex = i + 1;
                        }
                    }
                }
            }

            // Bytes after the last zero form the last string, so a field without a terminator is
            // read whole; for example, "ab\0cd" gives "ab" and "cd".
            if (beginIndex != -1 && beginIndex < bs.Length)
            {
                // Because of the bounds check, a field ending in a zero, such as "ab\0" without
                // beginNoneZero, leaves beginIndex at bs.Length and adds no trailing empty string.
                list.Add(new int[] { beginIndex, bs.Length - 1 });
            }
            string[] strs = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                int[] item = list[i];
                int strBeginIndex = item[0];
                int strEndIndex = item[1];
                // The count is end + 1 - begin, so {0, 1} decodes two bytes and {3, 2} decodes
                // none.
                string s = encoding.GetString(bs, strBeginIndex, strEndIndex + 1 - strBeginIndex);
                strs[i] = s;
            }
            return strs;
        }

        /// <summary>
        /// ReadBytes returns fewer bytes at end of stream, so a skip past the end stops there
        /// without an error.
        /// </summary>
        public static void SkipBytes(this BinaryReader reader, int count)
        {
            reader.ReadBytes(count);
        }

    }
}
