namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    /// <summary>
    /// One key of the keyboard: its name, the number entered with it and whether it is pressed
    /// (IsOn) or released.
    /// </summary>
    public class KeyInformation
    {
        /// <summary>
        /// A press of the named key, with no number.
        /// </summary>
        public KeyInformation(string keyName)
            : this(keyName, 0, true)
        {
        }

        public KeyInformation(string keyName, int number, bool isOn)
        {
            KeyName = keyName;
            Number = number;
            IsOn = isOn;
        }

        public string KeyName { get; private set; }

        /// <summary>
        /// The number entered with the key; CommandHandlerBase fills it from earlier keys.
        /// </summary>
        public int Number { get; set; }

        public bool IsOn { get; private set; }

        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(KeyName); }
        }

        public string DisplayName
        {
            get { return string.Format("{0} {1}{2}", KeyName, Number, IsOn ? string.Empty : " (released)"); }
        }

        public override string ToString()
        {
            return string.Format("KeyInformation(KeyName: {0}; Number: {1}; IsOn: {2};)", KeyName, Number, IsOn);
        }
    }
}
