using System.IO;

namespace System.Xml
{
    /// <summary>
    /// XmlDocument扩展方法
    /// </summary>
    public static class XmlDocumentExtension
    {
        /// <summary>
        /// 加载Xml文件，返回根节点
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="xmlFile">Xml文件路径</param>
        /// <returns></returns>
        public static XmlElement LoadXmlFile(this XmlDocument doc, string xmlFile)
        {
            // A null resolver stops external resources such as DTDs and external entities from
            // being fetched while loading.
            doc.XmlResolver = null;
            // FileInfo turns a relative path into an absolute one against the current directory.
            doc.Load(new FileInfo(xmlFile).FullName);
            return doc.DocumentElement;
        }

        /// <summary>
        /// 加载只含根节点configuration的Xml，返回根节点
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <returns></returns>
        public static XmlElement LoadRootedXml(this XmlDocument doc)
        {
            string rootNodeName = "configuration";
            return doc.LoadRootedXml(rootNodeName);
        }

        /// <summary>
        /// 加载只含指定根节点的Xml，返回根节点
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="rootNodeName">根节点名称</param>
        /// <returns></returns>
        public static XmlElement LoadRootedXml(this XmlDocument doc, string rootNodeName)
        {
            // Replaces any existing content of doc with an empty root element.
            doc.LoadXml(string.Format("<?xml version=\"1.0\"?><{0}></{0}>", rootNodeName));
            return doc.DocumentElement;
        }

        /// <summary>
        /// 格式化Xml文件，保存回原文件
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="file">Xml文件路径</param>
        public static void FormatXml(this XmlDocument doc, string file)
        {
            // Rewrites the file in place.
            doc.FormatXml(file, file);
        }

        /// <summary>
        /// 格式化Xml文件，保存到指定文件
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="inputFile">输入文件路径</param>
        /// <param name="outputFile">输出文件路径</param>
        public static void FormatXml(this XmlDocument doc, string inputFile, string outputFile)
        {
            doc.XmlResolver = null;
            // Load and Save use XmlDocument's default indented output, so reloading and saving
            // reformats the file.
            doc.Load(inputFile);
            doc.Save(outputFile);
        }
    }
}
