#region Using directives

using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;

#endregion

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases
{
    /// <summary>
    /// Base class for supporting connection over TCP. This only support the Keyboard Initiated Connection Type
    /// </summary>
    public abstract class TcpDataCommunication : DataCommunicationBase
    {
        #region Private fields
        private Encoding _encoding;
        private TcpListener _tcpListener;
        private TcpClient _tcpClient;
        private NetworkStream _stream;
        private byte[] _buffer;
        private IAsyncResult _acceptResult;
        #endregion

        #region Abstract methods

        /// <summary>
        /// Receives one decoded chunk per socket read. A single key message may arrive split across
        /// calls, or several may arrive together.
        /// </summary>
        protected abstract void HandleData(string data);

        #endregion

        #region Constructors

        public TcpDataCommunication(KeyboardConfigurationBase config, Encoding encoding)
            : base(config)
        {
            _encoding = encoding;
        }

        /// <summary>
        /// Defaults to ASCII; SendData and OnMessageReceived use the given encoding.
        /// </summary>
        public TcpDataCommunication(KeyboardConfigurationBase config)
            : this(config, Encoding.ASCII)
        {
        }
        #endregion

        #region Overridden

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override bool Init()
        {
            Logger.LogDebug("TcpDataCommunication.Init()... ");
            var setting = Config.CommProperties as TcpCommunicationSettings;
            // Ports below 80 are refused, as are settings that are not TCP settings.
            if (setting == null || setting.PortNumber < 80)
            {
                Logger.LogDebug("TcpDataCommunication.Init(): Tcp port must >= 80");
                return false;
            }
            // The read buffer is 1024 bytes, so one read hands at most 1024 characters to
            // HandleData.
            _buffer = new byte[1024];
            return true;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        protected override void Dispose()
        {
            try
            {
                if (_tcpListener != null)
                {
                    _tcpListener.Stop();
                    _tcpListener = null;
                    _acceptResult = null;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("TcpDataCommunication.Dispose(): Failed to stop tcp listener", ex);
            }
        }

        /// <summary>
        /// Connects this instance.
        /// When a connection has been accepted, we just do a rearm the BeginAccept()
        /// </summary>
        protected override bool Connect()
        {
            Logger.LogDebug("TcpDataCommunication.Connect()...");
            //#50628 When we have connected to being Access Control client, just close and reconnect
            try
            {
                // The Listener getter creates the listener if needed and starts it, then returns
                // null on failure.
                var tcpListener = Listener;
                if (tcpListener != null)
                {
                    // Only one keyboard client is kept at a time. An existing client is dropped
                    // before accepting the next one.
                    if (_tcpClient != null)
                    {
                        Logger.LogDebug("TcpDataCommunication.Connect(): Release TcpClient first.");
                        CloseConnection();
                    }
                    // The accept completes asynchronously in AcceptCallback. Returning true means
                    // only that listening has begun, not that a client is connected. An accept
                    // still pending is kept, so at most one is outstanding.
                    if (_acceptResult == null || _acceptResult.IsCompleted)
                        _acceptResult = tcpListener.BeginAcceptTcpClient(AcceptCallback, null);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Error during Connect()", ex);
            }
            return false;
        }

        protected override bool IsConnected
        {
            // Until a keyboard connects, this is false, so the reconnect timer calls Reconnect and
            // re-arms the accept every interval.
            get { return _tcpClient != null && _tcpClient.Connected; }
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        protected override bool CloseConnection()
        {
            var flag = false;
            Logger.LogDebug("TcpDataCommunication.CloseConnection()...");
            if (_tcpClient != null)
            {
                try
                {
                    //#50628 I have seen some hiccup during reconnect. I think the following lines of code will solve it (make sure its closed).
                    if (_stream != null)
                    {
                        _stream.Close();
                        _stream = null;
                    }
                    _tcpClient.Close();
                    _tcpClient = null;
                    flag = true;
                }
                catch (Exception ex)
                {
                    Logger.LogException("Error during TcpClient.Close() ", ex);
                }
            }
            else
            {
                // Having no client counts as already closed.
                flag = true;
            }
            return flag;
        }

        protected override bool SendData(string msg)
        {

            try
            {
                if (_stream != null)
                {
                    var bytes = _encoding.GetBytes(msg);
                    _stream.Write(bytes, 0, bytes.Length);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Failed to display message on keyboard! ", ex);
            }
            return false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the listener.
        /// </summary>
        /// <value>The listener.</value>
        private TcpListener Listener
        {
            get
            {
                try
                {
                    if (_tcpListener == null)
                    {
                        var setting = Config.CommProperties as TcpCommunicationSettings;
                        _tcpListener = new TcpListener(IPAddress.Any, setting.PortNumber);
                    }
                    if (_tcpListener != null)
                    {
                        // Start is called on every access, including from AcceptCallback, whether
                        // or not the listener is already running.
                        _tcpListener.Start();
                        Logger.LogDebug("TcpDataCommunication.Listener: TcpListener is started.");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("TcpDataCommunication.Listener: Failed to create tcp listener.", ex);
                    _tcpListener = null;
                }
                return _tcpListener;
            }
        }

        /// <summary>
        /// Accepts the callback.
        /// </summary>
        /// <param name="iar">The iar.</param>
        private void AcceptCallback(IAsyncResult iar)
        {
            if (_stopFlag)
                return;

            try
            {
                // EndAcceptTcpClient goes through the Listener getter, which calls Start again on
                // the same listener.
                _tcpClient = Listener.EndAcceptTcpClient(iar);
                Logger.LogDebug("TcpDataCommunication.Connect(): TcpClient instance is created.");

                _stream = _tcpClient.GetStream();
                // Since this is a server that shall reply when we send, we have a very long timeout here!
                _stream.ReadTimeout = 3600000;
                // Sent right away so the keyboard shows feedback; this also starts the idle timer.
                DisplayMessageOnKeyboard("Connected");

                // We can start reading when we have a connection
                BeginRead();
            }
            catch (Exception ex)
            {
                Logger.LogException("TcpDataCommunication.AcceptCallback: ", ex);
            }
        }

        /// <summary>
        /// Begins the read of network stream.
        /// </summary>
        private void BeginRead()
        {
            try
            {
                //#48738 We need to check for read here!
                if (!_stopFlag && _stream != null && _stream.CanRead)
                {
                    // Only one read is outstanding at a time. ReadCallback issues the next one
                    // after handling the data.
                    _stream.BeginRead(_buffer, 0, _buffer.Length, ReadCallback, null);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("TcpDataCommunication.BeginRead: ", ex);
            }
        }

        /// <summary>
        /// Readings from the network stream.
        /// </summary>
        /// <param name="ar">Ar.</param>
        private void ReadCallback(IAsyncResult ar)
        {
            if (_stopFlag)
                return;

            try
            {
                int bytesRead = _stream.EndRead(ar);
                // A zero-byte read means the peer closed the connection. Reading stops and the
                // client is dropped, so the reconnect timer re-arms the accept.
                if (bytesRead > 0)
                {
                    OnMessageReceived(bytesRead);
                    BeginRead();
                }
                else
                {
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("TcpEventReceiver.ReadCallback: ", ex);
                // A read failure drops the client so that IsConnected turns false and the
                // reconnect timer re-arms the accept.
                CloseConnection();
            }
        }

        private void OnMessageReceived(int readBytesCount)
        {
            try
            {
                string data = _encoding.GetString(_buffer, 0, readBytesCount);
                if (!String.IsNullOrEmpty(data))
                {
                    HandleData(data);
                }

            }
            catch (Exception ex)
            {
                Logger.LogException("TcpDataCommunication.OnMessageReceived: Failed to handle data ", ex);
            }
        }
        #endregion
    }
}
