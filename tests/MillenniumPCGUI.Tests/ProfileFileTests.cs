/*
 * Pushes profiles through the chain the program uses: a model's list casts the data to text,
 * GenerateUtl writes it, ParseUtl reads it back, and it is cast again. The result is then compared
 * value by value, type included. Other tests parse hand-written files, the shipped default
 * profiles and bad input directly. xUnit builds a new instance for each test, so each test gets
 * its own random folder, made in the constructor and removed with its files in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml;
using MillenniumPCGUI;
using MillenniumPCGUI.Common;
using Xunit;

namespace MillenniumPCGUI.Tests
{
    /// <summary>
    /// Saving and loading profiles and diagnostics reports, as ConfigurationReadWrite and
    /// DiagnosticsView join ParseUtl, GenerateUtl and ProcessConfigData.
    /// </summary>
    public class ProfileFileTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ProfileFileTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Builds the same "Section:Name" form as ConfigElement.FullKey, so test keys match the
        /// lists' keys.
        /// </summary>
        private static string Key(string section, string name)
        {
            return section + ":" + name;
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The version argument is passed along, but ParseDocument does not check it.
        /// </summary>
        private static OrderedDictionary Parse(string path)
        {
            var parseUtl = new ParseUtl(path);
            parseUtl.ParseDocument(Constants.CONFIG_XML_ROOT, Constants.DEFAULT_CONFIG_XMLVERSION);
            return parseUtl.getParsedOd();
        }

        /// <summary>
        /// Saves data as GenerateXML does and loads it back as LoadConfigXMLFile does.
        /// </summary>
        private OrderedDictionary SaveAndLoad(OrderedDictionary data, List<ConfigElement> list, out OrderedDictionary parsed)
        {
            // Every call uses the same file name, so a later call in the same test overwrites the
            // earlier file.
            string path = Path.Combine(m_dir, "profile.xml");
            // CastToXML drops keys the list lacks and fills absent ones with defaults, so the file
            // holds exactly the list's entries.
            new GenerateUtl(path).GenerateDocument(Constants.CONFIG_XML_ROOT, ProcessConfigData.CastToXML(data, list));
            parsed = Parse(path);
            return ProcessConfigData.CastFromXML(parsed, list);
        }

        [Fact]
        public void Cx5100ProfileSavedAndLoadedKeepsEveryValueWithItsType()
        {
            var data = new OrderedDictionary
            {
                { Key("CX5X", "XmlVersion"), "1.2" },
                { Key("CX5X", "DeviceType"), "CX5100" },
                { Key("NetworkSettings", "EthernetEnabled"), true },
                { Key("NetworkSettings", "DeviceName"), "Room 4" },
                { Key("NetworkSettings", "DHCPEnabled"), false },
                { Key("NetworkSettings", "IPAddress"), "192.168.1.20" },
                { Key("NetworkSettings", "SubnetMask"), "255.255.255.0" },
                { Key("NetworkSettings", "DefaultGateway"), "192.168.1.1" },
                { Key("NetworkSettings", "PreferredDNSServer"), "192.168.1.2" },
                { Key("NetworkSettings", "AlternateDNSServer"), "192.168.1.3" },
                { Key("NetworkSettings", "EnableEAP8021x"), true },
                { Key("NetworkSettings", "EAP8021xIdentity"), "cx" },
                { Key("NetworkSettings", "EAP8021xPassword"), "secret" },
                { Key("TimeSettings", "TimeZone"), "Asia/Seoul" },
                { Key("TimeSettings", "NTP_Enabled"), true },
                { Key("TimeSettings", "NTP_Server"), "pool.ntp.org" },
                { Key("SoftwareUpdateSettings", "Server"), Constants.URL_SOFTUPDATE_SERVER },
                { Key("SoftwareUpdateSettings", "UseAutoUpdate"), true },
                { Key("SoftwareUpdateSettings", "UpdateTime"), "613800" },
                { Key("SoftwareUpdateSettings", "UpdateInterval"), "604800" },
                { Key("AdvancedSettings", "MuteButton"), "Audio_Video" },
                { Key("AdvancedSettings", "LightingFrequency"), "50hz" },
                { Key("AdvancedSettings", "USB_PID"), "0X9105" },
                { Key("AdvancedSettings", "USBFIX_INTERVAL"), "86400" },
                { Key("AdvancedSettings", "USBFIX_TOD"), "1800" },
                { Key("AdvancedSettings", "Renable_USB3"), "True" },
                { Key("Video", "EnableReprojection"), true },
            };

            OrderedDictionary parsed;
            OrderedDictionary loaded = SaveAndLoad(data, new CX5100ConfigList().StdConfigCX5100, out parsed);

            // The file holds every list entry and CastFromXML keeps only list keys, so equal
            // counts mean data has exactly as many keys as the list.
            Assert.Equal(data.Count, loaded.Count);
            foreach (DictionaryEntry entry in data)
            {
                object expected = entry.Value;
                // Numbers come back as doubles, as LoadConfigXMLFile casts UpdateTime.
                if (entry.Key.Equals(Key("SoftwareUpdateSettings", "UpdateTime")) || entry.Key.Equals(Key("SoftwareUpdateSettings", "UpdateInterval")))
                    expected = double.Parse((string)expected);
                // Bools come back as bools because they are written as "True" or "False" and read
                // back by bool.TryParse. "1.2" and Renable_USB3's "True" must stay text, so this
                // expects those entries not to be typed DOUBLE or BOOLEAN.
                Assert.Equal(expected, loaded[entry.Key]);
            }
        }

        [Fact]
        public void Cx5500ProfileSavedLeavesNetworkAndTimeOutAndFillsDefaults()
        {
            // The network and time keys are in the data so the section check below can show they
            // are dropped, since only the list decides what is written.
            var data = new OrderedDictionary
            {
                { Key("CX5X", "DeviceType"), "CX5500" },
                { Key("NetworkSettings", "IPAddress"), "10.0.0.5" },
                { Key("TimeSettings", "TimeZone"), "Japan" },
                { Key("AdvancedSettings", "LightingFrequency"), "50hz" },
            };

            OrderedDictionary parsed;
            SaveAndLoad(data, new CX5500ConfigList().StdConfigCX5500, out parsed);

            var sections = parsed.Keys.Cast<string>().Select(k => k.Split(':')[0]).Distinct().ToArray();
            // The order follows the list, because GenerateUtl adds each section element at its
            // first key and ParseUtl reads in document order; "CX5X" shows up because root leaves
            // are read back under the root tag.
            Assert.Equal(new[] { "CX5X", "SoftwareUpdateSettings", "AdvancedSettings", "Video" }, sections);
            Assert.Equal("CX5500", parsed[Key("CX5X", "DeviceType")]);
            Assert.Equal("50hz", parsed[Key("AdvancedSettings", "LightingFrequency")]);
            // A key the data lacks is written with the list's default.
            Assert.Equal(Constants.DEFAULT_CONFIG_MUTEACTION, parsed[Key("AdvancedSettings", "MuteButton")]);
        }

        [Theory]
        [InlineData("CX5100")]
        [InlineData("CX5500")]
        public void ProfileSavedWithoutUpdateSettingsGetsTheirDefaults(string model)
        {
            var list = model == "CX5100" ? new CX5100ConfigList().StdConfigCX5100 : new CX5500ConfigList().StdConfigCX5500;

            OrderedDictionary parsed;
            OrderedDictionary loaded = SaveAndLoad(new OrderedDictionary(), list, out parsed);

            // The defaults are written as text and cast back to double, so they are compared with
            // the constants parsed to double.
            Assert.Equal(double.Parse(Constants.DEFAULT_CONFIG_UPDATETIME), loaded[Key("SoftwareUpdateSettings", "UpdateTime")]);
            Assert.Equal(double.Parse(Constants.DEFAULT_CONFIG_UPDATEINTERVAL), loaded[Key("SoftwareUpdateSettings", "UpdateInterval")]);
            Assert.Equal(Constants.URL_SOFTUPDATE_SERVER, loaded[Key("SoftwareUpdateSettings", "Server")]);
        }

        [Fact]
        public void DiagnosticsReportParsesIntoSectionFieldEntriesInOrder()
        {
            // A leaf under the root becomes "CX5X:DeviceType", and each child of a section becomes
            // "Section:Name", with keys kept in document order.
            string path = Write("report.xml",
                "<CX5X><DeviceType>CX5500</DeviceType>" +
                "<DeviceStatus><Model>CX5500</Model><UpdateStatus>0</UpdateStatus></DeviceStatus>" +
                "<Video><EnableReprojection>False</EnableReprojection></Video></CX5X>");

            var parseUtl = new ParseUtl(path);
            // An empty version passes because ParseDocument checks only the root name.
            parseUtl.ParseDocument(Constants.CONFIG_XML_ROOT, string.Empty);
            OrderedDictionary report = parseUtl.getParsedOd();

            Assert.Equal(
                new[] { "CX5X:DeviceType", "DeviceStatus:Model", "DeviceStatus:UpdateStatus", "Video:EnableReprojection" },
                report.Keys.Cast<string>().ToArray());
            Assert.Equal(new[] { "CX5500", "CX5500", "0", "False" }, report.Values.Cast<string>().ToArray());
        }

        [Theory]
        [InlineData("CX5100_DefaultConfig.xml", "CX5100")]
        [InlineData("CX5500_DefaultConfig.xml", "CX5500")]
        public void ShippedDefaultProfileLoadsForItsModel(string file, string model)
        {
            var list = model == "CX5100" ? new CX5100ConfigList().StdConfigCX5100 : new CX5500ConfigList().StdConfigCX5500;
            // The shipped files are read from the test's output folder, so they must be copied
            // there at build time.
            OrderedDictionary loaded = ProcessConfigData.CastFromXML(Parse(Path.Combine(AppContext.BaseDirectory, file)), list);

            // Equal counts mean the shipped file holds every key its model's list names.
            Assert.Equal(list.Count, loaded.Count);
            // Text that bool.TryParse rejects would stay a string, so this checks that every
            // BOOLEAN entry in the file parses.
            foreach (ConfigElement element in list.Where(e => e.Type == ElementType.BOOLEAN))
                Assert.IsType<bool>(loaded[element.Section + ":" + element.Key]);
            // Only the major number is checked, so any "1.x" version passes.
            Assert.Equal("1", ((string)loaded["CX5X:XmlVersion"]).Split('.')[0]);
            Assert.Equal(model, loaded["CX5X:DeviceType"]);
        }

        [Fact]
        public void FileWithAnotherRootOrNoXmlThrows()
        {
            var otherRoot = new ParseUtl(Write("other.xml", "<Settings><DeviceType>CX5100</DeviceType></Settings>"));
            var notXml = new ParseUtl(Write("text.xml", "DeviceType=CX5100"));

            // ParseDocument throws XmlException itself when the root element has another name, and
            // XDocument.Load throws one for text that is not XML.
            Assert.Throws<XmlException>(() => otherRoot.ParseDocument(Constants.CONFIG_XML_ROOT, Constants.DEFAULT_CONFIG_XMLVERSION));
            Assert.Throws<XmlException>(() => notXml.ParseDocument(Constants.CONFIG_XML_ROOT, Constants.DEFAULT_CONFIG_XMLVERSION));
        }

        [Fact]
        public void CastFromXmlKeepsUnparsableTextAndLeavesMissingKeysAbsent()
        {
            var parsed = new OrderedDictionary
            {
                { "Video:EnableReprojection", "yes" },
                { "SoftwareUpdateSettings:UpdateTime", "noon" },
                { "Debug:ErrorMsg", "true" },
            };

            OrderedDictionary loaded = ProcessConfigData.CastFromXML(parsed, new CX5500ConfigList().StdConfigCX5500);

            // bool.TryParse takes only "true" or "false", in any case, so "yes" stays as text,
            // just as "noon" fails the double parse.
            Assert.Equal("yes", loaded["Video:EnableReprojection"]);
            Assert.Equal("noon", loaded["SoftwareUpdateSettings:UpdateTime"]);
            // The OrderedDictionary indexer returns null for a key it lacks, so an absent entry
            // reads as null rather than throwing.
            Assert.Null(loaded["CX5X:XmlVersion"]);
            // A key the list does not name is dropped, even when the file has it.
            Assert.False(loaded.Contains("Debug:ErrorMsg"));
        }
    }
}
