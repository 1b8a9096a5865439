namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using VideoOS.RemoteClient.Application.Actions;

    /// <summary>
    /// Execute the aux operations.
    /// </summary>
    public abstract class AuxNrActionBase : KeyboardActionBase
    {
        /// <summary>
        /// Gets the display name of this action.
        /// </summary>
        /// <value>The name of this action.</value>
        public override string DisplayName
        {
            get
            {
                // The label reflects the direction that was fixed at construction.
                return string.Format("Aux Nr {0}", _auxOn ? "On" : "Off");
            }
        }

        private bool _auxOn = true;

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="config">The configuration.</param>
        protected void Execute(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            // Only numbers 1 to 8 are mapped. Zero, negative values and anything from 9 up are
            // logged and ignored.
            int auxNr = command.KeyInfo.Number;            
            if (auxNr > 0 && auxNr < 9)
            {
                Logger.LogDebug(string.Format("Invoke PTZAux action(aux: {0}; ) ", auxNr));

                // The action name is built from the number and the direction. For example, 3 with
                // on gives "Ptz.PtzAux3", and 3 with off gives "Ptz.PtzAux3Off".
                string actionname = _auxOn ? string.Format("Ptz.PtzAux{0}", auxNr) : string.Format("Ptz.PtzAux{0}Off", auxNr);
                IAction action = ActionsManager.GetAction(actionname);
                // If no action is registered under that name, it is logged and nothing else
                // happens.
                if (null != action)
                {
                    SafeInvokeAction(action);
                }
                else
                {
                    Logger.LogDebug("AuxNrActionBase: Unable to find action by name: " + actionname);
                }
            }
            else
            {
                Logger.LogDebug("AuxNrActionBase: Unknown aux number: " + auxNr);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuxNrActionBase"/> class.
        /// </summary>
        /// <param name="guidId">The unique ID.</param>
        /// <param name="auxOn">true if is aux on; otherwise, false.</param>
        protected AuxNrActionBase(string guidId, bool auxOn)
            : base(guidId)
        {
            // The direction is set once per subclass, so AuxOnAction and AuxOffAction differ only
            // in this flag.
            _auxOn = auxOn;
        }
    }

    /// <summary>
    /// Execute the aux on operations.
    /// </summary>
    public class AuxOnAction : AuxNrActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuxOnAction"/> class.
        /// </summary>
        public AuxOnAction()
            : base("B9AC830A-1C30-444a-A2F1-7B78E931D8A5", true)
        {
        }

        /// <summary>
        /// Executes the aux on action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteAuxOnAction(KeyCommandBase command, KeyboardConfigurationBase config)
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
                // The handler method is looked up by name through reflection, so renaming
                // ExecuteAuxOnAction without updating this string breaks the action.
                return this.GetType().GetMethod("ExecuteAuxOnAction");
            }
        }
    }

    /// <summary>
    /// Execute the aux off operations.
    /// </summary>
    public class AuxOffAction : AuxNrActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuxOffAction"/> class.
        /// </summary>
        public AuxOffAction()
            : base("43B7024A-81CC-4440-9FB6-DA9E176C50BE", false)
        {
        }

        /// <summary>
        /// Executes the aux off action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteAuxOffAction(KeyCommandBase command, KeyboardConfigurationBase config)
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
                // This lookup is by name as well, and must stay in step with ExecuteAuxOffAction.
                return this.GetType().GetMethod("ExecuteAuxOffAction");
            }
        }
    }
}
