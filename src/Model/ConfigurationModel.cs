/*
 * Keeps every setting in one dictionary keyed by property name, which CallerMemberName fills in
 * from the calling property, so each property is just a Get call and a Set call. Set stores the
 * value and then raises PropertyChanged with that same name, even when the value did not change,
 * so a binding refreshes on every assignment. Get casts the stored object back to the property's
 * own type, and that cast holds because only the property's own setter stores anything under its
 * name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MillenniumPCGUI.Model
{
    /// <summary>
    /// The settings edited on the Configure screen. Every property raises PropertyChanged, so the
    /// bound controls follow a loaded profile.
    /// </summary>
    public class ConfigurationModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Values by property name; a property never set gives its type's default.
        /// </summary>
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        /// <summary>
        /// Reading XmlVersion looks up "XmlVersion"; a missing key gives default(T), which is null
        /// for the text properties and false for the bool ones.
        /// </summary>
        private T Get<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            return m_values.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        private void Set(object value, [CallerMemberName] string propertyName = null)
        {
            // The indexer adds or replaces, so setting a property twice keeps one entry holding
            // the latest value.
            m_values[propertyName] = value;
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public string XmlVersion { get { return Get<string>(); } set { Set(value); } }
        public string DeviceName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// A bool property never assigned reads false, so its bound switch shows off until a value
        /// is set.
        /// </summary>
        public bool EthernetEnabled { get { return Get<bool>(); } set { Set(value); } }
        public bool DHCPEnabled { get { return Get<bool>(); } set { Set(value); } }
        public string IPAddress { get { return Get<string>(); } set { Set(value); } }
        public string SubnetMask { get { return Get<string>(); } set { Set(value); } }
        public string DefaultGateway { get { return Get<string>(); } set { Set(value); } }
        public string PreferredDNSServer { get { return Get<string>(); } set { Set(value); } }
        public string AlternateDNSServer { get { return Get<string>(); } set { Set(value); } }
        public string HostName { get { return Get<string>(); } set { Set(value); } }
        public string DomainName { get { return Get<string>(); } set { Set(value); } }
        public bool EnableEAP8021x { get { return Get<bool>(); } set { Set(value); } }
        public string EAP8021xIdentity { get { return Get<string>(); } set { Set(value); } }
        public string EAP8021xPassword { get { return Get<string>(); } set { Set(value); } }
        public string TimeZone { get { return Get<string>(); } set { Set(value); } }
        public bool NTPEnabled { get { return Get<bool>(); } set { Set(value); } }
        public string NTP_URL { get { return Get<string>(); } set { Set(value); } }
        public string Server { get { return Get<string>(); } set { Set(value); } }
        public bool UseAutoUpdate { get { return Get<bool>(); } set { Set(value); } }
        public string UpdateInterval { get { return Get<string>(); } set { Set(value); } }
        public string UpdateTime { get { return Get<string>(); } set { Set(value); } }
        public string LCDBacklightOff { get { return Get<string>(); } set { Set(value); } }
        public string Language { get { return Get<string>(); } set { Set(value); } }
        public string MuteButton { get { return Get<string>(); } set { Set(value); } }
        public string LightingFrequency { get { return Get<string>(); } set { Set(value); } }
        public bool LineIn { get { return Get<bool>(); } set { Set(value); } }
        public bool UsbPid { get { return Get<bool>(); } set { Set(value); } }
        public string USBFixInterval { get { return Get<string>(); } set { Set(value); } }
        public string USBFixTOD { get { return Get<string>(); } set { Set(value); } }
        public string Renable_USB3 { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Each property name is both its dictionary key and the name sent to bindings, so renaming
        /// one here breaks any binding that still uses the old name.
        /// </summary>
        public bool EnalbeReprojection { get { return Get<bool>(); } set { Set(value); } }
    }
}
