/*
 * Shared constants for the keyboard. They hold the message terminator and the pattern that splits
 * the serial stream, the default serial port settings used when no settings object exists, and the
 * speed limits the keyboard configuration reports.
 */
using System.IO.Ports;
using VideoOS.RemoteClient.Plugin.ADCC300;

class Constants
{
    #region Common
    internal const char Terminator = '\x61';
    internal static readonly char[] TerminatorArray = new char[]{ Constants.Terminator };
    /// <summary>
    /// The match is lazy, so each message ends at the first "a": "12#a5Ma" yields "12#" and "5M".
    /// Because "." does not match newlines, a message cannot span one.
    /// </summary>
    internal const string ValidDataPattern = @"(.*?)a";
    #endregion Common

    #region Serial port
    internal const string DEFAULT_PORTNAME = "COM1";
    internal const int DEFAULT_BAUDRATE = 9600;
    internal const Parity DEFAULT_PARITY = Parity.None;
    internal const int DEFAULT_DATABITS = 8;
    internal const StopBits DEFAULT_STOPBITS = StopBits.One;
    internal const Handshake DEFAULT_HANDSHAKE = Handshake.None;
    internal const int DEFAULT_SERIALPORT_READTIMEOUT = 50;
    internal const int DEFAULT_SERIALPORT_BUFFERSIZE = 1024;
    #endregion Serial port

    #region Client connection
    internal const int MaxPanSpeed = 8;
    internal const int MaxTiltSpeed = 8;
    internal const int MaxZoomSpeed = 1;
    internal const int MaxPlaySpeed = 1;
    internal const int MaxNorPlaySpeed = 20;
    internal const int MaxShutterSpeed = 8;
    #endregion
}
