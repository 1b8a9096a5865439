using System.Windows.Forms;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings
{
    /// <summary>
    /// Base of the controls that edit a keyboard's communication settings in the setup dialog.
    /// </summary>
    public class CommunicationSettingsUIBase : UserControl
    {
        /// <summary>
        /// Shows the configuration's settings in the control.
        /// </summary>
        public virtual void ShowProperties()
        {
        }

        /// <summary>
        /// Writes the control's values into the configuration's settings.
        /// </summary>
        public virtual void RetrieveProperties()
        {
        }

        /// <summary>
        /// Tells whether the control's values can be retrieved, telling the user when not.
        /// </summary>
        public virtual bool ValidateData()
        {
            return true;
        }
    }
}
