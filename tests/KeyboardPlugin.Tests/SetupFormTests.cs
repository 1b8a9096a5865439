/*
 * Opens KeyboardSetupForm as a modal dialog on a fresh default KeyboardConfiguration for each test
 * and drives it from inside the dialog through WhenOpen. Tests then check the dialog result and
 * whether the serial settings, key map and joystick values reached the configuration after OK,
 * Cancel, a refused OK or Reset.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.KeyboardExtensionPlugin;
using Xunit;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The setup dialog on a CC300 configuration, shown as the plug-in shows it.
    /// </summary>
    public class SetupFormTests
    {
        private readonly KeyboardConfiguration _config;

        public SetupFormTests()
        {
            // The TestClient loads the plug-in before the form is created.
            new TestClient();
            _config = new KeyboardConfiguration(null);
        }

        /// <summary>
        /// Fails if no dialog was found, then returns the result the form kept after ShowDialog
        /// returned.
        /// </summary>
        private DialogResult Edit(System.Action<KeyboardSetupForm> inDialog)
        {
            KeyboardSetupForm form = new KeyboardSetupForm(_config);
            Assert.NotNull(TestClient.WhenOpen<KeyboardSetupForm>(() => form.ShowDialog(), inDialog));
            return form.DialogResult;
        }

        private static void Map(Form form, string keyName, string actionName)
        {
            DataGridView grid = TestClient.Find<DataGridView>(form, "_keyMapGrid");
            // Column 0 holds the key name and column 1 its action name; Single throws if the key's
            // row is missing or duplicated.
            grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == keyName).Cells[1].Value = actionName;
        }

        private static void Click(Form form, string name)
        {
            TestClient.Find<Button>(form, name).PerformClick();
        }

        [Fact]
        public void OkWritesTheSettingsKeyMapAndJoystickIntoTheConfiguration()
        {
            DialogResult result = Edit(f =>
            {
                TestClient.Find<ComboBox>(f, "_baudComboBox").SelectedItem = "19200";
                Map(f, "OPEN", "Ptz.PtzFocusUp");
                TestClient.Find<CheckBox>(f, "_flipTiltCheckBox").Checked = true;
                TestClient.Find<NumericUpDown>(f, "_panTiltSensitivityUpDown").Value = 4;
                TestClient.Find<NumericUpDown>(f, "_zoomSensitivityUpDown").Value = 7;
                Click(f, "_okButton");
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(19200, ((SerialCommunicationSettings)_config.CommProperties).BaudRate);
            Assert.Equal("Ptz.PtzFocusUp", _config.GetActionNameByKeyName("OPEN"));
            Assert.Equal(new object[] { true, 4, 7 }, new object[] { _config.FlipTilt, _config.PanTiltSensitivity, _config.ZoomSensitivity });
        }

        [Fact]
        public void CancelWritesNothing()
        {
            DialogResult result = Edit(f =>
            {
                Map(f, "OPEN", "Ptz.PtzFocusUp");
                TestClient.Find<CheckBox>(f, "_flipTiltCheckBox").Checked = true;
                Click(f, "_cancelButton");
            });

            Assert.Equal(DialogResult.Cancel, result);
            // Ptz.PtzIrisUp is the default action for OPEN, so the grid edit was not kept.
            Assert.Equal("Ptz.PtzIrisUp", _config.GetActionNameByKeyName("OPEN"));
            Assert.False(_config.FlipTilt);
        }

        [Fact]
        public void RefusedSettingsKeepTheDialogOpenAndTheConfigurationUnchanged()
        {
            bool openAfterOk = false;
            Edit(f =>
            {
                // Clearing the port makes OK show a message box instead of closing the setup
                // dialog.
                TestClient.Find<ComboBox>(f, "_portComboBox").SelectedIndex = -1;
                Map(f, "OPEN", "Ptz.PtzFocusUp");
                Form message = TestClient.WhenOpen<Form>(() => Click(f, "_okButton"), m => m.Close());
                // True only when the message was a different form and the setup dialog stayed
                // visible with no result; Cancel is then needed so ShowDialog returns.
                openAfterOk = message != null && message != f && f.Visible && f.DialogResult == DialogResult.None;
                Click(f, "_cancelButton");
            });

            Assert.True(openAfterOk);
            Assert.Equal("Ptz.PtzIrisUp", _config.GetActionNameByKeyName("OPEN"));
            // Neither the port nor the key map edit made before the refused OK reaches the
            // configuration.
            Assert.Equal("COM1", ((SerialCommunicationSettings)_config.CommProperties).PortName);
        }

        [Fact]
        public void ResetShowsTheDefaultMapAgain()
        {
            // The configuration is changed before the dialog opens, so the grid first shows
            // Ptz.PtzFocusUp for OPEN.
            _config.SetKeyNameActionNameMapping("OPEN", "Ptz.PtzFocusUp");
            string shown = null;
            Edit(f =>
            {
                Click(f, "_resetButton");
                DataGridView grid = TestClient.Find<DataGridView>(f, "_keyMapGrid");
                shown = (string)grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "OPEN").Cells[1].Value;
                Click(f, "_okButton");
            });

            // Reset put the default back in the grid, and OK then saved it into the configuration.
            Assert.Equal("Ptz.PtzIrisUp", shown);
            Assert.Equal("Ptz.PtzIrisUp", _config.GetActionNameByKeyName("OPEN"));
        }
    }
}
