namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using System;
    using System.Reflection;
    using VideoOS.RemoteClient.Application.Actions;

    /// <summary>
    /// The client action that opens a keyboard's setup. A subclass writes the public ShowSetup
    /// method that the client invokes.
    /// </summary>
    public abstract class KeyboardSetupActionBase : IAction
    {
        public virtual Guid Id
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// A keyboard's subclass puts its product ID in front of this.
        /// </summary>
        public virtual string FullName
        {
            get { return ".KeyboardSetup"; }
        }

        public virtual string DisplayName
        {
            get { return "Keyboard Setup"; }
        }

        public MethodInfo MethodInfo
        {
            get { return GetType().GetMethod("ShowSetup"); }
        }
    }
}
