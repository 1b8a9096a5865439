using System;
using System.Globalization;
using System.IO.Ports;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    /// <summary>
    /// Conversions of setting texts, and the choices that the serial settings control offers.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The number in the text, or 0 when the text is no number.
        /// </summary>
        public static int ConvertStringToInt(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// The number in the text, or 0 when the text is no number.
        /// </summary>
        public static double ConvertStringToDouble(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }

        public static string[] GetBauds()
        {
            return new string[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" };
        }

        public static string[] GetParityNames()
        {
            return Enum.GetNames(typeof(Parity));
        }

        public static string[] GetDataBits()
        {
            return new string[] { "5", "6", "7", "8" };
        }

        /// <summary>
        /// StopBits.None is left out: a serial port does not accept it.
        /// </summary>
        public static string[] GetStopBits()
        {
            return new string[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() };
        }

        public static string[] GetHandshakes()
        {
            return Enum.GetNames(typeof(Handshake));
        }

        /// <summary>
        /// Parity.None for a text that names no parity.
        /// </summary>
        public static Parity ConvertToParity(string text)
        {
            return ConvertToEnum(text, Parity.None);
        }

        /// <summary>
        /// StopBits.One for a text that names no stop bits.
        /// </summary>
        public static StopBits ConvertToStopBits(string text)
        {
            return ConvertToEnum(text, StopBits.One);
        }

        /// <summary>
        /// Handshake.None for a text that names no handshake.
        /// </summary>
        public static Handshake ConvertToHandshake(string text)
        {
            return ConvertToEnum(text, Handshake.None);
        }

        private static T ConvertToEnum<T>(string text, T fallback)
        {
            return (text != null && Enum.IsDefined(typeof(T), text)) ? (T)Enum.Parse(typeof(T), text) : fallback;
        }
    }
}
