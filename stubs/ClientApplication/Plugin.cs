// Stand-in for the video client application's plug-in API (the host program is not rebuilt):
// the plug-in interface and base class, and the client's loading of plug-in assemblies.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Application.Controllers;

namespace VideoOS.RemoteClient.Application.Common.Plugin
{
    /// <summary>
    /// A plug-in that the client loads, initializes, shows in its context menu and closes.
    /// </summary>
    public interface IExtensionPlugin
    {
        Guid Id { get; }
        MenuItem ApplicationSubContextMenu { get; }
        bool PluginLicenseOk { get; }
        void Init(ControllerManager controllerManager);
        void Close();
    }

    public abstract class ExtensionPluginBase : IExtensionPlugin
    {
        public abstract Guid Id { get; }
        public abstract MenuItem ApplicationSubContextMenu { get; }
        public abstract bool PluginLicenseOk { get; }
        public abstract void Init(ControllerManager controllerManager);

        public virtual void Close()
        {
        }
    }
}

namespace VideoOS.CommonUtility.Plugin
{
    using VideoOS.RemoteClient.Application.Common.Plugin;

    /// <summary>
    /// Holds the plug-ins of the running client.
    /// </summary>
    public static class PluginManager
    {
        private static List<IExtensionPlugin> _plugins = new List<IExtensionPlugin>();

        /// <summary>
        /// Loads plug-in assemblies as the client does on start: every concrete action type is
        /// registered once with the ActionsManager, then one instance of each plug-in is created.
        /// A later call is a new client start and replaces the plug-ins.
        /// </summary>
        public static List<IExtensionPlugin> LoadPlugins(params string[] assemblyPaths)
        {
            List<Type> types = new List<Type>();
            foreach (string path in assemblyPaths)
            {
                types.AddRange(Assembly.LoadFrom(path).GetTypes());
            }
            List<Type> concrete = types.FindAll(t => t.IsClass && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
            foreach (Type type in concrete.FindAll(t => typeof(IAction).IsAssignableFrom(t)))
            {
                ActionsManager.Register(type);
            }
            _plugins = concrete.FindAll(t => typeof(IExtensionPlugin).IsAssignableFrom(t))
                .ConvertAll(t => (IExtensionPlugin)Activator.CreateInstance(t, true));
            return _plugins;
        }

        /// <summary>
        /// The loaded plug-ins of the given type; with licensedOnly, only those whose licence is OK.
        /// </summary>
        public static object[] GetPluginsOfType(Type type, bool licensedOnly)
        {
            return _plugins.FindAll(p => type.IsInstanceOfType(p) && (!licensedOnly || p.PluginLicenseOk)).ToArray();
        }
    }
}
