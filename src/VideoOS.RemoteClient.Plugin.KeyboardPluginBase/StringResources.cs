/*
 * Holds the fixed English texts the keyboard plug-ins show on the keyboard, in setup messages and
 * as action display names, as compile-time constants. Because they are const, C# copies each value
 * into every assembly that uses it when that assembly is compiled, so a changed text reaches a
 * caller only after the caller is rebuilt.
 */
namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    /// <summary>
    /// The texts that the keyboard plug-ins show: keyboard display messages, setup messages and
    /// action display names.
    /// </summary>
    public static class StringResources
    {
        #region Keyboard display
        public const string ResetConfigurationTxt = "Configuration reset";
        public const string ReconnectTxt = "Reconnecting";
        public const string IdleTxt = "Ready";
        #endregion

        #region Setup messages
        public const string InvalidPortMsg = "Please select a port.";
        public const string InvalidCommunicationModeMsg = "Please select a handshake.";
        #endregion

        #region Action display names
        /// <summary>
        /// One display name covers both playing and stopping, so a single key mapped to this action
        /// shows "Play/Stop".
        /// </summary>
        public const string PLAYDisplayName = "Play/Stop";
        public const string FORWARDDisplayName = "Play Forward";
        public const string REVERSEDisplayName = "Play Reverse";
        public const string PRESETDisplayName = "Set Preset";
        public const string Goto_PRESETDisplayName = "Go to Preset";
        public const string SelectCamDisplayName = "Select Camera";
        public const string Next_CAMDisplayName = "Next Camera";
        public const string Previous_CAMDisplayName = "Previous Camera";
        public const string SelectMonDisplayName = "Select View";
        public const string SelectNextMonDisplayName = "Next View";
        public const string SelectPreviousMonDisplayName = "Previous View";
        public const string GenericNrDisplayName = "Generic Command";
        public const string HoldActionDisplayName = "Hold";
        #endregion
    }
}
