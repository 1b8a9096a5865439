/*
 * Drives the keyboard plug-in inside TestClient: login with and without a saved user setting, the
 * refused licence, the setup dialog reached from the context menu or by action name, and what OK
 * or Cancel leaves in the settings and configuration. The assembly attribute turns off xUnit
 * parallel runs for every test class, as they share static state such as
 * ActionsManager.InvokedActions and Application.OpenForms.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Application.Controllers;
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.KeyboardExtensionPlugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The plug-in in the client: start, login, licence, setup, close.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// Throws InvalidCastException if the configuration holds a settings type other than
        /// serial.
        /// </summary>
        private static SerialCommunicationSettings Serial(KeyboardConfigurationBase config)
        {
            return (SerialCommunicationSettings)config.CommProperties;
        }

        [Fact]
        public void LoginWithoutSettingLoadsDefaultsAndTheRefusedLicenceOpensNoLink()
        {
            TestClient client = new TestClient();
            client.Login();

            KeyboardConfigurationBase config = client.Plugin.Config;
            // Without a saved setting, login loads the defaults: COM1 at 9600 baud, CAMERA on
            // SelectCameraAction and OPEN on Ptz.PtzIrisUp.
            Assert.Equal("American Dynamics CC300 Keyboard Setup", client.Plugin.ApplicationSubContextMenu.Text);
            Assert.Equal("COM1", Serial(config).PortName);
            Assert.Equal(9600, Serial(config).BaudRate);
            Assert.Equal(typeof(SelectCameraAction).FullName, config.GetActionNameByKeyName("CAMERA"));
            Assert.Equal("Ptz.PtzIrisUp", config.GetActionNameByKeyName("OPEN"));
            // The licence is refused, its error names ADCC300Keyboard, and the private
            // _dataCommObj stays null, so no keyboard link is opened.
            Assert.False(config.PluginLicenseInfo.IsValid);
            Assert.Contains("ADCC300Keyboard", config.PluginLicenseInfo.ErrorDescription);
            Assert.Null(typeof(KeyboardExtensionPluginBase).GetField("_dataCommObj", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client.Plugin));
        }

        [Fact]
        public void LoginWithSavedSettingLoadsItAndCloseDetaches()
        {
            TestClient client = new TestClient();
            // A default configuration with a changed port and OPEN key, serialized under
            // SettingName before login so that login reads it back.
            KeyboardConfiguration saved = new KeyboardConfiguration(null);
            Serial(saved).PortName = "/dev/ttyUSB3";
            saved.SetKeyNameActionNameMapping("OPEN", "Ptz.PtzFocusUp");
            client.Settings.SetUserSetting(TestClient.SettingName, saved.Serialize());
            client.Login();

            KeyboardConfigurationBase config = client.Plugin.Config;
            Assert.Equal("/dev/ttyUSB3", Serial(config).PortName);
            Assert.Equal("Ptz.PtzFocusUp", config.GetActionNameByKeyName("OPEN"));

            // After Close, a second login leaves the very same Config object in place, showing the
            // plug-in no longer reloads on login.
            client.Plugin.Close();
            client.Login();
            Assert.Same(config, client.Plugin.Config);
        }

        [Fact]
        public void SetupFromTheContextMenuSavesWithOkAndTheConfigurationIsReloaded()
        {
            TestClient client = new TestClient();
            client.Login();
            KeyboardConfigurationBase before = client.Plugin.Config;

            // PerformClick blocks in ShowDialog, so WhenOpen edits and confirms the form from the
            // dialog's own message loop.
            KeyboardSetupForm form = TestClient.WhenOpen<KeyboardSetupForm>(client.Plugin.ApplicationSubContextMenu.PerformClick, f =>
            {
                TestClient.Find<CheckBox>(f, "_flipTiltCheckBox").Checked = true;
                TestClient.Find<Button>(f, "_okButton").PerformClick();
            });

            Assert.NotNull(form);
            XmlDocument setting = client.Settings.GetUserSetting(TestClient.SettingName);
            // The flip-tilt choice is stored as "1" in the Joystick/FlipTilt element of the saved
            // setting.
            Assert.Equal("1", setting.SelectSingleNode("//Joystick/FlipTilt").InnerText);
            // OK replaces the plug-in's Config with a newly loaded object rather than changing the
            // old one.
            Assert.NotSame(before, client.Plugin.Config);
            Assert.True(client.Plugin.Config.FlipTilt);
        }

        [Fact]
        public void SetupOpensWithTheDefaultsWhenTheSavedSettingCannotBeRead()
        {
            TestClient client = new TestClient();
            // Writes truncated XML straight into LocalSettingManager's private _settings
            // dictionary, going around SetUserSetting, so the stored setting cannot be parsed.
            FieldInfo store = typeof(LocalSettingManager).GetField("_settings", BindingFlags.Instance | BindingFlags.NonPublic);
            ((Dictionary<string, string>)store.GetValue(client.Settings))[TestClient.SettingName] = "<ADCC300Keyboard_Configuration><Joystick>";
            client.Login();

            KeyboardSetupForm form = TestClient.WhenOpen<KeyboardSetupForm>(client.Plugin.ApplicationSubContextMenu.PerformClick,
                f => TestClient.Find<Button>(f, "_cancelButton").PerformClick());

            Assert.NotNull(form);
            // The unreadable setting leaves the default configuration, with COM1 as its port.
            Assert.Equal("COM1", Serial(client.Plugin.Config).PortName);
        }

        [Fact]
        public void SetupActionFoundByNameOpensTheSetupAndCancelSavesNothing()
        {
            TestClient client = new TestClient();
            client.Login();
            // The setup action is found by its full name and run through its MethodInfo with no
            // arguments.
            IAction action = ActionsManager.GetAction("ADCC300Keyboard.KeyboardSetup");

            KeyboardSetupForm form = TestClient.WhenOpen<KeyboardSetupForm>(() => action.MethodInfo.Invoke(action, null), f =>
            {
                TestClient.Find<CheckBox>(f, "_flipTiltCheckBox").Checked = true;
                TestClient.Find<Button>(f, "_cancelButton").PerformClick();
            });

            Assert.NotNull(form);
            // Cancel stores no setting at all, and the flip-tilt change never reaches the
            // configuration.
            Assert.Null(client.Settings.GetUserSetting(TestClient.SettingName));
            Assert.False(client.Plugin.Config.FlipTilt);
        }
    }
}
