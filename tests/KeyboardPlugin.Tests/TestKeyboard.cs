using System.Text;
using System.Threading;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// Another keyboard's configuration, as its plug-in would write it on the library: a TCP link
    /// and a playback speed range of 0 to 10, mapped to normal speeds up to 8. Its key map starts
    /// with the given keys, mapped to nothing.
    /// </summary>
    internal class TestKeyboardConfiguration : KeyboardConfigurationBase
    {
        private static readonly string[] Keys = { "PLAY", "FASTFORWARD", "REWIND", "CAMERA_HOLD" };

        public TestKeyboardConfiguration(int port)
            : base(null)
        {
            _communicationSettings = new TcpCommunicationSettings(port);
        }

        private TestKeyboardConfiguration()
        {
        }

        public override CommunicationSettingsBase CommProperties { get { return _communicationSettings; } }
        public override CommunicationSettingsUIBase CreateCommunicationSettingsUI() { return new TcpCommunicationSettingsUI(this); }
        public override KeyboardConfigurationBase CreateInstance() { return new TestKeyboardConfiguration(); }
        public override int MaxPanSpeed { get { return 10; } }
        public override int MaxTiltSpeed { get { return 10; } }
        public override int MaxZoomSpeed { get { return 10; } }
        public override int MaxPlaySpeed { get { return 10; } }
        public override int MaxNorPlaySpeed { get { return 8; } }
        public override int MaxShutterSpeed { get { return 10; } }
        public override string ConfigPath { get { return GetType().Assembly.Location; } }
        public override string Version { get { return "1.0"; } }
        public override string ProductID { get { return "TestKeyboard"; } }
        public override string KeyboardName { get { return "Test Keyboard"; } }

        protected override void InitKeyActionMappings()
        {
            foreach (string key in Keys)
            {
                SetKeyNameActionNameMapping(key, string.Empty);
            }
        }
    }

    /// <summary>
    /// Another keyboard's TCP link: each text received is one key name, and display text is sent
    /// as it is. It checks the connection every second.
    /// </summary>
    internal class TestTcpLink : TcpDataCommunication
    {
        public readonly AutoResetEvent Received = new AutoResetEvent(false);
        public string LastData;

        public TestTcpLink(KeyboardConfigurationBase config)
            : base(config, Encoding.ASCII)
        {
        }

        protected override void HandleData(string data)
        {
            LastData = data;
            OnDataReceived(new KeyCommandBase(new KeyInformation(data.Trim())));
            Received.Set();
        }

        protected override string FormatDisplayMessage(string msg, KeyCommandBase keyCommandBase)
        {
            return msg;
        }

        protected override int ReconnectTimeIntervalInSeconds
        {
            get { return 1; }
        }
    }
}
