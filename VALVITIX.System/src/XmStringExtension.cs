using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace System
{
    /// <summary>
    /// String相关扩展方法
    /// </summary>
    public static class XmStringExtension
    {

        #region 字符串相关方法库


        #region 比较
        /// <summary>
        /// 字符串比较，是否包含，忽略大小写
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="subStr">所包含</param>
        /// <param name="comparison">字符串比较提供忽略大小写的方法</param>
        /// <returns></returns>
        public static bool Contains(this string str, string subStr, StringComparison comparison)
        {
            // A null or empty subStr follows string.IndexOf: empty matches at index 0, so the
            // result is true.
            return str.IndexOf(subStr, comparison) != -1;
        }
        #endregion

        #region 替换
        /// <summary>
        /// 替换字符串，忽略大小写
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="oldValue">替换原子符串</param>
        /// <param name="newValue">替换为的子字符串</param>
        /// <returns></returns>
        public static string ReplaceIgnoreCase(this string str, string oldValue, string newValue)
        {
            // Guard needed: an empty oldValue would match at every position and never advance
            // startIndex.
            if (string.IsNullOrEmpty(oldValue)) return str;
            CompareInfo cmpInfo = Thread.CurrentThread.CurrentCulture.CompareInfo;
            // Matching ignores case, kana type and character width under the current thread
            // culture, so results can differ between cultures.
            CompareOptions options = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;
            int startIndex = 0;
            int oldLength = str.Length;
            StringBuilder sb = new StringBuilder(oldLength);
            while (startIndex < oldLength)
            {
                // Each search starts after the previous replacement, so text inserted from
                // newValue is never matched again.
                int index = cmpInfo.IndexOf(str, oldValue, startIndex, options);
                if (index < 0)
                {
                    // No further match: copy the remaining tail once and stop.
                    sb.Append(str.Substring(startIndex));
                    break;
                }
                else
                {
                    sb.Append(str.Substring(startIndex, index - startIndex));
                    sb.Append(newValue);
                    // Skips by oldValue.Length; with culture-aware matching the matched text can
                    // differ in length from oldValue, so the step follows the pattern, not the
                    // match.
                    startIndex = index + oldValue.Length;
                }
            }
            // Example: "aXbxc" with "x" -> "-" gives "a-b-c".
            return sb.ToString();
        }
        #endregion

        #region 截取
        /// <summary>
        /// 按字符/字符串分隔符拆分
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="spliter">字符/字符串分隔符</param>
        /// <param name="options">截取方式</param>
        /// <returns></returns>
        public static List<string> Split(this string str, string spliter, StringSplitOptions options)
        {
            // Delegates to the character-scanning split with isSplitOnce false, so every separator
            // is used.
            return str.Split(spliter, options, false);
        }

        /// <summary>
        /// 按字符/字符串分隔符拆分，指定是否只拆分一次[0]键值0，[1]键值1
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="spliter">字符/字符串分隔符</param>
        /// <param name="options">截取方式</param>
        /// <param name="isSplitOnce">是否只拆分一次</param>
        /// <returns></returns>
        public static List<string> Split(this string str, string spliter, StringSplitOptions options, bool isSplitOnce)
        {
            // Hand-written scanner rather than string.Split so that multi-character separators and
            // the split-once mode are supported.
            List<string> list = new List<string>();
            //如果字符串本身和分割符一样
            if (str == spliter)
            {
                list.Add(str);
                return list;
            }

            int spliterLength = spliter.Length;//待查的字符长度
            int beginInmdex = 0; //子字符开始搜索的索引
            int matchTimes = 0;  //匹配次数

            for (int i = 0; i < str.Length; i++)
            {
                // On a mismatch the scan goes back to the character after the partial match, so
                // overlapping prefixes such as "aab" with separator "ab" are matched.
                if (str[i] == spliter[matchTimes]) matchTimes++;
                else { i -= matchTimes; matchTimes = 0; }

                //匹配共同
                if (matchTimes == spliterLength)
                {
                    //最后分割符的起始索引
                    int endIndex = i + 1 - spliterLength;

                    // A separator at the start or directly after another separator yields an empty
                    // entry.
                    int length = endIndex - beginInmdex;
                    if (length == 0) list.Add("");
                    else list.Add(str.Substring(beginInmdex, length));
                    // A separator that ends the string adds a trailing empty entry, like
                    // string.Split does.
                    if (i == str.Length - 1) list.Add("");

                    //两次准备开始匹配的位置
                    beginInmdex = i + 1;
                    // Reset so the next separator is matched from its first character.
                    matchTimes = 0;

                    //移除空数据
                    if (options == StringSplitOptions.RemoveEmptyEntries)
                    {
                        // RemoveEmptyEntries here also drops entries that are only whitespace,
                        // unlike string.Split; a separator at the end may have added two.
                        while (list.Count > 0 && list[list.Count - 1].Trim().Length < 1)
                            list.RemoveAt(list.Count - 1);
                    }

                    // In split-once mode the rest of the string becomes the second item and
                    // scanning stops, giving [key, value].
                    if (isSplitOnce)
                    {
                        // When the separator ends the string, the trailing empty entry added above
                        // stands as the second item.
                        if (beginInmdex < str.Length)
                        {
                            list.Add(str.Substring(beginInmdex, str.Length - beginInmdex));
                            break;
                        }
                    }
                }
                else
                {
                    //原字符末尾
                    if (i == str.Length - 1)
                    {
                        // Last character reached without a full separator match: the remainder
                        // after the last separator is the final entry.
                        list.Add(str.Substring(beginInmdex, str.Length - beginInmdex));
                        if (options == StringSplitOptions.RemoveEmptyEntries)
                        {
                            if (list.Count > 0 && list[list.Count - 1].Trim().Length < 1)
                                list.RemoveAt(list.Count - 1);
                        }
                    }
                }
            }
            // An empty input string yields an empty list, because the loop body never runs.
            return list;
        }

        /// <summary>
        /// 按一级字符分隔符继续按二级字符分隔符拆分，最后根据字典返回
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="spliterLevel1">字符/字符串一级分隔符</param>
        /// <param name="spliterLevel2">字符/字符串二级分隔符</param>
        /// <returns></returns>
        public static Dictionary<string, string> Split(this string str, string spliterLevel1, string spliterLevel2)
        {
            // Parses text such as "a=1;b=2" with ";" and "=" into a dictionary.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            //拆分第一组
            List<string> group = str.Split(spliterLevel1, StringSplitOptions.None);
            //拆分每一组的key value
            for (int i = 0; i < group.Count; i++)
            {
                // Split once so values may themselves contain the second-level separator.
                List<string> kv = group[i].Split(spliterLevel2, StringSplitOptions.None,  true);
                // A group without the second-level separator, such as the empty one after a
                // trailing first-level separator, holds no pair and is skipped.
                if (kv.Count < 2) continue;
                string key = kv[0].Trim();
                string value = kv[1];
                // Duplicate keys keep the first value; later ones are skipped silently.
                if (dic.ContainsKey(key)) continue;
                dic.Add(key, value);
            }

            return dic;
        }

        /// <summary>
        /// 截取两个字符之间的字符串
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="startStr">开始字符</param>
        /// <param name="endStr">结束字符</param>
        /// <returns></returns>
        public static string Substring(this string str, string startStr, string endStr)
        {
            // Without startStr there is nothing between the markers.
            int startIndex = str.IndexOf(startStr);
            if (startIndex < 0) return string.Empty;
            startIndex += startStr.Length;
            // The end marker is searched only after the start marker, so text between the markers
            // is returned without either.
            int endIndex = str.IndexOf(endStr, startIndex);
            // Decrement then +1 below cancel out: length equals endIndex - startIndex. Example:
            // "a[bc]d", "[", "]" gives "bc".
            endIndex--;
            return str.Substring(startIndex, endIndex + 1 - startIndex);
        }

        /// <summary>
        /// 截取指定字符后的字符串
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="startStr">开始字符</param>
        /// <returns></returns>
        public static string Substring(this string str, string startStr)
        {
            // Returns everything after the first occurrence of startStr, and nothing without it.
            // Example: "key=val" with "=" gives "val".
            int startIndex = str.IndexOf(startStr);
            if (startIndex < 0) return string.Empty;
            startIndex += startStr.Length;
            int endIndex = str.Length - 1;
            return str.Substring(startIndex, endIndex + 1 - startIndex);
        }

        #endregion

        #region 插入
        /// <summary>
        /// 左插入指定字符
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="insertStr">追加的字符</param>
        /// <param name="insertCount">追加字符数</param>
        /// <returns></returns>
        public static string InsertLeft(this string str, string insertStr, int insertCount = 1)
        {
            // insertCount of zero or less inserts nothing and returns the original string.
            string insertString = string.Empty;
            for (int i = 0; i < insertCount; i++)
            {
                insertString = insertString + insertStr;
            }
            return insertString + str;
        }

        /// <summary>
        /// 右插入指定字符
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="insertStr">追加的字符</param>
        /// <param name="insertCount">追加字符数</param>
        /// <returns></returns>
        public static string InsertRight(this string str, string insertStr, int insertCount = 1)
        {
            // Same repetition as InsertLeft, appended to the end instead.
            string insertString = string.Empty;
            for (int i = 0; i < insertCount; i++)
            {
                insertString = insertString + insertStr;
            }
            return str + insertString;
        }
        #endregion

        #region 转换
        /// <summary>
        /// Base64转byte[]数组
        /// </summary>
        /// <param name="str">待转换源字符串</param>
        /// <returns></returns>
        public static byte[] FromBase64String(this string str)
        {
            return Convert.FromBase64String(str);
        }

        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="value">字符串格式</param>
        /// <param name="args">被替换的字符串数组</param>
        /// <returns></returns>
        public static string FormatWith(this string value, params object[] args)
        {
            // Null format is rejected explicitly, while empty returns empty and no arguments
            // returns the text without passing through string.Format.
            if (value == null)
                throw new ArgumentNullException("value");

            if (value.Length == 0)
                return string.Empty;

            // With no arguments, braces in value are returned as is rather than being parsed as
            // format items.
            if (args.Length == 0)
                return value;

            return string.Format(value, args);
        }


        /// <summary>
        /// GZip压缩字符串。返回byte[]数据.
        /// </summary>
        /// <param name="source">要压缩数据.</param>
        /// <returns>压缩后的数据.</returns>
        public static byte[] GZipCompress(this string source)
        {
            // Nested using blocks dispose the writer and GZip stream before the outer
            // MemoryStream.
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress))
                using (StreamWriter writer = new StreamWriter(gzip, Encoding.UTF8))
                {
                    writer.Write(source);
                    // Closing the writer flushes and closes the GZip stream, which writes the GZip
                    // footer; ToArray before that would return truncated data.
                    // MemoryStream.ToArray still works after the stream is closed.
                    writer.Close();
                    return ms.ToArray();
                }
            }
        }

        #endregion

        #region 验证字符串
        /// <summary>
        /// 验证字符串是否为null或string.Empty字符
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(this string str)
        {
            return String.IsNullOrEmpty(str);
        }

        /// <summary>
        /// 验证字符串是否为null或string.Empty字符或空白字符
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsNullOrWhiteSpace(this string str)
        {
            return String.IsNullOrWhiteSpace(str);
        }

        /// <summary>
        /// 验证字符串是否为版本号
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsVersion(this string str)
        {
            // Blank input is rejected before Version.TryParse, which requires at least
            // major.minor, e.g. "1.0".
            if (str.IsNullOrWhiteSpace()) return false;
            Version version = new Version();
            return Version.TryParse(str, out version);
        }

        /// <summary>
        /// 验证字符串是否为枚举类型
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsEnum<T>(this string str)
        {
            return IsEnum(str, typeof(T));
        }

        /// <summary>
        /// 验证字符串是否为枚举类型
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <param name="enumType">目标Type</param>
        /// <returns></returns>
        public static bool IsEnum(this string str, Type enumType)
        {
            // Enum.IsDefined throws when enumType is not an enum and matches names
            // case-sensitively; it also accepts numeric-looking strings only if they are defined
            // values.
            return Enum.IsDefined(enumType, str);
        }

        /// <summary>
        ///  验证字符串是否为Int32
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsInt32(this string str)
        {
            Int32 result;
            // Parsing uses the current culture and default number styles; the numeric Is* checks
            // below share this.
            if (Int32.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为UInt32
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsUInt32(this string str)
        {
            UInt32 result;
            if (UInt32.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        ///  验证字符串是否为Int16
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsInt16(this string str)
        {
            Int16 result;
            if (Int16.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为UInt16
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsUInt16(this string str)
        {
            UInt16 result;
            if (UInt16.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为Byte
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsByte(this string str)
        {
            Byte result;
            if (Byte.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        ///  验证字符串是否为SByte
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsSByte(this string str)
        {
            SByte result;
            if (SByte.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为Float
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsFloat(this string str)
        {
            float result;
            if (float.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为Double
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsDouble(this string str)
        {
            double result;
            if (double.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为Decimal
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsDecimal(this string str)
        {
            Decimal result;
            if (Decimal.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为Boolean
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsBoolean(this string str)
        {
            Boolean result;
            if (Boolean.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为DateTime
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsDateTime(this string str)
        {
            DateTime result;
            if (DateTime.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为指定日期格式的DateTime
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <param name="dateTimeFormat">日期格式</param>
        /// <returns></returns>
        public static bool IsDateTime(this string str, string dateTimeFormat)
        {
            DateTime result;
            // Exact format under the invariant culture, so results do not depend on the machine's
            // locale.
            if (DateTime.TryParseExact(str, dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为IP地址
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsIPAddress(this string str)
        {
            IPAddress result;
            if (IPAddress.TryParse(str, out result)) return true;
            return false;
        }

        /// <summary>
        /// 验证字符串是否为16进制字符串
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsHexString(this string str)
        {
            try
            {
                // Valid only when the length is even and every pair parses as base-16; ToHexArray
                // throws otherwise. A null string counts as valid because ToHexArray returns an
                // empty array for it.
                str.ToHexArray();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #region REGEX验证字符串

        /// <summary>
        /// REGEX验证字符串是否为网址地址
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsUrl(this string str)
        {
            // The whole string must be a scheme followed by "://" and no whitespace.
            return Regex.IsMatch(str, @"^[a-zA-Z]+://[^\s]*$");
        }

        /// <summary>
        /// REGEX验证字符串是否为邮箱地址
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsEmail(this string str)
        {
            // Anchored: the whole string must be the address.
            return Regex.IsMatch(str, @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        }

        /// <summary>
        /// REGEX验证字符串是否为身份证号码
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsIdCard(this string str)
        {
            //15位身份证，都是数字
            if (str.Length == 15)
            {
                // Checks only that the first six characters parse as Int32; a leading sign would
                // also pass.
                if (!str.Substring(0, 6).IsInt32())
                    return false;

                // Six-character date with a two-digit year, parsed in the invariant culture.
                if (!str.Substring(6, 6).IsDateTime("yyMMdd"))
                    return false;

                if (!str.Substring(12, 3).IsInt32())
                    return false;
            }
            //18位身份证，前17位是数字，第18位是数字或字母
            else if (str.Length == 18)
            {
                //先转大写
                str = str.ToUpper();

                //判断前17位
                if (!str.Substring(0, 6).IsInt32())
                    return false;

                // Characters 6-13 must form a real calendar date as yyyyMMdd.
                if (!str.Substring(6, 8).IsDateTime("yyyyMMdd"))
                    return false;

                // Characters 14-16 must parse as a number; together with the checks above this
                // covers the first 17 characters.
                if (!str.Substring(14, 3).IsInt32())
                    return false;

                //验证最后一（第18）位
                char checkBit = str.ToCharArray()[17];
                //前17位系数
                int[] coefficient = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
                //18位
                char[] verifyBit = { '1', '0', 'X', '9', '8', '7', '6', '5', '4', '3', '2' };
                //根据前17位和系数求出对应的18位
                int coefficientResult = 0;
                // Weighted sum of the first 17 digits; the loop order does not affect the sum.
                // A character that is not a digit, e.g. a '+' or space that passed the Int32
                // checks, makes the number invalid.
                for (int i = 17 - 1; i >= 0; i--)
                {
                    if (str[i] < '0' || str[i] > '9') return false;
                    coefficientResult += coefficient[i] * str[i].ToString().ToInt32();
                }

                // The sum modulo 11 indexes the check-character table; 'X' is compared in upper
                // case because the input was upper-cased above.
                char expectedCheckBit = verifyBit[coefficientResult % 11];
                return expectedCheckBit == checkBit;
            }
            else return false;

            // Reached only by the 15-character branch, which has no check digit.
            return true;
        }

        /// <summary>
        /// REGEX验证字符串是否为固定电话
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsFixedTelephone(this string str)
        {
            // Anchored: the whole string must be "ddd-dddddddd" or "dddd-ddddddd".
            return Regex.IsMatch(str, @"^(\d{3}-\d{8}|\d{4}-\d{7})$");
        }

        /// <summary>
        /// REGEX验证字符串是否为手机号码
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns></returns>
        public static bool IsMobile(this string str)
        {
            // Anchored to exactly 11 digits.
            return Regex.IsMatch(str, @"^(13[0-9]|14[57]|15[012356789]|18[012356789])\d{8}$");
        }

        #endregion
        #endregion

        #region 字符串转换为指定类型
        /// <summary>
        /// 字符串转换为Version
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static Version ToVersion(this string str)
        {
            // Throws on null or malformed input; use IsVersion to test first.
            return Version.Parse(str);
        }

        /// <summary>
        /// 字符串转换为Enum
        /// </summary>
        /// <typeparam name="T">Enum类型</typeparam>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static T ToEnum<T>(this string str)
        {
            // Case-sensitive name match; also accepts numeric strings even when undefined in the
            // enum.
            return (T)Enum.Parse(typeof(T), str);
        }

        /// <summary>
        /// 字符串转换为Int32
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static Int32 ToInt32(this string str)
        {
            // Current-culture parse; throws FormatException or OverflowException. The other To*
            // numeric conversions behave the same way.
            return int.Parse(str);
        }

        /// <summary>
        /// 字符串转换为UInt32
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static UInt32 ToUInt32(this string str)
        {
            return uint.Parse(str);
        }

        /// <summary>
        /// 字符串转换为Int16
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static Int16 ToInt16(this string str)
        {
            return short.Parse(str);
        }

        /// <summary>
        /// 字符串转换为UInt16
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static UInt16 ToUInt16(this string str)
        {
            return ushort.Parse(str);
        }

        /// <summary>
        /// 字符串转换为Byte
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static Byte ToByte(this string str)
        {
            return byte.Parse(str);
        }

        /// <summary>
        /// 字符串转换为SByte
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static SByte ToSByte(this string str)
        {
            return sbyte.Parse(str);
        }

        /// <summary>
        /// 字符串转换为Float
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static float ToFloat(this string str)
        {
            return float.Parse(str);
        }

        /// <summary>
        /// 字符串转换为Double
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static double ToDouble(this string str)
        {
            return double.Parse(str);
        }

        /// <summary>
        /// 字符串转换为Decimal
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static Decimal ToDecimal(this string str)
        {
            return decimal.Parse(str);
        }

        /// <summary>
        /// 字符串转换为Boolean
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static Boolean ToBoolean(this string str)
        {
            return bool.Parse(str);
        }

        /// <summary>
        /// 字符串转换为DateTime
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static DateTime ToDateTime(this string str)
        {
            return DateTime.Parse(str);
        }

        /// <summary>
        /// 字符串转换为指定日期格式的DateTime
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <param name="dateTimeFormat">日期格式</param>
        /// <returns></returns>
        public static DateTime ToDateTime(this string str, string dateTimeFormat)
        {
            // Throws FormatException when str does not match dateTimeFormat exactly.
            return DateTime.ParseExact(str, dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>
        /// 字符串转换为IPAddress
        /// </summary>
        /// <param name="str">待转换字符串</param>
        /// <returns></returns>
        public static IPAddress ToIPAddress(this string str)
        {
            return IPAddress.Parse(str);
        }

        /// <summary>
        /// 16进制字符串转换为16进制数组
        /// </summary>
        /// <param name="hexString">待转换的字符串</param>
        /// <returns></returns>
        public static byte[] ToHexArray(this string hexString)
        {
            // Null gives an empty array, but an empty string also gives an empty array through the
            // loop below.
            if (hexString == null)
            {
                return new byte[0];
            }
            else
            {
                // Each byte needs two hex digits, so an odd length is rejected before parsing.
                if (hexString.Length % 2 != 0)
                {
                    throw new ArgumentException("str长度必须为2的倍数!");
                }
                else
                {
                    byte[] data = new byte[hexString.Length / 2];
                    for (int i = 0; i < hexString.Length; i += 2)
                    {
                        string hstr = hexString.Substring(i, 2);
                        // Convert.ToByte with base 16 accepts either case, e.g. "0A" or "0a" ->
                        // 10.
                        data[i / 2] = Convert.ToByte(hstr, 16);
                    }
                    return data;
                }
            }
        }

        /// <summary>
        /// 从指定字符数据构造byte数组
        /// </summary>
        /// <param name="str">数组初始化字符串</param>
        /// <param name="encoding">Encoding</param>
        /// <returns></returns>
        public static byte[] ToByteArray(this string str, Encoding encoding)
        {
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// 将换行文本分割为单行
        /// </summary>
        /// <param name="value">字符串值</param>
        /// <returns></returns>
        public static string[] ToLines(this string value)
        {
            // Returns null, not an empty array, for null or empty input; callers must check.
            if (String.IsNullOrEmpty(value))
                return null;
            // Splitting on both characters with RemoveEmptyEntries handles "\r\n", "\n" and "\r"
            // endings, but blank lines are dropped too.
            return value.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 字符串MD5值编码，UTF8编码。返回32位MD5编码
        /// </summary>
        /// <param name="str">转换的字符串</param>
        /// <param name="isMd5InUpper">是否返回大写</param>
        /// <returns></returns>
        public static string ToMd5(this string str, bool isMd5InUpper = true)
        {
            // Defaults to UTF-8, so the same text always produces the same digest regardless of
            // system encoding.
            return ToMd5(str, isMd5InUpper, Encoding.UTF8);
        }

        /// <summary>
        /// 字符串MD5值编码，指定编码。返回32位MD5编码
        /// </summary>
        /// <param name="str">转换的字符串</param>
        /// <param name="isMd5InUpper">是否返回大写</param>
        /// <param name="encoding">编码方式</param>
        /// <returns></returns>
        public static string ToMd5(this string str, bool isMd5InUpper, Encoding encoding)
        {
            if (str == null)
            {
                // Null is rejected explicitly; an empty string still hashes normally.
                throw new ArgumentNullException();
            }
            //获取MD5计算方法
            using var md5 = System.Security.Cryptography.MD5.Create();
            //Md5运算
            var result = md5.ComputeHash(encoding.GetBytes(str));
            //再重新格式为字符串然后连接到一起
            string md5String = BitConverter.ToString(result).Replace("-", "");
            // BitConverter gives "AB-CD-..." and the dashes are removed, giving 32 hex characters
            // for the 16-byte digest.
            return isMd5InUpper ? md5String.ToUpper() : md5String.ToLower();
        }
        #endregion

        #region Unicode
        /// <summary>
        /// 将字符串从Unicode编码转换为中文
        /// </summary>
        /// <param name="str">待转换的字符串</param>
        /// <param name="unicodeSplitSymbol">Unicode分隔符</param>
        /// <param name="unicodeNumberStyle">Unicode编码格式</param>
        /// <returns></returns>
        public static string ToChinese(this string str, string unicodeSplitSymbol = "#", int unicodeNumberStyle = 10)
        {
            // Every character of unicodeSplitSymbol acts as a separator, and empty parts are
            // dropped, so the leading separator written by ToUnicode is fine.
            string[] unicodeStr = str.Split(unicodeSplitSymbol.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            String chineseStr = "";
            for (int k = 0; k < unicodeStr.Length; k++)
            {
                // Each part is parsed in the given base (2, 8, 10 or 16 for Convert.ToInt32) and
                // must be a valid code point.
                int num = Convert.ToInt32(unicodeStr[k], unicodeNumberStyle);
                chineseStr += char.ConvertFromUtf32(num);
            }
            return chineseStr;
        }

        /// <summary>
        /// 将字符串从中文转换为Unicode编码
        /// </summary>
        /// <param name="str">待转换的字符串</param>
        /// <param name="unicodeSplitSymbol">Unicode分隔符</param>
        /// <param name="unicodeNumberStyle">Unicode编码格式</param>
        /// <returns></returns>
        public static string ToUnicode(this string str, string unicodeSplitSymbol = "#",int unicodeNumberStyle = 10)
        {
            // Only decimal and lowercase hexadecimal output are supported.
            int[] valueRange = { 10, 16 };
            if (!valueRange.Contains(unicodeNumberStyle))
            {
                throw new ArgumentException("unicodeNumberStyle可选范围：" + string.Join(",", valueRange));
            }

            string unicodeString = "";
            // Advances one UTF-16 unit at a time, and past the low surrogate of a surrogate pair.
            for (int i = 0; i < str.Length; i++)
            {
                int value = char.ConvertToUtf32(str, i);
                if (char.IsSurrogatePair(str, i)) i++;
                // Separator precedes every value, e.g. "中" in base 10 gives "#20013".
                unicodeString += unicodeSplitSymbol;
                if (unicodeNumberStyle == 10)
                {
                    unicodeString += value.ToString();
                }
                else if (unicodeNumberStyle == 16)
                {
                    unicodeString += value.ToString("x");
                }
            }
            return unicodeString;
        }
        #endregion
        #endregion
    }
}
