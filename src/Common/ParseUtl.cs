using System.Collections.Specialized;
using System.Xml;
using System.Xml.Linq;

namespace MillenniumPCGUI.Common
{
    /// <summary>
    /// Reads a settings file into an ordered dictionary, in document order. A leaf element under the
    /// root gives the key "Root:Name", an element inside a section element gives "Section:Name",
    /// and each value is the element's text.
    /// </summary>
    public class ParseUtl
    {
        private readonly string m_fileName;
        private OrderedDictionary m_parsedOd = new OrderedDictionary();

        public ParseUtl(string fileName)
        {
            m_fileName = fileName;
        }

        /// <summary>
        /// Throws when the file cannot be read, is not XML or its root element is not rootTag. The
        /// version is not checked here: callers compare it themselves.
        /// </summary>
        public void ParseDocument(string rootTag, string version)
        {
            XElement root = XDocument.Load(m_fileName).Root;
            if (root.Name.LocalName != rootTag)
                throw new XmlException("Root element is " + root.Name.LocalName + ", not " + rootTag);

            var parsed = new OrderedDictionary();
            foreach (XElement element in root.Elements())
            {
                if (element.HasElements)
                {
                    foreach (XElement field in element.Elements())
                        parsed[element.Name.LocalName + ":" + field.Name.LocalName] = field.Value;
                }
                else
                {
                    parsed[rootTag + ":" + element.Name.LocalName] = element.Value;
                }
            }
            m_parsedOd = parsed;
        }

        public OrderedDictionary getParsedOd()
        {
            return m_parsedOd;
        }
    }
}
