// Does the video client application's part through the client stand-in in stubs/ClientApplication:
// loads the plug-in assemblies, initializes the plug-ins, logs in, then opens the setup ("setup")
// or invokes a client action by its full name, and closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VideoOS.CommonUtility.Plugin;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Application.Common.Plugin;
using VideoOS.RemoteClient.Application.Controllers;
using VideoOS.RemoteClient.Application.Data.Configuration;
using VideoOS.RemoteClient.Application.Data.ContentTypes;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.Shared.ServerAPI;

namespace ClientHost
{
    internal static class Program
    {
        /// <summary>
        /// Key of the user setting that is read back and printed once the setup or the named action
        /// has run.
        /// </summary>
        private const string ConfigurationName = "ADCC300Keyboard_Configuration";

        [STAThread]
        private static void Main(string[] args)
        {
            // Device IDs are new GUIDs on every run; the cameras and views go into the server
            // configuration and view groups handed over at login.
            Camera[] cameras = {
                new Camera { DeviceId = Guid.NewGuid(), Name = "Entrance", Shortcut = "1" },
                new Camera { DeviceId = Guid.NewGuid(), Name = "Parking", Shortcut = "2" },
                new Camera { DeviceId = Guid.NewGuid(), Name = "Lobby", Shortcut = "3" } };
            View[] views = {
                new View { FullDisplayName = "Site/Outside", Shortcut = "1" },
                new View { FullDisplayName = "Site/Inside", Shortcut = "2" } };

            ControllerManager client = new ControllerManager();
            // The first view and its first camera are selected before the plug-ins are initialized
            // and before login.
            client.ApplicationController.SelectedView = views[0];
            client.ApplicationController.SelectedViewItem = new CameraContentType.CameraViewItem { CameraId = cameras[0].DeviceId };

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Both assemblies are loaded from the executable's folder; "setup" later uses
            // plugins[0], so the list must not be empty when that argument is given.
            List<IExtensionPlugin> plugins = PluginManager.LoadPlugins(
                Path.Combine(folder, "VideoOS.RemoteClient.Plugin.KeyboardPluginBase.dll"),
                Path.Combine(folder, "VideoOS.RemoteClient.Plugin.ADCC300.dll"));
            foreach (IExtensionPlugin plugin in plugins)
            {
                // Each plug-in receives the client's controller manager before login happens.
                plugin.Init(client);
            }
            LocalSettingManager settings = new LocalSettingManager();
            client.ApplicationController.Login(new SystemInformation(new ServerConfiguration(cameras)),
                new ClientConfiguration(settings, new ViewGroupManager(views)));

            foreach (IExtensionPlugin plugin in plugins)
            {
                Console.WriteLine("Context menu item: {0}", plugin.ApplicationSubContextMenu.Text);
                // Each plug-in must derive from KeyboardExtensionPluginBase, and its
                // CommProperties must be SerialCommunicationSettings; otherwise the casts throw
                // InvalidCastException.
                KeyboardConfigurationBase config = ((KeyboardExtensionPluginBase)plugin).Config;
                LicenseInformation license = config.PluginLicenseInfo;
                Console.WriteLine("Configuration: {0} {1}, port {2}, {3} keys mapped",
                    config.KeyboardName, config.Version, ((VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings.SerialCommunicationSettings)config.CommProperties).PortName, config.KeyActionMappingCount);
                // An invalid licence prints its error description instead of "valid".
                Console.WriteLine("Licence check: {0}", license.IsValid ? "valid" : "refused: " + license.ErrorDescription);
                Console.WriteLine(license.IsValid ? "The keyboard link is opened." : "So no keyboard link is opened.");
            }
            Console.WriteLine("Actions the plug-ins brought:");
            foreach (IAction action in ActionsManager.GetActions())
            {
                // Skips actions defined in the same assembly as IAction, so only actions from
                // other assemblies, such as the plug-ins', are listed.
                if (action.GetType().Assembly != typeof(IAction).Assembly)
                {
                    Console.WriteLine("  {0} ({1})", action.FullName, action.DisplayName);
                }
            }

            // With no arguments, nothing is invoked and no setting is printed; the client and
            // plug-ins are just closed.
            if (args.Length > 0)
            {
                if (args[0] == "setup")
                {
                    // Clicks the first plug-in's context menu item, the same way a user would.
                    plugins[0].ApplicationSubContextMenu.PerformClick();
                }
                else
                {
                    // Lookup is by full name; for a KeyboardActionBase subclass that is its type's
                    // full name, e.g.
                    // "VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions.KeyboardPtzAction".
                    IAction action = ActionsManager.GetAction(args[0]);
                    Console.WriteLine(action == null ? "No action named " + args[0] : "Invoking " + action.FullName);
                    if (action != null)
                    {
                        // The null argument list suits only methods without parameters, such as
                        // ShowSetup; a method like ExecuteKeyboardPtzAction needs two arguments.
                        action.MethodInfo.Invoke(action, null);
                    }
                }
                // Reads from the same LocalSettingManager passed to login, so anything the plug-in
                // saved is visible here; null means nothing was saved.
                XmlDocument saved = settings.GetUserSetting(ConfigurationName);
                Console.WriteLine("User setting {0}:", ConfigurationName);
                if (saved == null)
                {
                    Console.WriteLine("  (not saved)");
                }
                else
                {
                    saved.Save(Console.Out);
                    Console.WriteLine();
                }
            }

            // The client is closed first, then each plug-in in load order.
            client.ApplicationController.Close();
            foreach (IExtensionPlugin plugin in plugins)
            {
                plugin.Close();
            }
        }
    }
}
