using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;

namespace MillenniumPCGUI.Common
{
    /// <summary>
    /// Casts settings between the text of a file and the typed values the model's list names. Only
    /// the keys of that list are kept, in both directions.
    /// </summary>
    public static class ProcessConfigData
    {
        /// <summary>
        /// BOOLEAN and DOUBLE entries are cast where their text parses, and otherwise kept as the
        /// text read. A key the file lacks stays absent, so the indexer gives null for it.
        /// </summary>
        public static OrderedDictionary CastFromXML(OrderedDictionary parsed, List<ConfigElement> stdConfig)
        {
            var result = new OrderedDictionary();
            foreach (ConfigElement element in stdConfig)
            {
                if (!parsed.Contains(element.FullKey))
                    continue;

                string text = (string)parsed[element.FullKey];
                bool boolValue;
                double doubleValue;
                if (element.Type == ElementType.BOOLEAN && bool.TryParse(text, out boolValue))
                    result[element.FullKey] = boolValue;
                else if (element.Type == ElementType.DOUBLE && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                    result[element.FullKey] = doubleValue;
                else
                    result[element.FullKey] = text;
            }
            return result;
        }

        /// <summary>
        /// One text entry for each entry of the list, in its order: the value held in data, or the
        /// entry's default where data lacks the key.
        /// </summary>
        public static OrderedDictionary CastToXML(OrderedDictionary data, List<ConfigElement> stdConfig)
        {
            var result = new OrderedDictionary();
            foreach (ConfigElement element in stdConfig)
            {
                if (data.Contains(element.FullKey))
                    result[element.FullKey] = Convert.ToString(data[element.FullKey], CultureInfo.InvariantCulture) ?? string.Empty;
                else
                    result[element.FullKey] = element.DefaultValue;
            }
            return result;
        }
    }
}
