using System;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Application.Controllers;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    /// <summary>
    /// What the keyboard actions share: the client's controller manager, the client's actions and
    /// the camera and view stepping positions.
    /// </summary>
    public static class Global
    {
        static Global()
        {
            SelectedCameraNr = -1;
            SelectedViewNr = -1;
        }

        public static ControllerManager ControllerManager { get; private set; }

        /// <summary>
        /// The camera shortcut that next/previous camera step from; -1 for none.
        /// </summary>
        public static int SelectedCameraNr { get; set; }

        /// <summary>
        /// The view shortcut that next/previous view step from; -1 for none.
        /// </summary>
        public static int SelectedViewNr { get; set; }

        public static void Init(ControllerManager controllerManager)
        {
            ControllerManager = controllerManager;
        }

        /// <summary>
        /// The full name of the client's action of that type; empty when the client has none.
        /// </summary>
        public static string GetActionFullName(Type actionType)
        {
            IAction action = ActionsManager.GetAction(actionType);
            return (action != null) ? action.FullName : string.Empty;
        }

        public static IAction GetActionByName(string actionFullName)
        {
            return ActionsManager.GetAction(actionFullName);
        }
    }
}
