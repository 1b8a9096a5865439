/*
 * Runs a keyboard plugin inside the remote client. It wires up application events, offers a setup
 * menu entry, and keeps a configuration, a communication object and a command handler in step with
 * each other, while subclasses supply the id, the settings name and factories for the
 * configuration and the communication object. The configuration loads lazily, on login and after
 * setup, and every load ends in ResetConfiguration, which tears down the handler and the
 * communication object and starts a fresh connection. Key data flows from the communication object
 * to the handler, and the handler's action callbacks go back to the keyboard as display messages.
 */
using System;
using System.Windows.Forms;
using VideoOS.RemoteClient.Application.Common.Plugin;
using VideoOS.RemoteClient.Application.Controllers;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.KeyboardExtensionPlugin;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    /// <summary>
    /// This class is the extension plugin class
    /// </summary>
    public abstract class KeyboardExtensionPluginBase : ExtensionPluginBase
    {
        private VideoOS.RemoteClient.Application.Controllers.ControllerManager _controllerManager;
        private KeyboardConfigurationBase _config;
        /// <summary>
        /// Created on demand by DataCommObj and stopped and released by ClearDataCommObj; it is
        /// null while the license is invalid or before first use.
        /// </summary>
        private DataCommunicationBase _dataCommObj;
        /// <summary>
        /// Created on demand by KeyboardCommandHandler with the Config current at that moment, so
        /// it is cleared whenever the configuration is reset.
        /// </summary>
        private CommandHandlerBase _handler;
        private MenuItem _applicationSubContextMenu;

        #region Abstract Methods

        /// <summary>
        /// Gets the unique id
        /// </summary>
        protected abstract Guid GuidId { get; }
        
        /// <summary>
        /// Key of the user setting that stores the configuration, and also the name of the root
        /// node selected from that XML.
        /// </summary>
        protected abstract string ConfigurationNameString { get; }
        protected abstract string ContextMenuNameString { get;}
        /// <summary>
        /// Receives null when no stored setting is available, and LoadConfiguration then relies on
        /// it to return a default configuration.
        /// </summary>
        protected abstract KeyboardConfigurationBase CreateKeyboardConfigurationInstance(System.Xml.XmlNode xmlNode);
        /// <summary>
        /// Called only while the configuration's license is valid and no communication object
        /// exists.
        /// </summary>
        protected abstract DataCommunicationBase CreateDataCommunicationInstance(KeyboardConfigurationBase config);
        #endregion Abstract Methods

        #region Public Methods

        /// <summary>
        /// Gets the context menu that should be added to the main context menu in the remote client
        /// </summary>
        public override MenuItem ApplicationSubContextMenu
        {
            get { return _applicationSubContextMenu; }
        }


        /// <summary>
        /// Pass a reference to the controller manager so it can be used across the plugin
        /// </summary>
        /// <param name="controllerManager"></param>
        public override void Init(VideoOS.RemoteClient.Application.Controllers.ControllerManager controllerManager)
        {
            _controllerManager = controllerManager;
            
            // These handlers are removed in Clear. Unsubscribing with new delegate instances works
            // because delegates compare equal by target and method.
            _controllerManager.ApplicationController.ConfigurationChangedEvent += new EventHandler(ApplicationController_ConfigurationChangedEvent);
            _controllerManager.ApplicationController.ClosedEvent += new EventHandler(ApplicationController_CloseEvent);
            _controllerManager.ApplicationController.LoginStateChangedEvent += new ApplicationController.LoginStateChangedEventHandler(ApplicationController_LoginStateChangedEvent);
            Global.Init(_controllerManager);

            _applicationSubContextMenu = new MenuItem(ContextMenuNameString);
            _applicationSubContextMenu.Click += new EventHandler(setupContextMenuItem_Click);
            Logger.LogDebug("KeyboardExtensionPluginBase.Init() is called ");
        }

        /// <summary>
        /// Call this method to configure the plugin with a GUI 
        /// </summary>
        public void ShowSetup()
        {
            // Without system information, the setup dialog is not shown at all.
            if (_controllerManager.ApplicationController.SystemInformation == null)
                return;

            // The dialog edits a copy, so Cancel leaves the live configuration untouched. On OK
            // the copy is saved to the user settings, and LoadConfiguration rebuilds the live
            // configuration and connection from the stored setting rather than from the copy.
            KeyboardConfigurationBase clone = Config.Copy();
            KeyboardSetupForm setupForm = new KeyboardSetupForm(clone);
            Global.Init(_controllerManager);
            DialogResult result = setupForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    System.Xml.XmlDocument doc = clone.Serialize();
                    _controllerManager.ApplicationController.Configuration.LocalSettingManager.SetUserSetting(ConfigurationNameString, doc);
                }
                catch (Exception ex)
                {
                    Logger.LogException("KeyboardExtensionPluginBase.ShowSetup: Failed to set user settings", ex);
                }
                Logger.LogDebug("KeyboardExtensionPluginBase.ShowSetup calls LoadConfiguration()");
                LoadConfiguration();
            }
        }

        /// <summary>
		/// This method is called when the plugin is being closed.
		/// </summary>
		public override void Close()
		{
			Clear();
			base.Close();
		}

        /// <summary>
        /// Check if license is OK and enable/disable menu items
        /// </summary>
        /// <returns>A bool indicating if the plugin has a license to operate</returns>
        public override bool PluginLicenseOk
        {
            get
            {
                return true;
            }
        }

        public override Guid Id
        {
            get
            {
                return GuidId;
            }
        }

        /// <summary>
        /// Load the configuration from the local saved settings 
        /// </summary>
        public KeyboardConfigurationBase Config
        {
            // Loads lazily on first use; if the saved settings cannot be loaded, the defaults are
            // used.
            get
            {
                // Reading Config for the first time can start the keyboard connection, because
                // LoadConfiguration ends in ResetConfiguration.
                if (_config == null)
                {
                    Logger.LogDebug("KeyboardExtensionPluginBase.Config calls LoadConfiguration()");
                    LoadConfiguration();
                }
                return _config;
            }
        }
        #endregion Public Methods

        #region Private Methods
        private void setupContextMenuItem_Click(object sender, EventArgs e)
        {
            ShowSetup();
        }
        
        private void ApplicationController_ConfigurationChangedEvent(object sender, EventArgs e)
        {

        }
        
        private void ApplicationController_LoginStateChangedEvent(object sender, ApplicationController.LoginStateChangedEventArgs e)
        {
            // Reloads only on a login event that has a configuration available; a logout leaves
            // the current connection running.
            if (e != null && e.LoggedIn && _controllerManager.ApplicationController.Configuration != null)
            {
                Logger.LogDebug("KeyboardExtensionPluginBase.ApplicationController_LoginStateChangedEvent calls LoadConfiguration()");
                LoadConfiguration();
            }
        }
        private void ApplicationController_CloseEvent(object sender, EventArgs e)
        {
            Clear();
        }

        private void _receiver_DataReceived(object sender, DataReceivedEventArgs args)
        {
            // Going through the property creates the handler on the first key data, if none exists
            // yet.
            CommandHandlerBase handler = KeyboardCommandHandler;
            if (args != null && handler != null)
            {
                handler.HandleKeyCommand(args.Data);
            }
        }

        private void _handler_ActionInvokedCallback(object sender, ActionInvokedCallbackEventArgs e)
        {
            if (e != null)
            {
                // Uses the property, which may create a communication object if none exists and
                // the license is valid.
                DataCommunicationBase comm = DataCommObj;
                
                if (comm != null)
                {
                    comm.DisplayMessageOnKeyboard(e.Message, e.KeyCommand);
                }
            }
        }
        

        private void Clear()
        {
            // The communication object is stopped and unsubscribed first, so
            // _receiver_DataReceived cannot recreate a handler after ClearDataHandler has run.
            ClearDataCommObj();
            ClearDataHandler();
            if (_controllerManager != null)
            {
                _controllerManager.ApplicationController.ConfigurationChangedEvent -= new EventHandler(ApplicationController_ConfigurationChangedEvent);
                _controllerManager.ApplicationController.ClosedEvent -= new EventHandler(ApplicationController_CloseEvent);
                _controllerManager.ApplicationController.LoginStateChangedEvent -= new ApplicationController.LoginStateChangedEventHandler(ApplicationController_LoginStateChangedEvent);
            }
        }

        private void ClearDataCommObj()
        {
            if (_dataCommObj != null)
            {
                // Stops the connection and unsubscribes before releasing it, so the next
                // DataCommObj read creates a new instance.
                _dataCommObj.Stop();
                _dataCommObj.DataReceived -= new EventHandler<DataReceivedEventArgs>(_receiver_DataReceived);
                _dataCommObj = null;
            }
        }

        private void ClearDataHandler()
        {
            if (_handler != null)
            {
                _handler.ActionInvokedCallback -= new EventHandler<ActionInvokedCallbackEventArgs>(_handler_ActionInvokedCallback);
                _handler = null;
            }
        }

        private void LoadConfiguration()
        {
            LoadConfiguration(true);
        }
        
        /// <summary>
        /// Builds the configuration from the stored XML node when the application has a
        /// configuration and a stored setting exists. Otherwise, or when loadFromAppcontroller is
        /// false, the subclass receives null and builds defaults.
        /// </summary>
        private void LoadConfiguration(bool loadFromAppcontroller)
        {
            try
            {
                System.Xml.XmlNode xmlNode = null;
                if (_controllerManager.ApplicationController.Configuration != null)
                {
                    if (loadFromAppcontroller)
                    {
                        System.Xml.XmlDocument xmlDoc = _controllerManager.ApplicationController.Configuration.LocalSettingManager.GetUserSetting(ConfigurationNameString);
                        if (xmlDoc != null)
                        {
                            xmlNode = xmlDoc.SelectSingleNode(ConfigurationNameString);
                        }
                    }
                }

                if (xmlNode != null)
                {
                    _config = CreateKeyboardConfigurationInstance(xmlNode);
                }
                else
                {
                    _config = CreateKeyboardConfigurationInstance(null);
                }

                // _config is assigned before this call because ResetConfiguration reads Config; if
                // it were still null, Config would call LoadConfiguration again.
                ResetConfiguration();

            }
            catch (Exception ex)
            {
                Logger.LogException("KeyboardExtensionPluginBase.ReloadConfiguration: Failed to reload configuration! ", ex);
                // On failure an existing configuration is kept, and defaults are built only when
                // there is none.
                if (_config == null)
                {
                    _config = CreateKeyboardConfigurationInstance(null);
                }
            }
        }

        private void ResetConfiguration()
        {
            Logger.LogDebug("KeyboardExtensionPluginBase.ResetConfiguration...");
            try
            {
                // Tells the current keyboard that a reset is under way before its connection is
                // torn down. The call goes through DataCommObj, so if no connection existed, one
                // may be created here and then stopped by ClearDataCommObj below.
                _handler_ActionInvokedCallback(null, new ActionInvokedCallbackEventArgs(StringResources.ResetConfigurationTxt, null));

                ClearDataHandler();

                ClearDataCommObj();

                // Recreated from the new Config, or null when the license is invalid, in which
                // case nothing starts. DataReceived is subscribed before Start, so data from the
                // new connection is not missed.
                DataCommunicationBase comm = DataCommObj;
                if (comm != null)
                {
                    comm.DataReceived += new EventHandler<DataReceivedEventArgs>(_receiver_DataReceived);
                    comm.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("KeyboardExtensionPluginBase.ResetConfiguration: Failed to reset configuation!", ex);
            }
        }


        private DataCommunicationBase DataCommObj
        {
            get
            {
                // Each read checks the license, so once the license is invalid, a running
                // connection is stopped and dropped the next time the property is used.
                if (Config.PluginLicenseInfo.IsValid)
                {
                    if (_dataCommObj == null)
                    {
                        _dataCommObj = CreateDataCommunicationInstance(Config);
                    }
                }
                else
                {
                    ClearDataCommObj();
                }
                return _dataCommObj;
            }
        }

        private CommandHandlerBase KeyboardCommandHandler
        {
            get
            {
                // The handler is bound to the Config current when it is created.
                // ResetConfiguration clears it, so the next key data builds one for the new
                // configuration.
                if (_handler == null)
                {
                    _handler = new CommandHandlerBase(Config);
                    _handler.ActionInvokedCallback += new EventHandler<ActionInvokedCallbackEventArgs>(_handler_ActionInvokedCallback);
                }
                return _handler;
            }
        }
        #endregion Private Methods
    }
}
