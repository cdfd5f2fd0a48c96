using System;
using System.Collections.Generic;

namespace VALVITIX.AppSettings
{
    /// <summary>
    /// 配置处理类接口
    /// </summary>
    interface ISettingsUtil
    {
        //key和vuale的额外编解码操作
        void SetKeyCodecFactory(Func<string, string> encoder, Func<string, string> decoder);
        /// <summary>
        /// Both codec methods need a non-null encoder and decoder; set them before storing any
        /// data, or keys and values already written will no longer match.
        /// </summary>
        void SetValueCodecFactory(Func<string, string> encoder, Func<string, string> decoder);

        /// <summary>
        /// 判断键是否存在
        /// </summary>
        bool ExistsKey(object key);

        /// <summary>
        /// 读取字符串
        /// </summary>
        string GetValue(object key, string defaultValue);
        /// <summary>
        /// 读取字符串
        /// </summary>
        string GetValue(object key, string defaultValue, bool useDefaultWhenEmpty);

        /// <summary>
        /// 读取数据
        /// </summary>
        T GetValue<T>(object key, T defaultValue);
        /// <summary>
        /// 读取数据
        /// </summary>
        T GetValue<T>(object key, T defaultValue, bool useDefaultWhenEmpty);
        
        /// <summary>
        /// 写入配置文件中
        /// </summary>
        void SetValue(object key, object value);
        /// <summary>
        /// 从配置文件中删除key
        /// </summary>
        void RemoveKey(object key);

        /// <summary>
        /// 获取所有键
        /// </summary>
        List<string> GetKeys();
    }
}
