/*
 * Adds extension methods on XmlNode that read typed values from attributes or child elements,
 * falling back to a default the caller gives, and that write attributes or add child elements,
 * creating them when missing. Every child lookup goes through FindChildNode, which returns the
 * first child whose Name matches. The get-or-add method, the existence check and the value readers
 * all build on it, and the overloads without ignoreCase pass false. A value read back is trimmed
 * only for the emptiness test and is then converted by ChangeType, which parses enums with
 * Enum.Parse and hands other types to Convert.ChangeType.
 */
using System;
using System.Linq;
using System.Xml;

namespace System.Xml
{
    /// <summary>
    /// 用于为XmlNode添加自定义扩展
    /// </summary>
    static class XmlNodeExtension
    {
        #region 扩展specialized XmlNode
        #region attribute扩展

        /// <summary>
        /// 间接返回节点（attribute或childNode）的属性值，如果属性值不存在则返回设定的默认值
        /// </summary>
        /// <typeparam name="T">节点属性值的类型</typeparam>
        /// <param name="node">XML节点</param>
        /// <param name="attribName">节点属性名称</param>
        /// <param name="defaultValue">节点属性的默认值</param>
        /// <returns>间接返回节点（attribute或childNode）的属性值，如果属性值不存在则返回设定的默认值</returns>
        public static T GetAttributeValue<T>(this XmlNode node, string attribName, T defaultValue)
        {
            // A missing attribute, and an attribute whose value is empty or only whitespace, both
            // yield defaultValue. Otherwise the untrimmed text is converted, so for T int an
            // attribute port="80" returns 80 and port=" " returns the default.
            if (node.Attributes[attribName] == null) return defaultValue;
            string value = node.Attributes[attribName].Value;
            //节点值为空串或空指针时，返回默认值
            if (value == null || value.Trim().Length == 0) return defaultValue;
            return ChangeType<T>(value);
        }

        /// <summary>
        /// 设置节点的属性值，如果节点属性不存在则先创建节点属性
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="attributeName">节点属性名称</param>
        /// <param name="value">要设置的属性值</param>
        public static void SetAttributeValue(this XmlNode node, string attributeName, object value)
        {
            XmlAttribute attribute = null;
            // An existing attribute is reused and overwritten. A new one is created through the
            // owner document and appended after the node's other attributes. The value is stored
            // as value.ToString(), so a bool true becomes "True".
            if (node.Attributes[attributeName] == null)
            {
                attribute = node.OwnerDocument.CreateAttribute(attributeName);
                node.Attributes.Append(attribute);
            }
            else
            {
                attribute = node.Attributes[attributeName];
            }
            attribute.Value = value.ToString();
        }
        
        #endregion

        #region child node扩展方法 - modified from XAppConfig

        /// <summary>
        /// 查找指定XML节点及是否存在
        /// </summary>
        /// <param name="childNodeName">XML节点名称</param>
        /// <returns>指定的XML节点及是否存在</returns>
        public static bool ChildNodeExists(this XmlNode node, string childNodeName)
        {
            return ChildNodeExists(node, childNodeName, false);
        }

        /// <summary>
        /// 查找指定XML节点及是否存在
        /// </summary>
        /// <param name="childNodeName">XML节点名称</param>
        /// <param name="ignoreCase">查找XML节点是否忽略大小写</param>
        /// <returns>指定的XML节点及是否存在</returns>
        public static bool ChildNodeExists(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            // The node counts as existing when FindChildNode finds at least one match; duplicate
            // children do not change the result.
            return FindChildNode(node, childNodeName, ignoreCase) != null;
        }

        /// <summary>
        /// 获取指定XML节点,如果XML节点不存在则先创建
        /// </summary>
        /// <param name="childNodeName">XML节点名称</param>
        /// <returns>指定的XML节点或者是新创建的XML节点</returns>
        public static XmlNode GetOrAddChildNode(this XmlNode node, string childNodeName)
        {
            return GetOrAddChildNode(node, childNodeName, false);
        }

        /// <summary>
        /// 获取指定XML节点,如果XML节点不存在则先创建
        /// </summary>
        /// <param name="childNodeName">XML节点名称</param>
        /// <param name="ignoreCase">查找XML节点是否忽略大小写</param>
        /// <returns>指定的XML节点或者是新创建的XML节点</returns>
        public static XmlNode GetOrAddChildNode(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            // A new element is added only when no child matches, so repeated calls with the same
            // name return the same node instead of adding more.
            XmlNode childNode = FindChildNode(node, childNodeName, ignoreCase);
            if (childNode == null)
            {
                childNode = AppendChildNode(node, childNodeName);
            }
            return childNode;
        }

        /// <summary>
        /// XAppConfig专用方法 - 查找指定XML节点
        /// </summary>
        /// <param name="childNodeName">XML节点名称</param>
        /// <returns>指定的XML节点</returns>
        public static XmlNode FindChildNode(this XmlNode node, string childNodeName)
        {
            return FindChildNode(node, childNodeName, false);
        }

        /// <summary>
        /// XAppConfig专用方法 - 查找指定XML节点
        /// </summary>
        /// <param name="childNodeName">XML节点名称</param>
        /// <param name="ignoreCase">查找XML节点是否忽略大小写</param>
        /// <returns>指定的XML节点</returns>
        public static XmlNode FindChildNode(this XmlNode node, string childNodeName, bool ignoreCase)
        {
            // Names are compared with the invariant culture; with ignoreCase true, "item" also
            // matches a child named "Item".
            StringComparison comparison = ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
            // Every kind of child node is scanned, not just elements, and the loop stops at the
            // first match.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // The first child whose name matches is returned as it is, so prefixed and
                // default-namespace children are found too.
                if (childNode.Name.Equals(childNodeName, comparison)) return childNode;
            }
            return null;
        }

        /// <summary>
        /// 获取指定节点名称的节点值，如果节点值为空或节点不存在则返回指定的默认值
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="childNodeName">节点名称</param>
        /// <param name="defaultValue">XML节点的默认值</param>
        /// <returns>节点值</returns>
        public static string GetChildNodeValue(this XmlNode node, string childNodeName, string defaultValue)
        {
            return GetChildNodeValue(node, childNodeName, defaultValue, false);
        }

        /// <summary>
        /// 获取指定节点名称的值，如果值为空或节点不存在则返回指定的默认值
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="childNodeName">节点名称</param>
        /// <param name="defaultValue">XML节点的默认值</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns>节点值</returns>
        public static string GetChildNodeValue(this XmlNode node, string childNodeName, string defaultValue, bool ignoreCase)
        {
            // The string overload goes through the generic reader; Convert.ChangeType from string
            // to string returns the text unchanged.
            return GetChildNodeValue<string>(node, childNodeName, defaultValue, ignoreCase);
        }

        /// <summary>
        /// XAppConfig专用方法 - 获取指定节点名称的值和节点值类型，如果值为空或节点不存在则返回指定的默认值
        /// </summary>
        /// <typeparam name="T">节点值类型，比如string,int</typeparam>
        /// <param name="childNodeName">节点名称</param>
        /// <param name="defaultValue">XML节点的默认值</param>
        /// <returns>节点值和类型</returns>
        public static T GetChildNodeValue<T>(this XmlNode node, string childNodeName, T defaultValue)
        {
            return GetChildNodeValue<T>(node, childNodeName, defaultValue, false);
        }
        /// <summary>
        /// XAppConfig专用方法 - 获取指定节点名称的值和节点值类型，如果值为空或节点不存在则返回指定的默认值
        /// </summary>
        /// <typeparam name="T">节点值类型，比如string,int</typeparam>
        /// <param name="childNodeName">节点名称</param>
        /// <param name="defaultValue">XML节点的默认值</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns>节点值和类型</returns>
        public static T GetChildNodeValue<T>(this XmlNode node, string childNodeName, T defaultValue, bool ignoreCase)
        {
            XmlNode childNode = FindChildNode(node, childNodeName, ignoreCase);
            if (childNode == null) return defaultValue;
            // InnerText joins the text of all descendants, so a child with nested elements yields
            // their combined text. For T int, <Port> 8080 </Port> gives " 8080 ", which passes the
            // blank test and converts to 8080.
            string value = childNode.InnerText;
            if (value == null || value.Trim().Length == 0) return defaultValue;
            return ChangeType<T>(value);
        }

        /// <summary>
        /// 添加指定名称的XML节点
        /// </summary>
        /// <param name="childNodeName">节点名称</param>
        /// <returns>子节点</returns>
        public static XmlNode AppendChildNode(this XmlNode node, string childNodeName)
        {

            XmlDocument xDoc = node.OwnerDocument;
            // The element is created with no namespace and added as the last child; the node
            // returned is the one now in the tree.
            XmlNode newNd = xDoc.CreateElement(childNodeName);
            return node.AppendChild(newNd);
        }

        #endregion

        #endregion
        
        /// <summary> 
        /// 根据输入值字符串得到T类型的值 
        /// </summary> 
        /// <typeparam name="T">指定类型</typeparam> 
        /// <param name="value">要转换的值</param> 
        /// <returns>转换后的类型</returns> 
        private static T ChangeType<T>(object value)
        {
            Type t = typeof(T);
            // Convert.ChangeType has no string-to-enum conversion, so enums are parsed with
            // Enum.Parse instead. It accepts a member name or a numeric string and is
            // case-sensitive.
            if (t.IsEnum)
            {
                return (T)Enum.Parse(t, value.ToString());
            }
            // Other types go through Convert.ChangeType, which parses with the current culture, so
            // a decimal such as "1.5" depends on the machine's number format.
            return (T)Convert.ChangeType(value, t);
        }
    }
}
