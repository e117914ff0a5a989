using System;
using System.IO;
using System.Windows;

namespace MillenniumPCGUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static App Instance { get; private set; }

        /// <summary>
        /// The translation merged over Common/Dictionary.xaml, or null while the English texts
        /// stand alone.
        /// </summary>
        private ResourceDictionary m_languageDictionary;

        public App()
        {
            Instance = this;
        }

        /// <summary>
        /// Merges Common/Dictionary.&lt;language&gt;.xaml over Common/Dictionary.xaml, in place of
        /// the translation merged before. Where the program holds none for the language, the
        /// English texts stay.
        /// </summary>
        public void SetLanguageResourceDictionary(string language)
        {
            ResourceDictionary translation;
            try
            {
                translation = new ResourceDictionary();
                translation.Source = new Uri("Common/Dictionary." + language + ".xaml", UriKind.Relative);
            }
            catch (IOException)
            {
                translation = null;
            }

            if (m_languageDictionary != null)
                Resources.MergedDictionaries.Remove(m_languageDictionary);
            m_languageDictionary = translation;
            if (translation != null)
                Resources.MergedDictionaries.Add(translation);
        }
    }
}
