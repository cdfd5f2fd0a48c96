/*
 * Keeps settings as string key/value pairs in a .NET Configuration, with optional key and value
 * codecs applied around every access. Public methods check their arguments and encode the key (and
 * the value on writes). They then hand off to the Do* hooks that subclasses implement against a
 * specific section. Each call opens a fresh Configuration through GetConfiguration, and writes
 * save it immediately. Keys are stored encoded and GetKeys decodes them, so ExistsKey and callers
 * work with plain keys.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace VALVITIX.AppSettings
{ 
    /// <summary>
    /// 系统配置读写类
    /// </summary>
    public abstract class AbstractSettingsUtil : ISettingsUtil
    {
        #region 字段和属性

        #region 编解码的操作
        //键的编码器
        private Func<string, string> _keyEncoder;
        //键的解码器
        private Func<string, string> _keyDecoder;
        //值的编码器
        private Func<string, string> _valueEncoder;
        //值的解码器
        private Func<string, string> _valueDecoder;

        /// <summary>
        /// With no codec set, keys and values pass through unchanged; the same holds for the three
        /// helpers below.
        /// </summary>
        private string EncodeKey(string str)
        {
            if (_keyEncoder == null)
                return str;

            return _keyEncoder(str);
        }

        private string DecodeKey(string str)
        {
            if (_keyDecoder == null)
                return str;

            return _keyDecoder(str);
        }

        private string EncodeValue(string str)
        {
            if (_valueEncoder == null)
                return str;

            return _valueEncoder(str);
        }
        private string DecodeValue(string str)
        {
            if (_valueDecoder == null)
                return str;

            return _valueDecoder(str);
        }

        /// <summary>
        /// Encoder and decoder are set as a pair and neither may be null. The decoder must invert
        /// the encoder, because ExistsKey compares the plain key with decoded stored keys while
        /// reads and writes use the encoded key.
        /// </summary>
        public void SetKeyCodecFactory(Func<string, string> encoder, Func<string, string> decoder)
        {
            if (encoder == null)
                throw new ArgumentNullException("encoder");

            if (decoder == null)
                throw new ArgumentNullException("decoder");

            _keyEncoder = encoder;
            _keyDecoder = decoder;
        }

        public void SetValueCodecFactory(Func<string, string> encoder, Func<string, string> decoder)
        {
            if (encoder == null)
                throw new ArgumentNullException("encoder");

            if (decoder == null)
                throw new ArgumentNullException("decoder");

            _valueEncoder = encoder;
            _valueDecoder = decoder;
        }
        #endregion
        #endregion

        #region 接口

        /// <summary>
        /// Loads and decodes the full key list on every call, then compares it with key.ToString()
        /// using case-sensitive string equality.
        /// </summary>
        public bool ExistsKey(object key)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            
            return GetKeys().Contains(key.ToString());
        }

        public string GetValue(object key, string defaultValue)
        {
            return this.GetValue<string>(key, defaultValue);
        }

        public string GetValue(object key, string defaultValue, bool useDefaultWhenEmpty)
        {
            return this.GetValue<string>(key, defaultValue, useDefaultWhenEmpty);
        }

        public T GetValue<T>(object key, T defaultValue)
        {
            return GetValue<T>(key, defaultValue, true);
        }

        /// <summary>
        /// Returns defaultValue when the key is absent, or when useDefaultWhenEmpty is true and the
        /// stored text is null or empty; the two-argument overload passes true. A stored "" read as
        /// int returns the default with true, but with false it reaches Convert.ChangeType and
        /// throws.
        /// </summary>
        public T GetValue<T>(object key, T defaultValue, bool useDefaultWhenEmpty)
        {
            //判空
            if (key == null)
                throw new ArgumentNullException("key");

            //查询是否存在
            if (!ExistsKey(key))
                return defaultValue;

            //取键
            var config = GetConfiguration();
            // The lookup key is encoded before DoGetValue and the result is decoded after it,
            // mirroring how SetValue stores both.
            var str = key.ToString();

            //主动编码
            str = EncodeKey(str);

            //执行
            var result = DoGetValue(config, str);
            result = DecodeValue(result);

            if (useDefaultWhenEmpty && string.IsNullOrEmpty(result))
                return defaultValue;

            // Enums are parsed from their text; other types use Convert.ChangeType. An unparsable
            // value throws.
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), result);
            return (T)Convert.ChangeType(result, typeof(T));
        }

        public void SetValue(object key, object value)
        {
            //判空
            if (key == null)
                throw new ArgumentNullException("key");
            if (value == null)
                throw new ArgumentNullException("value");

            //取键
            var config = GetConfiguration();
            var str = key.ToString();

            //主动编码
            str = EncodeKey(str);

            //取value
            var strValue = value.ToString();
            // Both key and value are encoded before storage, while ExistsKey still receives the
            // plain key because it decodes the stored keys.
            strValue = EncodeValue(strValue);

            //执行
            if (!ExistsKey(key))
                DoAddValue(config, str, strValue);
            else
                DoUpdateValue(config, str, strValue);

            // Save writes the opened configuration back to its file, so each SetValue persists at
            // once.
            config.Save();
        }

        public void RemoveKey(object key)
        {
            //判空
            if (key == null)
                throw new ArgumentNullException("key");

            //取键
            var config = GetConfiguration();
            var str = key.ToString();

            //主动编码
            str = EncodeKey(str);

            //存在才执行
            if(ExistsKey(key))
            {
                // A key that is not present leaves the file untouched and unsaved.
                DoRemoveKey(config, str);
                config.Save();
            }
        }

        public List<string> GetKeys()
        {
            //执行
            var config = GetConfiguration();

            var keys = DoGetAllKeys(config);
            for (int i = 0; i < keys.Count; i++)
            {
                // Keys are decoded in place, so callers see them as they were passed to SetValue.
                keys[i] = DecodeKey(keys[i]);
            }

            return keys;
        }
        #endregion

        #region 对配置文件本身的操作

        /// <summary>
        /// 用户操作系统配置文件
        /// </summary>
        /// <returns></returns>
        protected virtual Configuration GetConfiguration()
        {
            //只能运行为Exe执行程序，才能读取到配置
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        /// <summary>
        /// These hooks receive keys and values already encoded by the public methods, and saving is
        /// left to the caller.
        /// </summary>
        protected abstract List<string> DoGetAllKeys(Configuration config);
        protected abstract void DoAddValue(Configuration config, string key, string value);
        protected abstract string DoGetValue(Configuration config, string key);
        protected abstract void DoUpdateValue(Configuration config, string key, string value);
        protected abstract void DoRemoveKey(Configuration config, string key);
        #endregion

        #region 工具方法
        /// <summary>
        /// Throws a plain Exception, whose message is errorInfo followed by a fixed suffix, when
        /// input is null, empty or whitespace.
        /// </summary>
        public void CheckNullOrWhitespace(string input, string errorInfo)
        {
            if (string.IsNullOrWhiteSpace(input))
                throw new System.Exception(errorInfo + "不能为空！");
 
        }
        #endregion
    }
}
