/*
 * Setup action for this keyboard, with a fixed GUID and names prefixed with the product info. Its
 * ShowSetup method opens the setup of the loaded KeyboardExtensionPlugin.
 */
using System;
using VideoOS.RemoteClient.Application.Common.Plugin;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
using VideoOS.CommonUtility.Plugin;

namespace VideoOS.RemoteClient.Plugin.ADCC300
{
    internal class KeyboardSetupAction : KeyboardSetupActionBase
    {
        private Guid _guidId = new Guid("B4AD4389-A936-41B3-9D5F-4885CEE91FBE");
        public override Guid Id
        {
            get
            {
                return _guidId;
            }
        }

        public override string FullName
        {
            get
            {
                // FullName is the product ID followed directly by the base name, with no
                // separator. DisplayName uses the form "name - base".
                return string.Format("{0}{1}", ProductInfo.ProductID, base.FullName);
            }
        }

        public override string DisplayName
        {
            get
            {
                return string.Format("{0} - {1}", ProductInfo.ProductName, base.DisplayName);
            
            }
        }

        public void ShowSetup()
        {
            // Stops at the first KeyboardExtensionPlugin found, and does nothing if none is
            // loaded.
            foreach (IExtensionPlugin extensionPlugin in PluginManager.GetPluginsOfType(typeof(IExtensionPlugin), false))
            {
                if (extensionPlugin is KeyboardExtensionPlugin)
                {
                    ((KeyboardExtensionPlugin)extensionPlugin).ShowSetup();
                    break;
                }
            }
        }
    }
}
