using System;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    /// <summary>
    /// A key command received from the keyboard.
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        public DataReceivedEventArgs(KeyCommandBase data)
        {
            Data = data;
        }

        public KeyCommandBase Data { get; private set; }
    }

    /// <summary>
    /// A key command that has been handled, and the message to show on the keyboard.
    /// </summary>
    public class ActionInvokedCallbackEventArgs : EventArgs
    {
        public ActionInvokedCallbackEventArgs(string message, KeyCommandBase keyCommand)
        {
            Message = message;
            KeyCommand = keyCommand;
        }

        public string Message { get; private set; }
        public KeyCommandBase KeyCommand { get; private set; }
    }
}
