using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MillenniumPCGUI.Common;
using MillenniumPCGUI.Model;
using MillenniumPCGUI.View;

namespace IR.MillenniumBackend
{
    /// <summary>
    /// Shows every error message of the string dictionary when a loaded profile asks for it in its
    /// Debug/ErrorMsg entry.
    /// </summary>
    public static class AppDiag
    {
        /// <summary>
        /// The last loaded profile's Debug/ErrorMsg text; "false" where it has none.
        /// </summary>
        public static string debugDisplayErrorMsg
        {
            get
            {
                var data = ConfigurationReadWrite.m_OdConfigurationData;
                string key = Constants.CONFIG_DEBUG + ":" + Constants.CONFIG_DEBUG_ERROR_MSG;
                if (data == null || data[key] == null)
                    return "false";
                return data[key].ToString();
            }
        }

        /// <summary>
        /// One message box listing every Error_ and ERROR_ message, a line each.
        /// </summary>
        public static void DebugDisplayAll()
        {
            var keys = new SortedSet<string>(StringComparer.Ordinal);
            foreach (ResourceDictionary dictionary in Application.Current.Resources.MergedDictionaries)
            {
                foreach (object key in dictionary.Keys)
                {
                    string name = key as string;
                    if (name != null && (name.StartsWith("Error_", StringComparison.Ordinal) || name.StartsWith("ERROR_", StringComparison.Ordinal)))
                        keys.Add(name);
                }
            }
            DisplayMessage.Show(string.Join(Environment.NewLine, keys.Select(DisplayMessage.FetchResourceString)), MessageBoxImage.Information);
        }
    }
}
