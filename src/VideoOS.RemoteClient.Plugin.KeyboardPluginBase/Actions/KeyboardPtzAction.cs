namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions
{
    using System;
    using VideoOS.RemoteClient.Application.Actions;

    /// <summary>
    /// Moves the selected camera from a joystick reading.
    /// </summary>
    public class KeyboardPtzAction : KeyboardActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardPtzAction"/> class.
        /// </summary>
        public KeyboardPtzAction()
            : base("5C0D9E62-3B8A-4F41-9D07-2A6E8C1B4F53")
        {
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
        {
            get { return "Joystick PTZ"; }
        }

        /// <summary>
        /// Hands the joystick reading to the client's PTZ move as pan, tilt and zoom from -1 to 1:
        /// each direction pair over its maximum speed, pan and tilt scaled by PanTiltSensitivity
        /// (10 is unscaled) and PanTiltFactor, zoom by ZoomSensitivity and ZoomFactor. FlipTilt
        /// turns tilt the other way. A reading with no movement stops the camera.
        /// </summary>
        /// <param name="command">The key command.</param>
        /// <param name="config">The configurations.</param>
        public void ExecuteKeyboardPtzAction(KeyCommandBase command, KeyboardConfigurationBase config)
        {
            JoystickInformation joystick = command.JoystickInfo;
            double pan = 0, tilt = 0, zoom = 0;
            if (!joystick.IsPTZStop)
            {
                double panTiltScale = config.PanTiltSensitivity / 10.0 * config.PanTiltFactor;
                pan = Bound((joystick.Right - joystick.Left) / config.MaxPanSpeed * panTiltScale);
                tilt = Bound((joystick.Up - joystick.Down) / config.MaxTiltSpeed * panTiltScale) * (config.FlipTilt ? -1 : 1);
                zoom = Bound((joystick.ZoomIn - joystick.ZoomOut) / config.MaxZoomSpeed * config.ZoomSensitivity / 10.0 * config.ZoomFactor);
            }

            IAction action = ActionsManager.GetAction(typeof(PtzMoveAction));
            if (null != action)
            {
                Logger.LogDebug(string.Format("KeyboardPtzAction: Invoke PtzMoveAction(pan: {0}; tilt: {1}; zoom: {2};) ", pan, tilt, zoom));
                SafeInvokeAction(action, pan, tilt, zoom);
            }
            else
            {
                Logger.LogDebug("KeyboardPtzAction: Unable to find action by name: PtzMoveAction");
            }
        }

        private static double Bound(double value)
        {
            return Math.Max(-1.0, Math.Min(1.0, value));
        }

        /// <summary>
        /// Gets the embedded method handing the action.
        /// </summary>
        /// <value>The method information.</value>
        public override System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                return this.GetType().GetMethod("ExecuteKeyboardPtzAction");
            }
        }
    }
}
