/*
 * Holds the fixed values the control panel shares: device model ids, XML error codes, device USB
 * codes, file and folder names, the update server address and its short alias, UI colours and
 * fonts, language display names, the tag names that make up the configuration XML, and a default
 * for each configuration field. Each member is either a const or a get-only static property that
 * returns a fixed value, so nothing here holds state and every read gives the same result.
 * ConfigurationReadWrite joins a section tag and a field tag with a colon to build the keys of its
 * ordered dictionary. It also compares update server and USB PID strings built from these values,
 * so changing one side of such a pair changes how saved files load.
 */
using System;
using System.Linq;

namespace MillenniumPCGUI.Common
{
    /// <summary>
    /// Static, so it cannot be instantiated; every value is read as Constants.Name.
    /// </summary>
    public static class Constants
    {
        #region Device Supported
        /// <summary>
        /// Numeric model ids, with 0 kept for a model that has not been identified; the
        /// configuration read/write code in this program selects the model through
        /// MainWindow.DeviceSelected instead of these numbers.
        /// </summary>
        public const int DEVICE_MODEL_UNKNOWN = 0;
        public const int DEVICE_MODEL_CX5100 = 1;
        public const int DEVICE_MODEL_CX5500 = 2;
        #endregion

        #region GENERATE XML FILE
        // error codes for generating XML files
        public const int GENERATE_XML_ERROR_PARSER_EXCEPTION = 1;
        /// <summary>
        /// The codes run from 1 to 6 with no zero entry; GenerateXML does not return any of them
        /// and reports success as 0 and failure as -1.
        /// </summary>
        public const int GENERATE_XML_ERROR_IO_EXCEPTION = 2;
        public const int GENERATE_XML_ERROR_UNSUPPORTED_HW = 3;
        public const int GENERATE_XML_ERROR_UNSUPPORTED_VERSION = 4;
        public const int GENERATE_XML_ERROR_INTERRUPT_EXCEPTION = 5;
        public const int GENERATE_XML_ERROR_SOFTUPDATE_IN_PROGRESS = 6;
        #endregion

        #region FILE CONSTANTS
        /// <summary>
        /// Written as the USB PID value "0X" followed by the uppercase hex digits:
        /// DEVICE_CODE_CX5100 is 0x9105, ToString("X") gives "9105", and the stored text is
        /// "0X9105". LoadConfigXMLFile builds the same strings and compares them with the stored
        /// PID, ignoring case.
        /// </summary>
        public static int DEVICE_CODE_CX5000 { get { return 0x9101; } }
        public static int DEVICE_CODE_CX5100 { get { return 0x9105; } }
        public static int DEVICE_CODE_CX5500 { get { return 0x910A; } }

        /// <summary>
        /// Default configuration file names, one generic and one for each model.
        /// </summary>
        public static string FILE_XML_DEFAULT { get { return "DefaultConfig.xml"; } }
        public static string FILE_DEFAULT_5100 { get { return "CX5100_DefaultConfig.xml"; } }
        public static string FILE_DEFAULT_5500 { get { return "CX5500_DefaultConfig.xml"; } }

        /// <summary>
        /// File names used for temporary system information, diagnostics and device configuration
        /// XML.
        /// </summary>
        public static string FILE_SYSINFO { get { return "tempSysInfo.xml"; } }
        public static string FILE_DIAGNOSTICS { get { return "tempDiagnostics.xml"; } }
        public static string FILE_XML_DEVICE { get { return "tempConfig.xml"; } }

        public static string FILE_ERROR { get { return "ErrorLog.txt"; } }        
        public static string FILE_DEBUG { get { return "DebugLog.txt"; } }

        public static string DIRECTORY_APPDATA { get { return "Dratavia CX5100_CX5500 Control Panel"; } }

        public static int FILE_SYSINFO_ERROR { get { return 100; } }
        #endregion

        #region URL
        /// <summary>
        /// Full server address that goes with URL_SOFTUPDATE_SERVER_REPLACE: GenerateXML writes
        /// this address when the model holds the short alias, and LoadConfigXMLFile turns this
        /// exact address back into the alias, so the two values must stay a matched pair.
        /// </summary>
        public static string URL_SOFTUPDATE_SERVER              { get { return "http://downloads.dratavia.com/voice/millennium_cx_series"; } }
        public static string URL_SOFTUPDATE_SERVER_REPLACE      { get { return "dratavia"; } }
        #endregion
        

        #region Datetime Pattern
        /// <summary>
        /// L is not a .NET custom date specifier, so it is copied into the output as a literal
        /// character between the date and the time.
        /// </summary>
        public static string DEVICE_TIME_FORMAT { get { return "yyyy-MM-ddLHH:mm"; } }
        #endregion

        #region Language
        /// <summary>
        /// Language names as shown to the user, written in their own scripts instead of in English.
        /// </summary>
        public static string language_SimplifiedChinese { get { return "简体中文"; } }
        public static string language_TraditionalChinese { get { return "繁体中文"; } }
        public static string language_English { get { return "English"; } }
        public static string language_French { get { return "Français"; } }
        public static string language_German { get { return "Deutsch"; } }
        public static string language_Italian { get { return "italiano"; } }
        public static string language_Japanese { get { return "日本語"; } }
        public static string language_Korean { get { return "한국어"; } }
        public static string language_Portuguese { get { return "Português"; } }
        public static string language_Russian { get { return "Русский"; } }
        public static string language_Spanish { get { return "Español"; } }
        #endregion

        /// <summary>
        /// Same locale string as DEFAULT_CONFIG_LANGUAGE, so the application and the device start
        /// out with the same language.
        /// </summary>
        public static string DEFAULT_APP_LOCALE { get { return "en-US"; } }

        #region Menu
        /// <summary>
        /// WPF colour strings: the first two use six-digit RGB, and the disabled colour uses
        /// eight-digit ARGB with an opaque FF alpha.
        /// </summary>
        public static string MENU_ACTIVE_FOREGROUND { get { return "#f1f1f1"; } }
        public static string MENU_INACTIVE_FOREGROUND { get { return "#056A99"; } }
        public static string MENU_DISABLED_FOREGROUND { get { return "#FF394D5D"; } }
        #endregion

        #region Font
        public static string FONT_ASCII { get { return "Verdana"; } }
        public static string FONT_UNICODE { get { return "Arial Unicode MS"; } }
        #endregion

        #region XML Definition
        /* ROOT TAG AND PARAMETER DEFINES */
        public static string CONFIG_XML_ROOT                        { get { return "CX5X"; } }
        /* XML DEVICE PARAMS */
        public static string CONFIG_ROOT_DEVICETYPE                 { get { return "DeviceType"; } }
        /// <summary>
        /// Tags under the root element; dictionary keys join the tag with a colon, so this field is
        /// found under "CX5X:XmlVersion". LoadConfigXMLFile reads that key to check whether the
        /// file is compatible.
        /// </summary>
        public static string CONFIG_ROOT_XMLVERSION                 { get { return "XmlVersion"; } }
        /* NETWORK TAG AND PARAMETER DEFINES */
        public static string CONFIG_NETWORK                         { get { return "NetworkSettings"; } }
        /// <summary>
        /// Field tags in the network section; each key has the form
        /// "NetworkSettings:&lt;field&gt;".
        /// </summary>
        public static string CONFIG_NETWORK_ETHERNETENABLED         { get { return "EthernetEnabled"; } }
        public static string CONFIG_NETWORK_DEVICENAME              { get { return "DeviceName"; } }
        public static string CONFIG_NETWORK_DHCPENABLED             { get { return "DHCPEnabled"; } }
        public static string CONFIG_NETWORK_IPADDRESS               { get { return "IPAddress"; } }
        public static string CONFIG_NETWORK_SUBNETMASK              { get { return "SubnetMask"; } }
        public static string CONFIG_NETWORK_DEFAULTGATEWAY          { get { return "DefaultGateway"; } }
        public static string CONFIG_NETWORK_PREFERREDDNSSERVER      { get { return "PreferredDNSServer"; } }
        public static string CONFIG_NETWORK_ALTERNATEDNSSERVER      { get { return "AlternateDNSServer"; } }
        /// <summary>
        /// The constant name ends in 8021X, but the tag text is EnableEAP8021x, and only the tag
        /// text appears in the XML.
        /// </summary>
        public static string CONFIG_NETWORK_ENABLE8021X             { get { return "EnableEAP8021x"; } }
        //HostName and DomainName are obsolete
        public static string CONFIG_NETWORK_HOSTNAME                { get { return "HostName"; } }
        /// <summary>
        /// LoadConfigXMLFile does not read these two tags; it sets HostName and DomainName to empty
        /// strings.
        /// </summary>
        public static string CONFIG_NETWORK_DOMAINNAME              { get { return "DomainName"; } }
        public static string CONFIG_NETWORK_EAPIDENTITY             { get { return "EAP8021xIdentity"; } }
        public static string CONFIG_NETWORK_EAPPASSWORD             { get { return "EAP8021xPassword"; } }
        /* TIMESETTINGS TAG AND PARAMETER DEFINES */
        public static string CONFIG_TIMESETTINGS                    { get { return "TimeSettings"; } }
        /// <summary>
        /// Time settings tags; the loader reads NTP_Enabled as a bool and the other two tags as
        /// strings.
        /// </summary>
        public static string CONFIG_TIMESETTINGS_TIMEZONE           { get { return "TimeZone"; } }
        public static string CONFIG_TIMESETTINGS_NTP_ENABLED        { get { return "NTP_Enabled"; } }
        public static string CONFIG_TIMESETTINGS_NTP_SERVER         { get { return "NTP_Server"; } }
        /* DISPLAY TAG AND PARAMETER DEFINES */
        public static string CONFIG_DISPLAY                         { get { return "DisplayOptions"; } }
        /// <summary>
        /// Stored under "DisplayOptions:Language"; DEFAULT_CONFIG_LANGUAGE supplies its default.
        /// </summary>
        public static string CONFIG_DISPLAY_LANGUAGE                { get { return "Language"; } }
        /* SOFTUPDATE TAG AND PARAMETER DEFINES */
        public static string CONFIG_SOFTUPDATE                      { get { return "SoftwareUpdateSettings"; } }
        /// <summary>
        /// GenerateXML stores UpdateTime as a number of seconds computed from the interval in days
        /// and the hour of day. It stores UpdateInterval only as "-1" or "604800", so the day count
        /// the user picked survives only inside UpdateTime.
        /// </summary>
        public static string CONFIG_SOFTUPDATE_USEAUTOUPDATE        { get { return "UseAutoUpdate"; } }
        public static string CONFIG_SOFTUPDATE_SERVER               { get { return "Server"; } }
        public static string CONFIG_SOFTUPDATE_INTERVAL             { get { return "UpdateInterval"; } }
        public static string CONFIG_SOFTUPDATE_TIME                 { get { return "UpdateTime"; } }

        /* POWERMANAGE TAG AND PARAMETER DEFINES */
        public static string CONFIG_POWER                           { get { return "PowerManagementSettings"; } }
        /// <summary>
        /// Power management tag; its default is the string "5".
        /// </summary>
        public static string CONFIG_POWER_LCDOFF                    { get { return "LCDBacklightOff"; } }

        /* VIDEO TAG AND PARAMETER DEFINES */
        public static string CONFIG_VIDEO                           { get { return "Video"; } }
        /// <summary>
        /// Video tag; the loader reads it back as a bool.
        /// </summary>
        public static string CONFIG_VIDEO_ENABLEREPROJECTION        { get { return "EnableReprojection"; } }

        /* ADVANCED TAG AND PARAMETER DEFINES */
        public static string CONFIG_ADVANCED                        { get { return "AdvancedSettings"; } }
        /// <summary>
        /// Here the constant names differ from the tag text: MUTEACTION writes the MuteButton tag
        /// and POWERFREQ writes LightingFrequency.
        /// </summary>
        public static string CONFIG_ADVANCED_MUTEACTION             { get { return "MuteButton"; } }
        public static string CONFIG_ADVANCED_POWERFREQ              { get { return "LightingFrequency"; } }
        public static string CONFIG_ADVANCED_LINEIN                 { get { return "LineIn"; } }
        public static string CONFIG_ADVANCED_USB_PID                { get { return "USB_PID"; } }
        public static string CONFIG_ADVANCED_USBFIX_INTERVAL        { get { return "USBFIX_INTERVAL"; } }
        public static string CONFIG_ADVANCED_USBFIX_TOD             { get { return "USBFIX_TOD"; } }
        /// <summary>
        /// Both the reader and the writer handle this value as a string, not a bool.
        /// </summary>
        public static string CONFIG_ADVANCED_RENABLE_USB3           { get { return "Renable_USB3"; } }

        /* DEBUG TAG AND PARAMETER DEFINES */
        public static string CONFIG_DEBUG                           { get { return "Debug"; } }
        /// <summary>
        /// Debug section tags.
        /// </summary>
        public static string CONFIG_DEBUG_ERROR_MSG                 { get { return "ErrorMsg"; } }
        #endregion

        #region Default Fields from XML
        // XML root parameter defines
        public static string DEFAULT_CONFIG_XMLVERSION              { get { return "1.2"; } }
        /// <summary>
        /// The version check compares only the major part, so "1.2" split at '.' gives "1", and any
        /// file whose version begins with "1." is accepted.
        /// </summary>
        public static string DEFAULT_CONFIG_DEVICETYPE              { get { return "CX5100"; } }

        //NetworkSettings defaults
        public static bool DEFAULT_CONFIG_ETHERNETENABLED           { get { return true; } }
        /// <summary>
        /// Network defaults: Ethernet and DHCP are on, and 802.1X is off.
        /// </summary>
        public static bool DEFAULT_CONFIG_DHCPENABLED               { get { return true; } }
        public static bool DEFAULT_CONFIG_ENABLEEAP8021X            { get { return false; } }

        //TimeSettings defaults
        public static string DEFAULT_CONFIG_TIMEZONE                { get { return "Europe/London"; } }
        /// <summary>
        /// NTP is off by default and its server address is empty.
        /// </summary>
        public static bool DEFAULT_CONFIG_NTP_ENABLED               { get { return false; } }
        public static string DEFAULT_CONFIG_NTP_URL                 { get { return string.Empty; } }

        //AdvancedSettings defaults
        public static string DEFAULT_CONFIG_MUTEACTION              { get { return "Audio_Only"; } }
        /// <summary>
        /// Advanced defaults; these strings must match the values the XML uses for these fields.
        /// </summary>
        public static string DEFAULT_CONFIG_LIGHTINGFREQUENCY       { get { return "60hz"; } }

        //SoftwareUpdateSettings defaults
        public static bool DEFAULT_CONFIG_USEAUTOUPDATE             { get { return false; } }
        /// <summary>
        /// An interval of "-1" means no automatic update. GenerateXML writes UseAutoUpdate as false
        /// whenever the interval equals "-1", and LoadConfigXMLFile restores this pair of defaults
        /// when auto update is off or the stored time cannot be converted.
        /// </summary>
        public static string DEFAULT_CONFIG_UPDATEINTERVAL          { get { return "-1"; } }
        public static string DEFAULT_CONFIG_UPDATETIME              { get { return "0"; } }

        //PowerManagementSettings defaults
        public static string DEFAULT_CONFIG_LCDBACKLIGHTOFF         { get { return "5"; } }

        //DisplayOptions defaults
        public static string DEFAULT_CONFIG_LANGUAGE                { get { return "en-US"; } }

        /// <summary>
        /// Line-in is off by default.
        /// </summary>
        public static bool DEFAULT_CONFIG_LINEIN                    { get { return false; } }
        /// <summary>
        /// True selects the shared DEVICE_CODE_CX5000 PID. LoadConfigXMLFile also falls back to
        /// this value when the stored PID matches neither known code.
        /// </summary>
        public static bool DEFAULT_CONFIG_USB_PID                   { get { return true; } }
        /// <summary>
        /// USB fix defaults follow the same "-1" and "0" pattern as the update interval and update
        /// time.
        /// </summary>
        public static string DEFAULT_USBFIX_INTERVAL                { get { return "-1"; } }
        public static string DEFAULT_USBFIX_TOD                     { get { return "0"; } }
        /// <summary>
        /// Given as the text "False" because Renable_USB3 is read and written as a string.
        /// </summary>
        public static string DEFAULT_RENABLE_USB3                   { get { return "False"; } }
        /// <summary>
        /// Reprojection is off by default; the loader reads this value as a bool.
        /// </summary>
        public static bool DEFAULT_ENABLEREPROJECTION               { get { return false; } }

        #endregion        
    }   // class Constants
}   // namespace MillenniumPCGUI.Common
