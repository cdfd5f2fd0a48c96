using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VALVITIX.EnvAssist
{
    /// <summary>
    /// 枚举类型基类：子类以公共静态只读字段列出全部取值，每个取值可有多个标识
    /// </summary>
    [Serializable]
    public abstract class AbstractEnumType
    {
        /// <summary>
        /// 标识列表，第一个为主标识
        /// </summary>
        public List<string> Ids { get; private set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// A single id serves as both the only Id and the Name.
        /// </summary>
        protected AbstractEnumType(string id) : this(new[] { id }, id)
        {
        }

        protected AbstractEnumType(string id, string name) : this(new[] { id }, name)
        {
        }

        /// <summary>
        /// ids must hold at least one element; the first one also becomes the display name.
        /// </summary>
        protected AbstractEnumType(string[] ids) : this(ids, ids[0])
        {
        }

        protected AbstractEnumType(string[] ids, string name)
        {
            Ids = new List<string>(ids);
            Name = name;
        }

        /// <summary>
        /// 按标识查找取值，找不到返回null
        /// </summary>
        public static T Parse<T>(string id) where T : AbstractEnumType
        {
            return (T)Parse(typeof(T), id);
        }

        /// <summary>
        /// 按标识查找类型type的取值（不区分大小写），找不到返回null
        /// </summary>
        public static object Parse(Type type, string id)
        {
            if (id == null) return null;
            // Only public static fields whose type is this type or a subclass count. The first
            // value found whose Ids match case-insensitively is returned, so values sharing an Id
            // resolve to whichever comes first.
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => type.IsAssignableFrom(f.FieldType))
                .Select(f => (AbstractEnumType)f.GetValue(null))
                .FirstOrDefault(v => v != null && v.Ids.Any(m => string.Equals(m, id, StringComparison.OrdinalIgnoreCase)));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
