/*
 * Fills an XmlDocument either from a file on disk or from a fresh empty root element. In both
 * cases it returns the document's root element.
 */
using System.Xml;

namespace System.Xml
{
    /// <summary>
    /// XmlDocument扩展方法
    /// </summary>
    internal static class XmlDocumentExtension
    {
        /// <summary>
        /// 加载并获取根节点
        /// </summary>
        public static XmlElement LoadXmlFile(this XmlDocument doc, string xmlFile)
        {
            // Cleared before loading so that external references in the file are not resolved.
            doc.XmlResolver = null;
            doc.Load(new System.IO.FileInfo(xmlFile).FullName);

            return doc.DocumentElement;
        }

        /// <summary>
        /// 加载并返回XML根节点
        /// </summary>
        public static XmlElement LoadRootedXml(this XmlDocument doc)
        {
            var rootNodeName = "configuration";
            return doc.LoadRootedXml(rootNodeName);
        }

        /// <summary>
        /// 加载并返回XML根节点
        /// </summary>
        public static XmlElement LoadRootedXml(this XmlDocument doc, string rootNodeName)
        {
            // With "configuration" the document becomes <?xml
            // version="1.0"?><configuration></configuration>, replacing whatever it held before.
            doc.LoadXml(string.Format("<?xml version=\"1.0\"?><{0}></{0}>", rootNodeName));

            return doc.DocumentElement;
        }
    }
}
