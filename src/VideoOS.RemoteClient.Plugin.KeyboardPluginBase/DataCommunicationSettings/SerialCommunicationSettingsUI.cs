/*
 * Hosts a settings panel that edits the serial-port part of a keyboard configuration.
 * ShowProperties refills every drop-down from Util and then selects the entries that match the
 * configuration's SerialCommunicationSettings. RetrieveProperties writes the selected texts back
 * into that same settings object, so the shared configuration is changed in place. ValidateData
 * checks that a port and a handshake are selected. ShowProperties must run first, or the lists
 * have no items to select.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings
{
    public partial class SerialCommunicationSettingsUI : CommunicationSettingsUIBase
    {
        private KeyboardConfigurationBase _config;

        public SerialCommunicationSettingsUI(KeyboardConfigurationBase config)
        {
            _config = config;
            InitializeComponent();
        }

        /// <summary>
        /// Clears each list before adding to it, so repeated calls do not duplicate entries. Any
        /// exception from Util is swallowed, which can leave the later lists empty.
        /// </summary>
        private void InitCommunicationProperties()
        {
            try
            {
                _portComboBox.Items.Clear();
                _baudComboBox.Items.Clear();
                _parityComboBox.Items.Clear();
                _databitsComboBox.Items.Clear();
                _stopBitComboBox.Items.Clear();
                _handshakeComboBox.Items.Clear();

                _portComboBox.Items.AddRange(Util.GetPortNames());
                _baudComboBox.Items.AddRange(Util.GetBauds());
                _parityComboBox.Items.AddRange(Util.GetParityNames());
                _databitsComboBox.Items.AddRange(Util.GetDataBits());
                _stopBitComboBox.Items.AddRange(Util.GetStopBits());
                _handshakeComboBox.Items.AddRange(Util.GetHandshakes());
            }
            catch { }
        }

        public override void ShowProperties()
        {
            InitCommunicationProperties();
            try
            {
                if (_config != null)
                {
                    SerialCommunicationSettings commSetting = _config.CommProperties as SerialCommunicationSettings;
                    SelectComboBoxItem(_portComboBox, commSetting.PortName);
                    // Values are matched by their ToString text. A BaudRate of 9600 selects the
                    // item whose text is exactly "9600" (FindStringExact ignores case).
                    SelectComboBoxItem(_baudComboBox, commSetting.BaudRate.ToString());
                    SelectComboBoxItem(_parityComboBox, commSetting.Parity.ToString());
                    SelectComboBoxItem(_databitsComboBox, commSetting.DataBits.ToString());
                    SelectComboBoxItem(_stopBitComboBox, commSetting.StopBits.ToString());
                    SelectComboBoxItem(_handshakeComboBox, commSetting.Handshake.ToString());
                }
            }

            catch (Exception ex)
            {
                Logger.LogException("SerialCommunicationSettingsUI.ShowProperties(): Failed to show properites ", ex);
            }
        }

        /// <summary>
        /// Falls back to the first item when val is not found: with ports COM1 and COM3 and a
        /// stored COM7, COM1 is selected. An empty list leaves the selection unset, so SelectedItem
        /// stays null.
        /// </summary>
        private void SelectComboBoxItem(ComboBox list, string val)
        {
            int id = list.FindStringExact(val);
            if (id < 0)
                id = 0; // select the first
            if (list.Items.Count > id)
                list.SelectedIndex = id;
        }

        public override void RetrieveProperties()
        {
            try
            {
                if (_config != null)
                {
                    SerialCommunicationSettings commSetting = _config.CommProperties as SerialCommunicationSettings;

                    // Each field is set from the selected item's text; when nothing is selected,
                    // the item is null and that null is passed on to Util.
                    commSetting.PortName = _portComboBox.SelectedItem as string;
                    commSetting.BaudRate = Util.ConvertStringToInt(_baudComboBox.SelectedItem as string);
                    commSetting.Parity = Util.ConvertToParity(_parityComboBox.SelectedItem as string);
                    commSetting.DataBits = Util.ConvertStringToInt(_databitsComboBox.SelectedItem as string);
                    commSetting.StopBits = Util.ConvertToStopBits(_stopBitComboBox.SelectedItem as string);
                    commSetting.Handshake = Util.ConvertToHandshake(_handshakeComboBox.SelectedItem as string);
                }

            }
            catch (Exception ex)
            {
                Logger.LogException("SerialCommunicationSettingsUI.RetrieveProperties(): Failed to reterive properites ", ex);
            }
        }
        /// <summary>
        /// Both checks run even when the first one fails, so two message boxes can appear and focus
        /// ends on the handshake list.
        /// </summary>
        public override bool ValidateData()
        {
            bool isValid = true;

            if (_portComboBox.SelectedItem == null)
            {
                MessageBox.Show(this, StringResources.InvalidPortMsg, this.Text);
                _portComboBox.Focus();
                isValid = false;
            }
            if (_handshakeComboBox.SelectedItem == null)
            {
                MessageBox.Show(this, StringResources.InvalidCommunicationModeMsg, this.Text);
                _handshakeComboBox.Focus();
                isValid = false;
            }
            return isValid;
        }
        
    }
}
