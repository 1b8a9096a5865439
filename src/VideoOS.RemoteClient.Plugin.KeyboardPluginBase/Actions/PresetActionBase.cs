namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using Application.Controllers;
    using VideoOS.RemoteClient.Application.Actions;

    /// <summary>
    /// Action handling the set/go preset operations.
    /// </summary>
    public abstract class PresetActionBase : KeyboardActionBase
    {
        private PresetTypes _type;

        /// <summary>
        /// Gets the display name of this action.
        /// </summary>
        /// <value>The name of this action.</value>
        public override string DisplayName
        {
            get
            {
                string name = string.Empty;
                switch (_type)
                {
                    case PresetTypes.SetPreset:
                        name = StringResources.PRESETDisplayName;
                        break;

                    case PresetTypes.GotoPreset:
                        name = StringResources.Goto_PRESETDisplayName;
                        break;
                }

                return name;
            }
        }

        /// <summary>
        /// Called when the action is invoked.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configuration.</param>
        protected void Execute(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            // Preset keys work only in PTZ adjust mode.
            if (ControllerManager.ApplicationController.ApplicationMode 
                != ApplicationController.ApplicationModeType.PtzAdjust)
            {
                return;
            }

            int preset = command.KeyInfo.Number;
            // Zero and positive numbers are passed on as a decimal string. For example, 12 becomes
            // "12".
            if (preset > -1)
            {
                string name = preset.ToString();
                switch (_type)
                {
                    case PresetTypes.SetPreset:
                        Logger.LogDebug(string.Format("PresetActionBase: Invoke Preset action(method: {0}; name: {1};) ", "SetPreset", name));
                        SetPreset(name);
                        break;

                    case PresetTypes.GotoPreset:
                        Logger.LogDebug(string.Format("PresetActionBase: Invoke Preset action(method: {0}; name: {1};) ", "GotoPreset", name));
                        GoToPreset(name);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the set preset method.
        /// </summary>
        /// <param name="name">The preset name.</param>
        protected void SetPreset(string name)
        {
            // Setting a preset is not performed here. It only logs.
            Logger.LogDebug("PresetActionBase: Unable to handle SetPreset");
        }

        /// <summary>
        /// Parses the preset and goto the specified preset position.
        /// </summary>
        /// <param name="preset">The preset.</param>
        protected void GoToPreset(string preset)
        {
            // The PTZ preset action is looked up by type, and the preset string is handed to it as
            // its argument.
            IAction action = ActionsManager.GetAction(typeof(PtzPresetAction));    
            if (null != action)
            {
                SafeInvokeAction(action, preset);
            }
            else
            {
                Logger.LogDebug("GoToPreset: Unable to find action by name: PtzPresetAction");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresetActionBase"/> class.
        /// </summary>
        /// <param name="guidId">The action unique ID.</param>
        /// <param name="type">The type.</param>
        protected PresetActionBase(string guidId, PresetTypes type)
            : base(guidId)
        {
            _type = type;
        }
    }

    /// <summary>
    /// Goto the specified preset position.
    /// </summary>
    public class GotoPresetAction : PresetActionBase 
    {
        /// <summary>
        /// The internal constructor limits creation to this assembly.
        /// </summary>
        internal GotoPresetAction() : base("8125C571-26E4-43fd-A477-792F37F4266A", PresetTypes.GotoPreset)
        {
        }

        /// <summary>
        /// Executes the goto preset action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteGotoPresetAction(KeyCommandBase command, KeyboardConfigurationBase config)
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
                return this.GetType().GetMethod("ExecuteGotoPresetAction");
            }
        }
    }
}
