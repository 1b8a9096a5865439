/*
 * Checks that a KeyboardConfiguration written to XML reads back with the same values, that unknown
 * key names are dropped, and that serializing settings again into the same document keeps the
 * newer values. It also checks that the plug-in's .dll.config appSettings set the generic command
 * count, the pan-tilt factor and the logger, including their caps and the values used for invalid
 * input. Settings are changed through SetAppSettings, which replaces every appSettings entry, and
 * the file's original text is written back in a finally block. xUnit creates the class once per
 * test, so each test first constructs a TestClient.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Xml;
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;
using Xunit;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The configuration: its XML and the plug-in's .dll.config settings.
    /// </summary>
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            new TestClient();
        }

        [Fact]
        public void SerializedConfigurationReadsBackAndDropsUnknownKeys()
        {
            // Built from a null element, the configuration starts with defaults. The cast expects
            // its CommProperties to be serial settings.
            KeyboardConfiguration config = new KeyboardConfiguration(null);
            SerialCommunicationSettings serial = (SerialCommunicationSettings)config.CommProperties;
            serial.PortName = "/dev/ttyS4";
            serial.BaudRate = 19200;
            serial.Parity = Parity.Even;
            config.FlipTilt = true;
            config.PanTiltSensitivity = 5;
            config.ZoomSensitivity = 15;
            config.SetKeyNameActionNameMapping("12", "Application.ShowLive");
            XmlDocument doc = config.Serialize();
            // A mapping for a key name the configuration does not know is appended to the XML by
            // hand, so that reading it back shows the mapping is dropped.
            XmlElement extra = doc.CreateElement("KeyActionMapping");
            extra.SetAttribute("KeyName", "NOSUCHKEY");
            extra.SetAttribute("ActionFullName", "Ptz.PtzIrisUp");
            doc.SelectSingleNode("//KeyActionMappings").AppendChild(extra);

            KeyboardConfiguration read = new KeyboardConfiguration(doc.DocumentElement);

            SerialCommunicationSettings readSerial = (SerialCommunicationSettings)read.CommProperties;
            // DataBits, StopBits and Handshake were never set, so the values read back, 8, One and
            // None, are the defaults.
            Assert.Equal(new object[] { "/dev/ttyS4", 19200, Parity.Even, 8, StopBits.One, Handshake.None },
                new object[] { readSerial.PortName, readSerial.BaudRate, readSerial.Parity, readSerial.DataBits, readSerial.StopBits, readSerial.Handshake });
            Assert.Equal(new object[] { true, 5, 15 }, new object[] { read.FlipTilt, read.PanTiltSensitivity, read.ZoomSensitivity });
            // Every mapping must match in key order, not only the one that was set.
            Assert.Equal(config.KeyNames.Select(config.GetActionNameByKeyName), read.KeyNames.Select(read.GetActionNameByKeyName));
            Assert.DoesNotContain("NOSUCHKEY", read.KeyNames);
            Assert.Equal("Application.ShowLive", read.GetActionNameByKeyName("12"));

            // Writing serial settings into the same document again leaves the new port as the one
            // read back. The TCP settings are written twice in the same way, and the later port,
            // 8081, is the one read.
            serial.PortName = "/dev/ttyS5";
            serial.Serialize(doc, doc.DocumentElement);
            Assert.Equal("/dev/ttyS5", new SerialCommunicationSettings(doc.DocumentElement).PortName);
            TcpCommunicationSettings tcp = new TcpCommunicationSettings(8080);
            tcp.Serialize(doc, doc.DocumentElement);
            tcp.PortNumber = 8081;
            tcp.Serialize(doc, doc.DocumentElement);
            Assert.Equal(8081, new TcpCommunicationSettings(doc.DocumentElement).PortNumber);

            // A fresh configuration keeps nothing from the ones above: key 12 maps to an empty
            // string, not null, and the defaults are false, 10 and 10.
            KeyboardConfiguration defaults = new KeyboardConfiguration(null);
            Assert.Equal(string.Empty, defaults.GetActionNameByKeyName("12"));
            Assert.Equal(new object[] { false, 10, 10 }, new object[] { defaults.FlipTilt, defaults.PanTiltSensitivity, defaults.ZoomSensitivity });
        }

        [Fact]
        public void PluginSettingsFileSetsGenericSlotsAndTheLogFile()
        {
            string pluginPath = typeof(KeyboardConfiguration).Assembly.Location;
            string configFile = pluginPath + ".config";
            string logFile = Path.Combine(Path.GetDirectoryName(pluginPath), "LOG", "ADCC300Keyboard_Log.txt");
            string original = File.ReadAllText(configFile);
            // With the original settings file, the generic command count is 32.
            Assert.Equal(32, new KeyboardConfiguration(null).GenericCommandNum);
            try
            {
                // Each call clears all appSettings first, so any key that is not passed, such as
                // CommunicationIndex, is absent from the file.
                SetAppSettings(pluginPath, "MaxNumGenericCommand", "1000", "LoggerEnabled", "true", "PanTiltFactor", "1500");
                // The log file is deleted so that the assert below sees only text written during
                // this test.
                if (File.Exists(logFile)) File.Delete(logFile);

                KeyboardConfiguration config = new KeyboardConfiguration(null);

                // Both settings are capped: MaxNumGenericCommand 1000 yields 640 all-digit key
                // names, and PanTiltFactor 1500 is held to 999.
                Assert.Equal(640, config.KeyNames.Count(k => k.All(char.IsDigit)));
                Assert.Equal(999.0, config.PanTiltFactor);
                new KeyboardConfiguration(null);
                // SetAppSettings removed CommunicationIndex, so the enabled logger records a
                // failed read of that key.
                Assert.Contains("Failed to read (Key: CommunicationIndex;)", File.ReadAllText(logFile));

                // Invalid values give the defaults: -5 leaves 32 generic commands, "none" gives a
                // factor of 1.0, and "0" turns the logger off.
                SetAppSettings(pluginPath, "MaxNumGenericCommand", "-5", "LoggerEnabled", "0", "PanTiltFactor", "none");
                config = new KeyboardConfiguration(null);
                Assert.Equal(32, config.KeyNames.Count(k => k.All(char.IsDigit)));
                Assert.Equal(1.0, config.PanTiltFactor);
                Assert.False(Logger.LoggerEnabled);
            }
            finally
            {
                File.WriteAllText(configFile, original);
                // Logger.LoggerEnabled is static, so it is reset together with the file.
                Logger.LoggerEnabled = false;
            }
        }

        /// <summary>
        /// Opens the configuration file of the given assembly path (that path plus ".config"),
        /// replaces all its appSettings with the arguments taken two at a time as key and value,
        /// and saves it. An odd number of arguments makes the last key read past the end of the
        /// array, which throws IndexOutOfRangeException.
        /// </summary>
        internal static void SetAppSettings(string pluginPath, params string[] keysAndValues)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(pluginPath);
            config.AppSettings.Settings.Clear();
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                config.AppSettings.Settings.Add(keysAndValues[i], keysAndValues[i + 1]);
            }
            config.Save();
        }
    }
}
