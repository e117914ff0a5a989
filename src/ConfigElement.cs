namespace MillenniumPCGUI
{
    /// <summary>
    /// How a setting's text is cast when a settings file is loaded.
    /// </summary>
    public enum ElementType
    {
        STRING,
        BOOLEAN,
        DOUBLE
    }

    /// <summary>
    /// One entry of a model's settings list: the section and key it is stored under, the type its
    /// text is cast to, and the text written when a profile lacks it.
    /// </summary>
    public class ConfigElement
    {
        public string Section { get; private set; }
        public string Key { get; private set; }
        public ElementType Type { get; private set; }
        public string DefaultValue { get; private set; }

        public ConfigElement(string section, string key, ElementType type, string defaultValue)
        {
            Section = section;
            Key = key;
            Type = type;
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// The "Section:Key" form that ParseUtl gives and GenerateUtl takes.
        /// </summary>
        public string FullKey
        {
            get { return Section + ":" + Key; }
        }
    }
}
