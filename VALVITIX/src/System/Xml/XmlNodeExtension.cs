/*
 * Reads and writes XML attributes and child elements, converting their text to typed values.
 * FindChildNode is the shared lookup behind ChildNodeExists, GetOrAddChildNode and
 * GetChildNodeValue, and each overload without ignoreCase passes false. Typed reads treat a
 * missing or whitespace-only value as absent and return the caller's default. Any other value goes
 * through ChangeType, which throws on text it cannot convert.
 */
using System;
using System.Linq;
using System.Xml;

namespace System.Xml
{
    /// <summary>
    /// XmlNode扩展方法
    /// </summary>
    internal static class XmlNodeExtension
    {
        /// <summary>
        /// 获取节点属性值，别名
        /// </summary>
        public static T GetAttributeValue<T>(this XmlNode node, string attribName, T defaultValue)
        {
            //属性不存在则返回默认值
            if (node.Attributes[attribName] == null)
                return defaultValue;

            //属性值
            var value = node.Attributes[attribName].Value;

            //null或者空白字符
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;
            
            //转换
            return ChangeType<T>(value);
        }

        /// <summary>
        /// 设置节点属性值
        /// </summary>
        public static void SetAttributeValue(this XmlNode node, string attributeName, object value)
        {
            XmlAttribute attrib = null;

            //是否存在该属性
            if (node.Attributes[attributeName] == null)
            {
                // A missing attribute is created through the node's owner document and appended,
                // so calling this twice with the same name updates one attribute instead of adding
                // a second.
                attrib = node.OwnerDocument.CreateAttribute(attributeName);
                node.Attributes.Append(attrib);
            }
            else
                attrib = node.Attributes[attributeName];

            // The value is stored as its ToString text, so true becomes "True" and an enum member
            // becomes its name, both of which GetAttributeValue can convert back.
            attrib.Value = value.ToString();
        }

        /// <summary>
        /// 子节点是否存在，便于扩展
        /// </summary>
        public static Boolean ChildNodeExists(this XmlNode node, string childNodeName)
        {
            return node.ChildNodeExists(childNodeName, false);
        }
        public static Boolean ChildNodeExists(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            return node.FindChildNode(childNodeName, ignoreCase) != null;
        }

        /// <summary>
        /// 获取或新增子节点，便于扩展
        /// </summary>
        public static XmlNode GetOrAddChildNode(this XmlNode node, string childNodeName)
        {
            return node.GetOrAddChildNode(childNodeName, false);
        }

        public static XmlNode GetOrAddChildNode(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            // An existing child is reused; a new element is appended at the end of the children
            // only when none matches.
            var childNode = node.FindChildNode(childNodeName, ignoreCase);

            if (childNode == null)
                childNode = node.AppendChildNode(childNodeName);

            return childNode;
        }

        /// <summary>
        /// 查找子节点，便于扩展
        /// </summary>
        public static XmlNode FindChildNode(this XmlNode node, string childNodeName)
        {
            return node.FindChildNode(childNodeName, false);
        }

        /// <summary>
        /// Name matching follows the invariant culture's rules, with ignoreCase choosing the
        /// case-insensitive form.
        /// </summary>
        public static XmlNode FindChildNode(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            var comparison = ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
            foreach (XmlNode child in node.ChildNodes)
            {
                // The first match ends the search, but the node returned is the one the XPath on
                // child.Name selects, which is the first child element with exactly that name.
                if (child.Name.Equals(childNodeName, comparison))
                {
                    //注释等其他节点.此时InnerText只返回Child中除Element之外的Text,而SelectSingleNode可得到真正节点
                    //这里返回真正的节点,出现过第一次遇到需要修改属性的节点时因为该节点为注释,导致修改属性无任何效果的问题
                    return node.SelectSingleNode(child.Name);
                }
            }

            // Null means no child matched; ChildNodeExists then reports false and
            // GetOrAddChildNode appends a new element.
            return null;
        }

        /// <summary>
        /// 获取子节点值，便于扩展
        /// </summary>
        public static string GetChildNodeValue(this XmlNode node, string childNodeName, string defaultValue)
        {
            return GetChildNodeValue(node, childNodeName, defaultValue, false);
        }
        public static string GetChildNodeValue(this XmlNode node, string childNodeName, string defaultValue, Boolean ignoreCase)
        {
            // The string overloads reuse the generic path, so for T=string ChangeType returns the
            // text unchanged.
            return GetChildNodeValue<string>(node, childNodeName, defaultValue, ignoreCase);
        }

        /// <summary>
        /// 获取子节点值，便于扩展
        /// </summary>
        public static T GetChildNodeValue<T>(this XmlNode node, string childNodeName, T defaultValue)
        {
            return GetChildNodeValue<T>(node, childNodeName, defaultValue, false);
        }

        /// <summary>
        /// Returns defaultValue when the child is missing or its text is empty or whitespace;
        /// otherwise it converts InnerText, which joins the text of all descendants, e.g.
        /// &lt;port&gt;8080&lt;/port&gt; read with T=int gives 8080.
        /// </summary>
        public static T GetChildNodeValue<T>(this XmlNode node, string childNodeName, T defaultValue,bool ignoreCase)
        {
            var childNode = node.FindChildNode(childNodeName, ignoreCase);
            if (childNode == null)
                return defaultValue;

            //值
            var value = childNode.InnerText;

            //null或者空白字符
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;

            //转换
            return ChangeType<T>(value);
        }

        /// <summary>
        /// 增加一个子节点，便于扩展
        /// </summary>
        public static XmlNode AppendChildNode(this XmlNode node, string childNodeName)
        {
            // The element is created in the owner document and appended as the last child, and it
            // is returned so callers can set attributes on it.
            return node.AppendChild(node.OwnerDocument.CreateElement(childNodeName));
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        private static T ChangeType<T>(Object value)
        {
            var t = typeof(T);

            // Enum.Parse accepts either a member name or a number, e.g. "42" with T=int goes
            // through Convert.ChangeType and gives 42.
            if (t.IsEnum)
                return (T)Enum.Parse(t, value.ToString());
            else
                return (T)Convert.ChangeType(value, t);
        }
    }
}
