/*
 * Holds settings in a process-wide in-memory dictionary that ends with the process. Every read,
 * write and delete locks on one private object, and reads convert the stored object to the
 * requested type.
 */
using System;
using System.Collections.Generic;

namespace VALVITIX.AppSettings
{
    /// <summary>
    /// 简单的内存配置存储
    /// </summary>
    public class MemoryConfigStorage
    {
        private static MemoryConfigStorage _instance = new MemoryConfigStorage();
        public static MemoryConfigStorage Instance
        {
            get
            {
                return _instance;
            }
        }

        private object _lockObj = new object();
        private Dictionary<string, object> _dic = new Dictionary<string, object>();
        private MemoryConfigStorage()
        { 
        }

        /// <summary>
        /// 未找到时返回null
        /// </summary>
        public string GetValue(string key)
        {
            return GetValue<string>(key, null);
        }

        public string GetValue(string key, string defaultValue)
        { 
            return GetValue<string>(key, defaultValue);
        }

        public T GetValue<T>(string key, T defaultValue)
        {
            lock (_lockObj)
            {
                // A missing key returns defaultValue without conversion; a present one goes
                // through ChangeType, so SetValue("n", "5") followed by GetValue<int>("n", 0)
                // gives 5.
                if (!_dic.ContainsKey(key))
                    return defaultValue;

                //执行转换
                return ChangeType<T>(_dic[key]);
            }
        }

        public void SetValue(string key, object value)
        {
            lock (_lockObj)
            {
                // Adds a new key or overwrites the existing value, so a second SetValue with the
                // same key replaces the first.
                if (!_dic.ContainsKey(key))
                {
                    _dic.Add(key, value);
                    return;
                }

                _dic[key] = value;
            }
        }

        public void DeleteKey(string key)
        {
            lock (_lockObj)
            {
                // Deleting an absent key does nothing.
                if (_dic.ContainsKey(key))
                    _dic.Remove(key);
            }
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        private static T ChangeType<T>(object value)
        {
            var t = typeof(T);

            // Enums are parsed from the ToString text of the stored object; other types use
            // Convert.ChangeType, which throws when no conversion exists.
            if (t.IsEnum)
                return (T)Enum.Parse(t, value.ToString());
            else
                return (T)Convert.ChangeType(value, t);
        }
    }
}
