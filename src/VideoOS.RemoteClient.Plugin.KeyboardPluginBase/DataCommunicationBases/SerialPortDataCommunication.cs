/*
 * Runs a System.IO.Ports.SerialPort through the connect, reconnect and stop cycle that
 * DataCommunicationBase drives. Init builds the port object from SerialCommunicationSettings,
 * Connect opens it and sends "Connected", and CloseConnection and Dispose shut it down. Incoming
 * data raises the port's DataReceived event on the port's own thread, which calls the subclass's
 * HandleData; the subclass can then pull the input with ReadDataBytes or ReadDataString. Writes
 * and reads on the port take _locker, so a send from a timer thread never overlaps a read. A
 * framing error from the port starts the base class's Reconnect.
 */
#region Using directives

using System;
using System.IO.Ports;
using System.Text;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;

#endregion

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases
{
    /// <summary>
    /// Base class for supporting connecting over a serial port. Only the Keyboard Initiated Connection Type is supported
    /// </summary>
    public abstract class SerialPortDataCommunication : DataCommunicationBase
    {
        /// <summary>
        /// Null until InitSerialPort creates it, and null again after Dispose closes it; Connect
        /// creates it from the settings when it is null.
        /// </summary>
        protected SerialPort _serialPort;
        /// <summary>
        /// Converts text in SendData(string), and InitSerialPort also sets it as the port's
        /// Encoding, which ReadExisting uses to decode.
        /// </summary>
        private Encoding _encoding;

        /// <summary>
        /// Makes Write, Read and ReadExisting calls on the port take turns when they come from the
        /// timer, caller and port event threads.
        /// </summary>
        private object _locker = new object();

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialPortDataCommunication"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="encoding">The encoding.</param>
        public SerialPortDataCommunication(KeyboardConfigurationBase config, Encoding encoding)
            : base(config)
        {
            _encoding = encoding;
        }

        /// <summary>
        /// ASCII by default, so SendData(string) turns characters outside that range into '?'.
        /// </summary>
        public SerialPortDataCommunication(KeyboardConfigurationBase config)
            : this(config, Encoding.ASCII)
        {
        }
        #endregion

        #region Abstract methods
        /// <summary>
        /// Called from _serialPort_DataReceived on the port's event thread whenever input arrives;
        /// ReadDataBytes and ReadDataString are there for it to fetch the pending input. Any
        /// exception it throws is logged there rather than passed on.
        /// </summary>
        protected abstract void HandleData();

        #endregion

        /// <summary>
        /// Called when [error].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnError(SerialErrorReceivedEventArgs e)
        {
            if (e != null)
            {
                var error = e.EventType;
                Logger.LogDebug("SerialPortDataCommunication.OnError: " + error.ToString());
                // Only a framing error leads to a reconnect; overrun, parity and buffer-full
                // errors are just logged.
                if (error == SerialError.Frame)
                {
                    Logger.LogDebug("SerialPortDataCommunication.OnError: close connection...");
                    // Reconnect shows the reconnect text, closes the port, clears queued key
                    // commands and opens the port again; once Stop has set the stop flag it does
                    // nothing.
                    Reconnect();
                }
            }
        }

        #region Overridden
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override bool Init()
        {
            var config = Config;

            // Settings of any type other than SerialCommunicationSettings make Init fail, so Start
            // returns false before it turns on the reconnect timer.
            if (config != null && config.CommProperties != null && config.CommProperties is SerialCommunicationSettings)
            {
                // This step only creates the port object; Start opens it afterwards by calling
                // Connect.
                if (InitSerialPort())
                    return true;

                Logger.LogDebug("SerialPortDataCommunication.Init: Unable to create instance of serial port by settings");
            }
            else
            {
                Logger.LogDebug("SerialPortDataCommunication.Init: Null or invalid config or invalid serial port settings");
            }

            return false;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        protected override void Dispose()
        {
            Logger.LogDebug("SerialPortDataCommunication.Dispose is called.");
            if (_serialPort != null)
            {
                // The handlers are detached before closing so the closed port object keeps no
                // handler that points back to this instance.
                _serialPort.ErrorReceived -= _serialPort_ErrorReceived;
                _serialPort.DataReceived -= _serialPort_DataReceived;
                try
                {
                    _serialPort.Close();
                    // With the field null, the next Init or Connect creates a fresh port from the
                    // current settings.
                    _serialPort = null;
                }
                catch (Exception ex)
                {
                    Logger.LogException("SerialPortDataCommunication.ClosePort: Failed to Dispose serial port ", ex);
                }
            }
        }

        /// <summary>
        /// Attempts to connect on the given CommPort, baudRate and Parity.
        /// </summary>
        protected override bool Connect()
        {
            Logger.LogDebug("SerialPortDataCommunication.Connect is called.");
            try
            {
                // An existing port is reused as it is; a new one is made from the settings only
                // when none exists.
                if (_serialPort == null)
                {
                    Logger.LogDebug("SerialPortDataCommunication.Connect() Serial Port instance is null. Creating...");
                    InitSerialPort();
                }
                // An already open port is not opened again, because opening twice throws. A port
                // that is busy or missing throws here, which is logged, and Connect returns false.
                if (_serialPort != null && !_serialPort.IsOpen)
                {
                    _serialPort.Open();
                }
                if (_serialPort.IsOpen)
                {
                    // This goes through the subclass's FormatDisplayMessage and SendData; if the
                    // send succeeds, the base turns on the idle timer, so the idle text follows
                    // one idle interval later.
                    DisplayMessageOnKeyboard("Connected");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SerialPortDataCommunication.Connect: Failed to connect to serial port.", ex);
            }
            return false;
        }

        protected override bool IsConnected
        {
            get
            {
                try
                {
                    // This tells only whether the port is open, not whether a device is answering;
                    // the base class's reconnect timer checks it to decide whether to call
                    // Reconnect.
                    if (_serialPort != null)
                        return _serialPort.IsOpen;
                }
                catch (Exception ex)
                {
                    Logger.LogException("SerialPortDataCommunication.IsConnected: ", ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        protected override bool CloseConnection()
        {
            Logger.LogDebug("SerialPortDataCommunication.CloseConnection is called.");
            try
            {
                // A port that is missing or already closed gives false; Reconnect ignores the
                // result, and Stop only returns it.
                if (_serialPort != null && _serialPort.IsOpen)
                {
                    _serialPort.Close();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SerialPortDataCommunication.CloseConnection: Failed to close serial port ", ex);
            }
            return false;
        }

        /// <summary>
        /// Sends the data string.
        /// </summary>
        protected override bool SendData(string stringToSend)
        {
            try
            {
                // Nothing is sent after Stop, for empty text, or when the port is closed, and the
                // method returns false; DisplayMessageOnKeyboard then leaves the idle timer off.
                if (!_stopFlag && !string.IsNullOrEmpty(stringToSend) && IsConnected)
                {
                    // The text is encoded outside the lock; for example, "OK" in ASCII gives two
                    // bytes, which one Write call sends.
                    var bytes = _encoding.GetBytes(stringToSend);
                    lock (_locker)
                    {
                        _serialPort.Write(bytes, 0, bytes.Length);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SerialPortDataCommunication.SendData: Failed to send bytes ", ex);
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Sends the data. This support sending byte[] to the communciation port.
        /// </summary>
        /// <param name="bytesToSend">The bytes to send.</param>
        protected bool SendData(byte[] bytesToSend)
        {
            return SendData(bytesToSend, bytesToSend.Length);
        }

        /// <summary>
        /// Sends the data. This support sending byte[] to the communciation port.
        /// </summary>
        /// <param name="bytesToSend">The bytes to send.</param>
        /// <param name="len">The len.</param>
        protected bool SendData(byte[] bytesToSend, int len)
        {
            try
            {
                // len goes straight to Write and must not be larger than the array; a 10-byte
                // array with len 4 sends the first four bytes. No encoding is applied, unlike the
                // string overload, and a failed write returns false.
                if (!_stopFlag && bytesToSend != null && bytesToSend.Length > 0 && IsConnected)
                {
                    lock (_locker)
                    {
                        _serialPort.Write(bytesToSend, 0, len);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SerialPortDataCommunication.SendData: Failed to send bytes ", ex);
            }
            return false;
        }

        /// <summary>
        /// Reads the data as bytes.
        /// </summary>
        protected byte[] ReadDataBytes()
        {
            int count = 0;
            try
            {
                byte[] buffer = null;
                if (_serialPort != null)
                {
                    lock (_locker)
                    {
                        // The buffer is sized from BytesToRead at the time of the call, so bytes
                        // that arrive later wait for the next DataReceived event; for example, 5
                        // pending bytes give a 5-byte buffer.
                        buffer = new byte[_serialPort.BytesToRead];
                        count = _serialPort.Read(buffer, 0, buffer.Length);
                    }
                }
                if (count > 0)
                    return buffer;
            }
            catch (Exception ex)
            {
                Logger.LogException("SerialPortDataCommunication.ReadDataBytes: Failed to receive data from serial port", ex);
            }
            // When there is no port, no data or a read error, the result is an empty array, not
            // null, so callers can test Length.
            return new byte[0];
        }

        /// <summary>
        /// Reads the data as string.
        /// </summary>
        protected string ReadDataString()
        {
            try
            {
                var data = string.Empty;
                if (_serialPort != null)
                {
                    lock (_locker)
                    {
                        // ReadExisting decodes with the port's Encoding, which InitSerialPort set
                        // from _encoding.
                        data = _serialPort.ReadExisting();
                    }
                }
                if (!string.IsNullOrEmpty(data))
                    return data;
            }
            catch (Exception ex)
            {
                Logger.LogException("SerialPortDataCommunication.ReadDataString: Failed to receive data from serial port", ex);
            }
            // The result is an empty string, not null, when there is no port, no data or an error.
            return string.Empty;
        }

        #region Private methods

        /// <summary>
        /// Serials the port_ data received. Binds up to new data is received over the serial port.
        /// </summary>
        protected void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Exceptions from the subclass are logged here so they do not escape on the port's
                // event thread.
                HandleData();
            }
            catch (Exception ex)
            {
                Logger.LogException("SerialPortDataCommunication._serialPort_DataReceived: Failed to handle data", ex);
            }
        }

        /// <summary>
        /// Serials the port_ error received.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event generated.</param>
        private void _serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // OnError is virtual, so a subclass can react to error types that the base only logs.
            OnError(e);
        }

        private bool InitSerialPort()
        {
            // The as cast gives null for any other settings type, and then the method returns
            // false without creating a port.
            var communicationSettings = Config.CommProperties as SerialCommunicationSettings;
            return communicationSettings != null && InitSerialPort(communicationSettings.PortName,
                communicationSettings.BaudRate,
                communicationSettings.Parity,
                communicationSettings.DataBits,
                communicationSettings.StopBits,
                communicationSettings.Handshake);
        }

        /// <summary>
        /// Inits the serial port.
        /// </summary>
        /// <param name="portName">Name of the port.</param>
        /// <param name="baudRate">The baud rate.</param>
        /// <param name="parity">The parity.</param>
        /// <param name="dataBits">The data bits.</param>
        /// <param name="stopBits">The stop bits.</param>
        /// <param name="handshake">The handshake.</param>
        private bool InitSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits, Handshake handshake)
        {
            try
            {
                // An existing port is kept and true is returned, so new settings take effect only
                // after Dispose has set the field to null.
                if (_serialPort == null)
                {
                    Logger.LogDebug(string.Format("SerialPortDataCommunication.InitPort: SerialPort(portName: {0}; baudRate: {1}; parity: {2}; dataBits: {3}; stopBits: {4}; handshake: {5};)", portName, baudRate,
                                                  parity, dataBits, stopBits, handshake));

                    // Invalid arguments are rejected by SerialPort here and fall into the catch,
                    // which makes the method return false.
                    _serialPort = new SerialPort(portName, baudRate, parity, dataBits, stopBits);

                    _serialPort.Handshake = handshake;
                    _serialPort.Encoding = _encoding;
                    // The handlers are attached once for each port object; Dispose detaches them,
                    // so a new port gets its own pair and no duplicates build up.
                    _serialPort.DataReceived += _serialPort_DataReceived;
                    _serialPort.ErrorReceived += _serialPort_ErrorReceived;
                }
                return true;
            }
            catch (Exception ex)
            {
                CloseConnection();
                Logger.LogException("SerialPortDataCommunication.Connect: ", ex);
            }
            return false;
        }
        #endregion
    }
}
