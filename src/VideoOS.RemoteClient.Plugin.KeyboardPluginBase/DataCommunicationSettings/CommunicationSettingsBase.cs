/*
 * Sets the pattern for settings objects that read and write their own XML; the node constructor
 * calls the subclass's Deserialize at once, unless the node is null.
 */
#region Using directives

using System.Xml;

#endregion

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings
{
    /// <summary>
    /// Common base for all communicationsettings.
    /// </summary>
    public abstract class CommunicationSettingsBase
    {
        public CommunicationSettingsBase()
        {
        }

        /// <summary>
        /// Deserialize runs before the subclass constructor body, so values that the body assigns
        /// overwrite the ones read from the node.
        /// </summary>
        public CommunicationSettingsBase(XmlNode node)
        {
            if(node != null)
                Deserialize(node);
        }

        public abstract void Deserialize(XmlNode node);
        public abstract void Serialize(XmlDocument xmlDocument, XmlElement rootElement);
    }
}
