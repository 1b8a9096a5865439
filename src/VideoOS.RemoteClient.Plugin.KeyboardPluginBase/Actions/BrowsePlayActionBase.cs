namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using VideoOS.RemoteClient.Application.Controllers;
    using System;

    /// <summary>
    /// Base action handling the browse play operations.
    /// </summary>
    public abstract class BrowsePlayActionBase : KeyboardActionBase
    {
        private PlayTypes _type;

        /// <summary>
        /// Gets the display name of this action.
        /// </summary>
        /// <value>The name of this action.</value>
        public override string DisplayName
        {
            get
            {
                string name = String.Empty;
                switch (_type)
                {
                    case PlayTypes.PlayStop:
                        name = StringResources.PLAYDisplayName;
                        break;

                    case PlayTypes.Forward:
                        name = StringResources.FORWARDDisplayName;
                        break;

                    case PlayTypes.Reverse:
                        name = StringResources.REVERSEDisplayName;
                        break;
                }

                return name;
            }
        }

        private static double EffectiveSpeed(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            double res = 0;

            // The speed comes from the number carried on the command, and its sign is dropped. A
            // null command falls back to half of MaxPlaySpeed.
            int rawSpeed = Math.Abs(null == command ? (config.MaxPlaySpeed / 2) : command.KeyInfo.Number);

            Logger.LogDebug("rawSpeed : " + rawSpeed);

            // After Math.Abs this check catches only int.MinValue, whose absolute value overflows
            // and stays negative.
            if (rawSpeed < 0)
            {
                rawSpeed = config.MaxPlaySpeed / 2;
                Logger.LogDebug("Invalid raw play speed. Use speed " + rawSpeed);
            }

            // The speed is clamped to the range 0 to MaxPlaySpeed.
            int speed = Math.Min(Math.Abs(rawSpeed), config.MaxPlaySpeed);

            // Half of MaxPlaySpeed is taken in floating point, so a maximum of 1 gives 0.5 and an
            // odd maximum such as 9 gives 4.5.
            double half = config.MaxPlaySpeed / 2.0;
            // The curve has two linear segments. From 0 up to half the maximum it maps to 0 to 1,
            // so with a maximum of 10, a speed of 5 gives 1.0.
            if (speed <= half)
            {
                res = speed / half;
            }
            else
            {
                // Above half the maximum it scales towards MaxNorPlaySpeed. With a maximum of 10
                // and MaxNorPlaySpeed of 8, a speed of 10 gives ((10-5)/5)*8 = 8.0, and a speed of
                // 6 gives 1.6.
                res = ((speed - half) / half) * config.MaxNorPlaySpeed;
            }

            Logger.LogDebug("Speed : " + res);

            if (res < 0)
            {
                res = 1;
                Logger.LogDebug("Invalid play speed. Use speed 1 instead");
            }

            return res;
        }

        /// <summary>
        /// Handles the command actions.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        protected void Execute(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            // Playback keys are ignored unless the client is in browse mode.
            if (ControllerManager.ApplicationController.ApplicationMode 
                != ApplicationController.ApplicationModeType.BrowseView)
            {
                return;
            }

            // The speed is computed once and shared by all three play types. A key number of 0
            // gives speed 0.
            double speed = EffectiveSpeed(command, config);
            switch (_type)
            {
                case PlayTypes.PlayStop:
                    // This key toggles playback. Any running mode stops, and the speed is reset to
                    // 1 so the next start does not inherit the old speed.
                    if (ControllerManager.BrowseController.PlaybackMode != BrowseController.PlaybackModeType.Stop)
                    {
                        ControllerManager.BrowseController.PlaybackSpeed = 1;
                        ControllerManager.BrowseController.PlaybackMode = BrowseController.PlaybackModeType.Stop;
                    }
                    else
                    {
                        // Starting from a stop with speed 0 (no number entered) falls back to
                        // normal speed 1.
                        if (speed <= 0)
                        {
                            speed = 1;
                        }

                        ControllerManager.BrowseController.PlaybackSpeed = speed;
                        ControllerManager.BrowseController.PlaybackMode = BrowseController.PlaybackModeType.Forward;
                    }

                    break;

                case PlayTypes.Forward:
                    // For forward and reverse, speed 0 means stop rather than play at zero speed.
                    if (speed <= 0)
                    {
                        ControllerManager.BrowseController.PlaybackSpeed = 1;
                        ControllerManager.BrowseController.PlaybackMode = BrowseController.PlaybackModeType.Stop;
                    }
                    else
                    {
                        ControllerManager.BrowseController.PlaybackSpeed = speed;
                        ControllerManager.BrowseController.PlaybackMode = BrowseController.PlaybackModeType.Forward;
                    }

                    break;

                case PlayTypes.Reverse:
                    if (speed <= 0)
                    {
                        ControllerManager.BrowseController.PlaybackSpeed = 1;
                        ControllerManager.BrowseController.PlaybackMode = BrowseController.PlaybackModeType.Stop;
                    }
                    else
                    {
                        ControllerManager.BrowseController.PlaybackSpeed = speed;
                        ControllerManager.BrowseController.PlaybackMode = BrowseController.PlaybackModeType.Reverse;
                    }

                    break;
            }
        }
        /// <summary>
        /// The hold action calls this when a held forward or reverse is released. It applies the
        /// same reset-to-1-then-stop order as the toggle.
        /// </summary>
        protected void ExecutePlaybackStop()
        {
            ControllerManager.BrowseController.PlaybackSpeed = 1;
            ControllerManager.BrowseController.PlaybackMode = BrowseController.PlaybackModeType.Stop;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePlayActionBase"/> class.
        /// </summary>
        /// <param name="guidId">The unique ID.</param>
        /// <param name="type">The type to play.</param>
        protected BrowsePlayActionBase(string guidId, PlayTypes type)
            : base(guidId)
        {
            _type = type;
        }
    }

    /// <summary>
    /// Action handling the play operations.
    /// </summary>
    public class VcrPlayStopAction : BrowsePlayActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VcrPlayStopAction"/> class.
        /// </summary>
        public VcrPlayStopAction()
            : base("A76A5B9C-ACC7-40e9-89CF-ADA39901E7B7", PlayTypes.PlayStop)
        {
        }

        /// <summary>
        /// Executes the vcr play stop action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteVcrPlayStopAction(KeyCommandBase command, KeyboardConfigurationBase config)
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
                return this.GetType().GetMethod("ExecuteVcrPlayStopAction");
            }
        }
    }

    /// <summary>
    /// Action handling the forward operations.
    /// </summary>
    public class VcrForwardAction : BrowsePlayActionBase, IHoldableAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VcrForwardAction"/> class.
        /// </summary>
        public VcrForwardAction()
            : base("E42C299B-5E42-44e2-8DB4-B32EAAA96876", PlayTypes.Forward)
        {
        }

        /// <summary>
        /// Executes the vcr forward action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteVcrForwardAction(KeyCommandBase command, KeyboardConfigurationBase config)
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
                return this.GetType().GetMethod("ExecuteVcrForwardAction");
            }
        }

        /// <summary>
        /// Executes the stop operation.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteStopToHold(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            // This is called through IHoldableAction when the hold ends. The arguments are not
            // used.
            ExecutePlaybackStop();
        }
    }

    /// <summary>
    /// Action handling the reverse operations.
    /// </summary>
    public class VcrReverseAction : BrowsePlayActionBase, IHoldableAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VcrReverseAction"/> class.
        /// </summary>
        public VcrReverseAction()
            : base("34C57479-3FDF-493b-818D-299EECA52A5D", PlayTypes.Reverse)
        {
        }

        /// <summary>
        /// Executes the vcr reverse action.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteVcrReverseAction(KeyCommandBase command, KeyboardConfigurationBase config)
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
                return this.GetType().GetMethod("ExecuteVcrReverseAction");
            }
        }

        /// <summary>
        /// Executes the stop operation.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteStopToHold(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            ExecutePlaybackStop();
        }
    }
}
