// Stand-in for the video client application's actions (the host program is not rebuilt): the
// action registry and the client's own actions that the plug-in invokes. Each client action only
// records what it was asked, in ActionsManager.InvokedActions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace VideoOS.RemoteClient.Application.Actions
{
    public interface IAction
    {
        string FullName { get; }
        string DisplayName { get; }
        MethodInfo MethodInfo { get; }
    }

    /// <summary>
    /// One instance per action: the same instance is returned for its type and for its name.
    /// </summary>
    public static class ActionsManager
    {
        private static readonly List<IAction> _actions = new List<IAction>();

        /// <summary>
        /// What the client's actions were asked, in order, as "Name" or "Name(arguments)".
        /// </summary>
        public static readonly List<string> InvokedActions = new List<string>();

        static ActionsManager()
        {
            string[] names = { "Ptz.PtzIrisUp", "Ptz.PtzIrisDown", "Ptz.PtzFocusUp", "Ptz.PtzFocusDown",
                "Application.ShowLive", "Application.ShowBrowse", "Application.ShowSetup",
                "Browse.PlayStop", "Browse.PlayForward", "Browse.PlayReverse", "Browse.NextSequence", "Browse.Previous", "Browse.Next" };
            foreach (string name in names)
            {
                _actions.Add(new ClientAction(name));
            }
            for (int aux = 1; aux <= 8; aux++)
            {
                _actions.Add(new ClientAction(string.Format("Ptz.PtzAux{0}", aux)));
                _actions.Add(new ClientAction(string.Format("Ptz.PtzAux{0}Off", aux)));
            }
            _actions.Add(new PtzPresetAction());
            _actions.Add(new PtzMoveAction());
        }

        /// <summary>
        /// Creates and registers one instance of an action type, unless one is registered already.
        /// </summary>
        public static void Register(Type actionType)
        {
            if (GetAction(actionType) == null)
            {
                _actions.Add((IAction)Activator.CreateInstance(actionType, true));
            }
        }

        public static IAction GetAction(Type actionType)
        {
            return _actions.Find(a => a.GetType() == actionType);
        }

        public static IAction GetAction(string fullName)
        {
            return _actions.Find(a => a.FullName == fullName);
        }

        public static IAction[] GetActions()
        {
            return _actions.ToArray();
        }

        internal static void Record(string name, params object[] args)
        {
            string[] texts = Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture));
            InvokedActions.Add(args.Length == 0 ? name : string.Format("{0}({1})", name, string.Join(", ", texts)));
        }
    }

    /// <summary>
    /// One of the client's own named actions, such as "Ptz.PtzFocusUp".
    /// </summary>
    public class ClientAction : IAction
    {
        internal ClientAction(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
        public string DisplayName { get { return FullName; } }
        public MethodInfo MethodInfo { get { return GetType().GetMethod("Execute"); } }

        public void Execute()
        {
            ActionsManager.Record(FullName);
        }
    }

    /// <summary>
    /// Moves the selected camera to the named preset.
    /// </summary>
    public class PtzPresetAction : IAction
    {
        public string FullName { get { return "Ptz.PtzPreset"; } }
        public string DisplayName { get { return "Go to PTZ preset"; } }
        public MethodInfo MethodInfo { get { return GetType().GetMethod("Execute"); } }

        public void Execute(string presetName)
        {
            ActionsManager.Record(FullName, presetName);
        }
    }

    /// <summary>
    /// Moves the selected camera continuously: pan, tilt and zoom each from -1 to 1, all 0 to stop.
    /// </summary>
    public class PtzMoveAction : IAction
    {
        public string FullName { get { return "Ptz.PtzMove"; } }
        public string DisplayName { get { return "PTZ move"; } }
        public MethodInfo MethodInfo { get { return GetType().GetMethod("Execute"); } }

        public void Execute(double pan, double tilt, double zoom)
        {
            ActionsManager.Record(FullName, pan, tilt, zoom);
        }
    }
}
