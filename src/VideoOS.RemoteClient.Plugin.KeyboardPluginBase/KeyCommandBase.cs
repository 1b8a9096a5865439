using System;
using VideoOS.RemoteClient.Application;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    /// <summary>
    /// KeyCommandBase is an object that contains the information representing a command being processed by the plugin. It also contains the
    /// relevant action object that serves as an executable derivative of the command.
    /// 
    /// For example, KeyInformation{"NumLock"} + JoystickInformation{Left:1.0;Right:0;Up:0;Down:0;ZoomIn:0;ZoomOut:0;} might result in 
    /// Action {"PTZCommandAction(Left)"} KeyCommandBase with KeyInformation{"NumLock"}, JoystickInformation{Left:1.0;Right:0;Up:0;Down:0;ZoomIn:0;ZoomOut:0;}
    /// and a PTZCommandAction(Left) action will be sent to the devices via the communication channel.
    /// 
    /// The reason there is a KeyInformation object is that the keyboard plugin only support certain keys as the first part of any KeyCommandBase object.
    /// The Joystick can simulate any of these keys in both directions, when do this is called "shifting".
    /// 
    /// A class diagram depicting the major relationships between the major classes:
    ///         KeyCommandBase --> KeyInformation
    ///                        --> JoystickInformation
    ///                        --> IAction
    /// </summary>
    public class KeyCommandBase
    {
        /// <summary>
        /// At the moment the action is placed here. Architecturally should at the beginning of
        /// processing start out with an empty KeyCommandBase, until a valid action has been found.
        /// </summary>
        public IAction Action;

        /// <summary>
        /// Link to the command received just before this one; the shift and generic-number checks
        /// read the previous command's key name.
        /// </summary>
        public KeyCommandBase PreviousKeyCommand;

        public KeyInformation KeyInfo;
        public JoystickInformation JoystickInfo;

        // Regular keyboard plugin produced KeyInformation (KeyboardPluginBase class - KeyboardConfigurationBase.KeyInfo)
        public KeyCommandBase(KeyInformation ki)
        {
            KeyInfo = ki;
        }

        // Read in the current joystick state and represent them as a JoyStick "key info".
        // Basically this is a PTZ K.I. with info from the Joystick settings screen.
        public KeyCommandBase(JoystickInformation joyInfo)
        {
            // Joystick commands are tagged with the key name "PTZ"; IsJoystickCommand compares
            // against this exact, case-sensitive spelling.
            KeyInfo = new KeyInformation("PTZ");
            JoystickInfo = joyInfo;
        }

        public string DisplayName
        {
            get
            {
                return (IsJoystickCommand) ? JoystickInfo.DisplayName
                    : KeyInfo.DisplayName;
            }
        }

        // Because KeyInformation.IsValid was only designed to work with basic key values, plus Numbers ...
        public bool IsUnknown
        {
            get
            {
                // The ToUpper comparison throws if KeyName is null; the string check only runs
                // when KeyInfo.IsValid is true.
                return !KeyInfo.IsValid
                //below added to circumvent KeyInformation issues
                || KeyInfo.KeyName.ToUpper() == "UNKNOWN";
            }
        }

        public bool IsProductCode
        {
            get
            {
                return KeyInfo.KeyName.ToUpper() == "PRODUCTCODE";
            }
        }           

        public bool IsJoystickCommand
        {
            // This comparison is case-sensitive, unlike the other key-name checks, so "ptz" is not
            // treated as a joystick command.
            get { return KeyInfo.KeyName == "PTZ"; }
        }

        public bool IsShift
        {
            get { return KeyInfo.KeyName.ToUpper() == "SHIFT"; }
        }
        public bool IsPreviousCommandShift
        {
            // Shift works as a prefix: a command is shifted when the key before it was SHIFT, not
            // when the current key is.
            get { return PreviousKeyCommand != null && PreviousKeyCommand.KeyInfo.KeyName.ToUpper() == "SHIFT"; }
        }

        public bool IsGenericNumber
        {
            get { return KeyInfo.KeyName.ToUpper() == "GENERICNUMBER"; }
        }

        public bool IsPreviousCommandGenericNumber
        {
            get { return PreviousKeyCommand != null && PreviousKeyCommand.KeyInfo.KeyName.ToUpper() == "GENERICNUMBER"; }
        }
        public override string ToString()
        {
            return string.Format("KeyCommandBase({0}; PreviousKeyCommandName: {1};)",
                IsJoystickCommand ? JoystickInfo.ToString() : KeyInfo.ToString(), (PreviousKeyCommand != null) ? PreviousKeyCommand.DisplayName : "NULL");
        }
    }
}
