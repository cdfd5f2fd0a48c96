using System;

namespace System.Xml
{
    /// <summary>
    /// XmlNode扩展方法
    /// </summary>
    public static class XmlNodeExtension
    {
        /// <summary>
        /// 获取节点属性值，若不存在或为空返回默认值
        /// </summary>
        /// <typeparam name="T">值类型</typeparam>
        /// <param name="node">节点</param>
        /// <param name="attribName">属性名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static T GetAttributeValue<T>(this XmlNode node, string attribName, T defaultValue)
        {
            // Attributes is null on nodes other than elements, so this throws for them.
            if (node.Attributes[attribName] == null) return defaultValue;

            string value = node.Attributes[attribName].Value;
            // A present but blank attribute also falls back to defaultValue.
            if (value == null || value.Trim().Length == 0) return defaultValue;
            return ChangeType<T>(value);
        }

        /// <summary>
        /// 设置节点属性值，属性不存在时添加
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attributeName">属性名称</param>
        /// <param name="value">属性值</param>
        /// <returns></returns>
        public static XmlNode SetAttributeValue(this XmlNode node, string attributeName, object value)
        {
            XmlAttribute attribute = null;
            if (node.Attributes[attributeName] == null)
            {
                // OwnerDocument is null for an XmlDocument node, so this must be called on an
                // element.
                attribute = node.OwnerDocument.CreateAttribute(attributeName);
                node.Attributes.Append(attribute);
            }
            else
            {
                attribute = node.Attributes[attributeName];
            }
            // value.ToString() uses the current culture and throws when value is null.
            attribute.Value = value.ToString();
            return node;
        }

        /// <summary>
        /// 判断子节点是否存在
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <returns></returns>
        public static bool ChildNodeExists(this XmlNode node, string childNodeName)
        {
            return node.ChildNodeExists(childNodeName, false);
        }

        /// <summary>
        /// 判断子节点是否存在
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns></returns>
        public static bool ChildNodeExists(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            return node.FindChildNode(childNodeName, ignoreCase) != null;
        }

        /// <summary>
        /// 获取子节点，不存在时添加
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <returns></returns>
        public static XmlNode GetOrAddChildNode(this XmlNode node, string childNodeName)
        {
            return node.GetOrAddChildNode(childNodeName, false);
        }

        /// <summary>
        /// 获取子节点，不存在时添加
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns></returns>
        public static XmlNode GetOrAddChildNode(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            XmlNode childNode = node.FindChildNode(childNodeName, ignoreCase);
            if (childNode == null)
            {
                childNode = node.AppendChildNode(childNodeName);
            }
            return childNode;
        }

        /// <summary>
        /// 查找子节点
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <returns></returns>
        public static XmlNode FindChildNode(this XmlNode node, string childNodeName)
        {
            return node.FindChildNode(childNodeName, false);
        }

        /// <summary>
        /// 查找子节点
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns></returns>
        public static XmlNode FindChildNode(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            // Name comparison uses the qualified name, prefix included.
            StringComparison comparison = ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // The first child whose name matches is returned as it is, so prefixed and
                // default-namespace children are found too.
                if (childNode.Name.Equals(childNodeName, comparison)) return childNode;
            }
            return null;
        }

        /// <summary>
        /// 获取子节点的值，若不存在或为空返回默认值
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static string GetChildNodeValue(this XmlNode node, string childNodeName, string defaultValue)
        {
            return node.GetChildNodeValue(childNodeName, defaultValue, false);
        }

        /// <summary>
        /// 获取子节点的值，若不存在或为空返回默认值
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns></returns>
        public static string GetChildNodeValue(this XmlNode node, string childNodeName, string defaultValue, bool ignoreCase)
        {
            return node.GetChildNodeValue<string>(childNodeName, defaultValue, ignoreCase);
        }

        /// <summary>
        /// 获取子节点的值并转换为目标类型，若不存在或为空返回默认值
        /// </summary>
        /// <typeparam name="T">值类型</typeparam>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static T GetChildNodeValue<T>(this XmlNode node, string childNodeName, T defaultValue)
        {
            return node.GetChildNodeValue<T>(childNodeName, defaultValue, false);
        }

        /// <summary>
        /// 获取子节点的值并转换为目标类型，若不存在或为空返回默认值
        /// </summary>
        /// <typeparam name="T">值类型</typeparam>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="defaultValue">默认值</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns></returns>
        public static T GetChildNodeValue<T>(this XmlNode node, string childNodeName, T defaultValue, bool ignoreCase)
        {
            XmlNode childNode = node.FindChildNode(childNodeName, ignoreCase);
            if (childNode == null) return defaultValue;

            string value = childNode.InnerText;
            // Whitespace-only text counts as empty and returns defaultValue.
            if (value == null || value.Trim().Length == 0) return defaultValue;
            return ChangeType<T>(value);
        }

        /// <summary>
        /// 添加子节点
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <returns></returns>
        public static XmlNode AppendChildNode(this XmlNode node, string childNodeName)
        {
            // Creates an element without a namespace and returns the appended node.
            return node.AppendChild(node.OwnerDocument.CreateElement(childNodeName));
        }

        /// <summary>
        /// 转换为目标类型，支持枚举
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="value">原值</param>
        /// <returns></returns>
        private static T ChangeType<T>(object value)
        {
            Type type = typeof(T);
            if (type.IsEnum)
            {
                // Enums are handled separately because Convert.ChangeType cannot convert strings
                // to enums; parsing is case-sensitive.
                return (T)Enum.Parse(type, value.ToString());
            }
            // Converts with the current culture and throws when value cannot become T.
            return (T)Convert.ChangeType(value, type);
        }
    }
}
