using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml.Linq;

namespace MillenniumPCGUI.Common
{
    /// <summary>
    /// Writes a settings file that ParseUtl reads back to the same dictionary: "Root:Name" keys
    /// become leaf elements under the root, and every other section one element, in the order its
    /// first key comes.
    /// </summary>
    public class GenerateUtl
    {
        private readonly string m_fileName;

        public GenerateUtl(string fileName)
        {
            m_fileName = fileName;
        }

        /// <summary>
        /// Errors propagate to the caller.
        /// </summary>
        public void GenerateDocument(string rootTag, OrderedDictionary data)
        {
            var root = new XElement(rootTag);
            foreach (DictionaryEntry entry in data)
            {
                string[] keys = entry.Key.ToString().Split(':');
                XElement parent = root;
                if (keys[0] != rootTag)
                {
                    parent = root.Element(keys[0]);
                    if (parent == null)
                    {
                        parent = new XElement(keys[0]);
                        root.Add(parent);
                    }
                }
                parent.Add(new XElement(keys[1], Convert.ToString(entry.Value)));
            }
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(m_fileName);
        }
    }
}
