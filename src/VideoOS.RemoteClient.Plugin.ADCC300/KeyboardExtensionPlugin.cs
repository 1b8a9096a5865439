/*
 * Plugin entry point that ties the keyboard parts together. It gives the base class a fixed GUID,
 * configuration and context-menu names built from the product ID and name, and factories for
 * KeyboardConfiguration and CC300DataCommunication.
 */
using System;
using System.Xml;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases;

namespace VideoOS.RemoteClient.Plugin.ADCC300
{
    public class KeyboardExtensionPlugin : KeyboardExtensionPluginBase
    {
        private Guid _guidId = new Guid("BC7D44A1-D14B-48EB-8915-083A346066F9");
        /// <summary>
        /// Overrides the GuidId abstract property
        /// </summary>
        protected override Guid GuidId
        {
            get { return _guidId; }
        }

        protected override string ConfigurationNameString
        {
            get { return string.Format("{0}_Configuration", ProductInfo.ProductID); }
        }

        protected override string ContextMenuNameString
        {
            get { return string.Format("{0} Setup", ProductInfo.ProductName); }
        }

        protected override KeyboardConfigurationBase CreateKeyboardConfigurationInstance(XmlNode xmlNode)
        {
            return new KeyboardConfiguration(xmlNode);
        }

        /// <summary>
        /// Each call returns a new serial communication object bound to the given configuration.
        /// </summary>
        protected override DataCommunicationBase CreateDataCommunicationInstance(KeyboardConfigurationBase config)
        {
            return new CC300DataCommunication(config);
        }
    }
}
