namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using Application.Controllers;
    using Application.Data.Configuration;
    using System;

    /// <summary>
    /// Handling the monitor select operations.
    /// </summary>
    public abstract class SelectMonitorActionBase : KeyboardActionBase
    {
        private SelectMonTypes _type;
        /// <summary>
        /// The view that was last acted on. A different selected view resets the stepping position.
        /// </summary>
        private View _selectedView;

        /// <summary>
        /// Reset the shortcust of selected view
        /// </summary>
        private void Reset()
        {
            Global.SelectedViewNr = -1;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName
        {
            get
            {
                string name = string.Empty;
                switch (_type)
                {
                    case SelectMonTypes.SelectMon:
                        name = StringResources.SelectMonDisplayName;
                        break;

                    case SelectMonTypes.NextMon:
                        name = StringResources.SelectNextMonDisplayName;
                        break;

                    case SelectMonTypes.PreviousMon:
                        name = StringResources.SelectPreviousMonDisplayName;
                        break;
                }

                return name;
            }
        }

        /// <summary>
        /// Finds the shortcut of selected view
        /// </summary>
        private int FindSelectedViewShortcut()
        {
            // -2 means "no shortcut". Next then yields -1 and previous yields -3, and both are
            // below zero, so nothing is selected.
            int shortcut = -2;
            View currentView = ControllerManager.ApplicationController.SelectedView;

            if (null == currentView)
            {
                return shortcut;
            }

            Logger.LogDebug(string.Format("Current View(Name: {0}; Shortcut: {1};) ",
                currentView.FullDisplayName, 
                currentView.Shortcut == null ? string.Empty : currentView.Shortcut));

            if (!string.IsNullOrEmpty(currentView.Shortcut))
            {
                try
                {
                    // A shortcut that is not numeric throws, the exception is swallowed, and -2 is
                    // kept.
                    shortcut = Convert.ToInt32(currentView.Shortcut);
                }
                catch
                {
                }
            }

            return shortcut;
        }

        /// <summary>
        /// Finds the view by the given shortcut.
        /// </summary>
        /// <param name="shortcut">The shortcut.</param>
        /// <returns></returns>
        private View FindView(int shortcut)
        {
            foreach (View view in ControllerManager.ApplicationController.Configuration.ViewGroupManager.GetAllViews())
            {
                // View shortcuts are trimmed before comparing and the number is not. For example,
                // " 7 " matches 7, but "07" does not.
                if (null != view.Shortcut && shortcut.ToString() == view.Shortcut.Trim())
                {
                    return view;
                }
            }

            return null;
        }

        /// <summary>
        /// Invoke the SelectViewAction action.
        /// </summary>
        /// <param name="view">The view.</param>
        internal void SelectView(View view)
        {
            // Reselecting the current view is skipped.
            if (view != null
                && view != ControllerManager.ApplicationController.SelectedView)
            {
                Logger.LogDebug(string.Format("Invoke SelectViewAction action(view.FullDisplayName : {0};) ",
                    view.FullDisplayName));

                ControllerManager.ApplicationController.SelectedView = view;
            }
        }        

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectMonitorActionBase"/> class.
        /// </summary>
        /// <param name="type">The select action to invoke.</param>
        protected SelectMonitorActionBase(string guidId, SelectMonTypes type)
            : base(guidId)
        {
            _type = type;
        }
        
        /// <summary>
        /// Handles the monitor select actions.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configuration.</param>
        protected void Execute(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            // In case no configuration is supplied.
            if (null == ControllerManager.ApplicationController.Configuration)
            {
                return;
            }

            // This compares against the view currently selected, so switching views by any means
            // restarts stepping from that view's shortcut.
            if (_selectedView != ControllerManager.ApplicationController.SelectedView)
            {
                Reset();
                _selectedView = ControllerManager.ApplicationController.SelectedView;
            }

            switch (_type)
            {
                case SelectMonTypes.NextMon:
                    Global.SelectedViewNr = (Global.SelectedViewNr < 0) 
                        ? FindSelectedViewShortcut() + 1
                        : Global.SelectedViewNr + 1;
                    break;

                case SelectMonTypes.PreviousMon:
                    Global.SelectedViewNr = (Global.SelectedViewNr < 0) 
                        ? FindSelectedViewShortcut() - 1
                        : Global.SelectedViewNr - 1;
                    break;

                default:
                    // Any type other than next or previous selects by the number entered before
                    // the key.
                    Global.SelectedViewNr = command.KeyInfo.Number;
                    break;
            }

            Logger.LogDebug(string.Format("select view by shortcut: {0};) ", Global.SelectedViewNr));            

            // A step that lands on a shortcut with no view keeps the counter, so the next step
            // moves on from there.
            if (Global.SelectedViewNr > -1)
            {
                View view = FindView(Global.SelectedViewNr);
                if (null != view)
                {
                    Logger.LogDebug(string.Format("Select View(Name: {0}; Shortcut: {1};) ",
                        view.FullDisplayName,
                        view.Shortcut));

                    SelectView(view);
                }
            }
            else
            {
                Logger.LogDebug("SelectMonitorActionBase.Execute: Action ignored! No shortcuts or no view selected");
            }
        }
    }

    /// <summary>
    /// Execute monitor select operation.
    /// </summary>
    public class SelectMonitorAction : SelectMonitorActionBase
    {
        /// <summary>
        /// The internal constructor limits creation to this assembly.
        /// </summary>
        internal SelectMonitorAction() : base("76B9FCFD-1715-4210-A737-D55FE2C18D8F", SelectMonTypes.SelectMon)
        {
        }
        
        /// <summary>
        /// Action to select current view to monitor.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configuration.</param>
        public void ExecuteSelectMonitorAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Execute(command, config);
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                // The handler is looked up by name, and the string must match the method name.
                return this.GetType().GetMethod("ExecuteSelectMonitorAction");
            }
        }
    }

    /// <summary>
    /// Execute monitor next select operation.
    /// </summary>
    public class SelectNextMonitorAction : SelectMonitorActionBase
    {
        internal SelectNextMonitorAction() : base("31B791A5-04A4-40a4-92FB-2E469777FA55", SelectMonTypes.NextMon)
        {
        }

        /// <summary>
        /// Action to execute monitor next select
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="config">The config.</param>
        public void ExecuteSelectNextMonitorAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Execute(command, config);
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                // The handler is looked up by name, and the string must match the method name.
                return this.GetType().GetMethod("ExecuteSelectNextMonitorAction");
            }
        }
    }
}
