/*
 * A value type carrying a joystick's six directional magnitudes (left, right, up, down, zoom in,
 * zoom out), with two text forms and a stop test. DisplayName is a short label that lists only the
 * active directions. ToString always prints all six values. IsPTZStop and Reset both treat a value
 * of exactly zero as no movement in that direction.
 */
using System.Text;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    public struct JoystickInformation
    {
        public double Left;
        public double Right;
        public double Up;
        public double Down;
        public double ZoomIn;
        public double ZoomOut;

        /// <summary>
        /// Stores the six values as given, with no range check, so negative or very large
        /// magnitudes pass through unchanged.
        /// </summary>
        public JoystickInformation(double left, double right, double up, double down, double zoomin, double zoomout)
        {
            Left = left;
            Right = right;
            Up = up;
            Down = down;
            ZoomIn = zoomin;
            ZoomOut = zoomout;
        }

        /// <summary>
        /// Zeroes every direction, so IsPTZStop reads true afterwards, the same as for a
        /// default-constructed struct.
        /// </summary>
        public void Reset()
        {
            Left = 0.0;
            Right = 0.0;
            Up = 0.0;
            Down = 0.0;
            ZoomIn = 0.0;
            ZoomOut = 0.0;
        }

        public bool IsPTZStop
        {
            get
            {
                // Exact comparison: a tiny leftover such as 0.0001 in any direction makes this
                // false.
                return Left == 0.0
                    && Right == 0.0
                    && Up == 0.0
                    && Down == 0.0
                    && ZoomIn == 0.0
                    && ZoomOut == 0.0;
            }
        }

        public string DisplayName
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Only values above zero are listed, each rounded to at most two decimals by
                // "0.##", so Left 0.756 gives "Left:0.76; " and 1.0 gives "Left:1; ".
                if (Left > 0.0)
                {
                    sb.Append(string.Format("Left:{0}; ", Left.ToString("0.##")));
                }
                if (Right > 0.0)
                {
                    sb.Append(string.Format("Right:{0}; ", Right.ToString("0.##")));
                }
                if (Up > 0.0)
                {
                    sb.Append(string.Format("Up:{0}; ", Up.ToString("0.##")));
                }
                if (Down > 0.0)
                {
                    sb.Append(string.Format("Down:{0}; ", Down.ToString("0.##")));
                }
                if (ZoomIn > 0.0)
                {
                    sb.Append(string.Format("ZoomIn:{0}; ", ZoomIn.ToString("0.##")));
                }
                if (ZoomOut > 0.0)
                {
                    sb.Append(string.Format("ZoomOut:{0}; ", ZoomOut.ToString("0.##")));
                }

                // When no direction is above zero (all zero, or only negatives), the label falls
                // back to "Stop PTZ" rather than an empty string.
                if (sb.Length < 1)
                {
                    sb.Append("Stop PTZ");
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Unlike DisplayName, every field is printed, zeros included, using the same "0.##"
        /// rounding.
        /// </summary>
        public override string ToString()
        {
            return string.Format("JoystickInformation(Left: {0}; Right: {1}; Up: {2}; Down: {3}; ZoomIn: {4}; ZoomOut: {5};)",
            Left.ToString("0.##"), Right.ToString("0.##"), Up.ToString("0.##"), Down.ToString("0.##"), ZoomIn.ToString("0.##"), ZoomOut.ToString("0.##"));
        }
    }
}
