/*
 * Moves configuration values between a ConfigurationModel and an XML file, using the static
 * ordered dictionary m_OdConfigurationData as the go-between, keyed by "Section:Field".
 * LoadConfigXMLFile parses a file into that dictionary and sets MainWindow.currentDevice from its
 * DeviceType. It then converts the values through the chosen model's standard list, checks the
 * major XML version and copies each value into the model. GenerateXML writes the model's values
 * back into the same dictionary and passes it to GenerateUtl, so the dictionary must already be
 * non-null, for example left filled by a load. Both methods use MainWindow.currentDevice to decide
 * which fields and which standard list apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using System.Collections.Specialized;

using System.Windows;
using MillenniumPCGUI.Common;
using System.Windows.Controls;
using MillenniumPCGUI.View;

namespace MillenniumPCGUI.Model
{
    /// <summary>
    /// Has no fields of its own per instance; both methods work on the static dictionary, so every
    /// instance shares the same data.
    /// </summary>
    public class ConfigurationReadWrite
    {
        /* Contains all of the config data to be written/read from file */
        public static OrderedDictionary m_OdConfigurationData = null;

        /// <summary>
        /// Returns 0 once the document has been generated and -1 if the XML conversion or writing
        /// throws. Only that final step sits inside a try, so exceptions raised earlier, for
        /// example from a null dictionary, Server or UpdateInterval, reach the caller.
        /// </summary>
        public int GenerateXML(string fileName, ConfigurationModel Configuration)
        {
            // Network and time fields are written only for the CX5100; for a CX5500 those keys
            // keep whatever values the dictionary already holds.
            if(MainWindow.currentDevice == MainWindow.DeviceSelected.CX5100)
            {
                //Network Tab
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_ETHERNETENABLED] = Configuration.EthernetEnabled;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_DEVICENAME] = Configuration.DeviceName;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_DHCPENABLED] = Configuration.DHCPEnabled;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_IPADDRESS] = Configuration.IPAddress;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_SUBNETMASK] = Configuration.SubnetMask;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_DEFAULTGATEWAY] = Configuration.DefaultGateway;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_PREFERREDDNSSERVER] = Configuration.PreferredDNSServer;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_ALTERNATEDNSSERVER] = Configuration.AlternateDNSServer;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_ENABLE8021X] = Configuration.EnableEAP8021x;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_EAPIDENTITY] = Configuration.EAP8021xIdentity;
                m_OdConfigurationData[Constants.CONFIG_NETWORK + ":" + Constants.CONFIG_NETWORK_EAPPASSWORD] = Configuration.EAP8021xPassword;

                //Time Setting Tab
                m_OdConfigurationData[Constants.CONFIG_TIMESETTINGS + ":" + Constants.CONFIG_TIMESETTINGS_TIMEZONE] = Configuration.TimeZone;
                m_OdConfigurationData[Constants.CONFIG_TIMESETTINGS + ":" + Constants.CONFIG_TIMESETTINGS_NTP_ENABLED] = Configuration.NTPEnabled;
                m_OdConfigurationData[Constants.CONFIG_TIMESETTINGS + ":" + Constants.CONFIG_TIMESETTINGS_NTP_SERVER] = Configuration.NTP_URL;
            }

            //Software Update Tab
            if (Configuration.Server.Equals(Constants.URL_SOFTUPDATE_SERVER_REPLACE))
                m_OdConfigurationData[Constants.CONFIG_SOFTUPDATE + ":" + Constants.CONFIG_SOFTUPDATE_SERVER] = Constants.URL_SOFTUPDATE_SERVER;
            else
                m_OdConfigurationData[Constants.CONFIG_SOFTUPDATE + ":" + Constants.CONFIG_SOFTUPDATE_SERVER] = Configuration.Server;

            // Stays 0 when either string fails to parse; in that case only debug output records
            // the failure, and the save continues.
            double time = 0;
            try
            {
                // Parsed with the current culture. For example, interval "7" and time "2.5" give
                // ((7 × 24) + 2.5) × 3600 = 613800 seconds.
                time = ((double.Parse(Configuration.UpdateInterval) * 24) + double.Parse(Configuration.UpdateTime)) * 60 * 60;
            }
            catch (Exception e)
            {
                Debug.Write("Error converting UpdateTime and UpdateInterval");
                Debug.Write(e);
            }

            //useAutoUpdate should work off whether the device has an update interval or not
            m_OdConfigurationData[Constants.CONFIG_SOFTUPDATE + ":" + Constants.CONFIG_SOFTUPDATE_USEAUTOUPDATE] = !Configuration.UpdateInterval.Equals("-1");
            // Stored as text; LoadConfigXMLFile later casts this entry to double after CastFromXML
            // has converted it.
            m_OdConfigurationData[Constants.CONFIG_SOFTUPDATE + ":" + Constants.CONFIG_SOFTUPDATE_TIME] = time.ToString();
            // Every interval other than "-1" is stored as the same fixed value.
            m_OdConfigurationData[Constants.CONFIG_SOFTUPDATE + ":" + Constants.CONFIG_SOFTUPDATE_INTERVAL] = Configuration.UpdateInterval.Equals("-1") ? "-1" : "604800";

            //Advanced Tab
            m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_MUTEACTION] = Configuration.MuteButton;
            m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_POWERFREQ] = Configuration.LightingFrequency;

            // When UsbPid is true, the shared code is stored as "0X9101". When it is false, the
            // current model's own code is stored: "0X9105" for the CX5100 and "0X910A" for any
            // other device.
            if (Configuration.UsbPid)
            {
                m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_USB_PID] = "0X" + Constants.DEVICE_CODE_CX5000.ToString("X");
            }
            else
            {
                if (MainWindow.currentDevice == MainWindow.DeviceSelected.CX5100)
                    m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_USB_PID] = "0X" + Constants.DEVICE_CODE_CX5100.ToString("X");
                else
                    m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_USB_PID] = "0X" + Constants.DEVICE_CODE_CX5500.ToString("X");
            }


            // These USB and video values pass through unchanged; EnalbeReprojection is the model's
            // property name as written.
            m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_USBFIX_INTERVAL] = Configuration.USBFixInterval;
            m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_USBFIX_TOD] = Configuration.USBFixTOD;
            m_OdConfigurationData[Constants.CONFIG_ADVANCED + ":" + Constants.CONFIG_ADVANCED_RENABLE_USB3] = Configuration.Renable_USB3;
            m_OdConfigurationData[Constants.CONFIG_VIDEO + ":" + Constants.CONFIG_VIDEO_ENABLEREPROJECTION] = Configuration.EnalbeReprojection;

            //We need to generate the UTL and bring it over
            GenerateUtl gUtl = new GenerateUtl(fileName);
            // A CX5500 uses its own standard list and every other device uses the CX5100 list, the
            // same choice the load path makes.
            try
            {
                if (MainWindow.currentDevice == MainWindow.DeviceSelected.CX5500)
                    gUtl.GenerateDocument(Constants.CONFIG_XML_ROOT, ProcessConfigData.CastToXML(m_OdConfigurationData, new CX5500ConfigList().StdConfigCX5500));
                else
                    gUtl.GenerateDocument(Constants.CONFIG_XML_ROOT, ProcessConfigData.CastToXML(m_OdConfigurationData, new CX5100ConfigList().StdConfigCX5100));
            }
            catch (Exception)
            {
                // Any failure collapses to -1, and the exception details are discarded.
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns false after showing a message when parsing fails or the major version differs,
        /// and true once every field has been copied. It can replace the shared dictionary and
        /// change MainWindow.currentDevice even on a run that later returns false.
        /// </summary>
        public bool LoadConfigXMLFile(string fileName, ConfigurationModel Configuration)
        {
            ParseUtl parseUtl = null;
            try
            {
                // An exception from opening or parsing the file shows Error_INVALID_DATA and
                // leaves m_OdConfigurationData unchanged.
                parseUtl = new ParseUtl(fileName);
                parseUtl.ParseDocument(Constants.CONFIG_XML_ROOT, Constants.DEFAULT_CONFIG_XMLVERSION);
            }
            catch (Exception)
            {
                DisplayMessage.Show("Error_INVALID_DATA");
                return false;
            }
            // Replaces the shared dictionary with the raw parsed values, which GenerateXML later
            // updates in place.
            m_OdConfigurationData = parseUtl.getParsedOd();

                
                
            //check to see which device type we are on
            if(m_OdConfigurationData.Contains(Constants.CONFIG_XML_ROOT + ':' + Constants.CONFIG_ROOT_DEVICETYPE)) 
            {
                //the proper device is selected in the UI, but the user could change this after the file has been generated, we should check that too
                switch((string) m_OdConfigurationData[Constants.CONFIG_XML_ROOT + ':' + Constants.CONFIG_ROOT_DEVICETYPE])
                {
                    case "CX5100":
                        MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100;
                        break;
                    case "CX5500":
                        MainWindow.currentDevice = MainWindow.DeviceSelected.CX5500;
                        break;
                    default:
                        // An unrecognised DeviceType falls back to CX5100, the same as a missing
                        // one below.
                        MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100; //default
                        break;
                }
            }
            else
            {
                MainWindow.currentDevice = MainWindow.DeviceSelected.CX5100; //default
            }
                
            OrderedDictionary tmpResultOD = null;
            // CastFromXML converts the raw entries according to the model's list; the casts below
            // expect bool, string and double values from it.
            if (MainWindow.currentDevice == MainWindow.DeviceSelected.CX5500)
                tmpResultOD = ProcessConfigData.CastFromXML(m_OdConfigurationData, new CX5500ConfigList().StdConfigCX5500);
            else
                tmpResultOD = ProcessConfigData.CastFromXML(m_OdConfigurationData, new CX5100ConfigList().StdConfigCX5100);


            string versionString = (string)tmpResultOD[Constants.CONFIG_XML_ROOT + ':' + Constants.CONFIG_ROOT_XMLVERSION];

            //check to see if the XML file is compatiable with the application
            try
            {
                // Only major versions are compared, so "1.7" passes against "1.2" and "2.0" fails.
                // A null or malformed version throws, and the catch shows the same mismatch
                // message.
                if (!versionString.Split('.')[0].Equals(Constants.DEFAULT_CONFIG_XMLVERSION.Split('.')[0]))
                {
                    DisplayMessage.Show("ERROR_XML_VERSION_MISMATCH");
                    return false;
                }
            }
            catch (Exception)
            {
                DisplayMessage.Show("ERROR_XML_VERSION_MISMATCH");
                return false;
            }


            //Network Tab
            if (MainWindow.currentDevice == MainWindow.DeviceSelected.CX5100)
            {
                // Loaded only for the CX5100, mirroring GenerateXML; on a CX5500 the model keeps
                // its previous network and time values.
                Configuration.EthernetEnabled = (bool)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_ETHERNETENABLED];
                Configuration.DeviceName = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_DEVICENAME];
                Configuration.DHCPEnabled = (bool)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_DHCPENABLED];
                Configuration.IPAddress = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_IPADDRESS];
                Configuration.SubnetMask = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_SUBNETMASK];
                Configuration.DefaultGateway = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_DEFAULTGATEWAY];
                Configuration.PreferredDNSServer = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_PREFERREDDNSSERVER];
                Configuration.AlternateDNSServer = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_ALTERNATEDNSSERVER];
                Configuration.EnableEAP8021x = (bool)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_ENABLE8021X];
                // HostName and DomainName are cleared instead of being read from the file.
                Configuration.HostName = "";
                Configuration.DomainName = "";
                Configuration.EAP8021xIdentity = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_EAPIDENTITY];
                Configuration.EAP8021xPassword = (string)tmpResultOD[Constants.CONFIG_NETWORK + ':' + Constants.CONFIG_NETWORK_EAPPASSWORD];

                //Time Setting Tab
                Configuration.TimeZone = (string)tmpResultOD[Constants.CONFIG_TIMESETTINGS + ':' + Constants.CONFIG_TIMESETTINGS_TIMEZONE];
                Configuration.NTPEnabled = (bool)tmpResultOD[Constants.CONFIG_TIMESETTINGS + ':' + Constants.CONFIG_TIMESETTINGS_NTP_ENABLED];
                Configuration.NTP_URL = (string)tmpResultOD[Constants.CONFIG_TIMESETTINGS + ':' + Constants.CONFIG_TIMESETTINGS_NTP_SERVER];
            }

            //Software Update Tab
            Configuration.UseAutoUpdate = (bool)tmpResultOD[Constants.CONFIG_SOFTUPDATE + ':' + Constants.CONFIG_SOFTUPDATE_USEAUTOUPDATE];
            
            // Splits the stored seconds back into days and hours. For example, 613800 s is 7 days
            // 2 h 30 min, so UpdateInterval becomes "7" and UpdateTime "2.5". Any minutes other
            // than exactly 30 are dropped, so 2 h 15 min gives "2".
            if (Configuration.UseAutoUpdate)
            {
                try
                {
                    // If this entry is not a double the cast throws, and both fields fall back to
                    // their defaults.
                    TimeSpan time = TimeSpan.FromSeconds((double)tmpResultOD[Constants.CONFIG_SOFTUPDATE + ':' + Constants.CONFIG_SOFTUPDATE_TIME]);
                    Configuration.UpdateTime = (time.Hours + (time.Minutes.Equals(30) ? .5 : 0)).ToString();
                    Configuration.UpdateInterval = (time.Days).ToString();
                }
                catch (Exception e)
                {
                    Configuration.UpdateInterval = Constants.DEFAULT_CONFIG_UPDATEINTERVAL;
                    Configuration.UpdateTime = Constants.DEFAULT_CONFIG_UPDATETIME;
                    Debug.Write("Error converting UpdateTime and UpdateInterval");
                    Debug.Write(e);
                }
            }
            else
            {
                // Auto update is off, so the interval and time are reset to "-1" and "0".
                Configuration.UpdateInterval = Constants.DEFAULT_CONFIG_UPDATEINTERVAL;
                Configuration.UpdateTime = Constants.DEFAULT_CONFIG_UPDATETIME;
            }

            // Shows the full default server address as its short alias, reversing the substitution
            // GenerateXML makes.
            string tmpServer = (string)tmpResultOD[Constants.CONFIG_SOFTUPDATE + ':' + Constants.CONFIG_SOFTUPDATE_SERVER];
            if (tmpServer.Equals(Constants.URL_SOFTUPDATE_SERVER))
            {
                Configuration.Server = Constants.URL_SOFTUPDATE_SERVER_REPLACE;
            }
            else
            {
                Configuration.Server = tmpServer;
            }
            

            //Advanced Tab
            Configuration.MuteButton = (string)tmpResultOD[Constants.CONFIG_ADVANCED + ':' + Constants.CONFIG_ADVANCED_MUTEACTION];
            Configuration.LightingFrequency = (string)tmpResultOD[Constants.CONFIG_ADVANCED + ':' + Constants.CONFIG_ADVANCED_POWERFREQ];

            // A PID equal to the shared CX5000 code, ignoring case, sets UsbPid to true, and one
            // equal to the current model's own code sets it to false. Both remaining branches take
            // the default of true, and only the last one writes a debug message.
            string tmpPid = (string)tmpResultOD[Constants.CONFIG_ADVANCED + ':' + Constants.CONFIG_ADVANCED_USB_PID];
            // Uses the CX5100 code when the current device is CX5100 and the CX5500 code
            // otherwise, the same choice GenerateXML makes.
            var typeString = "0X" + ((MainWindow.currentDevice.Equals(MainWindow.DeviceSelected.CX5100)) ? Constants.DEVICE_CODE_CX5100.ToString("X") : Constants.DEVICE_CODE_CX5500.ToString("X"));
            if (tmpPid.Equals("0X" + Constants.DEVICE_CODE_CX5000.ToString("X"), StringComparison.OrdinalIgnoreCase))
            {
                Configuration.UsbPid = true;
            }
            else if (tmpPid.Equals(typeString, StringComparison.OrdinalIgnoreCase))
            {
                Configuration.UsbPid = false;
            }
            else if(CommonFunctions.IsEmptyString(tmpPid))
            {
                Configuration.UsbPid = Constants.DEFAULT_CONFIG_USB_PID;
            }
            else
            {
                Configuration.UsbPid = Constants.DEFAULT_CONFIG_USB_PID;
                Debug.Write("Invalid pid value for device.");
            }


            // Read as plain strings with no further checking.
            Configuration.USBFixInterval = (string)tmpResultOD[Constants.CONFIG_ADVANCED + ':' + Constants.CONFIG_ADVANCED_USBFIX_INTERVAL];
            Configuration.USBFixTOD = (string)tmpResultOD[Constants.CONFIG_ADVANCED + ':' + Constants.CONFIG_ADVANCED_USBFIX_TOD];
            Configuration.Renable_USB3 = (string) tmpResultOD[Constants.CONFIG_ADVANCED + ':' + Constants.CONFIG_ADVANCED_RENABLE_USB3];
            
            // Cast to bool, so the converted entry must hold a boolean.
            Configuration.EnalbeReprojection = (bool)tmpResultOD[Constants.CONFIG_VIDEO + ':' + Constants.CONFIG_VIDEO_ENABLEREPROJECTION];

            return true;
        }   // LoadConfigXMLFile
    }   // class ConfigurationReadWrite
}   // namespace MillenniumPCGUI.Model
