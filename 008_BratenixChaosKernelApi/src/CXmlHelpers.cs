/*
 * Builds XML fragments as strings and adds or removes child nodes through System.Xml.
 */
using System.Xml;

namespace Bratenix.ChaosKernel.Api
{

    public static class CXmlHelpers
    {
        public const string XmlDocHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

        public const string DefaultRootTag = "document";

        /// <summary>
        /// Does no escaping, so "doc" gives "&lt;doc&gt;".
        /// </summary>
        public static string GetStartTag(in string tag)
        {
            return "<" + tag + ">";
        }

        /// <summary>
        /// The parent must belong to a document, because the element is created through
        /// OwnerDocument. It returns the node that AppendChild attached.
        /// </summary>
        public static XmlNode CreateChildXmlNode(in XmlNode parent, in string nodeName)
        {
            XmlElement elem = parent.OwnerDocument.CreateElement(nodeName);
            return parent.AppendChild(elem);
        }

        /// <summary>
        /// Ignores a null parent. RemoveChild throws if deleteNode is not a child of parent.
        /// </summary>
        public static void DeleteXmlNode(in XmlNode parent, in XmlNode deleteNode)
        {
            if (parent != null)
            {
                parent.RemoveChild(deleteNode);
            }
        }

        public static string GetEmptyXmlDoc(in string rootTag = DefaultRootTag)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + GetStartTag(in rootTag) + GetEndTag(rootTag);
        }

        public static string GetEndTag(in string tag)
        {
            return "</" + tag + ">";
        }
    }
}
