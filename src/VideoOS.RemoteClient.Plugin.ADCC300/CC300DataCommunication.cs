/*
 * Buffers ASCII text from the serial port, splits it into terminated messages and turns each
 * message into a key command for listeners. HandleData appends each read to a shared buffer.
 * ProcessData then matches the complete messages, passes each body to
 * KeyInfoDecetor.GetKeyCommand, raises OnDataReceived for every command it gets and drops the
 * consumed text. Appending and processing take the same lock, so a partial message at the end
 * stays buffered until a later read completes it.
 */
using System;
using System.Text.RegularExpressions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases;

namespace VideoOS.RemoteClient.Plugin.ADCC300
{
    public class CC300DataCommunication : SerialPortDataCommunication
    {
        /// <summary>
        /// Guards _data, because both the append step and the match-and-trim step hold this lock.
        /// </summary>
        private object _locker = new object();
        private string _data = string.Empty;
        public CC300DataCommunication(KeyboardConfigurationBase config)
            : base(config, System.Text.Encoding.ASCII)
        {
        }

        protected override void HandleData()
        {
            string data = ReadDataString();
            AppendData(data);
            try
            {
                // Reading and cutting the buffer happen under the same lock as appending.
                lock (_locker)
                {
                    ProcessData();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("CC300DataCommunication.HandleData: Failed to ProcessData.", ex);
            }
        }

        protected override string FormatDisplayMessage(string msg, KeyCommandBase keyCommandBase)
        {
            // Returns an empty string for every message and ignores both arguments.
            return string.Empty;
        }

        private void AppendData(string input)
        {
            lock (_locker)
            {
                _data += input;
            }
        }

        private void ProcessData()
        {
            if (!string.IsNullOrEmpty(_data))
            {
                MatchCollection matches = Regex.Matches(_data, Constants.ValidDataPattern);

                int lastProcessedIndex = -1;
                foreach (Match match in matches)
                {
                    string data = match.Groups[1].Value;
                    Logger.LogDebug(String.Format("ADCC300DataCommunication.ProcessData: Raw message: {0}", data));

                    KeyCommandBase command = KeyInfoDecetor.GetKeyCommand(data);
                    if (command != null)
                    {
                        OnDataReceived(command);
                    }

                    // Only text up to the end of the last match is removed. With "1#a2" the match
                    // ends at 3, so "2" is kept for the next read.
                    lastProcessedIndex = match.Index + match.Length;
                }

                if (lastProcessedIndex > -1)
                {
                    _data = _data.Substring(lastProcessedIndex);
                }
            }
        }
    }
}
