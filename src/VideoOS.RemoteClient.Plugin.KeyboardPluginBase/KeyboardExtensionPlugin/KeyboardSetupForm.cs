using System;
using System.Windows.Forms;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.KeyboardExtensionPlugin
{
    /// <summary>
    /// The keyboard setup dialog. It edits the configuration it is given: communication settings,
    /// key to action map and joystick settings, and shows the licence state.
    /// </summary>
    public partial class KeyboardSetupForm : Form
    {
        private KeyboardConfigurationBase _config;
        private CommunicationSettingsUIBase _communicationSettingsUI;

        public KeyboardSetupForm(KeyboardConfigurationBase config)
        {
            _config = config;
            InitializeComponent();
            Text = string.Format("{0} Setup - Version {1}", config.KeyboardName, config.Version);
            _communicationSettingsUI = config.CreateCommunicationSettingsUI();
            _communicationPanel.Controls.Add(_communicationSettingsUI);
            _joystickGroupBox.Visible = config.JoydtickSettingsUIVisible;
            ShowLicense();
            ShowConfiguration();
        }

        /// <summary>
        /// Fills the controls from the configuration. The action choices are none and every action
        /// of the client, and any mapped name the client does not have.
        /// </summary>
        private void ShowConfiguration()
        {
            _communicationSettingsUI.ShowProperties();

            _keyMapGrid.Rows.Clear();
            _actionColumn.Items.Clear();
            _actionColumn.Items.Add(string.Empty);
            foreach (IAction action in ActionsManager.GetActions())
            {
                _actionColumn.Items.Add(action.FullName);
            }
            foreach (string keyName in _config.KeyNames)
            {
                string actionName = _config.GetActionNameByKeyName(keyName);
                if (!_actionColumn.Items.Contains(actionName))
                {
                    _actionColumn.Items.Add(actionName);
                }
                _keyMapGrid.Rows.Add(keyName, actionName);
            }

            _flipTiltCheckBox.Checked = _config.FlipTilt;
            _panTiltSensitivityUpDown.Value = Math.Max(_panTiltSensitivityUpDown.Minimum, Math.Min(_panTiltSensitivityUpDown.Maximum, _config.PanTiltSensitivity));
            _zoomSensitivityUpDown.Value = Math.Max(_zoomSensitivityUpDown.Minimum, Math.Min(_zoomSensitivityUpDown.Maximum, _config.ZoomSensitivity));
        }

        private void ShowLicense()
        {
            LicenseInformation license = _config.PluginLicenseInfo;
            _licenseTextBox.Text = string.Join(Environment.NewLine, new string[] {
                license.IsValid ? "Licence: valid" : "Licence: not valid - " + license.ErrorDescription,
                "Licensee: " + license.Licensee,
                "Licence number: " + license.LicenseNum,
                "Expires: " + license.DisplayExpirationDate,
                "MAC addresses: " + string.Join(", ", KeyboardConfigurationBase.MacAddresses) });
        }

        private void _resetButton_Click(object sender, EventArgs e)
        {
            _config.ResetToDefault();
            ShowConfiguration();
        }

        /// <summary>
        /// The dialog stays open while the communication settings are refused; else the settings,
        /// the key map and the joystick values go into the configuration.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            if (!_communicationSettingsUI.ValidateData())
            {
                return;
            }
            _communicationSettingsUI.RetrieveProperties();
            foreach (DataGridViewRow row in _keyMapGrid.Rows)
            {
                _config.SetKeyNameActionNameMapping((string)row.Cells[0].Value, (string)row.Cells[1].Value ?? string.Empty);
            }
            _config.FlipTilt = _flipTiltCheckBox.Checked;
            _config.PanTiltSensitivity = (int)_panTiltSensitivityUpDown.Value;
            _config.ZoomSensitivity = (int)_zoomSensitivityUpDown.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
