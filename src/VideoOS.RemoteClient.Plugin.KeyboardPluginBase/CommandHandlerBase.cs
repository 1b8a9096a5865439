/*
 * Routes each key command from an input device to the action that the configuration matches to it.
 * HandleKeyCommand first links the command to the last key-down command and folds typed digits
 * into one number. ProcessCommand then looks up and invokes the action, and subscribers are
 * notified afterwards. The remembered previous command is the only state kept between calls. While
 * PtzShuttleHoldAction reports a hold, FillCommandNumber leaves commands unlinked and
 * ProcessCommand runs nothing except the hold action itself.
 */
namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    using VideoOS.RemoteClient.Application.Actions;
    using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
    using System;

    /// <summary>
    /// Per user based controller that handles the key commands.
    /// </summary>
    public class CommandHandlerBase
    {
        /// <summary>
        /// Occurs when a key command has been handled.
        /// </summary>
        public event EventHandler<ActionInvokedCallbackEventArgs> ActionInvokedCallback;


        /// <summary>
        /// Supplies the action lookup and is passed as the second argument to every
        /// KeyboardActionBase action.
        /// </summary>
        private KeyboardConfigurationBase _config;
        /// <summary>
        /// Last command whose key was pressed; key releases never replace it, so a release pairs
        /// with the press before it.
        /// </summary>
        private KeyCommandBase _previousCommand;


        #region public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandHandlerBase"/> class.
        /// </summary>
        /// <param name="config">The configurations.</param>
        public CommandHandlerBase(KeyboardConfigurationBase config)
        {
            _config = config;
        }

        /// <summary>
        /// Handles the key command.
        /// </summary>
        /// <param name="command">The key command to be executed.</param>
        /// <returns></returns>
        public bool HandleKeyCommand(KeyCommandBase command)
        {
            if (null == command || command.IsUnknown)
            {
                Logger.LogDebug("CommandHandlerBase: Unknown key!");
                return false;
            }

            // Must run before ProcessCommand, because actions read KeyInfo.Number and
            // PtzShuttleHoldAction reads the PreviousKeyCommand link set here.
            FillCommandNumber(ref command);
            Logger.LogDebug("CommandHandlerBase: Detected key name: " + command);

            bool ret = ProcessCommand(command);

            if (command.KeyInfo.IsOn)
            {
                _previousCommand = command;
            }

            // Subscribers are told of every known command, whether or not an action ran, with an
            // empty message.
            OnActionHandleCallback(command);

            Logger.LogDebug("CommandHandlerBase: Done");

            return ret;
        }

        /// <summary>
        /// Fills the command number from the artifact of the inputing device.
        /// </summary>
        /// <param name="keyCommand">The key command.</param>
        private void FillCommandNumber(ref KeyCommandBase keyCommand)
        {
            if (null != keyCommand
                && !PtzShuttleHoldAction.IsOnHold)
            {
                if (null != _previousCommand)
                {
                    // Cuts the older link so each command refers to at most one previous command
                    // and the chain does not grow with every key.
                    _previousCommand.PreviousKeyCommand = null;
                } 
               
                keyCommand.PreviousKeyCommand = _previousCommand;

                if (keyCommand.KeyInfo.IsOn)
                {     
                    if (keyCommand.IsGenericNumber)
                    {
                        if (keyCommand.IsPreviousCommandGenericNumber)
                        {
                            // Digits accumulate in decimal: after "1" then "2" the second
                            // command's number becomes 2 + 10 * 1 = 12, and a following "3" gives
                            // 123.
                            keyCommand.KeyInfo.Number += (10 * keyCommand.PreviousKeyCommand.KeyInfo.Number);
                        }
                    }
                    else if (keyCommand.IsPreviousCommandGenericNumber)
                    {
                        // A non-digit key after digits takes over the typed number, so "12"
                        // followed by a camera select key acts on shortcut 12.
                        keyCommand.KeyInfo.Number = keyCommand.PreviousKeyCommand.KeyInfo.Number;
                    }
                }
                else if (null != keyCommand.PreviousKeyCommand)
                {
                    // A release carries the number of the last pressed command, so the press and
                    // the release of a key act on the same number.
                    keyCommand.KeyInfo.Number = keyCommand.PreviousKeyCommand.KeyInfo.Number;
                }
            }
        }

        /// <summary>
        /// Called when the action is implemented.
        /// </summary>
        /// <param name="command">The action code.</param>
        private void OnActionHandleCallback(string msg, KeyCommandBase command)
        {
            if (null != ActionInvokedCallback)
            {
                ActionInvokedCallback(this, new ActionInvokedCallbackEventArgs(msg, command));
            }
        }

        /// <summary>
        /// Called when the action is implemented.
        /// </summary>
        /// <param name="command">The action code.</param>
        private void OnActionHandleCallback(KeyCommandBase command)
        {
            if (null != ActionInvokedCallback)
            {
                ActionInvokedCallback(this, new ActionInvokedCallbackEventArgs(string.Empty, command));
            }
        }

        #endregion

        #region Private methods declaration

        /// <summary>
        /// Processes the key command using the static controller.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <returns></returns>
        private bool ProcessCommand(KeyCommandBase command)
        {
            // Find matched action.
            IAction action = _config.GetMatchedAction(command);

            // Stored even when the command is swallowed below, so a later hold key can find this
            // action through PreviousKeyCommand.
            command.Action = action;

            // While holding, every key except the hold key is consumed and reported as handled
            // without running.
            if (PtzShuttleHoldAction.IsOnHold)
            {
                if (!(action is PtzShuttleHoldAction))
                {
                    return true;
                }
            }

            // Digit keys only build up a number; they are reported handled but run nothing.
            if (command.IsGenericNumber)
            {
                return true;
            }

            if (null != command && null != action)
            {
                if (!(action is EmptyAction))
                {
                    try
                    {
                        // KeyboardActionBase actions get the command and configuration; other
                        // actions get no arguments and are run through the GenericCommandAction
                        // instance, which must already have been constructed.
                        var args = action is KeyboardActionBase
                                            ? new object[] { command, _config }
                                            : new object[] { };

                        var act = action is KeyboardActionBase
                                            ? (KeyboardActionBase)action
                                            : GenericCommandAction.Instance;

                        act.InvokeAction(action, args, command.KeyInfo.IsOn);

                        Logger.LogDebug("Invoked action: " + action.DisplayName);
                        return true;
                    }
                    catch (Exception exp)
                    {
                        // An action that throws is only logged, and the method falls through to
                        // return false.
                        Logger.LogDebug("Failed to invoke action: " + action.DisplayName + exp.Message);
                    }
                }
            }

            // False means no matched action, an EmptyAction, or a failed invocation.
            return false;
        }

        #endregion
    }
}
