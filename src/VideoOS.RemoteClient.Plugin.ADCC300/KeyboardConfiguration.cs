/*
 * Supplies the keyboard's configuration to the base class: fixed speed limits, identity strings,
 * default serial settings and the default table mapping keys to actions. InitKeyActionMappings
 * clears the table and registers every generic command number and visible key name with no action.
 * It then writes the defaults over some of them through the SetKeyActionMapping overloads, all of
 * which end in SetKeyNameActionNameMapping. The key names are the ones KeyInfoDecetor produces, so
 * a decoded command can be looked up by its name.
 */
using System;
using System.IO.Ports;
using System.Reflection;
using System.Xml;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;
using VideoOS.RemoteClient.Application.Actions;

namespace VideoOS.RemoteClient.Plugin.ADCC300
{
    #region KeyboardConfiguration
    /// <summary>
    /// Stores the configuration of the serial keyboard
    /// </summary>
    public class KeyboardConfiguration : KeyboardConfigurationBase
    {
        /// <summary>
        /// Path of the loaded plugin assembly, read once when the instance is created and returned
        /// as ConfigPath.
        /// </summary>
        private string _location = Assembly.GetExecutingAssembly().Location;

        /// <summary>
        /// This class constructor will load the configuration from the XmlNode of the settings
        /// </summary>
        /// <param name="settingNode">The setting node</param>
        public KeyboardConfiguration(XmlNode settingNode)
            : base(settingNode)
        {
        }

        private KeyboardConfiguration()
            : base()
        {
        }

        /// <summary>
        /// Uses the parameterless constructor to return a new configuration built without a
        /// settings node.
        /// </summary>
        public override KeyboardConfigurationBase CreateInstance()
        {
            return new KeyboardConfiguration();
        }

        /// <summary>
        /// The speed limits come straight from Constants: 8 for pan, tilt and shutter, 1 for zoom
        /// and play, and 20 for NorPlay.
        /// </summary>
        public override int MaxPanSpeed
        {
            get
            {
                return Constants.MaxPanSpeed;
            }
        }

        public override int MaxTiltSpeed
        {
            get
            {
                return Constants.MaxTiltSpeed;
            }
        }

        public override int MaxZoomSpeed
        {
            get
            {
                return Constants.MaxZoomSpeed;
            }
        }

        public override int MaxPlaySpeed
        {
            get
            {
                return Constants.MaxPlaySpeed;
            }
        }

        public override int MaxNorPlaySpeed
        {
            get
            {
                return Constants.MaxNorPlaySpeed;
            }
        }

        public override int MaxShutterSpeed
        {
            get { return Constants.MaxShutterSpeed; }
        }

        public override string ConfigPath
        {
            get { return _location; }
        }

        public override string Version
        {
            get { return ProductInfo.ProductVersion; }
        }

        public override string ProductID
        {
            get { return ProductInfo.ProductID; }
        }

        public override string KeyboardName
        {
            get { return ProductInfo.ProductName; }
        }

        /// <summary>
        /// Creates default settings on first read when none exist: COM1 at 9600 baud, 8 data bits,
        /// no parity, one stop bit and no handshake. Later reads return the same object.
        /// </summary>
        public override CommunicationSettingsBase CommProperties
        {
            get
            {
                if (_communicationSettings == null)
                {
                    _communicationSettings = new SerialCommunicationSettings(Constants.DEFAULT_PORTNAME,
                        Constants.DEFAULT_BAUDRATE,
                        Constants.DEFAULT_PARITY,
                        Constants.DEFAULT_DATABITS,
                        Constants.DEFAULT_STOPBITS,
                        Constants.DEFAULT_HANDSHAKE);
                }
                return _communicationSettings;
            }
        }

        public override CommunicationSettingsUIBase CreateCommunicationSettingsUI()
        {
            return new SerialCommunicationSettingsUI(this);
        }

        protected override void InitKeyActionMappings()
        {
            // Clearing first means that mappings from an earlier call do not survive.
            this.KeyActionMappings.Clear();

            // Generic commands are named by number starting at 1, so a GenericCommandNum of 3 adds
            // "1", "2" and "3", each with no action.
            for (int i = 0; i < GenericCommandNum; i++)
            {
                int num = i + 1;
                SetKeyNameActionNameMapping(num.ToString(), string.Empty);
            }

            // Adds every visible key name with an empty action, so each key can be mapped in setup
            // even without a default.
            foreach (string eachkey in KeyInfoDecetor.VisibleKeyNames)
            {
                SetKeyNameActionNameMapping(eachkey, string.Empty);
            }

            // Must run last so that the defaults replace the empty entries added above. PTZ is not
            // in the visible list and is named only here.
            FillDefaultKeyActionMappings();
        }

        private void FillDefaultKeyActionMappings()
        {
            SetKeyActionMapping(KeyCodes.PTZ, typeof(KeyboardPtzAction));

            SetKeyActionMapping(KeyCodes.OPEN, "Ptz.PtzIrisUp");
            SetKeyActionMapping(KeyCodes.CLOSE, "Ptz.PtzIrisDown");
            SetKeyActionMapping(KeyCodes.NEAR, "Ptz.PtzFocusUp");
            SetKeyActionMapping(KeyCodes.FAR, "Ptz.PtzFocusDown");
            SetKeyActionMapping(KeyCodes.F1, "Application.ShowLive");
            SetKeyActionMapping(KeyCodes.F1_1, "Application.ShowBrowse");
            SetKeyActionMapping(KeyCodes.F1_2, "Application.ShowSetup");
            SetKeyActionMapping(KeyCodes.AUX1, "Ptz.PtzAux1");
            SetKeyActionMapping(KeyCodes.AUX2, "Ptz.PtzAux2");
            SetKeyActionMapping(KeyCodes.AUX3, "Ptz.PtzAux3");
            SetKeyActionMapping(KeyCodes.AUX4, "Ptz.PtzAux4");
            SetKeyActionMapping(KeyCodes.PRESET, typeof(GotoPresetAction));
            SetKeyActionMapping(KeyCodes.STOP, "Browse.PlayStop");
            // RECORD is given an empty action name on purpose, and STOP and PAUSE both use
            // Browse.PlayStop.
            SetKeyActionMapping(KeyCodes.RECORD, "");
            SetKeyActionMapping(KeyCodes.PAUSE, "Browse.PlayStop");
            SetKeyActionMapping(KeyCodes.PLAY, "Browse.PlayForward");
            SetKeyActionMapping(KeyCodes.REWIND, "Browse.PlayReverse");
            SetKeyActionMapping(KeyCodes.FASTFORWARD, "Browse.NextSequence");

            SetKeyActionMapping(KeyCodes.MONITOR, typeof(SelectMonitorAction));
            SetKeyActionMapping(KeyCodes.CAMERA, typeof(SelectCameraAction));
            SetKeyActionMapping(KeyCodes.LAST, "Browse.Previous");
            SetKeyActionMapping(KeyCodes.NEXT, "Browse.Next");
            // ENTER maps to the GenericCommandAction instance rather than to an action name.
            SetKeyActionMapping(KeyCodes.ENTER, GenericCommandAction.Instance);
        }

        /// <summary>
        /// Maps a key name to an action with the same name.
        /// </summary>
        private void SetKeyActionMapping(string keyaction)
        {
            SetKeyNameActionNameMapping(keyaction, keyaction);
        }

        private void SetKeyActionMapping(KeyCodes key)
        {
            SetKeyNameActionNameMapping(key.ToString(), key.ToString());
        }

        private void SetKeyActionMapping(KeyCodes key, string actionName)
        {
            SetKeyNameActionNameMapping(key.ToString(), actionName);
        }

        private void SetKeyActionMapping(KeyCodes key, IAction action)
        {
            SetKeyNameActionNameMapping(key.ToString(), action);
        }

        /// <summary>
        /// Resolves the action type to its full name through Global.GetActionFullName and stores
        /// that name.
        /// </summary>
        private void SetKeyActionMapping(KeyCodes key, Type keyboardActionType)
        {
            string actionName = Global.GetActionFullName(keyboardActionType);
            SetKeyNameActionNameMapping(key.ToString(), actionName);
        }
    }
    #endregion KeyboardConfiguration
}
