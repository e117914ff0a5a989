/*
 * Lets the user edit a device configuration held in one ConfigurationModel, which is the
 * DataContext of the configuration tab, and load it from a default profile file, a user-chosen XML
 * file or a file pulled from the device through the native library. Combo boxes are filled from
 * lists of ComboBoxPairs, and their SelectionChanged handlers copy each chosen item's displayValue
 * into the model. Every successful load goes through LoadXMLFile, which refreshes the controls the
 * model does not drive, and then re-syncs the device-specific layout and tab. Apply validates the
 * model, writes it to XML and pushes it on a background worker. Static MainWindow state such as
 * currentDevice, ADMIN_PASSWORD_SET and busy_Device_Operation is read and changed along the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.InteropServices;
using Microsoft.Win32;


using MillenniumPCGUI.Common;
using MillenniumPCGUI.Model;
using IR.MillenniumBackend;

namespace MillenniumPCGUI.View
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : UserControl
    {
        /// <summary>
        /// Ordinals run from NETWORK = 0 to ADDITIONAL = 6. SelectTab has no case for DISPLAY, so
        /// asking for it ends up on the network selection through the default branch.
        /// </summary>
        public enum ConfigurationTabs : int { NETWORK = 0, TIME, DISPLAY, SOFTUPDATE, VIDEO, ADVANCED, ADDITIONAL};

        /// <summary>
        /// Each list backs one combo box. List positions are the indices that SelectComboBoxItem
        /// returns.
        /// </summary>
        List<ComboBoxPairs> cbpTimeZone;
        /// <summary>
        /// Each ComboBoxPairs item carries a displayString, which the combo shows through
        /// DisplayMemberPath, and a displayValue, which is the text stored in Configuration and
        /// compared by SelectComboBoxItem. The fields have no initializers, so they stay null until
        /// the constructor creates them.
        /// </summary>
        List<ComboBoxPairs> cbpDisplayLanguage;
        List<ComboBoxPairs> cbpUpdateTime;
        List<ComboBoxPairs> cbpUpdateInterval;
        List<ComboBoxPairs> cbpLCDBacklightOff;
        List<ComboBoxPairs> cbpColorTemperature;
        List<ComboBoxPairs> cbpLightingFrequency;
        List<ComboBoxPairs> cbpMuteButton;
        List<ComboBoxPairs> cbpUSBFixInterval;
        List<ComboBoxPairs> cbpUSBFixTOD;

        //The object that is databound to WPF configuration tab - fields
        private ConfigurationModel Configuration { get; set; }
        /// <summary>
        /// One instance serves all three XML paths: LoadXMLFile reads through it, and
        /// btn_Apply_Click and btn_Save_Click write through it. Every call is given the same
        /// Configuration object that the tab is bound to.
        /// </summary>
        private ConfigurationReadWrite ConfigurationReadWrite;

        /// <summary>
        /// Native entry point with the cdecl calling convention; the file name is marshalled as an
        /// ANSI string. btn_Apply_Click calls it on a background worker and compares the returned
        /// int against CmdLib.SUCCESSFUL_CMD and the GENERATE_XML_* constants.
        /// </summary>
        [DllImport("MillenniumBackEndDLL.dll",
        CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Ansi)]
        private static extern int pushFile(
                        string filename);


        /// <summary>
        /// Native entry point with the same calling convention and ANSI marshalling as pushFile.
        /// PullFile treats a return of 0 as success and then hands the same path to LoadXMLFile, so
        /// the file is expected at that path when 0 comes back.
        /// </summary>
        [DllImport("MillenniumBackEndDLL.dll",
        CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int pullFile(
             string tempFileName);



     [DllImport("MillenniumBackEndDLL.dll",
       CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int getDeviceType();


        public ConfigurationView()
        {
            // InitializeComponent creates the named controls from the XAML, so it has to run
            // before any of the lines below touch configTab, the combo boxes or the menu items.
            InitializeComponent();

            // Page_Loaded re-reads the connection flag every time the control is loaded, which
            // complements the change events handled in HandleConnectChange.
            Loaded += new RoutedEventHandler(Page_Loaded);

            //Initialize all values to default
            Configuration = new ConfigurationModel()
            {
                XmlVersion = Constants.DEFAULT_CONFIG_XMLVERSION,
                DeviceName = string.Empty,
                EthernetEnabled = Constants.DEFAULT_CONFIG_ETHERNETENABLED,
                DHCPEnabled = Constants.DEFAULT_CONFIG_DHCPENABLED,
                EnableEAP8021x = Constants.DEFAULT_CONFIG_ENABLEEAP8021X,
                TimeZone = Constants.DEFAULT_CONFIG_TIMEZONE,
                NTPEnabled = Constants.DEFAULT_CONFIG_NTP_ENABLED,
                NTP_URL = Constants.DEFAULT_CONFIG_NTP_URL,
                MuteButton = Constants.DEFAULT_CONFIG_MUTEACTION,
                LightingFrequency = Constants.DEFAULT_CONFIG_LIGHTINGFREQUENCY,
                Server = Constants.URL_SOFTUPDATE_SERVER_REPLACE,
                UseAutoUpdate = Constants.DEFAULT_CONFIG_USEAUTOUPDATE,
                UpdateInterval = Constants.DEFAULT_CONFIG_UPDATEINTERVAL,
                UpdateTime = Constants.DEFAULT_CONFIG_UPDATETIME,
                LCDBacklightOff = Constants.DEFAULT_CONFIG_LCDBACKLIGHTOFF,
                Language = Constants.DEFAULT_CONFIG_LANGUAGE,
                LineIn = Constants.DEFAULT_CONFIG_LINEIN,
                UsbPid = Constants.DEFAULT_CONFIG_USB_PID,
                USBFixInterval = Constants.DEFAULT_USBFIX_INTERVAL,
                USBFixTOD = Constants.DEFAULT_USBFIX_TOD,
                Renable_USB3 = Constants.DEFAULT_RENABLE_USB3
            };

            //Assign it to a member variable.
            ConfigurationReadWrite = new ConfigurationReadWrite();

            //Assign every field to the corresponding View 
            configTab.DataContext = Configuration;

            // EnableDefaults sets the Ethernet check box, puts the DHCP and EAP fields in their
            // default state, applies the CX5100 layout and selects the network tab. It runs before
            // the combo lists below exist, which works because it touches none of them.
            EnableDefaults(MainWindow.DeviceSelected.CX5100);

            // The lists have to exist before InitDropdown runs, because InitDropdown calls Clear
            // on each one and would throw a NullReferenceException on a null field.
            cbpTimeZone = new List<ComboBoxPairs>();
            cbpDisplayLanguage = new List<ComboBoxPairs>();
            cbpUpdateTime = new List<ComboBoxPairs>();
            cbpUpdateInterval = new List<ComboBoxPairs>();
            cbpLCDBacklightOff = new List<ComboBoxPairs>();
            cbpColorTemperature = new List<ComboBoxPairs>();
            cbpLightingFrequency = new List<ComboBoxPairs>();
            cbpMuteButton = new List<ComboBoxPairs>();
            cbpUSBFixInterval = new List<ComboBoxPairs>();
            cbpUSBFixTOD = new List<ComboBoxPairs>();

            tabNetwork.IsSelected = true;

            // InitDropdown fills the lists and attaches them to the combos. AssignComboBox must
            // come after it, because it looks up the model's values in those same lists; with
            // empty lists every lookup would return the fallback index 1.
            InitDropdown();
            
            AssignComboBox();


            // HandleConnectChange keeps btn_Apply and mnuLoadDevice in step with connection
            // changes that happen while this view exists.
            MainWindow.pub.RaiseConnectChangeEvent += HandleConnectChange;

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

            ResizeConfigScreen();

            // WPF can raise Loaded again each time the control re-enters the visual tree. Reading
            // MainWindow.m_bIsDeviceDisconnected here means the buttons match the current
            // connection state even when a change event arrived while the control was not loaded.
            if (MainWindow.m_bIsDeviceDisconnected)
            {
                btn_Apply.IsEnabled = false;
                mnuLoadDevice.IsEnabled = false;
            }
            else
            {
                btn_Apply.IsEnabled = true;
                mnuLoadDevice.IsEnabled = true;
            }
        }

        public void HandleConnectChange(Object sender, BoolValueEventArgs e)
        {

            // The dispatcher runs the update on the UI thread, so the handler works whichever
            // thread raises the event. BeginInvoke queues the work and returns without waiting for
            // it.
            Dispatcher.BeginInvoke(new Action(() =>
            {

                // When e.Val is true, both controls are disabled; when it is false, both are
                // enabled. This is the same mapping Page_Loaded applies to
                // m_bIsDeviceDisconnected.
                btn_Apply.IsEnabled = !e.Val;
                mnuLoadDevice.IsEnabled = !e.Val;
            }));
        }
    
        public void EnableDefaults(MainWindow.DeviceSelected deviceSelected)
        {
            // Ethernet is checked first so that the DHCP and EAP helpers below act on an enabled
            // network section. The NTP server box is enabled from the same constant that gives
            // Configuration.NTPEnabled its default, so the control and the model start out
            // agreeing.
            chk_EthernetEnabled.IsChecked = true;
            EnableDHCPControls();
            DisableEAP();
            EnableDeviceSpecTab(deviceSelected);
            SelectTab(ConfigurationTabs.NETWORK);
            txt_NTP_Server.IsEnabled = Constants.DEFAULT_CONFIG_NTP_ENABLED;
        }

        public void EnableDeviceSpecTab(MainWindow.DeviceSelected devSelected)
        {
            var bc = new BrushConverter();
            var BCinActive = (Brush)bc.ConvertFrom(Constants.MENU_DISABLED_FOREGROUND);
            var BCinProgress = (Brush)bc.ConvertFrom(Constants.MENU_INACTIVE_FOREGROUND);

            // Only the visibility and header of device-specific controls change here; the model is
            // not touched. LoadConfigDevice and LoadConfigFile call this after every successful
            // load, using MainWindow.currentDevice.
            switch (devSelected)
            {
                case MainWindow.DeviceSelected.CX5100:
                        // The Additional Settings menu item stays enabled even though it is
                        // hidden. Because it is enabled, SelectTab still resets its foreground to
                        // the inactive brush on every tab change.
                        mnu_AdditionalSettings.IsEnabled = true;
                        mnu_AdditionalSettings.Visibility = Visibility.Hidden;
                        // ToString on the enum value gives its member name, so the header reads
                        // the same text that SwitchProfileTo accepts as a device name.
                        tabHeaderText.Text = (MainWindow.DeviceSelected.CX5100).ToString();
                        chk_EnableEAP8021x.Visibility = Visibility.Visible;
                        lbl_EAP8021xIdentity.Visibility = lbl_EAP8021xPassword.Visibility = 
                            txt_EAP8021xIdentity.Visibility = txt_EAP8021xPassword.Visibility = 
                           Visibility.Visible;

                        break;
                case MainWindow.DeviceSelected.CX5500:
                        tabHeaderText.Text = (MainWindow.DeviceSelected.CX5500).ToString();
                        mnu_AdditionalSettings.IsEnabled = true;
                        mnu_AdditionalSettings.Visibility = Visibility.Visible;
                        // For CX5500 the 802.1x check box and its identity and password controls
                        // are hidden, while the Additional Settings menu item becomes visible.
                        chk_EnableEAP8021x.Visibility = Visibility.Hidden;
                        lbl_EAP8021xIdentity.Visibility = lbl_EAP8021xPassword.Visibility =
                            txt_EAP8021xIdentity.Visibility = txt_EAP8021xPassword.Visibility =
                            Visibility.Hidden;
                        break;
                // Any other DeviceSelected value leaves every control as it was.
                default:
                    break;
            }

        }

        public void SelectTab(ConfigurationTabs tabName)
        {
            var bc = new BrushConverter();
            var BCactive = (Brush)bc.ConvertFrom(Constants.MENU_ACTIVE_FOREGROUND);
            var BCinactive = (Brush)bc.ConvertFrom(Constants.MENU_INACTIVE_FOREGROUND);

            // Only enabled menu items are reset to the inactive brush, so a disabled item keeps
            // whatever foreground it already has. After the reset, the switch paints just the
            // requested item as active.
            if (mnu_Network.IsEnabled)
                mnu_Network.Foreground = BCinactive;
            if (mnu_Time.IsEnabled)
                mnu_Time.Foreground = BCinactive;
            if (mnu_SoftUpdate.IsEnabled)
                mnu_SoftUpdate.Foreground = BCinactive;
            if (mnu_Video.IsEnabled)
                mnu_Video.Foreground = BCinactive;
            if (mnu_Advanced.IsEnabled)
                mnu_Advanced.Foreground = BCinactive;
            if (mnu_AdditionalSettings.IsEnabled)
                mnu_AdditionalSettings.Foreground = BCinactive;

            switch (tabName)
            {
                case ConfigurationTabs.NETWORK:
                    // For NETWORK and TIME, the Network or Time menu item is highlighted for every
                    // device, but the matching tab is selected only for CX5100. Any other device
                    // gets the Additional Settings tab instead.
                    mnu_Network.Foreground = BCactive;
                    if (MainWindow.currentDevice == MainWindow.DeviceSelected.CX5100)
                        tabNetwork.IsSelected = true;
                    else
                        tabAdditionalSettings.IsSelected = true;
                    break;
                case ConfigurationTabs.TIME:
                    mnu_Time.Foreground = BCactive;
                    if (MainWindow.currentDevice == MainWindow.DeviceSelected.CX5100)
                        tabTimeZone.IsSelected = true;
                    else
                        tabAdditionalSettings.IsSelected = true;
                    break;
                case ConfigurationTabs.SOFTUPDATE:
                    // The software update, advanced, video and additional tabs are selected the
                    // same way for every device.
                    tabSoftwareUpdate.IsSelected = true;
                    mnu_SoftUpdate.Foreground = BCactive;
                    break;
                case ConfigurationTabs.ADVANCED:
                    tabAdvanced.IsSelected = true;
                    mnu_Advanced.Foreground = BCactive;
                    break;
                case ConfigurationTabs.VIDEO:
                    tabVideo.IsSelected = true;
                    mnu_Video.Foreground = BCactive;
                    break;
                case ConfigurationTabs.ADDITIONAL:
                    tabAdditionalSettings.IsSelected = true;
                    mnu_AdditionalSettings.Foreground = BCactive;
                    break;

                default:
                    // This branch catches DISPLAY and any value cast into the enum that has no
                    // case. It calls SelectTab again with NETWORK, which has its own case, so the
                    // recursion stops after a single extra call.
                    SelectTab(ConfigurationTabs.NETWORK);
                    break;
            }
        }

        private void mnuNetwork_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(ConfigurationTabs.NETWORK);
        }

        private void mnuTimeZone_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(ConfigurationTabs.TIME);
        }

        private void mnuDisplayOptions_Click(object sender, RoutedEventArgs e)
        {
            // Because DISPLAY falls into SelectTab's default branch, this click ends up with the
            // same result as clicking Network.
            SelectTab(ConfigurationTabs.DISPLAY);

        }

        private void mnuSoftwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(ConfigurationTabs.SOFTUPDATE);

        }

        private void mnuAdvanced_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(ConfigurationTabs.ADVANCED);

        }

        private void mnuAdditionalSettings_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(ConfigurationTabs.ADDITIONAL);

        }

        private void mnuVideo_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(ConfigurationTabs.VIDEO);
             
        }



        
        /// <summary>
        /// EnableEAP and DisableEAP toggle the identity and password boxes together with
        /// grd_Options. DisableEAP uses Collapsed rather than Hidden, so the grid gives up its
        /// layout space as well as disappearing.
        /// </summary>
        private void EnableEAP()
        {
            txt_EAP8021xIdentity.IsEnabled = true;
            txt_EAP8021xPassword.IsEnabled = true;
            grd_Options.Visibility = Visibility.Visible;
        }

        private void DisableEAP()
        {
            txt_EAP8021xIdentity.IsEnabled = false;
            txt_EAP8021xPassword.IsEnabled = false;
            grd_Options.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// DisableDHCPControls is used when DHCP is unchecked: it enables the manual address boxes
        /// and shows grd_DHCPOptions. EnableDHCPControls, called when DHCP is checked, does the
        /// reverse and collapses the grid.
        /// </summary>
        private void DisableDHCPControls()
        {
            txt_IPAddress.IsEnabled = true;
            txt_DefaultGateway.IsEnabled = true;
            txt_SubnetMask.IsEnabled = true;
            txt_PreferredDNSServer.IsEnabled = true;
            txt_AlternateDNSServer.IsEnabled = true;
            grd_DHCPOptions.Visibility = Visibility.Visible;
        }

        private void EnableDHCPControls()
        {
            txt_IPAddress.IsEnabled = false;
            txt_DefaultGateway.IsEnabled = false;
            txt_SubnetMask.IsEnabled = false;
            txt_PreferredDNSServer.IsEnabled = false;
            txt_AlternateDNSServer.IsEnabled = false;
            grd_DHCPOptions.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This assigns the items in the combobox to correct index
        /// </summary>
        private void AssignComboBox()
        {

            // These combos are driven by index rather than by binding, so this turns each stored
            // value back into a position in its backing list. It runs at construction and after
            // every successful XML load.
            cbo_DisplayLanguage.SelectedIndex = SelectComboBoxItem(Configuration.Language, cbpDisplayLanguage);
            cbo_UpdateTime.SelectedIndex = SelectComboBoxItem(Configuration.UpdateTime, cbpUpdateTime);
            // Only the time zone uses the overload with a default, so an unmatched zone falls back
            // to DEFAULT_CONFIG_TIMEZONE's position rather than to index 1.
            cbo_TimeZone.SelectedIndex = SelectComboBoxItem(Configuration.TimeZone, cbpTimeZone, Constants.DEFAULT_CONFIG_TIMEZONE);

            cbo_UpdateInterval.SelectedIndex = SelectComboBoxItem(Configuration.UpdateInterval, cbpUpdateInterval);

            //New Settings.
            cbo_LCDBacklightOff.SelectedIndex = SelectComboBoxItem(Configuration.LCDBacklightOff, cbpLCDBacklightOff);
            cbo_MuteButton.SelectedIndex = SelectComboBoxItem(Configuration.MuteButton, cbpMuteButton);
            cbo_LightingFrequency.SelectedIndex = SelectComboBoxItem(Configuration.LightingFrequency, cbpLightingFrequency);

            cbo_USBFixInterval.SelectedIndex = SelectComboBoxItem(Configuration.USBFixInterval, cbpUSBFixInterval);
            cbo_USBFixTOD.SelectedIndex = SelectComboBoxItem(Configuration.USBFixTOD, cbpUSBFixTOD);

        }

        /// <summary>
        /// Scans the list in order and returns the first index whose displayValue equals
        /// SearchString, using exact, case-sensitive string equality. If nothing matches, it
        /// returns 1, the second entry, whatever the list holds. For example, UpdateInterval "3" is
        /// found at index 4, because "-1" and "0" to "2" come first; an unlisted "9" gives 1, which
        /// is "0", Every Sunday.
        /// </summary>
        public int SelectComboBoxItem(String SearchString, List<ComboBoxPairs> cbp)
        {
            for(int i=0;i<cbp.Count; i++){
                if (SearchString == cbp[i].displayValue)
                {
                    return i;
                }
            }
            return 1;
        }

        /// <summary>
        /// Returns the first index matching SearchString as soon as it is found. While scanning, it
        /// records the last index whose displayValue equals Default. If the search never matches,
        /// it returns the recorded default index, or 1 if Default was not in the list either. For
        /// example, with values A, B, C, a search for Z with default C gives 2, and a search for B
        /// returns 1 before C is reached.
        /// </summary>
        public int SelectComboBoxItem(String SearchString, List<ComboBoxPairs> cbp, String Default)
        {
            int def = 1;
            for (int i = 0; i < cbp.Count; i++)
            {
                if (SearchString == cbp[i].displayValue)
                {
                    return i;
                }

                if (Default == cbp[i].displayValue)
                {
                    def = i;
                }
            }
            return def;
        }

        /// <summary>
        /// Initialize the value for each drop down component
        /// </summary>
        public void InitDropdown()
        {
            //Populate the dropdown for TIMEZONE
            cbo_TimeZone.ItemsSource = null;
            // Every list below follows the same pattern: detach ItemsSource, clear and refill the
            // list, set the member paths, then reattach. A List<T> raises no change notifications,
            // so the combo only sees the new items when ItemsSource is assigned again.
            cbpTimeZone.Clear();

            // Display text is looked up in the application resources by key and cast to string. A
            // key that is missing from the resources yields a null display string. The second
            // argument is the value stored in Configuration.TimeZone.
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ETC_GMTMINUS12"], "Etc/GMT+12"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_PACIFIC_MIDWAY"], "Pacific/Midway"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_ADAK"], "America/Adak"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_PACIFIC_HONOLULU"], "Pacific/Honolulu"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_ANCHORAGE"], "America/Anchorage"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_BAJA"], "Mexico/BajaNorte"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_PST"], "PST8PDT"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_MAZATLAN"], "America/Mazatlan"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_PHOENIX"], "America/Phoenix"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_MST"], "MST7MDT"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_GUATEMALA"], "America/Guatemala"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_MONTERREY"], "America/Monterrey"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_REGINA"], "America/Regina"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_CST"], "CST6CDT"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_INDIANAPOLIS"], "America/Indianapolis"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_LIMA"], "America/Lima"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EST"], "EST5EDT"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_CARACAS"], "America/Caracas"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_SANTIAGO"], "America/Santiago"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_CANADA_ATLANTIC"], "Canada/Atlantic"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_CANADA_NEWFOUNDLAND"], "Canada/Newfoundland"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_CORDOBA"], "America/Cordoba"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_GODTHAB"], "America/Godthab"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_SAO__PAULO"], "America/Sao//Paulo"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AMERICA_NORONHA"], "America/Noronha"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ATLANTIC_AZORES"], "Atlantic/Azores"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ATLANTIC_CAPE__VERDE"], "Atlantic/Cape//Verde"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AFRICA_CASABLANCA"], "Africa/Casablanca"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_LONDON"], "Europe/London"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AFRICA_BANGUI"], "Africa/Bangui"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_AMSTERDAM"], "Europe/Amsterdam"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_BELGRADE"], "Europe/Belgrade"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_PARIS"], "Europe/Paris"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_PRAGUE"], "Europe/Prague"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_ROME"], "Europe/Rome"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_WARSAW"], "Europe/Warsaw"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AFRICA_HARARE"], "Africa/Harare"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_JERUSALEM"], "Asia/Jerusalem"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EGYPT"], "Egypt"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_ATHENS"], "Europe/Athens"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_BUCHAREST"], "Europe/Bucharest"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_HELSINKI"], "Europe/Helsinki"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_SOFIA"], "Europe/Sofia"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AFRICA_NAIROBI"], "Africa/Nairobi"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_BAGHDAD"], "Asia/Baghdad"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_KUWAIT"], "Asia/Kuwait"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_EUROPE_MOSCOW"], "Europe/Moscow"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_IRAN"], "Iran"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_BAKU"], "Asia/Baku"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_MUSCAT"], "Asia/Muscat"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_KABUL"], "Asia/Kabul"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_KARACHI"], "Asia/Karachi"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_YEKATERINBURG"], "Asia/Yekaterinburg"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_CALCUTTA"], "Asia/Calcutta"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_MUMBAI"], "Asia/Mumbai"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_KATMANDU"], "Asia/Katmandu"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_COLOMBO"], "Asia/Colombo"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_DHAKA"], "Asia/Dhaka"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_NOVOSIBIRSK"], "Asia/Novosibirsk"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_RANGOON"], "Asia/Rangoon"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_BANGKOK"], "Asia/Bangkok"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_KRASNOYARSK"], "Asia/Krasnoyarsk"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_HONG__KONG"], "Asia/Hong//Kong"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_SINGAPORE"], "Asia/Singapore"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_TAIPEI"], "Asia/Taipei"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_ULAANBAATAR"], "Asia/Ulaanbaatar"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AUSTRALIA_PERTH"], "Australia/Perth"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_SEOUL"], "Asia/Seoul"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_YAKUTSK"], "Asia/Yakutsk"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_JAPAN"], "Japan"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AUSTRALIA_ADELAIDE"], "Australia/Adelaide"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AUSTRALIA_DARWIN"], "Australia/Darwin"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_VLADIVOSTOK"], "Asia/Vladivostok"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AUSTRALIA_BRISBANE"], "Australia/Brisbane"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AUSTRALIA_HOBART"], "Australia/Hobart"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_AUSTRALIA_SYDNEY"], "Australia/Sydney"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_PACIFIC_GUAM"], "Pacific/Guam"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_ASIA_MAGADAN"], "Asia/Magadan"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_PACIFIC_AUCKLAND"], "Pacific/Auckland"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_PACIFIC_FIJI"], "Pacific/Fiji"));
            cbpTimeZone.Add(new ComboBoxPairs((string)Application.Current.Resources["TIMEZONE_PACIFIC_TONGATAPU"], "Pacific/Tongatapu"));

            // These paths are resolved by name at runtime, so they must match the ComboBoxPairs
            // member names exactly. A rename would not be caught by the compiler.
            cbo_TimeZone.DisplayMemberPath = "displayString";
            cbo_TimeZone.SelectedValuePath = "displayValue";

            cbo_TimeZone.ItemsSource = cbpTimeZone;



            //Populate the dropdown for Language
            cbpDisplayLanguage.Clear();
            cbo_DisplayLanguage.ItemsSource = null;
            // Unlike the other lists, language labels come from Constants rather than from the
            // resources. The stored values are culture tags such as "en-US", and AssignComboBox
            // matches Configuration.Language against them.
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_SimplifiedChinese, "zh-CN"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_TraditionalChinese, "zh-TW"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_English, "en-US"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_French, "fr-FR"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_German, "de-DE"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_Italian, "it-IT"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_Japanese, "ja-JP"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_Korean, "ko-KR"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_Portuguese, "pt-BR"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_Russian, "ru-RU"));
            cbpDisplayLanguage.Add(new ComboBoxPairs(Constants.language_Spanish, "es-ES"));

            cbo_DisplayLanguage.DisplayMemberPath = "displayString";
            cbo_DisplayLanguage.SelectedValuePath = "displayValue";

            cbo_DisplayLanguage.ItemsSource = cbpDisplayLanguage;

           

            //Populate the dropdown for UpdateTime
            cbpUpdateTime.Clear();
            cbo_UpdateTime.ItemsSource = null;
            // UpdateTime values are hours after midnight written as decimal strings, in 30-minute
            // steps from "0" to "23.5" (48 entries). For example, 1:30 PM is stored as "13.5".
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_00_AM"], "0"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_30_AM"], "0.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_00_AM"], "1"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_30_AM"], "1.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_00_AM"], "2"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_30_AM"], "2.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_00_AM"], "3"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_30_AM"], "3.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_00_AM"], "4"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_30_AM"], "4.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_00_AM"], "5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_30_AM"], "5.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_00_AM"], "6"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_30_AM"], "6.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_00_AM"], "7"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_30_AM"], "7.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_00_AM"], "8"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_30_AM"], "8.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_00_AM"], "9"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_30_AM"], "9.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_00_AM"], "10"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_30_AM"], "10.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_00_AM"], "11"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_30_AM"], "11.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_00_PM"], "12"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_30_PM"], "12.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_00_PM"], "13"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_30_PM"], "13.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_00_PM"], "14"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_30_PM"], "14.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_00_PM"], "15"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_30_PM"], "15.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_00_PM"], "16"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_30_PM"], "16.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_00_PM"], "17"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_30_PM"], "17.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_00_PM"], "18"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_30_PM"], "18.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_00_PM"], "19"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_30_PM"], "19.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_00_PM"], "20"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_30_PM"], "20.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_00_PM"], "21"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_30_PM"], "21.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_00_PM"], "22"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_30_PM"], "22.5"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_00_PM"], "23"));
            cbpUpdateTime.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_30_PM"], "23.5"));

            cbo_UpdateTime.DisplayMemberPath = "displayString";
            cbo_UpdateTime.SelectedValuePath = "displayValue";

            cbo_UpdateTime.ItemsSource = cbpUpdateTime;



            //Populate the dropdown for LCDBackLight Off
            cbpLCDBacklightOff.Clear();
            cbo_LCDBacklightOff.ItemsSource = null;
            // Each stored value is the number that appears in its resource key, kept as a string.
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_1"], "1"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_5"], "5"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_10"], "10"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_20"], "20"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_30"], "30"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_45"], "45"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_60"], "60"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_120"], "120"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_180"], "180"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_240"], "240"));
            cbpLCDBacklightOff.Add(new ComboBoxPairs((string)Application.Current.Resources["lcdBacklightOffArray_300"], "300"));

            cbo_LCDBacklightOff.DisplayMemberPath = "displayString";
            cbo_LCDBacklightOff.SelectedValuePath = "displayValue";

            cbo_LCDBacklightOff.ItemsSource = cbpLCDBacklightOff;


            //Populate the dropdown for LightingFrequncy
            cbpLightingFrequency.Clear();
            cbo_LightingFrequency.ItemsSource = null;
            // Values are matched by exact string, including spaces, case and parentheses. The
            // resource key and the stored value are spelled differently, so neither can be built
            // from the other.
            cbpLightingFrequency.Add(new ComboBoxPairs((string)Application.Current.Resources["lightingFrequencyArray_50Hz"], "50hz"));
            cbpLightingFrequency.Add(new ComboBoxPairs((string)Application.Current.Resources["lightingFrequencyArray_50hz-30fps(East Japan)"], "50hz-30 fps(East Japan)"));
            cbpLightingFrequency.Add(new ComboBoxPairs((string)Application.Current.Resources["lightingFrequencyArray_60Hz"], "60hz"));

            cbo_LightingFrequency.DisplayMemberPath = "displayString";
            cbo_LightingFrequency.SelectedValuePath = "displayValue";

            cbo_LightingFrequency.ItemsSource = cbpLightingFrequency;


            //Populate the dropdown for MuteButton
            cbpMuteButton.Clear();
            cbo_MuteButton.ItemsSource = null;
            // Only "Audio_Only" and "Audio_Video" are offered; any other stored value makes
            // SelectComboBoxItem fall back to index 1, which is Audio_Video.
            cbpMuteButton.Add(new ComboBoxPairs((string)Application.Current.Resources["muteButtonArray_Audio_Only"], "Audio_Only"));
            cbpMuteButton.Add(new ComboBoxPairs((string)Application.Current.Resources["muteButtonArray_Audio_Video"], "Audio_Video"));

            cbo_MuteButton.DisplayMemberPath = "displayString";
            cbo_MuteButton.SelectedValuePath = "displayValue";

            cbo_MuteButton.ItemsSource = cbpMuteButton;

            //Populate the dropdown for UpdateInterval
            cbpUpdateInterval.Clear();
            cbo_UpdateInterval.ItemsSource = null;
            // "-1" means never. "0" to "6" are the days from Sunday to Saturday, in list order.
            // cbo_UpdateInterval_SelectionChanged treats "-1" specially and turns automatic update
            // off.
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_Never"], "-1"));
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_EverySunday"], "0"));
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_EveryMonday"], "1"));
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_EveryTuesday"], "2"));
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_EveryWednesday"], "3"));
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_EveryThursday"], "4"));
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_EveryFriday"], "5"));
            cbpUpdateInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_EverySaturday"], "6"));

            cbo_UpdateInterval.DisplayMemberPath = "displayString";
            cbo_UpdateInterval.SelectedValuePath = "displayValue";

            cbo_UpdateInterval.ItemsSource = cbpUpdateInterval;

            //Populate the dropdown for USBFixInterval
            cbpUSBFixInterval.Clear();
            cbo_USBFixInterval.ItemsSource = null;
            // Intervals are stored in seconds, calculated as days × 86400; for example, 3 days
            // gives 259200. The Never entry reuses the update interval resource key and stores
            // "-1", which cbo_USBFixInterval_SelectionChanged uses to disable the time-of-day
            // combo.
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["updateIntervalArray_Never"], "-1"));
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["usbFixInterval_1Day"], "86400"));
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["usbFixInterval_2Day"], "172800"));
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["usbFixInterval_3Day"], "259200"));
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["usbFixInterval_4Day"], "345600"));
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["usbFixInterval_5Day"], "432000"));
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["usbFixInterval_6Day"], "518400"));
            cbpUSBFixInterval.Add(new ComboBoxPairs((string)Application.Current.Resources["usbFixInterval_7Day"], "604800"));

            cbo_USBFixInterval.DisplayMemberPath = "displayString";
            cbo_USBFixInterval.SelectedValuePath = "displayValue";

            cbo_USBFixInterval.ItemsSource = cbpUSBFixInterval;

            //Populate the dropdown for USBFixTOD
            cbpUSBFixTOD.Clear();
            cbo_USBFixTOD.ItemsSource = null;
            // Unlike UpdateTime, these values are seconds after midnight, calculated as index ×
            // 1800. For example, 2:30 PM is index 29, giving 52200. The list has 48 entries, so
            // the last one is 84600.
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_00_AM"], "0"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_30_AM"], "1800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_00_AM"], "3600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_30_AM"], "5400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_00_AM"], "7200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_30_AM"], "9000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_00_AM"], "10800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_30_AM"], "12600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_00_AM"], "14400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_30_AM"], "16200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_00_AM"], "18000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_30_AM"], "19800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_00_AM"], "21600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_30_AM"], "23400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_00_AM"], "25200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_30_AM"], "27000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_00_AM"], "28800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_30_AM"], "30600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_00_AM"], "32400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_30_AM"], "34200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_00_AM"], "36000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_30_AM"], "37800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_00_AM"], "39600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_30_AM"], "41400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_00_PM"], "43200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_12_30_PM"], "45000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_00_PM"], "46800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_01_30_PM"], "48600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_00_PM"], "50400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_02_30_PM"], "52200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_00_PM"], "54000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_03_30_PM"], "55800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_00_PM"], "57600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_04_30_PM"], "59400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_00_PM"], "61200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_05_30_PM"], "63000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_00_PM"], "64800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_06_30_PM"], "66600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_00_PM"], "68400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_07_30_PM"], "70200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_00_PM"], "72000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_08_30_PM"], "73800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_00_PM"], "75600"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_09_30_PM"], "77400"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_00_PM"], "79200"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_10_30_PM"], "81000"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_00_PM"], "82800"));
            cbpUSBFixTOD.Add(new ComboBoxPairs((string)Application.Current.Resources["timeArray_11_30_PM"], "84600"));

            cbo_USBFixTOD.DisplayMemberPath = "displayString";
            cbo_USBFixTOD.SelectedValuePath = "displayValue";

            cbo_USBFixTOD.ItemsSource = cbpUSBFixTOD;

        }



        #region Event Handlers

        private void cbo_TimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each SelectionChanged handler copies the chosen item's displayValue into the model,
            // since these combos have no value binding. The cast assumes SelectedItem is a
            // ComboBoxPairs from the list assigned in InitDropdown.
            Configuration.TimeZone = ((ComboBoxPairs)cbo_TimeZone.SelectedItem).displayValue;
        }

        private void txt_EAP8021xPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // PasswordBox.Password is not a dependency property and cannot be data-bound, so the
            // model is updated here by hand. LoadXMLFile copies the value the other way after a
            // load.
            Configuration.EAP8021xPassword = txt_EAP8021xPassword.Password;
        }

        private void cbo_DisplayLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Configuration.Language = ((ComboBoxPairs)cbo_DisplayLanguage.SelectedItem).displayValue;
        }

        private void cbo_UpdateTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             Configuration.UpdateTime = ((ComboBoxPairs)cbo_UpdateTime.SelectedItem).displayValue;
        }

        private void cbo_LCDBacklightOff_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Configuration.LCDBacklightOff = ((ComboBoxPairs)cbo_LCDBacklightOff.SelectedItem).displayValue;
        }

        private void cbo_MuteButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Configuration.MuteButton = ((ComboBoxPairs)cbo_MuteButton.SelectedItem).displayValue;
        }

        private void cbo_LightingFrequncy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Configuration.LightingFrequency = ((ComboBoxPairs)cbo_LightingFrequency.SelectedItem).displayValue;
        }


        private void cbo_UpdateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Besides storing the interval, this handler is the place that sets UseAutoUpdate from
            // the selection. ValidateFields checks the update server, interval and time only when
            // UseAutoUpdate is true.
            String res = ((ComboBoxPairs)cbo_UpdateInterval.SelectedItem).displayValue;
            Configuration.UpdateInterval = res;

            // With "-1", the update time combo is disabled and the warning text is hidden. Any
            // other value enables the combo and shows the warning.
            if (res == "-1")
            {
                cbo_UpdateTime.IsEnabled = false;
                Configuration.UseAutoUpdate = false;
                txt_SUwarning.Visibility = Visibility.Hidden;
            }
            else
            {
                cbo_UpdateTime.IsEnabled = true;
                Configuration.UseAutoUpdate = true;
                txt_SUwarning.Visibility = Visibility.Visible;
            }

        }

        private void cbo_USBFixInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Configuration.USBFixInterval = ((ComboBoxPairs)cbo_USBFixInterval.SelectedItem).displayValue;
            // "-1" disables the time-of-day combo; any interval in seconds enables it. The stored
            // USBFixTOD value stays as it is either way.
            if (Configuration.USBFixInterval.Equals("-1"))
                cbo_USBFixTOD.IsEnabled = false;
            else
                cbo_USBFixTOD.IsEnabled = true;
        }

        private void cbo_USBFixTOD_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Configuration.USBFixTOD = ((ComboBoxPairs)cbo_USBFixTOD.SelectedItem).displayValue;
        }

        private void chk_EthernetEnabled_Handler(object sender, RoutedEventArgs e)
        {
            // When Ethernet is turned on, the DHCP and EAP sections are restored from their own
            // check boxes, so earlier choices come back unchanged.
            if (chk_EthernetEnabled.IsChecked == true)
            {
                chk_DHCPEnabled.IsEnabled = true;
                chk_EnableEAP8021x.IsEnabled = true;

                if (chk_DHCPEnabled.IsChecked == true)
                    EnableDHCPControls();
                else
                    DisableDHCPControls();

                if (chk_EnableEAP8021x.IsChecked == true)
                    EnableEAP();
                else
                    DisableEAP();
            }
            else
            {
                // When Ethernet is turned off, only IsEnabled changes. The DHCP and EAP grids keep
                // their current visibility, and the model values stay as they are.
                chk_DHCPEnabled.IsEnabled = false;
                txt_IPAddress.IsEnabled = false;
                txt_DefaultGateway.IsEnabled = false;
                txt_SubnetMask.IsEnabled = false;
                txt_PreferredDNSServer.IsEnabled = false;
                txt_AlternateDNSServer.IsEnabled = false;

                //Disable EAP
                chk_EnableEAP8021x.IsEnabled = false;
                txt_EAP8021xIdentity.IsEnabled = false;
                txt_EAP8021xPassword.IsEnabled = false;
            }
        }



        private void chk_NTPEnabled_Checked(object sender, RoutedEventArgs e)
        {
            // The NTP handlers write the model flag directly and enable or disable the server box
            // to match it.
            Configuration.NTPEnabled = true;
            txt_NTP_Server.IsEnabled = true;
        }

        private void chk_NTPEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
            Configuration.NTPEnabled = false;
            txt_NTP_Server.IsEnabled = false;
        }

        private void chk_DHCPEnabled_Checked(object sender, RoutedEventArgs e)
        {
            // The DHCP and EAP check box handlers adjust only the controls; none of them writes to
            // Configuration.
            EnableDHCPControls();
        }

        private void chk_DHCPEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
            DisableDHCPControls();
        }

        private void chk_EnableEAP8021x_Checked(object sender, RoutedEventArgs e)
        {
            EnableEAP();
        }

        private void chk_EnableEAP8021x_Unchecked(object sender, RoutedEventArgs e)
        {
            DisableEAP();
        }
        #endregion
        /// <summary>
        /// Checks run in a fixed order, and the first failure ends the check: it shows a
        /// resource-keyed message, moves to the tab that holds the field, focuses the field where
        /// there is one and returns false. Only the model is read here, never the controls.
        /// </summary>
        private Boolean ValidateFields()
        {
            //DHCPEnabled false, EthernetEnable true
            if (!Configuration.DHCPEnabled && Configuration.EthernetEnabled)
            {
                // Static addressing is checked only when Ethernet is on and DHCP is off. For each
                // of the five addresses, an empty value is reported before an IPv4 format check,
                // so the two cases give different messages.
                if (CommonFunctions.IsEmptyString(Configuration.IPAddress))
                {
                    DisplayMessage.Show("Error_IPADDRESS_BLANK");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_IPAddress.Focus();
                    return false;
                }
                else if (!CommonFunctions.IsIPv4(Configuration.IPAddress))
                {
                    DisplayMessage.Show("Error_IPADDRESS_INVALID");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_IPAddress.Focus();
                    return false;
                }

                if (CommonFunctions.IsEmptyString(Configuration.DefaultGateway))
                {
                    DisplayMessage.Show("Error_DEFAULTGATEWAY_BLANK");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_DefaultGateway.Focus();
                    return false;
                }
                else if (!CommonFunctions.IsIPv4(Configuration.DefaultGateway))
                {
                    DisplayMessage.Show("Error_DEFAULTGATEWAY_INVALID");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_DefaultGateway.Focus();
                    return false;
                }

                if (CommonFunctions.IsEmptyString(Configuration.SubnetMask))
                {
                    DisplayMessage.Show("Error_SUBNETMASK_BLANK");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_SubnetMask.Focus();
                    return false;
                }
                else if (!CommonFunctions.IsIPv4(Configuration.SubnetMask))
                {
                    DisplayMessage.Show("Error_SUBNETMASK_INVALID");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_SubnetMask.Focus();
                    return false;
                }

                if (CommonFunctions.IsEmptyString(Configuration.PreferredDNSServer))
                {
                    DisplayMessage.Show("Error_PREFERREDDNS_BLANK");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_PreferredDNSServer.Focus();
                    return false;
                }
                else if (!CommonFunctions.IsIPv4(Configuration.PreferredDNSServer))
                {
                    DisplayMessage.Show("Error_PREFERREDDNS_INVALID");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_PreferredDNSServer.Focus();
                    return false;
                }

                if (CommonFunctions.IsEmptyString(Configuration.AlternateDNSServer))
                {
                    DisplayMessage.Show("Error_ALTERNATEDNS_BLANK");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_AlternateDNSServer.Focus();
                    return false;
                }
                else if (!CommonFunctions.IsIPv4(Configuration.AlternateDNSServer))
                {
                    DisplayMessage.Show("Error_ALTERNATEDNS_INVALID");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_AlternateDNSServer.Focus();
                    return false;
                }
            }

            if (Configuration.EnableEAP8021x && Configuration.EthernetEnabled)
            {
                // Only the identity is required for 802.1x; the password is not checked.
                if (CommonFunctions.IsEmptyString(Configuration.EAP8021xIdentity))
                {
                    DisplayMessage.Show("Error_EAPIDENTITY_BLANK");
                    SelectTab(ConfigurationTabs.NETWORK);
                    txt_EAP8021xIdentity.Focus();
                    return false;
                }
            }

            if (Configuration.NTPEnabled)
            {
                // RelativeOrAbsolute means a value without a scheme is accepted, as long as it is
                // a well-formed relative URI.
                if (!Uri.IsWellFormedUriString(Configuration.NTP_URL, UriKind.RelativeOrAbsolute))
                {
                    DisplayMessage.Show("Error_INVALID_URL");
                    SelectTab(ConfigurationTabs.TIME);
                    txt_NTP_Server.Focus();
                    return false;
                }
            }


            if (Configuration.UseAutoUpdate)
            {
                // Server, interval and time each have to be non-empty when automatic update is on.
                if (CommonFunctions.IsEmptyString(Configuration.Server))
                {
                    DisplayMessage.Show("Error_SERVER_BLANK");
                    SelectTab(ConfigurationTabs.SOFTUPDATE);
                    txt_Server.Focus();
                    return false;
                }
                if (CommonFunctions.IsEmptyString(Configuration.UpdateInterval))
                {
                    DisplayMessage.Show("Error_UPDATEINTERVAL_BLANK");
                    SelectTab(ConfigurationTabs.SOFTUPDATE);
                    return false;
                }
                if (CommonFunctions.IsEmptyString(Configuration.UpdateTime))
                {
                    DisplayMessage.Show("Error_UPDATETIME_BLANK");
                    SelectTab(ConfigurationTabs.SOFTUPDATE);
                    return false;
                }

                // Automatic update also requires Ethernet. This error moves to the network tab but
                // focuses no field.
                if (!Configuration.EthernetEnabled)
                {
                    DisplayMessage.Show("Error_ETHERNET_DISABLED");
                    SelectTab(ConfigurationTabs.NETWORK);
                    return false;
                }
            }

            return true;
        }

        public void ResizeConfigScreen(){
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        }

        public String PullFile()
        {

            // The pulled file goes to FILE_XML_DEVICE under the application data directory, so its
            // location depends on MainWindow.APPDATA_DIRECTORY.
            String outputPath = Constants.FILE_XML_DEVICE;
            outputPath = Path.Combine(MainWindow.APPDATA_DIRECTORY, outputPath);
            try
            {
                // PullFile has three kinds of result: the sentinel "WRITEPERMISSIONFAILED", an
                // empty string, or the output path. LoadConfigDevice handles each one differently.
                if (!CommonFunctions.HasWritePermissionOnDir(MainWindow.APPDATA_DIRECTORY))
                {
                    return "WRITEPERMISSIONFAILED";
                }
                int success = ConfigurationView.pullFile(outputPath);
                switch (success)
                {
                    // A native return of 0 is the only success. Every other code, whether listed
                    // or not, collapses to an empty string.
                    case 0:
                        return outputPath;
                    case 1:
                    case 3:
                    case 4:
                    default:
                        return string.Empty;
                }
            }
            catch
            {
                // Any exception from the permission check or the native call, such as a
                // DllNotFoundException, is turned into the same empty result as a failed pull.
                return string.Empty;
            }
        }

        /// <summary>
        /// DEFAULT loads a bundled profile for a device model, LOCAL asks the user for an XML file,
        /// and DEVICE pulls the configuration from the connected device.
        /// </summary>
        public enum ProfileOptions: int { DEFAULT, LOCAL, DEVICE};

        public void SwitchProfileTo(ProfileOptions profileOptions, String devSelected)
        {
            string path = "";
            // An empty device name falls back to "CX5100".
            String selectedDevice = "CX5100";
            if (!CommonFunctions.IsEmptyString(devSelected))
                selectedDevice = devSelected;


            switch (profileOptions)
            {
                case ProfileOptions.DEFAULT:
                    if (!CommonFunctions.IsEmptyString(selectedDevice))
                    {
                        // Device names are matched exactly. Any name other than "CX5500" loads the
                        // CX5100 profile. MainWindow.currentDevice is changed here, before the
                        // file's existence is checked, so it changes even when the file turns out
                        // to be missing.
                        switch (selectedDevice)
                        {
                            case "CX5100":
                                MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100;
                                path = Constants.FILE_DEFAULT_5100;
                                break;

                            case "CX5500":
                                MainWindow.currentDevice = MainWindow.DeviceSelected.CX5500;
                                path = Constants.FILE_DEFAULT_5500;
                                break;

                            default:
                                MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100;
                                path = Constants.FILE_DEFAULT_5100;
                                break;
                        }


                        // Default profile files are looked up relative to CURRENT_DIRECTORY. A
                        // missing one is reported, since the fallback would ask for it again.
                        path = Path.Combine(MainWindow.CURRENT_DIRECTORY, path);

                        if (File.Exists(path))
                        {
                            LoadConfigFile(path);
                        }
                        else
                        {
                            DisplayMessage.Show(DisplayMessage.FetchResourceString("Error_MISSINGFILE") + " : " + path, MessageBoxImage.Hand);
                        }
                    }
                    else
                    {
                        DisplayMessage.Show("Error_DEVICE_NOT_SELECTED");
                    }
                    break;

                case ProfileOptions.LOCAL:

                    // The dialog starts with the name DefaultConfig and shows only .xml files.
                    OpenFileDialog fileDialog = new OpenFileDialog();
                    fileDialog.FileName = "DefaultConfig";
                    fileDialog.DefaultExt = ".xml";
                    fileDialog.Filter = "XML Configuration files (.xml)|*.xml";

                    // ShowDialog returns a nullable bool; cancelling gives false, and then nothing
                    // is loaded. In this case currentDevice is not changed, so LoadConfigFile
                    // applies the layout of whichever device was current before.
                    if (fileDialog.ShowDialog().Value)
                    {

                        //Process only when there's a valid path.
                        LoadConfigFile(fileDialog.FileName);

                    }
                    break;

                case ProfileOptions.DEVICE:

                    LoadConfigDevice();

                    break;
            }
        }

        public void LoadConfigDevice()
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            int devSelectionStatus = -1;

            // IsModelType returns an int code. Only the CX5100 and CX5500 codes continue to the
            // pull; unknown, -1 and any other code show a message and return.
            devSelectionStatus = MainWindow.IsModelType();

            switch (devSelectionStatus)
            {
                case Constants.DEVICE_MODEL_UNKNOWN:
                    DisplayMessage.Show("ERROR_CONFIG_FROM_MODEL");
                    return;
                    
                case Constants.DEVICE_MODEL_CX5100:
                        MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100;
                        break;
                    
                case Constants.DEVICE_MODEL_CX5500:
                        MainWindow.currentDevice = MainWindow.DeviceSelected.CX5500;
                        break;

                // C# rejects duplicate case labels, so neither DEVICE_MODEL_* constant used above
                // can equal -1.
                case -1:
                    DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED", devSelectionStatus);
                         return;

                default:
                    DisplayMessage.Show("ERROR_CONFIG_FROM_MODEL");
                    return;

            }

            // The password dialog may leave ADMIN_PASSWORD_SET false, for instance if the user
            // backs out of it. That is why the flag is checked again below, and a false flag leads
            // to loading the default profile.
            if (!MainWindow.ADMIN_PASSWORD_SET)
            {
                PasswordDialog.GetPassword();
            }

            if (MainWindow.ADMIN_PASSWORD_SET)
            {
                String url = String.Empty;

                try
                {
                    // PullFile is reached through MainWindow.configView rather than this. Any
                    // exception is turned into an empty url, which is then handled like a failed
                    // pull.
                    url = MainWindow.configView.PullFile();
                }
                catch
                {
                    url = string.Empty;
                }


                if (!CommonFunctions.IsEmptyString(url))
                {
                    bool resLoad = false;

                    switch (url)
                    {
                        // A write-permission failure only shows a message; it does not fall back
                        // to the default profile the way an empty result does.
                        case "WRITEPERMISSIONFAILED":
                            DisplayMessage.Show("Error_WRITE_PERMISSION_FAIL");
                            break;
                        default:
                            resLoad = MainWindow.configView.LoadXMLFile(url);

                            if (resLoad)
                            {
                                try
                                {
                                    // The pulled file is a temporary copy, so it is deleted only
                                    // after a successful load. If the delete fails, a debug line
                                    // is written and the load still counts.
                                    System.IO.File.Delete (url);
                                }
                                catch
                                {
                                    System.Diagnostics.Debug.WriteLine("ERROR : Unable to delete XML file from Device");
                                }
                                // This is the same post-load sequence that LoadConfigFile uses:
                                // device-specific layout, hyperlink style, network tab, then the
                                // configure state.
                                MainWindow.configView.EnableDeviceSpecTab(MainWindow.currentDevice);
                                mainWindow.Configure_Hyperlink.Style = mainWindow.Hyperlink_ONStyle;
                                MainWindow.configView.SelectTab(ConfigurationView.ConfigurationTabs.NETWORK);
                                
                                mainWindow.ChangeState(MainWindow.ApplicationState.CONFIGURE_STATE);
                            }
                            else
                            {
                                HandleDeviceConfigFetchFailure();
                            }
                            break;
                    }

                   
                }
                else
                {
                    // An empty url means the pull failed or threw, so the default profile for the
                    // detected model is loaded instead.
                    HandleDeviceConfigFetchFailure();
                }

            }
            else
            {
                HandleDeviceConfigFetchFailure();
            }
        }

        public void LoadConfigFile(String fileName)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

            // An empty name or a path that does not exist skips loading entirely and goes to the
            // default-profile fallback.
            if (!CommonFunctions.IsEmptyString(fileName) && File.Exists(fileName))
            {
                // A file that fails to load has already shown its message; the screen is left as
                // it was.
                if (!MainWindow.configView.LoadXMLFile(fileName))
                    return;
                MainWindow.configView.EnableDeviceSpecTab(MainWindow.currentDevice);
                mainWindow.Configure_Hyperlink.Style = mainWindow.Hyperlink_ONStyle;
                MainWindow.configView.SelectTab(ConfigurationView.ConfigurationTabs.NETWORK);
            
                mainWindow.ChangeState(MainWindow.ApplicationState.CONFIGURE_STATE);

                // When AppDiag.debugDisplayErrorMsg is exactly "true" (case-sensitive), every
                // collected diagnostic is displayed after the load.
                if (AppDiag.debugDisplayErrorMsg.Equals("true")) AppDiag.DebugDisplayAll();
            } 
            else
            {
                // The fallback loads a DEFAULT profile. Because SwitchProfileTo calls
                // LoadConfigFile for a default file only when that file exists, the fallback
                // cannot lead straight back here through a missing default file.
                HandleDeviceConfigFetchFailure();    
            }
        }

        /// <summary>
        /// Parses the XML file and sends back a flag to indicate successful loaded or not.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public Boolean LoadXMLFile(String filePath)
        {
            // LoadConfigXMLFile is given the bound Configuration object itself. On success, the
            // two kinds of controls the bindings do not update are refreshed: the password box and
            // the index-driven combos.
            Boolean isLoadSuccessful = false;

            try
            {
                isLoadSuccessful = this.ConfigurationReadWrite.LoadConfigXMLFile(filePath, Configuration);

                if (isLoadSuccessful)
                {
                    txt_EAP8021xPassword.Password = Configuration.EAP8021xPassword;
                    AssignComboBox();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (IOException)
            {
                // An IOException gives a load-error message. Any other exception gives an
                // invalid-data message and writes the exception text to the debug output. A plain
                // false from the reader returns without any message here.
                DisplayMessage.Show("Error_LOAD_ERROR");
                return false;

            }
            catch (Exception ex)
            {
                DisplayMessage.Show("Error_INVALID_DATA");
                System.Diagnostics.Debug.Write(ex.ToString());
                return false;
            }
        }

        private void HandleDeviceConfigFetchFailure()
        {

            int devSelectionStatus = -1;
            SplashForm spForm;

            // The model is queried again here, so the default profile follows the device that is
            // attached now.
            devSelectionStatus = MainWindow.IsModelType();


            // While a device is connected, its model chooses both currentDevice and the text of
            // the SplashForm. Any code other than CX5500 is treated as CX5100.
            if (! MainWindow.m_bIsDeviceDisconnected)
            {
                switch (devSelectionStatus)
                {
                    case Constants.DEVICE_MODEL_CX5100:
                            MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100;
                            spForm = new SplashForm(DisplayMessage.FetchResourceString("CX5100_LoadDefault"));
                            break;

                    case Constants.DEVICE_MODEL_CX5500:
                            MainWindow.currentDevice = MainWindow.DeviceSelected.CX5500;
                            spForm = new SplashForm(DisplayMessage.FetchResourceString("CX5500_LoadDefault"));
                            break;

                    default:
                            MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100;
                            spForm = new SplashForm (DisplayMessage.FetchResourceString ("CX5100_LoadDefault"));
                            break;
                }

                
                 // ToString on the enum gives "CX5100" or "CX5500", which are exactly the names
                 // SwitchProfileTo's DEFAULT branch matches.
                 SwitchProfileTo(ConfigurationView.ProfileOptions.DEFAULT, (MainWindow.currentDevice).ToString());

             }
            else //If the device is not detected well then load the CX5100 file.
            {

                // When the device is disconnected, the CX5100 profile is loaded whatever device
                // was current. Loading it also sets currentDevice to CX5100 inside
                // SwitchProfileTo.
                SwitchProfileTo(ConfigurationView.ProfileOptions.DEFAULT, "CX5100");

                
                 spForm = new SplashForm(DisplayMessage.FetchResourceString("CX5100_LoadDefault"));

            }
        }


        #region Configuration Events
        /// <summary>
        /// Opens the profile menu of the clicked button above it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Default_Handler(object sender, RoutedEventArgs e)
        {
            (sender as Button).ContextMenu.IsEnabled = true;
            (sender as Button).ContextMenu.PlacementTarget = sender as Button;
            (sender as Button).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            (sender as Button).ContextMenu.IsOpen = true;
        }


        private Boolean ConfirmSwitchProfile()
        {
            MessageBoxResult result;

            // The message key is shown with an empty caption and Yes/No buttons.
            result = DisplayMessage.Show("Message_EXIT_CONFIGURATION", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

            // Only Yes confirms. No, or closing the box, keeps the current configuration.
            if (result == MessageBoxResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void LoadFromFile_Click(object sender, RoutedEventArgs e)
        {
            // Every profile menu item and button below asks for confirmation first, because each
            // switch replaces the values being edited. LoadFromFile_Click and btn_Local_Handler
            // follow the same path.
            if (ConfirmSwitchProfile())
                SwitchProfileTo(ConfigurationView.ProfileOptions.LOCAL, "");
        }

        private void LoadFromDevice_Click(object sender, RoutedEventArgs e)
        {
            if (ConfirmSwitchProfile())
                SwitchProfileTo(ConfigurationView.ProfileOptions.DEVICE, "");
        }

        private void btn_Local_Handler(object sender, RoutedEventArgs e)
        {
            if (ConfirmSwitchProfile())
                SwitchProfileTo(ConfigurationView.ProfileOptions.LOCAL, "");
        }

        private void btn_Device_Handler(object sender, RoutedEventArgs e)
        {

            if (ConfirmSwitchProfile())
                SwitchProfileTo(ConfigurationView.ProfileOptions.DEVICE, "");
        }

        private void CX5100_Click(object sender, RoutedEventArgs e)
        {
            // These two pass a fixed device name, so the DEFAULT branch loads that model's bundled
            // profile whatever device is attached.
            if (ConfirmSwitchProfile())
                SwitchProfileTo(ConfigurationView.ProfileOptions.DEFAULT, "CX5100");
        }

        private void CX5500_Click(object sender, RoutedEventArgs e)
        {

            if (ConfirmSwitchProfile())
                SwitchProfileTo(ConfigurationView.ProfileOptions.DEFAULT, "CX5500");
        }



         /// <summary>
        /// Generate a configuration XML file and pushes to the device.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Apply_Click(object sender, RoutedEventArgs e)
        {
            int status = -1;

            // Validation comes first, so a form with invalid values never reaches the device
            // checks, the password prompt or the XML write.
            if (!ValidateFields())
            {
                return;
            }

            status = MainWindow.IsModelType();
           
            // The unknown-model code is tested before the negative range, so it gets its own
            // message even if its value is negative. Any other negative status is reported as not
            // connected, with the status code.
            if (status == Constants.DEVICE_MODEL_UNKNOWN)
            {
                DisplayMessage.Show("ERROR_CONFIG_TO_MODEL");
                return;
            }
            else if (status < 0)
            {
                DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED", status);
                return;
            }

            // If another device operation is in progress, the click returns without any message.
            if (MainWindow.IsBusyWithDeviceFunc())
            {
                return;
            }

            if (!MainWindow.ADMIN_PASSWORD_SET)
            {
                PasswordDialog.GetPassword();
            }

            if (MainWindow.ADMIN_PASSWORD_SET)
            {
                String fileName = String.Empty;

                String baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                 // The XML is written next to the application, built by plain string concatenation
                 // of the base directory and FILE_XML_DEFAULT.
                 fileName = baseDirectory + Constants.FILE_XML_DEFAULT;

                try
                {
                    if (!CommonFunctions.HasWritePermissionOnDir(baseDirectory))
                    {
                        DisplayMessage.Show("Error_WRITE_PERMISSION_FAIL");
                        return;
                    }

                    // GenerateXML runs synchronously on the UI thread, so the file is complete
                    // before the worker passes the same name to pushFile.
                    ConfigurationReadWrite.GenerateXML(fileName, Configuration);

                    // retVal is shared by both lambdas: DoWork writes it on a worker thread and
                    // RunWorkerCompleted reads it afterwards. If pushFile throws, BackgroundWorker
                    // still raises completion, and retVal keeps its starting value of -1, which
                    // the switch then reports.
                    int retVal = -1;
                    var worker = new BackgroundWorker();

                    worker.DoWork += (o, ea) =>
                    {
                        retVal = ConfigurationView.pushFile(fileName);
                    };

                    worker.RunWorkerCompleted += (o, ea) =>
                    {
                        // The busy flag, the busy indicator and the Apply button are restored
                        // before any result message is shown, whatever the outcome was.
                        MainWindow.busy_Device_Operation = false;
                        busyConfig.IsBusy = false;
                        btn_Apply.IsEnabled = true;

                        switch (retVal)
                        {
                            case CmdLib.SUCCESSFUL_CMD:
                                DisplayMessage.Show("Error_PUSHXML_SUCCESSFUL", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                break;
                            case Constants.GENERATE_XML_ERROR_PARSER_EXCEPTION:
                                DisplayMessage.Show("GENERATE_XML_ERROR_PARSER_EXCEPTION");
                                break;
                            case Constants.GENERATE_XML_ERROR_IO_EXCEPTION:
                                DisplayMessage.Show("GENERATE_XML_ERROR_IO_EXCEPTION");
                                break;
                            case Constants.GENERATE_XML_ERROR_UNSUPPORTED_HW:
                                DisplayMessage.Show("GENERATE_XML_ERROR_UNSUPPORTED_HW");
                                break;
                            case Constants.GENERATE_XML_ERROR_UNSUPPORTED_VERSION:
                                DisplayMessage.Show("GENERATE_XML_ERROR_UNSUPPORTED_VERSION");
                                break;
                            case Constants.GENERATE_XML_ERROR_INTERRUPT_EXCEPTION:
                                DisplayMessage.Show("GENERATE_XML_ERROR_INTERRUPT_EXCEPTION");
                                break;
                            case Constants.GENERATE_XML_ERROR_SOFTUPDATE_IN_PROGRESS:
                                DisplayMessage.Show("GENERATE_XML_ERROR_SOFTUPDATE_IN_PROGRESS");
                                break;
                            default:
                                // Codes that are not listed, including -1, are reported as not
                                // connected, with the code included in the message.
                                DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED", retVal);
                                break;
                        }
                    };

                    //Start the busy indicator
                    busyConfig.IsBusy = true;

                    // Apply stays disabled while the push runs, so a second click cannot start
                    // another worker.
                    btn_Apply.IsEnabled = false;

                    // Set before the worker starts, so no other device operation begins meanwhile.
                    MainWindow.busy_Device_Operation = true;
                    worker.RunWorkerAsync();

                }
                catch
                {
                    // This catch covers the permission check, GenerateXML and starting the worker;
                    // exceptions thrown inside DoWork do not reach it.
                    DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED");
                }

            }
        }


        /// <summary>
        /// Command for when the save button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // Configure save file dialog box 

            if (!ValidateFields())
            {
                // Saving uses the same validation as Apply but needs no device and no password;
                // the file is written only to the chosen path.
                return;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = Constants.FILE_XML_DEFAULT; // Default file name
            dlg.DefaultExt = ".xml"; // Default file extension
            dlg.Filter = "XML Configuration files (.xml)|*.xml"; // Filter files by extension

            // Process save file dialog box results 
            if ((bool)dlg.ShowDialog())
            {
                // Save document 
                String filename = dlg.FileName;
                // A non-empty name is the only check made before GenerateXML writes the model to
                // the chosen file.
                if (filename.Length != 0)
                {
                    ConfigurationReadWrite.GenerateXML(filename, Configuration);
                }
            }
        }
        #endregion

      
        #region Text Block 
        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Double maxHeight = 35;
            TextBlock textBlock = (TextBlock)sender;


            if (textBlock.ActualHeight > maxHeight)
            {
                // When the block is taller than 35 units, the font is scaled by the square root of
                // the height ratio and floored. For example, a height of 70 at size 16 gives √0.5
                // ≈ 0.707 and a new size of floor(11.3) = 11. The new size can raise SizeChanged
                // again, repeating until the height fits.
                double scaleRatio = Math.Sqrt(maxHeight / textBlock.ActualHeight);
                double newFontSize = Math.Floor(textBlock.FontSize * scaleRatio);
                
                textBlock.FontSize = newFontSize;
            }
        }

        private void InstructionalTextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Double maxHeight = 35;
            TextBlock textBlock = (TextBlock)sender;


            if (textBlock.ActualHeight > maxHeight)
            {
                // This uses the same 35-unit limit and square-root scaling as
                // TextBlock_SizeChanged. Because of the floor, a whole-number size drops by at
                // least 1 on each pass.
                double scaleRatio = Math.Sqrt(maxHeight / textBlock.ActualHeight);
                double newFontSize = Math.Floor(textBlock.FontSize * scaleRatio);
                textBlock.FontSize = newFontSize;
            }
        }
        #endregion
    }
}
