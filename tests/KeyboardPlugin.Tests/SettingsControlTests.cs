/*
 * Tests the communication settings controls that a configuration creates: ShowProperties fills the
 * controls from the settings, ValidateData checks the choices, and RetrieveProperties writes them
 * back. xUnit builds a new class instance per test, so the constructor's TestClient loads and
 * initializes the plug-in before each one.
 */
using System.IO.Ports;
using System.Windows.Forms;
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;
using Xunit;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The communication settings controls: show, validate, retrieve.
    /// </summary>
    public class SettingsControlTests
    {
        public SettingsControlTests()
        {
            new TestClient();
        }

        [Fact]
        public void SerialControlShowsValidatesAndRetrieves()
        {
            KeyboardConfiguration config = new KeyboardConfiguration(null);
            SerialCommunicationSettings serial = (SerialCommunicationSettings)config.CommProperties;
            serial.BaudRate = 4800;
            serial.StopBits = StopBits.Two;
            // Serial settings give a control with port, baud, parity, data bits and stop bits
            // combo boxes.
            CommunicationSettingsUIBase control = config.CreateCommunicationSettingsUI();

            control.ShowProperties();
            Assert.Equal("4800", TestClient.Find<ComboBox>(control, "_baudComboBox").SelectedItem);
            Assert.Equal("Two", TestClient.Find<ComboBox>(control, "_stopBitComboBox").SelectedItem);
            // Parity was never set, so the control shows the default None.
            Assert.Equal("None", TestClient.Find<ComboBox>(control, "_parityComboBox").SelectedItem);

            ComboBox ports = TestClient.Find<ComboBox>(control, "_portComboBox");
            // The port list is added to first, since a name not in the combo box's items cannot be
            // selected.
            ports.Items.Add("/dev/ttyTEST");
            ports.SelectedItem = "/dev/ttyTEST";
            TestClient.Find<ComboBox>(control, "_parityComboBox").SelectedItem = "Odd";
            TestClient.Find<ComboBox>(control, "_databitsComboBox").SelectedItem = "7";
            Assert.True(control.ValidateData());
            control.RetrieveProperties();
            // Handshake is not edited in the control and comes back as None.
            Assert.Equal(new object[] { "/dev/ttyTEST", 4800, Parity.Odd, 7, StopBits.Two, Handshake.None },
                new object[] { serial.PortName, serial.BaudRate, serial.Parity, serial.DataBits, serial.StopBits, serial.Handshake });

            // With no port selected, ValidateData shows a message box, which WhenOpen closes, and
            // returns false.
            ports.SelectedIndex = -1;
            bool valid = true;
            Form message = TestClient.WhenOpen<Form>(() => valid = control.ValidateData(), m => m.Close());
            Assert.False(valid);
            Assert.NotNull(message);
        }

        [Fact]
        public void TcpControlShowsValidatesAndRetrieves()
        {
            // A TCP configuration gives the TCP control with its port number box.
            TestKeyboardConfiguration config = new TestKeyboardConfiguration(8081);
            CommunicationSettingsUIBase control = config.CreateCommunicationSettingsUI();

            control.ShowProperties();
            NumericUpDown port = TestClient.Find<NumericUpDown>(control, "_portNumericUpDown");
            // NumericUpDown.Value is a decimal, hence 8081m.
            Assert.Equal(8081m, port.Value);

            port.Value = 9000;
            Assert.True(control.ValidateData());
            control.RetrieveProperties();
            Assert.Equal(9000, ((TcpCommunicationSettings)config.CommProperties).PortNumber);
        }
    }
}
