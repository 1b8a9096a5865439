/*
 * Defines the previous-monitor action by passing a fixed identifier and SelectMonTypes.PreviousMon
 * to SelectMonitorActionBase. Its public method forwards to the inherited Execute, and MethodInfo
 * finds that method through reflection.
 */
#region Using directives

using System;
using System.Reflection;


#endregion

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    /// <summary>
    /// Action for changing focus to the previous monitor in the current layout.
    /// </summary>
    public class SelectPreviousMonitorAction : SelectMonitorActionBase
    {
        internal SelectPreviousMonitorAction()
            : base("CB520E51-D6C0-4725-A148-6C842C75DEDC", SelectMonTypes.PreviousMon)
        {
        }

        public void ExecuteSelectPreviousMonitorAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Execute(command, config);
        }

        public override MethodInfo MethodInfo
        {
            // The string must match the method name exactly; if ExecuteSelectPreviousMonitorAction
            // is renamed without updating it, GetMethod returns null.
            get { return GetType().GetMethod("ExecuteSelectPreviousMonitorAction"); }
        }
    }
}
