using System.Windows.Controls;

namespace MillenniumPCGUI.View
{
    /// <summary>
    /// Interaction logic for SupportView.xaml
    /// </summary>
    public partial class SupportView : UserControl
    {
        public SupportView()
        {
            InitializeComponent();
        }
    }
}
