/*
 * Pairs a text to show with a value string, both set by the constructor and writable afterwards.
 */
namespace MillenniumPCGUI.View
{
    public class ComboBoxPairs
    {
        public string displayString { get; set; }
        public string displayValue { get; set; }

        public ComboBoxPairs(string DisplayString, string DisplayValue)
        {
            displayString = DisplayString;
            displayValue = DisplayValue;
        }
    }
}
