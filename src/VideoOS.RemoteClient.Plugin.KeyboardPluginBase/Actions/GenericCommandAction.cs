namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    /// <summary>
    /// No action action.
    /// </summary>
    public class EmptyAction : KeyboardActionBase
    {
        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static EmptyAction Instance
        {
            get; private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyAction"/> class.
        /// </summary>
        public EmptyAction()
            : base("AF44BB5A-7326-42E6-8DFE-0C62D83A78E4")
        {
            // Instance points to the most recently constructed object. It stays null until one has
            // been created.
            Instance = this;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName
        {
            get 
            { 
                return "No Action";
            }
        }

        /// <summary>
        /// Executes the empty action.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="config">The config.</param>
        public void ExecuteEmptyAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Logger.LogDebug("EmptyAction.Execute is called. Do nothing");
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                return this.GetType().GetMethod("ExecuteEmptyAction");
            }
        }
    }

    /// <summary>
    /// Executes the operations while generic number. Handles the reset action.
    /// </summary>
    public class GenericCommandAction : KeyboardActionBase
    {
        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static GenericCommandAction Instance
        {
            get; private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericCommandAction"/> class.
        /// </summary>
        public GenericCommandAction()
            : base("AD78727F-7485-4f94-A060-8D6C33F75B0D")
        {
            // CommandHandlerBase uses Instance to invoke non-keyboard actions, so one instance
            // must exist before such a command arrives.
            Instance = this;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName
        {
            get 
            { 
                return StringResources.GenericNrDisplayName;
            }
        }

        /// <summary>
        /// Executes the generic command action.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="config">The config.</param>
        public void ExecuteGenericCommandAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            Logger.LogDebug("GenericCommandAction.Execute is called. Do nothing");
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                return this.GetType().GetMethod("ExecuteGenericCommandAction");
            }
        }
    }

    /// <summary>
    /// Executing an action on hold
    /// </summary>
    public class PtzShuttleHoldAction : KeyboardActionBase
    {
        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName
        {
            get
            {
                return StringResources.HoldActionDisplayName;
            }
        }

        /// <summary>
        /// Gets the embedded method info.
        /// </summary>
        /// <value>The method info.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                return this.GetType().GetMethod("ExecutePtzShuttleHoldAction");
            }
        }

        /// <summary>
        /// Gets the holded action.
        /// </summary>
        /// <value>The holding action instance.</value>
        public static VideoOS.RemoteClient.Application.Actions.IAction HoldAction
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether is on holding.
        /// </summary>
        /// <value><c>true</c> if this instance is on hold; otherwise, <c>false</c>.</value>
        public static bool IsOnHold
        {
            get
            {
                // The hold is a static state shared by all handlers and plugin instances in the
                // process. It is active exactly when HoldAction is non-null.
                return null != HoldAction;
            }
        }

        /// <summary>
        /// Executes the PTZ shuttle hold action.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="config">The config.</param>
        public void ExecutePtzShuttleHoldAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            // Only presses toggle the hold. Releases are ignored, so one press starts the hold and
            // the next press of the hold key ends it.
            if (null != command && command.KeyInfo.IsOn)
            {
                if (!IsOnHold)
                {
                    // No hold action. Start.
                    HoldAction = GetHoldAction(command);
                    // The hold starts only if the command before the hold key was a holdable
                    // action. Otherwise HoldAction stays null and nothing is held.
                    if (IsOnHold)
                    {
                        Logger.LogDebug("HoldActionBase.Execute: HoldAction: Start hold...");
                    }
                }
                else
                {
                    // Holding action and the same button OFF. Stop.
                    ((IHoldableAction)HoldAction).ExecuteStopToHold(command, config);
                    // The hold is cleared only after the stop has run. If the stop throws,
                    // HoldAction stays set and the hold remains active.
                    HoldAction = null;

                    Logger.LogDebug("HoldActionBase.Execute: HoldAction: Stop hold...");
                }
            }
        }

        /// <summary>
        /// Gets the holding action.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        private VideoOS.RemoteClient.Application.Actions.IAction GetHoldAction(KeyCommandBase command)
        {
            if (null != command
                && null != command.PreviousKeyCommand
                && (command.PreviousKeyCommand.Action is IHoldableAction))
            {
                // The held action is the one the previous command resolved to. That is why
                // ProcessCommand stores the action on each command.
                return command.PreviousKeyCommand.Action;
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PtzShuttleHoldAction"/> class.
        /// </summary>
        public PtzShuttleHoldAction()
            : base("1B28F8E5-0469-431f-AAF1-EB4A933B112F")
        {
        }
    }
}
