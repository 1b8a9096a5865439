/*
 * Holds one keyboard plugin's configuration and a static file logger that the plugin uses
 * throughout. The configuration covers a key-name to action-name table, a table pairing actions
 * with shifted counterparts, joystick tuning, limits read from the application config file, and
 * license queries. The XML constructor builds state in a fixed order: shift pairs, config-file
 * values, built-in defaults, then stored XML. Because of that order, saved entries can only update
 * keys that the defaults already define. GetMatchedAction turns an incoming key command into an
 * action by a key-name lookup, an optional redirect through a numbered generic entry, and then the
 * shift table. Serialize and Deserialize write and read the same three-section XML layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;
using System.Configuration;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    [Serializable]
    public abstract class KeyboardConfigurationBase
    {
        #region Key Action mapping and deserialize methods

        /// <summary>
        /// Key name to action full name; created on demand by KeyActionMappings, so readers should
        /// go through that property rather than this field.
        /// </summary>
        private Dictionary<string, string> _keyActionMappings;
        /// <summary>
        /// Action to shifted action; created on demand by ShiftActionMappings and set back to null
        /// by SetShiftActionMappings to start a fresh table.
        /// </summary>
        private Dictionary<IAction, IAction> _shiftActionMappings;

        //Contains all of the settings for communicating with the devices.
        // Includes protocol, baud rate, etc (see CommunicationSettingsBase class)
        protected CommunicationSettingsBase _communicationSettings;

        /// <summary>
        /// This method defines the default mappings between keys and their IActions.
        /// </summary>
        protected abstract void InitKeyActionMappings();

        public abstract CommunicationSettingsBase CommProperties { get; }

        public abstract CommunicationSettingsUIBase CreateCommunicationSettingsUI();

        public abstract KeyboardConfigurationBase CreateInstance();
        
        /// <summary>
        /// Process-wide cache behind MacAddresses; an empty array means the addresses have not yet
        /// been read.
        /// </summary>
        private static String[] _macs = new String[0];
        /// <summary>
        /// Fills state in dependency order: shift pairs first, then config-file limits and logger
        /// setup, then defaults, then saved XML so stored values win over defaults.
        /// </summary>
        public KeyboardConfigurationBase(XmlNode settingNode)
        {
            new EmptyAction(); // Just to get Plugin.KeyboardPluginBase.Actions into the assembly
            SetShiftActionMappings();
            LoadKeyboardSettings();

            // ResetToDefault resets joystick settings and installs the default mappings.
            // Deserialize, which runs next, can only overwrite these mappings, never add new keys.
            ResetToDefault();

            Deserialize(settingNode);
        }

        /// <summary>
        /// Sets only the InitSettings values: no config file is read, no mappings are installed and
        /// nothing is deserialized. Copy sets the remaining fields itself after CreateInstance.
        /// </summary>
        protected KeyboardConfigurationBase()
        {
            InitSettings();
        }

        /// <summary>
        /// Serializes writes to the key mapping table in SetKeyNameActionNameMapping.
        /// </summary>
        private object locker = new object();

        public abstract int MaxPanSpeed { get; }
        public abstract int MaxTiltSpeed { get; }
        public abstract int MaxZoomSpeed { get; }

        public abstract int MaxPlaySpeed { get; }
        public abstract int MaxNorPlaySpeed { get; }

        public abstract int MaxShutterSpeed { get; }

        public abstract string ConfigPath { get; }

        public virtual bool JoydtickSettingsUIVisible { get { return true; } }
        #endregion

        #region Serialize methods
        public bool FlipTilt { get; set; }

        #region Joystick Sensitivity (DNR-40) - 1.0.0.5
        public Int32 PanTiltSensitivity { get; set; }
        public Int32 ZoomSensitivity { get; set; }
        #endregion

        #region Execute Generic Command
        /// <summary>
        /// Set by LoadKeyboardSettings to a value from 1 to 640, defaulting to 32.
        /// </summary>
        public Int32 GenericCommandNum { get; private set; }

        #endregion

        #region Logger Setting
        public bool LoggerEnabled { get; private set; }
        #endregion Logger Setting

        #region Support multi communication settings for single keyboard plugin
        /// <summary>
        /// Taken from the config file as read, without any range check.
        /// </summary>
        public Int32 CommunicationIndex { get; private set; }

        #endregion



        public abstract string Version { get; }

        /// <summary>
        /// LoadKeyboardSettings keeps both factors above 0 and at most 999, with 1.0 as the
        /// fallback.
        /// </summary>
        public Double PanTiltFactor { get; private set; }
        public Double ZoomFactor { get; private set; }

        public abstract string ProductID { get; }

        public abstract string KeyboardName { get; }

        /// <summary>
        /// Leaves the config-file values from LoadKeyboardSettings alone, so ResetToDefault does
        /// not undo them.
        /// </summary>
        private void InitSettings()
        {
            FlipTilt = false;

            //UI Settings (Sensitivity) - 1.0.0.6
            PanTiltSensitivity = 10;
            ZoomSensitivity = 10;

            _communicationSettings = null;
        }

        /// <summary>
        /// Assigns defaults first, so any exception part way through leaves the remaining values at
        /// those defaults.
        /// </summary>
        private void LoadKeyboardSettings()
        {
            try
            {
                //Default values
                GenericCommandNum = 32;
                CommunicationIndex = 0;
                PanTiltFactor = 1.0d;
                ZoomFactor = 1.0d;
                LoggerEnabled = false;

                // If opening the config file throws, control jumps to the catch with every value
                // still at its default.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigPath);

                // GenericCommandNum - 1, 4, 
                string values = GetValueFromConfig(config, "MaxNumGenericCommand");
                int genericCommandNum = Util.ConvertStringToInt(values);
                // Clamps to 1..640: "1000" gives 640, "100" stays 100, and 0 or below becomes 32.
                genericCommandNum = ((genericCommandNum > 640) ? 640 : genericCommandNum);
                genericCommandNum = ((genericCommandNum <= 0) ? 32 : genericCommandNum);
                GenericCommandNum = genericCommandNum;

                //LoggerEnabled - 1, 5
                string loggerEnabled = GetValueFromConfig(config, "LoggerEnabled");
                // Only "1" or "true" in any letter case turn logging on; "yes" or an empty value
                // leave it off.
                LoggerEnabled = !string.IsNullOrEmpty(loggerEnabled) && (loggerEnabled == "1" || (loggerEnabled.ToLower() == "true"));

                //CommunicationIndex - 1, 6
                string communicationIndex = GetValueFromConfig(config, "CommunicationIndex");
                CommunicationIndex = Util.ConvertStringToInt(communicationIndex);

                //PanTiltFactor - 1, 9
                string panTiltFactor = GetValueFromConfig(config, "PanTiltFactor");
                Double tmp = Util.ConvertStringToDouble(panTiltFactor);
                // Out-of-range values are replaced: "-2" or "0" gives 1.0, "1500" gives 999, "0.5"
                // stays 0.5. The zoom factor below follows the same rule.
                PanTiltFactor = (tmp <= 0.0d) ? 1.0d : ((tmp > 999.0d) ? 999.0d : tmp);

                //ZoomFactor - 1, 10
                string zoomFactor = GetValueFromConfig(config, "ZoomFactor");
                tmp = Util.ConvertStringToDouble(zoomFactor);
                ZoomFactor = (tmp <= 0.0d) ? 1.0d : ((tmp > 999.0d) ? 999.0d : tmp);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            //Set value to logger
            Logger.LoggerPath = ConfigPath;
            // These lines sit outside the try, so the logger is configured even when reading the
            // config fails.
            Logger.LoggerFileNamePrefix = ProductID;
            Logger.LoggerEnabled = LoggerEnabled;
        }

        /// <summary>
        /// A missing key makes the AppSettings indexer yield null, so reading Value throws; the
        /// catch logs the key and the method returns an empty string instead.
        /// </summary>
        private string GetValueFromConfig(Configuration config, string key)
        {
            try { return config.AppSettings.Settings[key].Value; }
            catch (Exception ex) { Logger.LogException(string.Format("Failed to read (Key: {0};) from config", key), ex); }
            return string.Empty;
        }
        #endregion

        #region Implementation of KeyboardConfigurationBase
        /// <summary>
        /// Maps key value to an action.
        /// </summary>
        protected Dictionary<string, string> KeyActionMappings
        {
            get
            {
                if (_keyActionMappings == null)
                    _keyActionMappings = new Dictionary<string, string>();
                return _keyActionMappings;
            }
        }

        /// <summary>
        /// InitSettings runs first and then the subclass's InitKeyActionMappings, so the subclass
        /// fills a table that already exists. Entries already present stay unless the subclass
        /// overwrites them.
        /// </summary>
        public virtual void ResetToDefault()
        {
            InitSettings();
            InitKeyActionMappings();
        }
        public Int32 KeyActionMappingCount
        {
            get { return KeyActionMappings.Count; }
        }

        /// <summary>
        /// Returns a new array each call, so callers cannot change the table through it.
        /// </summary>
        public String[] KeyNames
        {
            get
            {
                var mappingKeys = new List<string>(KeyActionMappings.Keys);
                return mappingKeys.ToArray();
            }
        }

        /// <summary>
        /// Returns null for a null or unknown command, or when the key has no mapping.
        /// </summary>
        public IAction GetMatchedAction(KeyCommandBase csb)
        {
            IAction retAction = null;
            if ((csb != null)
                && (!csb.IsUnknown))
            {
                try
                {
                    retAction = GetActionByKeyName(csb.KeyInfo.KeyName);
                    // A key mapped to GenericCommandAction is redirected by its number: with
                    // Number 5, the action comes from the mapping stored under key "5". A negative
                    // number keeps the generic action itself.
                    if ((retAction is GenericCommandAction)
                        && (csb.KeyInfo.Number >= 0))
                    {
                        //Send exe generic action number....
                        retAction = GetActionByKeyName(csb.KeyInfo.Number.ToString());
                        Logger.LogDebug(string.Format("Generic Number: {0} --> Action Name: {1} ", csb.KeyInfo.Number, (retAction != null ? retAction.FullName : "Null")));
                    }
                    // When the command just before this one was a shift key, the found action is
                    // swapped for its shifted partner, for example AuxOnAction for AuxOffAction.
                    // Unpaired actions pass through unchanged.
                    if ((retAction != null) && (csb.IsPreviousCommandShift))
                    {
                        string temp = retAction.FullName;
                        retAction = ShiftAction(retAction);
                        Logger.LogDebug(string.Format("Shift: {0} --> {1} ", temp, (retAction != null ? retAction.FullName : "Null")));
                    }
                }
                catch (Exception ex)
                {
                    // After an exception, the method returns whatever action had been assigned
                    // before the throw.
                    Logger.LogException("GetMatchedAction: Failed to get action", ex);
                }
            }
            return retAction;
        }

        public string GetActionNameByKeyName(string keyName)
        {
            // An unmapped key gives an empty string rather than null.
            return !KeyActionMappings.ContainsKey(keyName) ? String.Empty : KeyActionMappings[keyName];
        }

        public IAction GetActionByKeyName(string keyName)
        {
            IAction retAction = null;
            var actionFullName = GetActionNameByKeyName(keyName);
            if (!string.IsNullOrEmpty(actionFullName))
            {
                // An empty or missing action name returns null without calling Global.
                retAction = Global.GetActionByName(actionFullName);
            }
            return retAction;
        }

        /// <summary>
        /// Associates the key name with the action name in the key to action mapping.
        /// </summary>
        /// <param name="keyName">the key name</param>
        /// <param name="actionName">the action name</param>
        /// <param name="addnonexist">True: add non existed keyname / False: skip non existed key name</param>
        public void SetKeyNameActionNameMapping(string keyName, string actionName, bool addnonexist)
        {
            // An empty or null key name is ignored without logging.
            if (!String.IsNullOrEmpty(keyName))
            {
                lock (locker)
                {
                    // An existing key is overwritten. A new key is added only when addnonexist is
                    // true; otherwise the call only writes a debug log line.
                    if (KeyActionMappings.ContainsKey(keyName))
                        KeyActionMappings[keyName] = actionName;
                    else if (addnonexist)
                        KeyActionMappings.Add(keyName, actionName);
                    else
                        Logger.LogDebug(string.Format("SetKeyNameActionNameMapping: Unable to find key name: {0} for action: {1}", keyName, actionName));
                }
            }
        }
        /// <summary>
        /// Always allows adding new keys.
        /// </summary>
        public void SetKeyNameActionNameMapping(string keyName, string actionName)
        {
            SetKeyNameActionNameMapping(keyName, actionName, true);
        }

        /// <summary>
        /// Associates the key name with the action full name in the key to action mapping.
        /// </summary>
        /// <param name="keyName">the key name</param>
        /// <param name="action">the action</param>
        public void SetKeyNameActionNameMapping(string keyName, IAction action)
        {
            if (!String.IsNullOrEmpty(keyName))
            {
                // A null action maps the key to an empty name, which GetActionByKeyName then
                // treats as no action.
                SetKeyNameActionNameMapping(keyName, (action != null) ? action.FullName : String.Empty);
            }
        }
        /// <summary>
        ///  Returns a clone of this object
        /// </summary>
        public KeyboardConfigurationBase Copy()
        {
            // Copies each setting field by field, including properties with private setters.
            KeyboardConfigurationBase kcb = CreateInstance();

            kcb.FlipTilt = FlipTilt;

            //Pan Tilt, Zoom axes sensitivity
            kcb.PanTiltSensitivity = PanTiltSensitivity;
            kcb.ZoomSensitivity = ZoomSensitivity;

            kcb.GenericCommandNum = GenericCommandNum;

            kcb.LoggerEnabled = LoggerEnabled;

            kcb.CommunicationIndex = CommunicationIndex;

            kcb.PanTiltFactor = PanTiltFactor;
            kcb.ZoomFactor = ZoomFactor;

            //Now copy communication settings.
            kcb._communicationSettings = _communicationSettings;

            // Both tables get new dictionaries, so adding or changing mappings on the copy leaves
            // this instance's tables alone. The IAction objects inside are shared.
            kcb._keyActionMappings = new Dictionary<string, string>(this.KeyActionMappings);
            kcb._shiftActionMappings = new Dictionary<IAction, IAction>(ShiftActionMappings);

            return kcb;
        }

        /// <summary>
        /// Backs up the wrapped actions for shifting, defaults to returning the actions itself if no mapping found for the action.
        /// </summary>
        /// <param name="action">the action to shift.</param>
        /// <returns>the shifted action.</returns>
        protected IAction ShiftAction(IAction action)
        {
            // Gives back the input itself when it is null or has no shifted partner.
            return ((action == null) || (!ShiftActionMappings.ContainsKey(action))) ? action : ShiftActionMappings[action];
        }

        /// <summary>
        /// Sets up Shifted action mappings. Should be overridded for device specific actions setup.
        /// </summary>
        protected virtual void SetShiftActionMappings()
        {
            //Reset
            _shiftActionMappings = null;
            // Overrides that add pairs should call this base version first or set their own pairs
            // after the reset.
            SetShiftActionMapping(typeof(AuxOnAction), typeof(AuxOffAction));
        }

        //Shift Action Mapping
        private Dictionary<IAction, IAction> ShiftActionMappings
        {
            get
            {
                if (_shiftActionMappings == null)
                    _shiftActionMappings = new Dictionary<IAction, IAction>();
                return _shiftActionMappings;
            }
        }

        protected void SetShiftActionMapping(string actionName1, string actionName2)
        {
            IAction action1 = Global.GetActionByName(actionName1);
            IAction action2 = Global.GetActionByName(actionName2);
            if ((action1 != null)
                && (action2 != null))
            {
                // Pairs are added only when both names resolve. A second pair with the same first
                // action makes Dictionary.Add throw.
                ShiftActionMappings.Add(action1, action2);
            }
        }

        /// <summary>
        /// Same as the name-based overload, but resolves each action by its type through
        /// ActionsManager.
        /// </summary>
        protected void SetShiftActionMapping(Type actionType1, Type actionType2)
        {
            IAction action1 = ActionsManager.GetAction(actionType1);
            IAction action2 = ActionsManager.GetAction(actionType2);
            if ((action1 != null)
                && (action2 != null))
            {
                ShiftActionMappings.Add(action1, action2);
            }
        }

        public LicenseInformation PluginLicenseInfo
        {
            get
            {
                LicenseInformation info;
                // Every read runs a full license check, including its log output.
                IsLicenseOk(ProductID, out info);
                return info;
            }
        }

        public static String[] MacAddresses
        {
            get
            {
                // The list is read once and cached for all instances. If that read returns no
                // addresses, it is repeated on the next access.
                if (_macs.Length < 1)
                {
                    _macs = ConsultancyLicensing.ConsultancyLicensing.GetSystemMACAddresses().ToArray();
                }
                return _macs;
            }
        }

        private bool IsLicenseOk(string productID, out LicenseInformation licenseInfo)
        {
            bool result = false;

            int lic;
            string licensee;
            DateTime expire = DateTime.MinValue;
            string errorDescription = string.Empty;

            // Checks the license for this product against the config path. The two null arguments
            // are passed through as they stand.
            result = ConsultancyLicensing.ConsultancyLicensing.CheckLicense(ConfigPath, productID, null, null,
                out lic, out licensee, out expire, out errorDescription);

            if (!result)
            {
                Logger.LogDebug(string.Format("License check performed by {1} failed due to {0}", errorDescription, KeyboardName));
            }
            else
            {
                TimeSpan dif = expire - DateTime.Now;
                // Warns when the license ends within 14 days: an expiry 10.6 days away logs 10. An
                // already expired date gives a negative count and is also logged.
                if (dif.TotalDays <= 14)
                {
                    Logger.LogDebug(string.Format("{1} warns: License to expire in {0} days", (int)dif.TotalDays, KeyboardName));
                }
            }

            // Built whether or not the check passed, so a failed check still carries its error
            // description.
            licenseInfo = new LicenseInformation()
            {
                IsValid = result,
                ProductID = productID,
                ExpirationDate = expire,
                LicenseNum = lic,
                Licensee = licensee,
                ErrorDescription = errorDescription
            };

            return result;
        }

        /// <summary>
        /// Serializes the configuration to an xml document.
        /// </summary>
        public XmlDocument Serialize()
        {
            XmlDocument retDoc = new XmlDocument();
            // The root element is named after the product, so ProductID "ABC" gives
            // "ABC_Configuration".
            XmlElement rootElement = retDoc.CreateElement(string.Format("{0}_Configuration", ProductID));
            retDoc.AppendChild(rootElement);

            // Writes the communication section, then the Joystick section, then KeyActionMappings,
            // which are the sections Deserialize reads back.
            CommProperties.Serialize(retDoc, rootElement);
            SerializeJoystick(retDoc, rootElement);
            SerializeKeyActionMappings(retDoc, rootElement);

            //Finished with everything.
            return retDoc;
        }

        /// <summary>
        /// This method would serialize device needed data to xml file. (Device level overlap)
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="rootElement"></param>
        private void SerializeJoystick(XmlDocument xmlDocument, XmlElement rootElement)
        {
            XmlElement joystickElement = xmlDocument.CreateElement("Joystick");
            rootElement.AppendChild(joystickElement);

            XmlElement element = xmlDocument.CreateElement("FlipTilt");
            // Written as "1" or "0"; DeserializeJoystick treats only "1" as true.
            element.InnerText = FlipTilt ? "1" : "0";
            joystickElement.AppendChild(element);

            element = xmlDocument.CreateElement("PanTiltSensitivity");
            element.InnerText = PanTiltSensitivity.ToString();
            joystickElement.AppendChild(element);

            element = xmlDocument.CreateElement("ZoomSensitivity");
            element.InnerText = ZoomSensitivity.ToString();
            joystickElement.AppendChild(element);
        }

        /// <summary>
        /// This method would serialize device needed data to xml file. (Device level overlap)
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="rootElement"></param>
        private void SerializeKeyActionMappings(XmlDocument xmlDocument, XmlElement rootElement)
        {
            XmlElement keyActionMappingsElement = xmlDocument.CreateElement("KeyActionMappings");
            rootElement.AppendChild(keyActionMappingsElement); //KeyActionMappings

            foreach (string key in KeyActionMappings.Keys)
            {
                XmlElement keyActionMappingElement = xmlDocument.CreateElement("KeyActionMapping");
                keyActionMappingElement.SetAttribute("KeyName", key);
                string actionFullName = KeyActionMappings[key];
                // A null action name is written as an empty attribute.
                keyActionMappingElement.SetAttribute("ActionFullName", (actionFullName != null) ? actionFullName : String.Empty);
                keyActionMappingsElement.AppendChild(keyActionMappingElement);
            }
        }

        /// <summary>
        /// Deserialization routein, in case any one of them is broken, continue reading others.
        /// </summary>
        /// <param name="settingNode">The settings node.</param>
        public void Deserialize(XmlNode settingNode)
        {
            // A null node leaves the current settings untouched.
            if (settingNode != null)
            {

                CommProperties.Deserialize(settingNode);
                DeserializeJoystick(settingNode);
                DeserializeCommands(settingNode);
            }
        }

        /// <summary>
        /// This method would deserialize device needed data from xml file. (Device level overlap)
        /// </summary>
        /// <param name="settingNode"></param>
        private void DeserializeJoystick(XmlNode settingNode)
        {
            // Cleared up front, so a missing Joystick section or FlipTilt node reads as false. The
            // two sensitivities instead keep their current values.
            FlipTilt = false;
            try
            {
                XmlNode nodeJoystick = settingNode.SelectSingleNode("Joystick");
                if (nodeJoystick != null)
                {
                    // Each field is parsed in its own try. A bad value such as "abc" for
                    // PanTiltSensitivity keeps that field's previous value while the other fields
                    // still load, and Trim lets " 7 " parse as 7.
                    XmlNode node = null;
                    //FlipTilt
                    try { node = nodeJoystick.SelectSingleNode("FlipTilt"); if (node != null) FlipTilt = (node.InnerText == "1"); }
                    catch { }

                    //PanTiltSensitivity
                    try { node = nodeJoystick.SelectSingleNode("PanTiltSensitivity"); if (node != null) PanTiltSensitivity = Int32.Parse(node.InnerText.Trim()); }
                    catch { }

                    //ZoomSensitivity
                    try { node = nodeJoystick.SelectSingleNode("ZoomSensitivity"); if (node != null) ZoomSensitivity = Int32.Parse(node.InnerText.Trim()); }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Failed to deserialize Joystick Properties", ex);
            }
        }

        /// <summary>
        /// This method would deserialize device needed data from xml file. (Device level overlap)
        /// </summary>
        /// <param name="settingNode"></param>
        private void DeserializeCommands(XmlNode settingNode)
        {
            try
            {
                // Reads each KeyActionMapping element's KeyName and ActionFullName attributes, as
                // written by SerializeKeyActionMappings.
                XmlNode keyActionMappingsElement = settingNode.SelectSingleNode("KeyActionMappings");

                if (keyActionMappingsElement != null)
                {
                    XmlNodeList nodes = keyActionMappingsElement.SelectNodes("KeyActionMapping");
                    foreach (XmlNode keyActionMappingElement in nodes)
                    {
                        if (keyActionMappingElement != null)
                        {
                            var keyName = string.Empty;
                            var actionFullName = string.Empty;
                            try
                            {
                                // An element without either attribute throws here; the empty catch
                                // skips that element and moves on.
                                keyName = keyActionMappingElement.Attributes["KeyName"].InnerText;
                                actionFullName = keyActionMappingElement.Attributes["ActionFullName"].InnerText;

                                // Passing false means only keys already defined by the defaults
                                // are updated; unknown saved keys are dropped after a debug log.
                                SetKeyNameActionNameMapping(keyName, actionFullName, false);
                            }
                            catch { } //Ignore the issue
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Failed to deserialize key action mappings", ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// Static file logger shared by every configuration instance. The last LoadKeyboardSettings
    /// call sets its path, file prefix and on/off switch.
    /// </summary>
    public static class Logger
    {
        #region Properties
        public static bool LoggerEnabled { get; set; }

        public static string LoggerPath { get; set; }
        public static string LoggerFileNamePrefix { get; set; }
        #endregion Properties

        #region LogDebug and LogException method
        private static string _logFile = string.Empty;
        private static string LogFileFullPath
        {
            get
            {
                #region To Seek Log File Full Path
                // The path is computed once and then cached, so later changes to LoggerPath or
                // LoggerFileNamePrefix are ignored. If the computation fails, the path stays empty
                // and is tried again on the next call.
                if (string.IsNullOrEmpty(_logFile))
                {
                    try
                    {
                        // The log goes in a LOG folder beside the configured file (or the entry
                        // assembly when none is set), named with the prefix plus "_Log.txt", or
                        // "KeyboardPlugin_Log.txt" without a prefix.
                        string strPath = string.IsNullOrEmpty(LoggerPath) ? Assembly.GetEntryAssembly().Location : LoggerPath;
                        strPath = Path.GetDirectoryName(strPath);

                        //+\LOG
                        strPath = Path.Combine(strPath, "LOG");
                        if (!Directory.Exists(strPath))
                            Directory.CreateDirectory(strPath);

                        // Log File Name
                        //FILENAME-"KeyboardPlugin_Log.txt"
                        _logFile = Path.Combine(strPath, ((string.IsNullOrEmpty(LoggerFileNamePrefix)) ? "KeyboardPlugin" : LoggerFileNamePrefix) + "_Log.txt");
                    }
                    catch
                    {
                    }
                }
                #endregion
                return _logFile;
            }
        }

        /// <summary>
        /// Writes nothing when logging is off, the path could not be resolved, or the message is
        /// empty.
        /// </summary>
        public static void LogDebug(string msg)
        {
            if (LoggerEnabled)
            {
                string strLogFile = LogFileFullPath;
                if ((!string.IsNullOrEmpty(strLogFile))
                    && (!string.IsNullOrEmpty(msg)))
                {
                    // Each entry starts on a new line with the local timestamp. Write failures are
                    // swallowed so that logging never throws.
                    try { System.IO.File.AppendAllText(strLogFile, string.Format("\n {0} {1}", DateTime.Now, msg)); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Only the exception message is recorded, not its type or stack trace.
        /// </summary>
        public static void LogException(Exception ex)
        {
            if (LoggerEnabled && (ex != null))
            {
                LogDebug(ex.Message);
            }
        }

        public static void LogException(string msg, Exception ex)
        {
            if (LoggerEnabled)
            {
                // A null message or exception becomes an empty part, giving for example ". Error:
                // " when both are null.
                LogDebug(string.Format("{0}. Error: {1}", (msg ?? string.Empty), (ex != null ? ex.Message : string.Empty)));
            }
        }
        #endregion LogDebug and LogException method
    }
}
