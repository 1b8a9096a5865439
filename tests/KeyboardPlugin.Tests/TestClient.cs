using System;
using System.Linq;
using Control = System.Windows.Forms.Control;
using Form = System.Windows.Forms.Form;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;
using VideoOS.CommonUtility.Plugin;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Application.Controllers;
using VideoOS.RemoteClient.Application.Data.Configuration;
using VideoOS.RemoteClient.Application.Data.ContentTypes;
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.Shared.ServerAPI;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The client as the start program sets it up: cameras and views with shortcuts, a selected
    /// camera view item, the plug-in assemblies loaded and the plug-in initialized.
    /// </summary>
    internal class TestClient
    {
        public const string SettingName = "ADCC300Keyboard_Configuration";

        public readonly ControllerManager Controllers = new ControllerManager();
        public readonly LocalSettingManager Settings = new LocalSettingManager();
        public readonly Camera[] Cameras = new[] { "1", "2", "3", "12" }
            .Select(s => new Camera { DeviceId = Guid.NewGuid(), Name = "Camera " + s, Shortcut = s }).ToArray();
        public readonly View[] Views = new[] { "1", "2", "3" }
            .Select(s => new View { FullDisplayName = "View " + s, Shortcut = s }).ToArray();
        public readonly CameraContentType.CameraViewItem Item = new CameraContentType.CameraViewItem();
        public readonly KeyboardExtensionPlugin Plugin;

        public TestClient()
        {
            Item.CameraId = Cameras[0].DeviceId;
            Controllers.ApplicationController.SelectedViewItem = Item;
            Controllers.ApplicationController.SelectedView = Views[0];
            Plugin = (KeyboardExtensionPlugin)PluginManager.LoadPlugins(
                typeof(KeyboardExtensionPluginBase).Assembly.Location,
                typeof(KeyboardExtensionPlugin).Assembly.Location).Single();
            Plugin.Init(Controllers);
            ActionsManager.InvokedActions.Clear();
        }

        public void Login()
        {
            Controllers.ApplicationController.Login(new SystemInformation(new ServerConfiguration(Cameras)),
                new ClientConfiguration(Settings, new ViewGroupManager(Views)));
        }

        /// <summary>
        /// The control of that name inside the control or form.
        /// </summary>
        public static T Find<T>(Control control, string name) where T : Control
        {
            return (T)control.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the action on the dialog (or message box) that the call opens, from the dialog's
        /// own message loop, and returns the form it found.
        /// </summary>
        public static T WhenOpen<T>(Action call, Action<T> onOpen) where T : Form
        {
            T found = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                found = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (found != null)
                {
                    timer.Stop();
                    onOpen(found);
                }
            };
            timer.Start();
            call();
            timer.Stop();
            return found;
        }
    }
}
