/*
 * Builds the CC300 serial link end to end for the serial tests. It starts socat, waits for both
 * pseudo-terminal links, logs a TestClient in, points the serial settings at the port end, starts
 * CC300DataCommunication and routes each decoded message to a CommandHandlerBase, counting it in
 * Received. Tests write keyboard text to the other end with Send and change key assignments in the
 * live configuration with Map. Dispose stops the link before ending socat and removing the
 * temporary directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationBases;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.DataCommunicationSettings;
using Xunit;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The CC300 link and command handler built as the plug-in builds them behind the licence,
    /// on the serial line stand-in: a socat pseudo-terminal pair, one end the configured port,
    /// the other the keyboard's side. Needs stubs/serial/modemlines.so in LD_PRELOAD.
    /// </summary>
    internal class KeyboardLink : IDisposable
    {
        public readonly TestClient Client = new TestClient();
        public readonly KeyboardConfigurationBase Config;
        public readonly CC300DataCommunication Link;
        /// <summary>
        /// Counts messages the link decoded and raised, not Send calls, so tests can tell whether a
        /// message was complete or dropped.
        /// </summary>
        public int Received;
        /// <summary>
        /// A fresh directory per instance keeps each link's "port" and "keyboard" names apart from
        /// any other instance's.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cc300-" + Guid.NewGuid().ToString("N"));
        private readonly Process _socat;
        private readonly FileStream _keyboard;
        private readonly SerialPort _port;

        public KeyboardLink()
        {
            Directory.CreateDirectory(_dir);
            // raw,echo=0 passes bytes through unchanged and sends nothing back, and each link=
            // option creates a named path to one end of the pair in the directory.
            _socat = Process.Start(new ProcessStartInfo("socat",
                string.Format("pty,raw,echo=0,link={0}/port pty,raw,echo=0,link={0}/keyboard", _dir)) { UseShellExecute = false });
            // socat creates the links after it starts, so opening either path before both exist
            // would fail.
            WaitFor(() => File.Exists(Path.Combine(_dir, "port")) && File.Exists(Path.Combine(_dir, "keyboard")));
            _keyboard = new FileStream(Path.Combine(_dir, "keyboard"), FileMode.Open, FileAccess.Write);

            Client.Login();
            Config = Client.Plugin.Config;
            ((SerialCommunicationSettings)Config.CommProperties).PortName = Path.Combine(_dir, "port");
            // The handler is built on the same Config object that Map later edits.
            CommandHandlerBase handler = new CommandHandlerBase(Config);
            Link = new CC300DataCommunication(Config);
            Link.DataReceived += (s, e) => { Received++; handler.HandleKeyCommand(e.Data); };
            Assert.True(Link.Start());
            // The open SerialPort lives in the private _serialPort field of the
            // SerialPortDataCommunication base, so it is read by reflection; renaming that field
            // breaks every serial test here.
            _port = (SerialPort)typeof(SerialPortDataCommunication).GetField("_serialPort", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Link);
            Assert.True(_port.IsOpen);
        }

        /// <summary>
        /// The keyboard sends the text. Mono raises no DataReceived, so this raises the port's own
        /// event once the bytes have arrived.
        /// </summary>
        public void Send(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            _keyboard.Write(bytes, 0, bytes.Length);
            _keyboard.Flush();
            // Waiting until every written byte is in the port's input buffer means the raised
            // event sees the whole text at once.
            WaitFor(() => _port.BytesToRead >= bytes.Length);
            // SerialDataReceivedEventArgs has no public constructor, so the arguments are created
            // by reflection with SerialData.Chars.
            object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            // Invoking the port's protected OnDataReceived raises its DataReceived event as if the
            // bytes had just arrived.
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null)
                .Invoke(_port, new[] { args });
        }

        public void Map(string keyName, Type actionType)
        {
            // The mapping stores the action's full name, which Global.GetActionFullName derives
            // from the action type.
            Config.SetKeyNameActionNameMapping(keyName, Global.GetActionFullName(actionType));
        }

        /// <summary>
        /// Polls every 10 ms and fails the test with "timed out" after 5 s instead of hanging.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            // The link is stopped first so its port is closed before the pseudo-terminal goes
            // away.
            Link.Stop();
            _keyboard.Dispose();
            // socat may already have exited once the keyboard end was closed, and Kill on an
            // exited process throws.
            if (!_socat.HasExited)
            {
                _socat.Kill();
            }
            // Waiting for exit makes sure socat has finished before the directory holding its
            // links is deleted recursively.
            _socat.WaitForExit();
            Directory.Delete(_dir, true);
        }
    }
}
