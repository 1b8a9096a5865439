namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using System;
    using System.Reflection;
    using VideoOS.RemoteClient.Application.Actions;
    using VideoOS.RemoteClient.Application.Controllers;

    /// <summary>
    /// Base of the keyboard actions. The client registers one instance of each, and the key map
    /// stores its FullName.
    /// </summary>
    public abstract class KeyboardActionBase : IAction
    {
        private Guid _id;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardActionBase"/> class.
        /// </summary>
        /// <param name="guidId">The unique ID.</param>
        protected KeyboardActionBase(string guidId)
        {
            _id = new Guid(guidId);
        }

        /// <summary>
        /// Gets the unique ID.
        /// </summary>
        public virtual Guid Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the full name, one per action type.
        /// </summary>
        public virtual string FullName
        {
            get { return GetType().FullName; }
        }

        public abstract string DisplayName { get; }

        public abstract MethodInfo MethodInfo { get; }

        /// <summary>
        /// Gets the client's controller manager, as handed to Global.
        /// </summary>
        protected ControllerManager ControllerManager
        {
            get { return Global.ControllerManager; }
        }

        /// <summary>
        /// Invokes the action's method with the arguments when the key is pressed; a release does
        /// nothing. Errors reach the caller.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="args">The arguments of its method.</param>
        /// <param name="isOn">true when the key is pressed.</param>
        public void InvokeAction(IAction action, object[] args, bool isOn)
        {
            if (isOn)
            {
                action.MethodInfo.Invoke(action, args);
            }
        }

        /// <summary>
        /// Invokes the action's method with the arguments; an error is logged and goes no further.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="args">The arguments of its method.</param>
        protected void SafeInvokeAction(IAction action, params object[] args)
        {
            try
            {
                action.MethodInfo.Invoke(action, args);
            }
            catch (Exception ex)
            {
                Logger.LogException("KeyboardActionBase.SafeInvokeAction: Failed to invoke " + action.FullName, ex);
            }
        }
    }

    /// <summary>
    /// An action that PtzShuttleHoldAction can hold, and stop when the hold ends.
    /// </summary>
    public interface IHoldableAction
    {
        void ExecuteStopToHold(KeyCommandBase command, KeyboardConfigurationBase config);
    }

    public enum PlayTypes
    {
        PlayStop,
        Forward,
        Reverse
    }

    public enum PresetTypes
    {
        SetPreset,
        GotoPreset
    }

    public enum SelectCamTypes
    {
        SelectCam,
        NextCam,
        PreviousCam
    }

    public enum SelectMonTypes
    {
        SelectMon,
        NextMon,
        PreviousMon
    }
}
