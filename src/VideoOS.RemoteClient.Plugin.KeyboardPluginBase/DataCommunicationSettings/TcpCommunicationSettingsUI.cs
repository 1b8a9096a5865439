/*
 * Provides a settings panel with one numeric box for the TCP port of a keyboard configuration.
 * ShowProperties copies the port from the configuration's TcpCommunicationSettings into the box,
 * and RetrieveProperties writes it back. Both do nothing when the configuration holds no TCP
 * settings.
 */
using System;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings
{
    public partial class TcpCommunicationSettingsUI : CommunicationSettingsUIBase
    {
        private KeyboardConfigurationBase _config;
        
        public TcpCommunicationSettingsUI(KeyboardConfigurationBase config)
        {
            InitializeComponent();
            _config = config;
        }

        public override void ShowProperties()
        {
            try
            {
                if (_config != null)
                {
                    TcpCommunicationSettings commSetting = _config.CommProperties as TcpCommunicationSettings;
                    if (commSetting != null)
                    {
                        // The box only accepts 81 to 63351, so a stored port outside that range
                        // makes the Value setter throw. The exception is logged and the box keeps
                        // its earlier value.
                        _portNumericUpDown.Value = commSetting.PortNumber;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("TcpCommunicationSettingsUI.ShowProperties(): Failed to show properites ", ex);
            }
        }

        public override void RetrieveProperties()
        {
            try
            {
                if (_config != null)
                {
                    TcpCommunicationSettings commSetting = _config.CommProperties as TcpCommunicationSettings;
                    if (commSetting != null)
                    {
                        // The range of the box keeps this decimal value small enough for the int
                        // cast.
                        commSetting.PortNumber = (int)this._portNumericUpDown.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("TcpCommunicationSettingsUI.RetrieveProperties(): Failed to reterive properites ", ex);
            }
        }
        public override bool ValidateData()
        {
            return true;
        }
        
    }
}
