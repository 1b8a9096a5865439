#region Using directives

using System;
using System.Collections.Generic;
using System.Timers;
using Timer = System.Timers.Timer;

#endregion

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases
{
    /// <summary>
    /// Base class that is used to support different types of communication.
    /// Support to functionality like: OnReceivedData that send its to QueueProcessing, Timer that monitors any lost connection and other common functionality.
    /// </summary>
    public abstract class DataCommunicationBase
    {
        /// <summary>
        /// Gets the keyboard configuration.
        /// </summary>
        /// <value>The configuration.</value>
        protected KeyboardConfigurationBase Config { get; private set; }

        #region Private fields

        /// <summary>
        /// OnDataReceived, Reconnect and Start all touch it from timer or I/O callback threads, so
        /// each use locks the queue.
        /// </summary>
        private Queue<KeyCommandBase> _messageQueue = new Queue<KeyCommandBase>();
        /// <summary>
        /// Protected so that derived classes can bail out of I/O callbacks once Stop has been
        /// called. Start resets it to false.
        /// </summary>
        protected bool _stopFlag = false;
        private Timer _idleTimer;
        private Timer _reconnectTimer;
        #endregion

        #region Constructors

        public DataCommunicationBase(KeyboardConfigurationBase config)
        {
            Config = config;
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// Formats the display message.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="keyCommandBase">The key command base.</param>
        protected abstract string FormatDisplayMessage(string msg, KeyCommandBase keyCommandBase);

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected abstract bool Init();

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        protected abstract void Dispose();

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>
        protected abstract bool IsConnected { get; }

        /// <summary>
        /// Connects with the instantiated dataCommunicationObject if the given config is valid.
        /// </summary>
        protected abstract bool Connect();

        /// <summary>
        /// Closes the connection.
        /// </summary>
        protected abstract bool CloseConnection();

        #endregion

        #region Event: DataReceived

        /// <summary>
        /// Raised once for each queued key command. An exception from a handler is logged and does
        /// not stop the rest of the queue from draining.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> DataReceived;

        #endregion

        #region Public methods

        /// <summary>
        /// Starts connecting using the given CommunicationSettings
        /// </summary>
        public virtual bool Start()
        {
            try
            {
                Logger.LogDebug("DataCommunicationBase.Start() is called ");
                if (!Init())
                {
                    Logger.LogDebug("DataCommunicationBase.Start(): DataCommunicationBase is unable to start. Failed on Init(). ");
                    return false;
                }
                // The flag is cleared only after Init succeeds. A failed Init leaves a stopped
                // instance marked as stopped.
                _stopFlag = false;
                lock (_messageQueue) _messageQueue.Clear();
                // The reconnect timer is enabled before the first Connect, so a failed first
                // attempt is retried every ReconnectTimeIntervalInSeconds.
                ReconnectTimer.Enabled = true;
                Connect();
                Logger.LogDebug("DataCommunicationBase.Start(): Started.");
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException("DataCommunicationBase.Start: Failed to start ", ex);
            }
            // Reached only when an exception was thrown; a failed Init returns false above.
            return false;
        }

        /// <summary>
        /// Stops connecting.
        /// </summary>
        public virtual bool Stop()
        {
            var flag = false;
            try
            {
                Logger.LogDebug("DataCommunicationBase.Stop() is called ");
                // Set before the timers and the connection are torn down, so callbacks already in
                // flight see the flag and return early.
                _stopFlag = true;
                if (_idleTimer != null)
                {
                    _idleTimer.Stop();
                    // The handler is detached before Close so that an Elapsed event already queued
                    // cannot reach this instance. The field is nulled so the lazy getters build a
                    // fresh timer on the next Start.
                    _idleTimer.Elapsed -= _idleTimer_Elapsed;
                    _idleTimer.Close();
                    _idleTimer = null;
                }
                if (_reconnectTimer != null)
                {
                    _reconnectTimer.Stop();
                    _reconnectTimer.Elapsed -= _reconnectTimer_Elapsed;
                    _reconnectTimer.Close();
                    _reconnectTimer = null;
                }
                flag = CloseConnection();
                // Dispose runs after CloseConnection because the TCP subclass stops its listener
                // here, while CloseConnection only drops the client.
                Dispose();
                Logger.LogDebug(string.Format("DataCommunicationBase.Stop() returned: {0}", flag));
            }
            catch (Exception ex)
            {
                Logger.LogException("DataCommunicationBase.Stop: Failed to stop ", ex);
            }
            return flag;
        }

        /// <summary>
        /// Called when [data received].
        /// </summary>
        /// <param name="keyCommand">The key command.</param>
        public void OnDataReceived(KeyCommandBase keyCommand)
        {
            // A null command adds nothing to the queue, but the loop below still drains whatever
            // is already queued.
            if (keyCommand != null)
            {
                PushDataMessageToQueue(keyCommand);
            }

            // Keeps dequeuing until the queue is empty or Stop is called. ProcessKeyCommand
            // returns true even when a handler throws, so one bad command does not stall the rest.
            do
            {
                // process all key commands...
            } while (!_stopFlag && ProcessKeyCommand());
        }

        /// <summary>
        /// Displays the message on keyboard.
        /// </summary>
        /// <param name="msg">Message.</param>
        public virtual void DisplayMessageOnKeyboard(string msg)
        {
            DisplayMessageOnKeyboard(msg, null);
        }

        /// <summary>
        /// Displays the message on keyboard.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="keyCommandBase">The key command base.</param>
        public virtual void DisplayMessageOnKeyboard(string msg, KeyCommandBase keyCommandBase)
        {
            // Nothing is written to the device once stopped. This also keeps the idle timer from
            // being recreated through IdleTimer after Stop has nulled it.
            if (_stopFlag)
                return;

            var formattedMsg = FormatDisplayMessage(msg, keyCommandBase);
            if (!String.IsNullOrEmpty(formattedMsg))
            {
                // The idle timer runs only while the last send succeeded. Each call restarts the
                // countdown, so the idle text appears 30 seconds after the last message (by
                // default).
                IdleTimer.Enabled = SendData(formattedMsg);
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Formats the data send to display message.
        /// </summary>
        /// <param name="msg">Message.</param>
        protected string FormatDisplayMessage(string msg)
        {
            return FormatDisplayMessage(msg, null);
        }

        /// <summary>
        /// Sends the data.
        /// </summary>
        /// <param name="msg">Message.</param>
        protected virtual bool SendData(string msg)
        {
            // The base class cannot send. Subclasses override this, and until they do the idle
            // timer stays disabled.
            return false;
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Seconds; multiplied by 1000 for the timer, so 30 becomes 30000 ms.
        /// </summary>
        protected virtual int IdleTimeIntervalInSeconds
        {
            get { return 30; }
        }

        protected virtual int ReconnectTimeIntervalInSeconds
        {
            get { return 30; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reconnects.
        /// </summary>
        protected bool Reconnect()
        {
            if (!_stopFlag)
            {
                // The reconnect notice is sent before the connection is closed, while the old link
                // may still carry it.
                DisplayMessageOnKeyboard(StringResources.ReconnectTxt);
                CloseConnection();
                // Commands received on the old connection are discarded and never processed after
                // a reconnect.
                lock (_messageQueue) _messageQueue.Clear();
                return Connect();
            }
            return false;
        }

        /// <summary>
        /// Gets the idle timer.
        /// </summary>
        /// <value>The idle timer.</value>
        protected Timer IdleTimer
        {
            get
            {
                if (_idleTimer == null)
                {
                    // The interval is read once, on creation. Changing the override later has no
                    // effect on a timer that already exists.
                    _idleTimer = new Timer(IdleTimeIntervalInSeconds * 1000);
                    _idleTimer.Elapsed += _idleTimer_Elapsed;
                }
                return _idleTimer;
            }
        }

        /// <summary>
        /// Gets the reconnect timer.
        /// </summary>
        /// <value>The reconnect timer.</value>
        private Timer ReconnectTimer
        {
            get
            {
                if (_reconnectTimer == null)
                {
                    _reconnectTimer = new Timer(ReconnectTimeIntervalInSeconds * 1000);
                    _reconnectTimer.Elapsed += _reconnectTimer_Elapsed;
                }
                return _reconnectTimer;
            }
        }

        /// <summary>
        /// Returns false only when the queue is empty. This is the condition that ends the loop in
        /// OnDataReceived.
        /// </summary>
        private bool ProcessKeyCommand()
        {
            if (!HasDataMessageInQueue())
                return false;

            try
            {
                KeyCommandBase keyCommand = PopDataMessageFromQueue();
                if (DataReceived != null)
                {
                    DataReceived(this, new DataReceivedEventArgs(keyCommand));
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("DataCommunicationBase: Failed to process data! ", ex);
            }
            return true;
        }

        private void PushDataMessageToQueue(KeyCommandBase mi)
        {
            lock (_messageQueue) _messageQueue.Enqueue(mi);
        }

        private KeyCommandBase PopDataMessageFromQueue()
        {
            lock (_messageQueue) return _messageQueue.Dequeue();
        }

        private bool HasDataMessageInQueue()
        {
            lock (_messageQueue) return _messageQueue.Count > 0;
        }

        /// <summary>
        /// Periodically check the connection state, and reconnect if we should lose connection
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void _reconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Fires every interval while started. When the link is still up it does nothing, so
            // this doubles as a connection watchdog.
            if (!_stopFlag && !IsConnected)
            {
                Logger.LogDebug("DataCommunicationBase._reconnectTimer_Elapsed: Reconnect...");
                Reconnect();
            }
        }

        /// <summary>
        /// OnIdle display the string set in StringResources.IdleTxt on the keyboard.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void _idleTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // This goes through DisplayMessageOnKeyboard, so a successful send re-enables the
            // timer and the idle text keeps repeating at each interval.
            DisplayMessageOnKeyboard(StringResources.IdleTxt);
        }
        #endregion
    }
}
