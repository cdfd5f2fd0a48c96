/*
 * Persists settings as add elements with key and value attributes under the appSettings element of
 * an XML file whose path is set through InitConfigFilePath. Each read, write and delete takes a
 * lock and reloads the file from disk, creating a minimal file if it is missing. It then finds the
 * add element with an XPath on its key. SetValue and DeleteKey save the whole document after
 * changing it, and reads convert values through GetAttributeValue.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;

namespace VALVITIX.AppSettings
{
    /// <summary>
    /// 用户配置存储器
    /// </summary>
    public class UserConfigStorage
    {
        //私有静态变量
        private static UserConfigStorage _instance = new UserConfigStorage();
        /// <summary>
        /// Null until InitConfigFilePath runs; while it is null, every read, write and delete
        /// throws.
        /// </summary>
        private static string _configPath = null;

        /// <summary>
        /// 获取当前实例，单例模式
        /// </summary>
        public static UserConfigStorage Instance
        {
            get
            { 
                return _instance;
            }
        }
        public static void InitConfigFilePath(string path)
        {
            _configPath = path;
        }

        /// <summary>
        /// 线程安全锁
        /// </summary>
        private object _lockObj = new object();

        private UserConfigStorage()
        {
        }

        /// <summary>
        /// 判断当前实例是否合法
        /// </summary>
        public bool IsValid()
        {
            //尝试加载节点配置.能加载即是合法的
            try
            {
                // Any exception while loading, including an unset path or unreadable XML, makes
                // this return false.
                GetAppSettingsNode();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 用户操作系统配置文件
        /// </summary>
        private XmlNode GetAppSettingsNode()
        { 
            //先检查配置文件是否存在，不存在则创建文件，存在则返回
            if (_configPath == null)
                throw new Exception("请先调用UserConfigStorage.InitConfigFilePath()进行配置文件路径的初始化");
            
            //初始化XmlDocument
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            
            //判断文件是否存在
            if(!File.Exists(_configPath))
                //XML文件
                File.WriteAllText(_configPath, "<?xml version=\"1.0\"?><configuration></configuration>");

            //加载
            doc.Load(_configPath);
            // An appSettings element added here exists only in memory until a later SetValue or
            // DeleteKey saves the document.
            return doc.DocumentElement.GetOrAddChildNode("appSettings");
        }

        /// <summary>
        /// 生成按键查询节点的XPath
        /// </summary>
        private static string GetKeyXPath(string key)
        {
            // Picks quoting the key cannot break: a key without ' uses single quotes, one with '
            // but no " uses double quotes, and one with both becomes a concat of pieces. For
            // example, a'b"c gives concat('a',"'",'b"c'). The leading // matches add elements
            // anywhere in the document.
            var text = key ?? string.Empty;
            if (!text.Contains("'"))
                return "//add[@key='" + text + "']";
            if (!text.Contains("\""))
                return "//add[@key=\"" + text + "\"]";
            return "//add[@key=concat('" + text.Replace("'", "',\"'\",'") + "')]";
        }

        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="defaultValue">未找到时的默认值</param>
        public string GetValue(string key, string defaultValue)
        {
            return this.GetValue<string>(key, defaultValue);
        }

        /// <summary>
        /// 获取配置，未找到时返回类型的默认值
        /// </summary>
        public T GetValue<T>(string key)
        {
            return this.GetValue<T>(key, default(T));
        }

        public T GetValue<T>(string key, T defaultValue)
        {
            lock (_lockObj)
            {
                //由于默认是返回字符串
                //所以查询为空时.应该返回默认值
                var node = GetAppSettingsNode().SelectSingleNode(GetKeyXPath(key));
                // No matching element returns defaultValue; a matching element whose value is
                // empty or whitespace does too, through GetAttributeValue.
                if (node == null)
                    return defaultValue;

                //转换类型
                return node.GetAttributeValue<T>("value", defaultValue);
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        ///<param name="key">键</param>
        /// <param name="value">值</param>
        public void SetValue(string key, Object value)
        {
            lock (_lockObj)
            {
                var appSettings = GetAppSettingsNode();

                //查询节点
                var node = appSettings.SelectSingleNode(GetKeyXPath(key));
                // A key with no matching element gets a new add element appended under
                // appSettings.
                if (node == null)
                    node = appSettings.AppendChildNode("add");

                //添加时要修改节点属性
                node.SetAttributeValue("key", key);
                // A null value is stored as an empty string, which GetValue later reports as its
                // default.
                node.SetAttributeValue("value", value ?? string.Empty);

                //设置属性后再保存
                appSettings.OwnerDocument.Save(_configPath);
            }
        }

        public void DeleteKey(string key)
        {
            lock (_lockObj)
            {
                var appSettings = GetAppSettingsNode();

                //查询节点
                var node = appSettings.SelectSingleNode(GetKeyXPath(key));
                // Deleting an absent key returns without saving the file.
                if (node == null)
                    return;

                appSettings.RemoveChild(node);

                //删除节点后再保存
                appSettings.OwnerDocument.Save(_configPath);
            }
        }
    }
}
