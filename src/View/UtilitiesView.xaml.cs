using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MillenniumPCGUI.View
{
    /// <summary>
    /// The first screen once a valid device is connected: picks the profile source the Configure
    /// screen loads, from the same sources as its Load Profile menu.
    /// </summary>
    public partial class UtilitiesView : UserControl
    {
        List<ComboBoxPairs> cbpProfileSource = new List<ComboBoxPairs>();

        public UtilitiesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each value is the ProfileOptions name, or the model name for a default profile.
        /// </summary>
        public void InitDropdown()
        {
            cbo_ProfileSource.ItemsSource = null;
            cbpProfileSource.Clear();
            cbpProfileSource.Add(new ComboBoxPairs(DisplayMessage.FetchResourceString("Utilities_FromDevice"), ConfigurationView.ProfileOptions.DEVICE.ToString()));
            cbpProfileSource.Add(new ComboBoxPairs(DisplayMessage.FetchResourceString("Utilities_FromFile"), ConfigurationView.ProfileOptions.LOCAL.ToString()));
            cbpProfileSource.Add(new ComboBoxPairs(DisplayMessage.FetchResourceString("Utilities_CX5100Default"), MainWindow.DeviceSelected.CX5100.ToString()));
            cbpProfileSource.Add(new ComboBoxPairs(DisplayMessage.FetchResourceString("Utilities_CX5500Default"), MainWindow.DeviceSelected.CX5500.ToString()));

            cbo_ProfileSource.DisplayMemberPath = "displayString";
            cbo_ProfileSource.SelectedValuePath = "displayValue";
            cbo_ProfileSource.ItemsSource = cbpProfileSource;
            cbo_ProfileSource.SelectedIndex = 0;
        }

        private void btn_Load_Click(object sender, RoutedEventArgs e)
        {
            string source = (string)cbo_ProfileSource.SelectedValue;
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

            // ChangeState creates MainWindow.configView on the first visit.
            mainWindow.ChangeState(MainWindow.ApplicationState.CONFIGURE_STATE);

            ConfigurationView.ProfileOptions option;
            if (Enum.TryParse(source, out option))
                MainWindow.configView.SwitchProfileTo(option, "");
            else
                MainWindow.configView.SwitchProfileTo(ConfigurationView.ProfileOptions.DEFAULT, source);
        }
    }
}
