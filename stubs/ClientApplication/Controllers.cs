// Stand-in for the video client application's controllers (the host program is not rebuilt): its
// state that the plug-in reads and sets, its events, and its per-user settings.
using System;
using System.Collections.Generic;
using System.Xml;
using VideoOS.RemoteClient.Application.Data.Configuration;
using VideoOS.Shared.ServerAPI;

namespace VideoOS.RemoteClient.Application.Controllers
{
    public class ControllerManager
    {
        public ControllerManager()
        {
            ApplicationController = new ApplicationController();
            BrowseController = new BrowseController();
        }

        public ApplicationController ApplicationController { get; private set; }
        public BrowseController BrowseController { get; private set; }
    }

    public class ApplicationController
    {
        public enum ApplicationModeType { Live, BrowseView, PtzAdjust, Setup }

        public delegate void LoginStateChangedEventHandler(object sender, LoginStateChangedEventArgs e);

        public class LoginStateChangedEventArgs : EventArgs
        {
            public LoginStateChangedEventArgs(bool loggedIn)
            {
                LoggedIn = loggedIn;
            }

            public bool LoggedIn { get; private set; }
        }

        public event EventHandler ConfigurationChangedEvent;
        public event EventHandler ClosedEvent;
        public event LoginStateChangedEventHandler LoginStateChangedEvent;

        /// <summary>
        /// Null until a user has logged in.
        /// </summary>
        public SystemInformation SystemInformation { get; private set; }

        /// <summary>
        /// Null until a user has logged in.
        /// </summary>
        public ClientConfiguration Configuration { get; private set; }

        public ApplicationModeType ApplicationMode { get; set; }
        public object SelectedViewItem { get; set; }
        public View SelectedView { get; set; }

        /// <summary>
        /// A user logs in to a server with these cameras, views and settings.
        /// </summary>
        public void Login(SystemInformation systemInformation, ClientConfiguration configuration)
        {
            SystemInformation = systemInformation;
            Configuration = configuration;
            if (LoginStateChangedEvent != null)
            {
                LoginStateChangedEvent(this, new LoginStateChangedEventArgs(true));
            }
        }

        /// <summary>
        /// The client closes.
        /// </summary>
        public void Close()
        {
            if (ClosedEvent != null)
            {
                ClosedEvent(this, EventArgs.Empty);
            }
        }
    }

    public class BrowseController
    {
        public enum PlaybackModeType { Stop, Forward, Reverse }

        public PlaybackModeType PlaybackMode { get; set; }
        public double PlaybackSpeed { get; set; }
    }

    public class SystemInformation
    {
        public SystemInformation(ServerConfiguration serverConfiguration)
        {
            ServerConfiguration = serverConfiguration;
        }

        public ServerConfiguration ServerConfiguration { get; private set; }
    }

    public class ServerConfiguration
    {
        public ServerConfiguration(IEnumerable<Camera> cameras)
        {
            AllCameras = new List<Camera>(cameras);
        }

        public List<Camera> AllCameras { get; private set; }
    }

    public class ClientConfiguration
    {
        public ClientConfiguration(LocalSettingManager localSettingManager, ViewGroupManager viewGroupManager)
        {
            LocalSettingManager = localSettingManager;
            ViewGroupManager = viewGroupManager;
        }

        public LocalSettingManager LocalSettingManager { get; private set; }
        public ViewGroupManager ViewGroupManager { get; private set; }
    }

    /// <summary>
    /// The user's settings, one XML document per name. Each is kept as text, so a caller never
    /// shares a document with the store.
    /// </summary>
    public class LocalSettingManager
    {
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        public XmlDocument GetUserSetting(string name)
        {
            string xml;
            if (!_settings.TryGetValue(name, out xml))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        public void SetUserSetting(string name, XmlDocument setting)
        {
            _settings[name] = setting.OuterXml;
        }
    }

    public class ViewGroupManager
    {
        private readonly List<View> _views;

        public ViewGroupManager(IEnumerable<View> views)
        {
            _views = new List<View>(views);
        }

        public List<View> GetAllViews()
        {
            return new List<View>(_views);
        }
    }
}
