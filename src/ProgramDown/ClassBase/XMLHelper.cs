/*
 * Loads the whole XML file on every call and returns the first node matching the XPath, or null
 * when nothing matches; nothing is cached between calls.
 */
using System.Xml;

namespace ProgramDown.ClassBase
{
    /// <summary>
    /// XML配置文件读取
    /// </summary>
    internal class XMLHelper
    {
        /// <summary>
        /// 读取xml文件中XPath指定的第一个节点，没有则返回null
        /// </summary>
        /// <param name="xmlFileName">xml文件路径</param>
        /// <param name="xpath">XPath表达式</param>
        public static XmlNode GetXmlNodeByXpath(string xmlFileName, string xpath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlFileName);
            return xmlDoc.SelectSingleNode(xpath);
        }
    }
}
