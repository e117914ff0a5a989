/*
 * Builds the default configuration tables for two device models. Each class holds a list of
 * ConfigElement entries, and each entry pairs a section constant with a key constant, a value type
 * and a default value written as text. The CX5100 table covers the XML root, network, time
 * settings, software update, advanced and video sections. The CX5500 table has the same root,
 * software update, advanced and video entries in the same order, but no network or time-settings
 * entries. Boolean defaults are turned into text with bool.ToString, so they read "True" or
 * "False".
 */
using System.Collections.Generic;
using MillenniumPCGUI.Common;

namespace MillenniumPCGUI
{
    /// <summary>
    /// This class holds only the StdConfigCX5100 field, whose list is built by the field
    /// initializer when an instance is created. Each new instance therefore gets its own list, and
    /// changes made to one instance's list do not appear in another's.
    /// </summary>
    class CX5100ConfigList
    {

        /// <summary>
        /// The list holds 27 entries grouped by section: 2 root, 11 network, 3 time settings, 4
        /// software update, 6 advanced and 1 video. DHCP defaults to the literal true and 802.1X to
        /// the literal false. The device name, IP address, subnet mask, gateway, both DNS servers
        /// and both EAP fields start as empty strings. The field is public and not readonly, so
        /// callers can change the list or replace it outright.
        /// </summary>
        public List<ConfigElement> StdConfigCX5100 = new List<ConfigElement>
        {
                new ConfigElement(Constants.CONFIG_XML_ROOT,    Constants.CONFIG_ROOT_XMLVERSION,    ElementType.STRING,  Constants.DEFAULT_CONFIG_XMLVERSION),
                new ConfigElement(Constants.CONFIG_XML_ROOT,    Constants.CONFIG_ROOT_DEVICETYPE,    ElementType.STRING,  Constants.DEFAULT_CONFIG_DEVICETYPE),
 
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_ETHERNETENABLED,   ElementType.BOOLEAN,    Constants.DEFAULT_CONFIG_ETHERNETENABLED.ToString()),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_DHCPENABLED,       ElementType.BOOLEAN,    true.ToString()),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_DEVICENAME,        ElementType.STRING,     string.Empty),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_IPADDRESS,         ElementType.STRING,     string.Empty),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_SUBNETMASK,        ElementType.STRING,     string.Empty),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_DEFAULTGATEWAY,    ElementType.STRING,     string.Empty),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_PREFERREDDNSSERVER, ElementType.STRING,    string.Empty),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_ALTERNATEDNSSERVER, ElementType.STRING,    string.Empty),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_ENABLE8021X,        ElementType.BOOLEAN,   false.ToString()),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_EAPIDENTITY,        ElementType.STRING,    string.Empty),
                new ConfigElement(Constants.CONFIG_NETWORK,     Constants.CONFIG_NETWORK_EAPPASSWORD,        ElementType.STRING,    string.Empty),

                new ConfigElement(Constants.CONFIG_TIMESETTINGS, Constants.CONFIG_TIMESETTINGS_TIMEZONE,     ElementType.STRING,  Constants.DEFAULT_CONFIG_TIMEZONE),
                new ConfigElement(Constants.CONFIG_TIMESETTINGS, Constants.CONFIG_TIMESETTINGS_NTP_ENABLED,  ElementType.BOOLEAN, Constants.DEFAULT_CONFIG_NTP_ENABLED.ToString()),
                new ConfigElement(Constants.CONFIG_TIMESETTINGS, Constants.CONFIG_TIMESETTINGS_NTP_SERVER, ElementType.STRING, Constants.DEFAULT_CONFIG_NTP_URL),

                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_USEAUTOUPDATE, ElementType.BOOLEAN, false.ToString()),
                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_TIME, ElementType.DOUBLE, Constants.DEFAULT_CONFIG_UPDATETIME),
                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_INTERVAL, ElementType.DOUBLE, Constants.DEFAULT_CONFIG_UPDATEINTERVAL),
                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_SERVER, ElementType.STRING, Constants.URL_SOFTUPDATE_SERVER),

                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_MUTEACTION,   ElementType.STRING,  Constants.DEFAULT_CONFIG_MUTEACTION),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_POWERFREQ,    ElementType.STRING,  Constants.DEFAULT_CONFIG_LIGHTINGFREQUENCY),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_USB_PID,      ElementType.STRING,  string.Empty  ),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_USBFIX_INTERVAL,   ElementType.STRING,  Constants.DEFAULT_USBFIX_INTERVAL ),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_USBFIX_TOD,        ElementType.STRING,  Constants.DEFAULT_USBFIX_TOD  ),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_RENABLE_USB3,     ElementType.STRING,  Constants.DEFAULT_RENABLE_USB3  ),

                new ConfigElement(Constants.CONFIG_VIDEO,       Constants.CONFIG_VIDEO_ENABLEREPROJECTION, ElementType.BOOLEAN,  Constants.DEFAULT_ENABLEREPROJECTION.ToString()),
        };
    }

    /// <summary>
    /// This class has the same shape as CX5100ConfigList: a single list field built by its
    /// initializer, so each instance gets its own copy.
    /// </summary>
    class CX5500ConfigList
    {

        /// <summary>
        /// The list holds 13 entries that match the CX5100 list entry for entry once its network
        /// and time-settings blocks are removed. A change to a shared default, such as the software
        /// update server or the USB fix entries, has to be made in both lists to keep the two
        /// models the same.
        /// </summary>
        public List<ConfigElement> StdConfigCX5500 = new List<ConfigElement>
        {
                new ConfigElement(Constants.CONFIG_XML_ROOT,    Constants.CONFIG_ROOT_XMLVERSION,    ElementType.STRING,  Constants.DEFAULT_CONFIG_XMLVERSION),
                new ConfigElement(Constants.CONFIG_XML_ROOT,    Constants.CONFIG_ROOT_DEVICETYPE,    ElementType.STRING,  Constants.DEFAULT_CONFIG_DEVICETYPE),

                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_USEAUTOUPDATE, ElementType.BOOLEAN, false.ToString()),
                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_TIME, ElementType.DOUBLE, Constants.DEFAULT_CONFIG_UPDATETIME),
                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_INTERVAL, ElementType.DOUBLE, Constants.DEFAULT_CONFIG_UPDATEINTERVAL),
                new ConfigElement(Constants.CONFIG_SOFTUPDATE, Constants.CONFIG_SOFTUPDATE_SERVER, ElementType.STRING, Constants.URL_SOFTUPDATE_SERVER),

                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_MUTEACTION,   ElementType.STRING,  Constants.DEFAULT_CONFIG_MUTEACTION),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_POWERFREQ,    ElementType.STRING,  Constants.DEFAULT_CONFIG_LIGHTINGFREQUENCY),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_USB_PID,      ElementType.STRING,  string.Empty  ),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_USBFIX_INTERVAL,   ElementType.STRING,  Constants.DEFAULT_USBFIX_INTERVAL ),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_USBFIX_TOD,        ElementType.STRING,  Constants.DEFAULT_USBFIX_TOD  ),
                new ConfigElement(Constants.CONFIG_ADVANCED,    Constants.CONFIG_ADVANCED_RENABLE_USB3,     ElementType.STRING,  Constants.DEFAULT_RENABLE_USB3  ),

                new ConfigElement(Constants.CONFIG_VIDEO,       Constants.CONFIG_VIDEO_ENABLEREPROJECTION, ElementType.BOOLEAN,  Constants.DEFAULT_ENABLEREPROJECTION.ToString()),
        };
    }
}
