/*
 * Runs TestTcpLink on a loopback port, with the test acting as the keyboard's client. The first
 * test checks the "Connected" greeting, keyboard text arriving as a key command, and display text
 * sent back. The second checks that a second client gets nothing while the first is connected and
 * is greeted once the first closes.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using Xunit;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The library's TCP link, as another keyboard's plug-in uses it, on the loopback address.
    /// </summary>
    public class TcpLinkTests
    {
        private static string Read(NetworkStream stream)
        {
            byte[] buffer = new byte[256];
            // Returns whatever one Read delivers, so each expected message must arrive in one
            // piece; ReadTimeout makes a missing message throw instead of blocking.
            return Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is released again for the link to
            // bind.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        [Fact]
        public void KeyboardTextArrivesAsKeyCommandAndDisplayTextIsSentBack()
        {
            int port = FreePort();
            TestTcpLink link = new TestTcpLink(new TestKeyboardConfiguration(port));
            KeyCommandBase received = null;
            link.DataReceived += (s, e) => received = e.Data;
            Assert.True(link.Start());
            try
            {
                using (TcpClient keyboard = new TcpClient())
                {
                    keyboard.Connect(IPAddress.Loopback, port);
                    NetworkStream stream = keyboard.GetStream();
                    stream.ReadTimeout = 5000;
                    Assert.Equal("Connected", Read(stream));

                    byte[] key = Encoding.ASCII.GetBytes("CAMERA");
                    stream.Write(key, 0, key.Length);
                    // Received is a wait handle the link signals on data; waiting up to 5 s avoids
                    // racing its read.
                    Assert.True(link.Received.WaitOne(5000));
                    Assert.Equal("CAMERA", link.LastData);
                    Assert.Equal("CAMERA", received.KeyInfo.KeyName);

                    link.DisplayMessageOnKeyboard("Camera 12");
                    Assert.Equal("Camera 12", Read(stream));
                }
            }
            finally
            {
                link.Stop();
            }

            // Start reports false for a configuration on port 79 rather than throwing.
            Assert.False(new TestTcpLink(new TestKeyboardConfiguration(79)).Start());
        }

        [Fact]
        public void OneKeyboardIsServedAtATimeAndTheNextIsAcceptedWhenItCloses()
        {
            int port = FreePort();
            TestTcpLink link = new TestTcpLink(new TestKeyboardConfiguration(port));
            Assert.True(link.Start());
            try
            {
                // The reconnect timer (1 s here) calls Connect again while no keyboard is connected.
                Thread.Sleep(2500);
                using (TcpClient next = new TcpClient())
                {
                    using (TcpClient first = new TcpClient())
                    {
                        first.Connect(IPAddress.Loopback, port);
                        NetworkStream stream = first.GetStream();
                        stream.ReadTimeout = 5000;
                        Assert.Equal("Connected", Read(stream));
                        next.Connect(IPAddress.Loopback, port);
                        // Poll waits up to 1.5 s (the argument is in microseconds) and sees
                        // nothing to read, so the waiting client has not been greeted.
                        Assert.False(next.Client.Poll(1500000, SelectMode.SelectRead));
                    }
                    // Once the first client is disposed, the waiting connection is served and
                    // receives its greeting.
                    NetworkStream nextStream = next.GetStream();
                    nextStream.ReadTimeout = 5000;
                    Assert.Equal("Connected", Read(nextStream));
                }
            }
            finally
            {
                link.Stop();
            }
        }
    }
}
