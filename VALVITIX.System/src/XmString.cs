using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace System
{
    #region 基础方法库

    #region 基础方法库.byte[]字节数组扩展类
    /// <summary>
    /// Byte数组扩展类
    /// </summary>
    public static class XmByteArrayExtension
    {
        #region 将byte[]字节数组转换为Hex
        /// <summary>
        /// 将byte[]字节数组转换为Hex字符串
        /// </summary>
        /// <param name="bytes">要转换的byte[]字节数组</param>
        /// <param name="isHexUpper">指示Hex是否大写。是则true（X2），否则false（x2）</param>
        /// <returns></returns>
        public static string ToHexString(this byte[] bytes, bool isHexUpper = true)
        {
            // Two digits per byte keeps leading zeros, e.g. 0x0A -> "0A".
            string hexSymbol = "x2";
            if (isHexUpper) hexSymbol = "X2";
            System.Text.StringBuilder hexString = new System.Text.StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                hexString.Append(bytes[i].ToString(hexSymbol));
            }
            return hexString.ToString();
        }
        #endregion

        /// <summary>
        /// 使用GZip解压缩压缩的字符串，转换为string。
        /// </summary>
        /// <param name="source">要解压缩的数据.</param>
        /// <returns>解压縮后的数据.</returns>
        public static string GZipDecompressAsString(this byte[] source)
        {
            // Input is expected to be GZip data written as UTF-8, as produced by GZipCompress.
            string text;
            using (MemoryStream ms = new MemoryStream(source))
            using (GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8, true))
            {
                text = reader.ReadToEnd();
            }
            return text;
        }

        /// <summary>
        /// 将Byte数组转换为字符串
        /// </summary>
        /// <param name="source">源数组</param>
        /// <param name="encoding">转换编码</param>
        /// <returns></returns>
        public static string ToString(this byte[] source, Encoding encoding)
        {
            // Named ToString with an Encoding argument, so it does not clash with
            // object.ToString().
            return encoding.GetString(source);
        }
    }
    #endregion

    #region 基础方法库.char扩展类
    /// <summary>
    /// char扩展类
    /// </summary>
    public static class XmCharExtension
    {
        #region 判断是数字字母
        /// <summary>
        /// 判断char字符是否是数字
        /// </summary>
        /// <param name="c">要判断的char</param>
        /// <returns></returns>
        public static bool IsNumber(this char c)
        {
            // Only ASCII '0'-'9', unlike char.IsDigit which accepts other Unicode digits.
            return '0'<=c && c<='9';
        }

        /// <summary>
        /// 判断char字符是否是字母
        /// </summary>
        /// <param name="c">要判断的char</param>
        /// <returns></returns>
        public static bool IsLetter(this char c)
        {
            // Only ASCII letters; accented and CJK letters return false, unlike char.IsLetter.
            return c.IsLowercaseLetter() || c.IsCapitalLetter();
        }

        /// <summary>
        /// 判断char字符是否是大写字母
        /// </summary>
        /// <param name="c">要判断的char</param>
        /// <returns></returns>
        public static bool IsCapitalLetter(this char c)
        {
            return 'A'<=c && c<='Z';
        }

        /// <summary>
        /// 判断char字符是否是小写字母
        /// </summary>
        /// <param name="c">要判断的char</param>
        /// <returns></returns>
        public static bool IsLowercaseLetter(this char c)
        {
            return 'a'<=c && c<='z';
        }
        #endregion
    }
    #endregion

    #region 基础方法库.DateTime扩展类
    /// <summary>
    /// DateTime扩展类
    /// </summary>
    public static class XmDateTimeExtension
    {
        #region 转换为Unix时间
        /// <summary>
        /// 将当前时间转换为Unix毫秒级时间戳（13位）
        /// </summary>
        /// <param name="dt">要转换的时间</param>
        /// <returns></returns>
        public static long ToUnixTicksMil(this DateTime dt)
        {
            // 621355968000000000 is the tick count at 1970-01-01 00:00 UTC; ticks are 100 ns, so
            // dividing by 10000 gives milliseconds. A Local or Unspecified kind is converted from
            // local time first.
            return (dt.ToUniversalTime().Ticks - 621355968000000000) / 10000;
        }

        /// <summary>
        /// 将当前时间转换为Unix时间戳（10位）
        /// </summary>
        /// <param name="dt">要转换的时间</param>
        /// <returns></returns>
        public static long ToUnixTicks(this DateTime dt)
        {
            // Integer division truncates toward zero, so times before 1970 round up toward the
            // epoch.
            return dt.ToUnixTicksMil() / 1000;
        }
        #endregion

        #region Unix时间转换
        /// <summary>
        /// 将Unix毫秒级时间戳（13位）转换为DateTime类型
        /// </summary>
        /// <param name="dt">要转换的时间</param>
        /// <param name="millisecond">要转换的Unix时间</param>
        public static DateTime FromUnixTicksMil(this DateTime dt, long millisecond)
        {
            // The dt argument is not used; the result is built from the timestamp alone and
            // returned as local time.
            return new DateTime(millisecond * 10000 + 621355968000000000).ToLocalTime();
        }

        /// <summary>
        /// 将Unix时间戳（10位）转换为DateTime
        /// </summary>
        /// <param name="dt">要转换的时间</param>
        /// <param name="second">要转换的Unix时间</param>
        public static DateTime FromUnixTicks(this DateTime dt, long second)
        {
            // Seconds times 1000 reuses the millisecond conversion.
            return dt.FromUnixTicksMil(second * 1000);
        }
        #endregion

        #region DateTime时间截取
        /// <summary>
        /// 截取DateTime至毫秒
        /// </summary>
        /// <param name="dt">要截取的DateTime</param>
        /// <returns></returns>
        public static DateTime TrimToMilliSecond(this DateTime dt)
        {
            long nowTicks = dt.Ticks;
            // Subtracting the remainder truncates, never rounds up. The result has
            // DateTimeKind.Unspecified; the other Trim methods behave the same way.
            return new DateTime(nowTicks - (nowTicks % TimeSpan.TicksPerMillisecond));
        }

        /// <summary>
        /// 截取DateTime至秒
        /// </summary>
        /// <param name="dt">要截取的DateTime</param>
        /// <returns></returns>
        public static DateTime TrimToSecond(this DateTime dt)
        {
            long nowTicks = dt.Ticks;
            return new DateTime(nowTicks - (nowTicks % TimeSpan.TicksPerSecond));
        }

        /// <summary>
        /// 截取DateTime至分钟
        /// </summary>
        /// <param name="dt">要截取的DateTime</param>
        /// <returns></returns>
        public static DateTime TrimToMinute(this DateTime dt)
        {
            long nowTicks = dt.Ticks;
            return new DateTime(nowTicks - (nowTicks % TimeSpan.TicksPerMinute));
        }

        /// <summary>
        /// 截取DateTime至小时
        /// </summary>
        /// <param name="dt">要截取的DateTime</param>
        /// <returns></returns>
        public static DateTime TrimToHour(this DateTime dt)
        {
            long nowTicks = dt.Ticks;
            return new DateTime(nowTicks - (nowTicks % TimeSpan.TicksPerHour));
        }

        /// <summary>
        /// 截取DateTime至天
        /// </summary>
        /// <param name="dt">要截取的DateTime</param>
        /// <returns></returns>
        public static DateTime TrimToDay(this DateTime dt)
        {
            long nowTicks = dt.Ticks;
            // Same result as dt.Date, apart from the Kind being dropped.
            return new DateTime(nowTicks - (nowTicks % TimeSpan.TicksPerDay));
        }
        #endregion

        #region 比较DateTime
        /// <summary>
        /// 判断是否和传入的时间在同一天
        /// </summary>
        /// <param name="dt">判断的DateTime时间</param>
        /// <param name="other">传入的时间</param>
        /// <returns></returns>
        public static bool IsInSameDay(this DateTime dt, DateTime other)
        {
            // Compares calendar fields only; Kind is ignored, so a UTC and a local value can be
            // compared across time zones by mistake.
            return dt.Year == other.Year && dt.Month == other.Month && dt.Day == other.Day;
        }

        /// <summary>
        /// 判断是否和传入的时间在同一月
        /// </summary>
        /// <param name="dt">判断的DateTime时间</param>
        /// <param name="other">传入的时间</param>
        /// <returns></returns>
        public static bool IsInSameMonth(this DateTime dt, DateTime other)
        {
            return dt.Year == other.Year && dt.Month == other.Month;
        }
        #endregion
        #region 转换为忽略指定平台的字符串
        /// <summary>
        /// 将DateTime时间转换为字符串，忽略当前操作系统特定的文化
        /// </summary>
        /// <param name="dt">要转换的DateTime时间</param>
        /// <param name="format">字符串格式</param>
        /// <returns></returns>
        public static string ToStringIgnoreCulture(this DateTime dt, string format)
        {
            return dt.ToString(format, CultureInfo.InvariantCulture);
        }
        #endregion
    }
    #endregion

    #region 基础方法库.double扩展类
    /// <summary>
    /// double扩展类
    /// </summary>
    public static class XmNumberExtension
    {
        #region 数字保留
        /// <summary>
        /// 将小数四舍五入到指定位数
        /// </summary>
        /// <param name="value">待操作的double值</param>
        /// <param name="digits">需保留的小数位数</param>
        /// <returns></returns>
        public static double Round(this double value, int digits)
        {
            string result = string.Empty;
            // Formats with "F" to the given digits, then parses back; format and parse both use
            // the current culture, so they agree. Rounding follows the formatter, not Math.Round.
            result = value.ToString("f" + digits);
            return Convert.ToDouble(result);
        }

        /// <summary>
        /// 将float数字保留几位小数
        /// </summary>
        /// <param name="value">数值</param>
        /// <param name="digits">保留位数</param>
        /// <returns></returns>
        public static float Round(this float value, int digits)
        {
            // Goes through double to reuse the string rounding, then narrows back to float.
            return Convert.ToSingle(((double)value).Round(digits));
        }
        #endregion

    }
    #endregion

    #region 基础方法库.object扩展类
    /// <summary>
    /// object扩展方法
    /// </summary>
    public static class XmObjectExtension
    {
        #region object类型
        /// <summary>
        /// 判断object是否为null
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool IsNull(this object obj)
        {
            return obj == null;
        }
        /// <summary>
        /// 将实例转换为指定类型
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="obj">原对象</param>
        /// <returns></returns>
        public static T As<T>(this object obj)
        {
            // Plain cast: throws InvalidCastException on a type mismatch and
            // NullReferenceException when obj is null and T is a value type.
            return (T)obj;
        }
        #endregion
    }
    #endregion

    #region 基础方法库.TimeSpan扩展类
    /// <summary>
    /// TimeSpan扩展方法
    /// </summary>
    public static class XmTimeSpanExtension
    {
        #region 添加
        /// <summary>
        /// 指定的小时数加上TimeSpan时间段
        /// </summary>
        /// <param name="timeSpan">TimeSpan时间段</param>
        /// <param name="hours">指定的小时数</param>
        /// <returns></returns>
        public static TimeSpan AddHours(this TimeSpan timeSpan, int hours)
        {
            // Negative counts subtract time.
            return timeSpan.Add(new TimeSpan(hours, 0, 0));
        }

        /// <summary>
        /// 指定的分钟数加上TimeSpan时间段
        /// </summary>
        /// <param name="timeSpan">TimeSpan时间段</param>
        /// <param name="minutes">指定的分钟数</param>
        /// <returns></returns>
        public static TimeSpan AddMinutes(this TimeSpan timeSpan, int minutes)
        {
            return timeSpan.Add(new TimeSpan(0, minutes, 0));
        }

        /// <summary>
        /// 指定的秒数加上TimeSpan时间段
        /// </summary>
        /// <param name="timeSpan">TimeSpan时间段</param>
        /// <param name="seconds">指定的秒数</param>
        /// <returns></returns>
        public static TimeSpan AddSeconds(this TimeSpan timeSpan, int seconds)
        {
            return timeSpan.Add(new TimeSpan(0, 0, seconds));
        }

        /// <summary>
        /// 指定的天数加上TimeSpan时间段
        /// </summary>
        /// <param name="timeSpan">TimeSpan时间段</param>
        /// <param name="days">指定的天数加上TimeSpan时间段</param>
        /// <returns></returns>
        public static TimeSpan AddDays(this TimeSpan timeSpan, int days)
        {
            return timeSpan.Add(new TimeSpan(days, 0, 0, 0));
        }
        #endregion
    }
    #endregion

    #region 基础方法库.Type类型扩展
    /// <summary>
    /// Type类型扩展方法
    /// </summary>
    public static class XmTypeExtension
    {
        #region 获取类型

        /// <summary>
        /// 获取嵌套类的Type
        /// </summary>
        /// <param name="type">当前Type</param>
        /// <param name="outerTypeFullName">外部类名称</param>
        /// <param name="innerTypeName">嵌套类名称</param>
        /// <returns></returns>
        public static Type GetTypeInSameAssembly(this Type type, string outerTypeFullName, string innerTypeName)
        {
            return type.GetTypeInSameAssembly(outerTypeFullName, new string[] { innerTypeName });
        }

        /// <summary>
        /// 获取嵌套类的Type
        /// </summary>
        /// <param name="type">当前Type</param>
        /// <param name="outerTypeFullName">外部类名称</param>
        /// <param name="innerTypeNames">嵌套类名称数组</param>
        /// <returns></returns>
        public static Type GetTypeInSameAssembly(this Type type, string outerTypeFullName, string[] innerTypeNames)
        {
            // At least one nested name is required, otherwise the result would just be the outer
            // type.
            if (innerTypeNames == null || innerTypeNames.Length == 0) throw new ArgumentException("innerTypeName不能为null或长度为0！");

            string innerSymbol = string.Empty;
            foreach (string name in innerTypeNames)
            {
                // Nested types use '+' in reflection names, e.g. "Ns.Outer+Inner+Deep".
                innerSymbol = innerSymbol + "+" + name;
            }

            return type.GetTypeInSameAssembly(outerTypeFullName + innerSymbol);
        }

        /// <summary>
        /// 获取嵌套类的Type
        /// </summary>
        /// <param name="type">当前Type</param>
        /// <param name="outerTypeFullName">类名称</param>
        /// <returns></returns>
        public static Type GetTypeInSameAssembly(this Type type, string outerTypeFullName)
        {
            // Searches only type's own assembly; returns null when the name is not found there.
            return type.Assembly.GetType(outerTypeFullName);
        }
        #endregion

        #region 构造对象
        /// <summary>
        /// 构造对象实例
        /// </summary>
        /// <typeparam name="T">构造对象类型</typeparam>
        /// <param name="type">对象Type</param>
        /// <returns></returns>
        public static T InvokeConstructor<T>(this Type type)
        {
            // A null parameterTypes is replaced by an empty array below, which selects the
            // parameterless constructor.
            return type.InvokeConstructor<T>((Type[])null, null);
        }

        /// <summary>
        /// 构造对象实例
        /// </summary>
        /// <typeparam name="T">构造对象类型</typeparam>
        /// <param name="type">对象Type</param>
        /// <param name="parameterType">构造函数参数类型</param>
        /// <param name="parameterValue">构造函数参数类型值</param>
        /// <returns></returns>
        public static T InvokeConstructor<T>(this Type type, Type parameterType, object parameterValue)
        {
            return type.InvokeConstructor<T>(new Type[] { parameterType }, new object[] { parameterValue });
        }

        /// <summary>
        /// 构造对象实例
        /// </summary>
        /// <typeparam name="T">构造对象类型</typeparam>
        /// <param name="type">对象Type</param>
        /// <param name="parameterTypes">构造函数参数类型数组</param>
        /// <param name="parameterValues">构造函数参数类型值数组</param>
        /// <returns></returns>
        public static T InvokeConstructor<T>(this Type type, Type[] parameterTypes, object[] parameterValues)
        {
            if (parameterTypes == null) parameterTypes = new Type[0];

            // Non-public constructors are included, so private constructors can be called.
            System.Reflection.ConstructorInfo cInfo = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, parameterTypes, null);
            // cInfo is null when no constructor matches the types, and the Invoke call then throws
            // NullReferenceException.
            return (T)cInfo.Invoke(parameterValues);
        }
        #endregion

        #region 获取/设置值
        /// <summary>
        /// 获取实例对象中的字段
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="type">对象实例Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="fieldName">字段名称</param>
        /// <returns>实例对象字段值</returns>
        public static T GetInstanceFieldValue<T>(this Type type, object instanceObj, string fieldName)
        {
            return type.GetFieldValue<T>(instanceObj, fieldName);
        }

        /// <summary>
        /// 获取实例对象中的属性
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="type">对象实例Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>实例对象属性值</returns>
        public static T GetInstancePropertyValue<T>(this Type type, object instanceObj, string propertyName)
        {
            return type.GetPropertyValue<T>(instanceObj, propertyName);
        }

        /// <summary>
        /// 设置实例字段值
        /// </summary>
        /// <param name="type">对象实例Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldValue">字段值</param>
        public static void SetInstanceFieldValue(this Type type, object instanceObj, string fieldName, object fieldValue)
        {
            type.SetFieldValue(instanceObj, fieldName, fieldValue);
        }

        /// <summary>
        /// 设置实例属性值
        /// </summary>
        /// <param name="type">对象实例Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="propertyValue">属性值</param>
        public static void SetInstancePropertyValue(this Type type, object instanceObj, string propertyName, object propertyValue)
        {
            type.SetPropertyValue(instanceObj, propertyName, propertyValue);
        }
        #endregion

        #region 反射调用方法
        /// <summary>
        /// 反射调用方法
        /// </summary>
        /// <typeparam name="T">返回参数类型</typeparam>
        /// <param name="type">类型的Type</param>
        /// <param name="instanceObj">类型的实例对象</param>
        /// <param name="methodName">方法名称</param>
        /// <param name="parameters">方法初始化参数个数和类型需要一致，无参数方法传null</param>
        /// <returns></returns>
        public static T InvokeInstanceMethod<T>(this Type type, object instanceObj, string methodName, object[] parameters)
        {
            return type.InvokeMethod<T>(instanceObj, methodName, parameters);
        }
        #endregion

        #region Static 方法
        #region 反射 获取/设置值
        /// <summary>
        /// 获取静态对象中字段
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="type">对象Type</param>
        /// <param name="fieldName">字段名称</param>
        /// <returns>静态对象字段值</returns>
        public static T GetStaticFieldValue<T>(this Type type, string fieldName)
        {
            return type.GetFieldValue<T>(null, fieldName);
        }

        /// <summary>
        /// 获取静态对象中属性
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="type">对象Type</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>静态对象属性值</returns>
        public static T GetStaticPropertyValue<T>(this Type type, string propertyName)
        {
            return type.GetPropertyValue<T>(null, propertyName);
        }

        /// <summary>
        /// 反射调用静态方法
        /// </summary>
        /// <typeparam name="T">返回参数类型</typeparam>
        /// <param name="type">类型的Type</param>
        /// <param name="methodName">方法名称</param>
        /// <param name="parameters">方法初始化参数，有参数传入，无参数时传null</param>
        /// <returns></returns>
        public static T InvokeStaticMethod<T>(this Type type, string methodName, object[] parameters)
        {
            return type.InvokeMethod<T>(null, methodName, parameters);
        }

        /// <summary>
        /// 设置静态对象字段值
        /// </summary>
        /// <param name="type">对象Type</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldValue">字段值</param>
        public static void SetStaticFieldValue(this Type type, string fieldName, object fieldValue)
        {
            type.SetFieldValue(null, fieldName, fieldValue);
        }

        /// <summary>
        /// 设置静态对象属性值
        /// </summary>
        /// <param name="type">对象Type</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="propertyValue">属性值</param>
        public static void SetStaticPropertyValue(this Type type, string propertyName, object propertyValue)
        {
            type.SetPropertyValue(null, propertyName, propertyValue);
        }
        #endregion
        #endregion

        #region Attribute
        /// <summary>
        /// 获取第一个自定义Attribute
        /// </summary>
        /// <typeparam name="T">Attribute的类型</typeparam>
        /// <param name="provider">获取自定义Attribute的对象</param>
        /// <param name="inherit">如果为true，则搜索此成员的继承链以查找属性</param>
        /// <returns></returns>
        public static T GetCustomAttribute<T>(this System.Reflection.ICustomAttributeProvider provider, bool inherit) where T : class
        {
            // Returns null when the attribute is absent, rather than throwing.
            T[] attributes = provider.GetCustomAttributes<T>(inherit);
            if (attributes.Length == 0) return null;
            return attributes[0];
        }


        /// <summary>
        /// 获取自定义Attribute
        /// </summary>
        /// <typeparam name="T">Attribute的类型</typeparam>
        /// <param name="provider">获取自定义Attribute的对象</param>
        /// <param name="inherit">如果为true，则搜索此成员的继承链以查找属性</param>
        /// <returns></returns>
        public static T[] GetCustomAttributes<T>(this System.Reflection.ICustomAttributeProvider provider, bool inherit) where T : class
        {
            //使用泛型转换
            object[] attributes = provider.GetCustomAttributes(typeof(T), inherit);

            // GetCustomAttributes returns object[]; each element is cast to T.
            return ConvertArrayType<object, T>(attributes);
        }
        #endregion

        #region 接口
        /// <summary>
        /// 判断当前类型是否继承自Interface
        /// </summary>
        /// <param name="type">当前类型的Type</param>
        /// <param name="interfaceType">接口类型</param>
        /// <returns></returns>
        public static bool IsInterfaceImplementOf(this Type type, Type interfaceType)
        {
            // Looks up by full name, case-sensitive; generic interfaces need their full generic
            // name.
            Type implType = type.GetInterface(interfaceType.FullName, false);
            return implType != null;
        }

        #endregion

        #region 代理 私有程序集
        /// <summary>
        /// 获取字段值
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="type">对象的Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="fieldName">字段名称</param>
        /// <returns>对象字段值</returns>
        private static T GetFieldValue<T>(this Type type, object instanceObj, string fieldName)
        {
            // A null instance selects static members, otherwise instance members; public and
            // non-public are both searched.
            System.Reflection.BindingFlags bindingFlags = GetBindingFlags(instanceObj);
            System.Reflection.FieldInfo field = type.GetField(fieldName, bindingFlags);
            if (field == null)
            {
                // A missing field throws a plain Exception naming the type and field.
                throw new Exception(string.Format("类型：{0}中，未找到字段：{1}", type.FullName, fieldName));
            }

            //获取值
            return (T)field.GetValue(instanceObj);
        }

        /// <summary>
        /// 设置字段值
        /// </summary>
        /// <param name="type">对象的Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldValue">字段值</param>
        private static void SetFieldValue(this Type type, object instanceObj, string fieldName, object fieldValue)
        {
            System.Reflection.BindingFlags bindingFlags = GetBindingFlags(instanceObj);
            System.Reflection.FieldInfo field = type.GetField(fieldName, bindingFlags);
            if (field == null)
            {
                throw new Exception(string.Format("类型：{0}中，未找到字段：{1}", type.FullName, fieldName));
            }

            //设置值
            field.SetValue(instanceObj, fieldValue);
        }

        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="type">对象的Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>对象属性值</returns>
        private static T GetPropertyValue<T>(this Type type, object instanceObj, string propertyName)
        {
            System.Reflection.BindingFlags bindingFlags = GetBindingFlags(instanceObj);
            System.Reflection.PropertyInfo property = type.GetProperty(propertyName, bindingFlags);
            if (property == null)
            {
                throw new Exception(string.Format("类型：{0}中，未找到属性：{1}", type.FullName, propertyName));
            }

            //获取值
            return (T)property.GetValue(instanceObj, null);
        }

        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="type">对象的Type</param>
        /// <param name="instanceObj">对象实例</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="propertyValue">属性值</param>
        private static void SetPropertyValue(this Type type, object instanceObj, string propertyName, object propertyValue)
        {
            System.Reflection.BindingFlags bindingFlags = GetBindingFlags(instanceObj);
            System.Reflection.PropertyInfo property = type.GetProperty(propertyName, bindingFlags);
            if (property == null)
            {
                throw new Exception(string.Format("类型：{0}中，未找到属性：{1}", type.FullName, propertyName));
            }

            //设置属性值
            property.SetValue(instanceObj, propertyValue, null);
        }

        /// <summary>
        /// 反射调用方法
        /// </summary>
        /// <typeparam name="T">返回参数类型</typeparam>
        /// <param name="type">对象的Type</param>
        /// <param name="instanceObj">对象实例对象</param>
        /// <param name="methodName">方法名称</param>
        /// <param name="parameters">方法初始化参数个数和类型需要一致，无参数方法传null</param>
        /// <returns></returns>
        private static T InvokeMethod<T>(this Type type, object instanceObj, string methodName, object[] parameters)
        {
            System.Reflection.BindingFlags bindingFlags = GetBindingFlags(instanceObj);
            System.Reflection.MethodInfo method = type.GetMethod(methodName, bindingFlags);
            // Lookup by name only: throws AmbiguousMatchException on overloads, and a null method
            // (name not found) fails on Invoke.
            return (T)method.Invoke(instanceObj, parameters);
        }

        /// <summary>
        /// 获取BindingFlags
        /// </summary>
        /// <param name="instanceObj">实例对象，静态方法时为null。</param>
        /// <returns></returns>
        private static System.Reflection.BindingFlags GetBindingFlags(object instanceObj)
        {
            // DeclaredOnly is not set, but private members of base classes are still not returned
            // by these lookups.
            System.Reflection.BindingFlags bindingFlags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            if (instanceObj == null)
            {
                bindingFlags |= System.Reflection.BindingFlags.Static;

            }
            else
            {
                bindingFlags |= System.Reflection.BindingFlags.Instance;
            }

            return bindingFlags;
        }


        /// <summary>
        /// 运算两个数组的类型转换
        /// </summary>
        /// <typeparam name="T">原类型</typeparam>
        /// <typeparam name="V">转换类型</typeparam>
        /// <param name="array">原始数组</param>
        /// <returns></returns>
        private static V[] ConvertArrayType<T, V>(T[] array) where V : T
        {
            V[] tempArray = new V[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // Double cast through object lets the generic element conversion compile; it
                // throws if an element is not a V.
                tempArray[i] = (V)(object)array[i];
            }
            return tempArray;
        }
        #endregion
    }
    #endregion

    #endregion
}
