/*
 * Stores settings in the appSettings section of the executable's configuration by mapping the base
 * class hooks onto its key/value collection. One shared instance is exposed through Instance.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace VALVITIX.AppSettings
{
    /// <summary>
    /// 配置处理类
    /// </summary>
    public class AppSettingsUtil : AbstractSettingsUtil
    {
        #region 系统单例模式
        private static AppSettingsUtil _instance;      
        public static AppSettingsUtil Instance
        {
            get
            {
                // Double-checked locking creates the instance only once, even when several threads
                // read Instance at the same moment.
                if (_instance == null)
                    lock (typeof(AppSettingsUtil))
                        if (_instance == null)
                            _instance = new AppSettingsUtil();

                return _instance;
            }
        }

        private AppSettingsUtil()
        {
        }
        #endregion

        #region 实现父类
        protected override List<string> DoGetAllKeys(Configuration config)
        {
            return config.AppSettings.Settings.AllKeys.ToList();
        }

        protected override void DoAddValue(Configuration config, string key, string value)
        {
            // The base class uses Add only when ExistsKey reports the key missing; existing keys
            // go through DoUpdateValue.
            config.AppSettings.Settings.Add(key, value);
        }

        protected override string DoGetValue(Configuration config, string key)
        {
            // The base class checks ExistsKey before calling this, so the key is expected to be in
            // the collection.
            return config.AppSettings.Settings[key].Value;
        }

        protected override void DoUpdateValue(Configuration config, string key, string value)
        {
            config.AppSettings.Settings[key].Value = value;
        }

        protected override void DoRemoveKey(Configuration config, string key)
        {
            config.AppSettings.Settings.Remove(key);
        }
        #endregion
    }
}
