/*
 * Drives the command handler with decoded CC300 messages and checks what the client is then asked
 * to do: the PTZ moves and aux actions recorded in ActionsManager.InvokedActions, and the browse
 * controller's playback mode and speed. Each test builds a configuration, maps key names to action
 * full names where it needs to, and feeds messages in order through Press. The joystick test
 * rewrites the plug-in's .dll.config file and writes its saved text back in a finally block. The
 * last block of the VCR test sends through a KeyboardLink, which has a client of its own.
 */
using System.IO;
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Application.Controllers;
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
using Xunit;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// The rules of the keyboard actions, with decoded CC300 messages handed to the command
    /// handler as the plug-in hands them.
    /// </summary>
    public class ActionTests
    {
        /// <summary>
        /// Decodes each message with KeyInfoDecetor.GetKeyCommand and hands it to the handler at
        /// once, in the given order, so each message acts on the state the earlier ones left.
        /// </summary>
        private static void Press(CommandHandlerBase handler, params string[] messages)
        {
            foreach (string message in messages)
            {
                handler.HandleKeyCommand(KeyInfoDecetor.GetKeyCommand(message));
            }
        }

        /// <summary>
        /// Returns the newest entry of the shared InvokedActions list. When the list is empty,
        /// Count - 1 is -1 and the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private static string LastMove()
        {
            return ActionsManager.InvokedActions[ActionsManager.InvokedActions.Count - 1];
        }

        [Fact]
        public void JoystickIsScaledBySensitivityFactorAndFlipAndKeptWithinOne()
        {
            string pluginPath = typeof(KeyboardConfiguration).Assembly.Location;
            // The file's text is read before anything changes so that the finally block can write
            // back exactly this text after SetAppSettings has replaced the settings.
            string original = File.ReadAllText(pluginPath + ".config");
            TestClient client = new TestClient();
            client.Login();
            KeyboardConfigurationBase config = client.Plugin.Config;
            CommandHandlerBase handler = new CommandHandlerBase(config);

            // With FlipTilt on, the tilt asserted for "4U" is negative: -0.5.
            config.FlipTilt = true;
            Press(handler, "4U");
            Assert.Equal("Ptz.PtzMove(0, -0.5, 0)", LastMove());
            // Flip is turned off again so that the next asserts check sensitivity alone. Both
            // sensitivities become 5, half of the default 10 that ConfigurationTests asserts.
            config.FlipTilt = false;
            config.PanTiltSensitivity = 5;
            config.ZoomSensitivity = 5;
            Press(handler, "4R1T");
            Assert.Equal("Ptz.PtzMove(0.25, 0, 0.5)", LastMove());
            // -1 is the bottom of the -1 to 1 range that PtzMoveAction takes for zoom.
            Press(handler, "8D2W");
            Assert.Equal("Ptz.PtzMove(0, -0.5, -1)", LastMove());

            try
            {
                ConfigurationTests.SetAppSettings(pluginPath, "PanTiltFactor", "4", "ZoomFactor", "0.5");
                // A new configuration is built because the factors are read when a configuration
                // is constructed, as ConfigurationTests also relies on. The handler is rebuilt
                // over it, since the old handler was built over the old configuration.
                config = new KeyboardConfiguration(null);
                handler = new CommandHandlerBase(config);
                Press(handler, "1L1U");
                Assert.Equal("Ptz.PtzMove(-0.5, 0.5, 0)", LastMove());
                // Pan is asserted as exactly 1, the top of the allowed range, so the scaled value
                // is kept within one and does not exceed it.
                Press(handler, "8R1T");
                Assert.Equal("Ptz.PtzMove(1, 0, 0.5)", LastMove());
            }
            finally
            {
                // Puts the saved settings text back even when an assert fails, so that other tests
                // read the original settings.
                File.WriteAllText(pluginPath + ".config", original);
            }
        }

        [Fact]
        public void AuxOnAndOffActionsAskTheNumberedAuxAndShiftTurnsOnIntoOff()
        {
            TestClient client = new TestClient();
            client.Login();
            KeyboardConfigurationBase config = client.Plugin.Config;
            // AUX is mapped to AuxOnAction by its full name. In the asserted list, the digit of
            // each message picks which Ptz.PtzAuxN action runs.
            config.SetKeyNameActionNameMapping("AUX", Global.GetActionFullName(typeof(AuxOnAction)));
            CommandHandlerBase handler = new CommandHandlerBase(config);

            Press(handler, "5A");
            // SHIFT is built directly as a KeyCommandBase instead of being decoded from a message.
            // The assert shows it turns only the next aux press into its Off action: "7A" after it
            // is an On again.
            handler.HandleKeyCommand(new KeyCommandBase(new KeyInformation("SHIFT")));
            Press(handler, "6A");
            Press(handler, "7A");

            // The whole list is compared, so it must hold exactly these three calls and nothing
            // else.
            Assert.Equal(new[] { "Ptz.PtzAux5", "Ptz.PtzAux6Off", "Ptz.PtzAux7" }, ActionsManager.InvokedActions);
        }

        [Fact]
        public void VcrActionsFollowTheSpeedCurveInBrowseModeAndHoldStopsOnRelease()
        {
            TestClient client = new TestClient();
            // These mappings are held by a TestKeyboardConfiguration, not by a logged-in plug-in's
            // configuration.
            TestKeyboardConfiguration config = new TestKeyboardConfiguration(8081);
            config.SetKeyNameActionNameMapping("PLAY", Global.GetActionFullName(typeof(VcrPlayStopAction)));
            config.SetKeyNameActionNameMapping("FASTFORWARD", Global.GetActionFullName(typeof(VcrForwardAction)));
            config.SetKeyNameActionNameMapping("REWIND", Global.GetActionFullName(typeof(VcrReverseAction)));
            config.SetKeyNameActionNameMapping("CAMERA_HOLD", Global.GetActionFullName(typeof(PtzShuttleHoldAction)));
            CommandHandlerBase handler = new CommandHandlerBase(config);
            BrowseController browse = client.Controllers.BrowseController;

            // Outside browse mode the VCR action leaves playback at Stop. The same message starts
            // playback only after ApplicationMode is set to BrowseView.
            Press(handler, "5,7,V");
            Assert.Equal(BrowseController.PlaybackModeType.Stop, browse.PlaybackMode);
            client.Controllers.ApplicationController.ApplicationMode = ApplicationController.ApplicationModeType.BrowseView;

            Press(handler, "5,7,V");
            // The asserted pairs are points on the speed curve: Forward 1.0, Reverse 1.6, then
            // Forward 8.0. A change to Stop also puts the speed back to 1.0.
            Assert.Equal(new object[] { BrowseController.PlaybackModeType.Forward, 1.0 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
            Press(handler, "6,6,V");
            Assert.Equal(new object[] { BrowseController.PlaybackModeType.Reverse, 1.6 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
            Press(handler, "15,7,V");
            Assert.Equal(new object[] { BrowseController.PlaybackModeType.Forward, 8.0 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
            Press(handler, "0,6,V");
            Assert.Equal(new object[] { BrowseController.PlaybackModeType.Stop, 1.0 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
            // Sending the same message twice toggles playback: first Forward, then Stop.
            Press(handler, "0,5,V");
            Assert.Equal(new object[] { BrowseController.PlaybackModeType.Forward, 1.0 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
            Press(handler, "0,5,V");
            Assert.Equal(BrowseController.PlaybackModeType.Stop, browse.PlaybackMode);

            // While hold is on, the later message does not replace the held Forward 4.8. IsOnHold
            // is read from the type itself, and pressing H again releases it.
            Press(handler, "8,7,V", "H", "6,6,V");
            Assert.True(PtzShuttleHoldAction.IsOnHold);
            Assert.Equal(new object[] { BrowseController.PlaybackModeType.Forward, 4.8 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
            Press(handler, "H");
            Assert.False(PtzShuttleHoldAction.IsOnHold);
            // Releasing the hold stops playback and resets the speed to 1.0.
            Assert.Equal(new object[] { BrowseController.PlaybackModeType.Stop, 1.0 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });

            // The CC300's maximum of 1 is the top of its curve: MaxNorPlaySpeed 20.
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                keyboard.Map("PLAY", typeof(VcrForwardAction));
                // The KeyboardLink has its own client, so browse mode is set on that client's
                // controllers and the playback is read from them, not from the first client's.
                keyboard.Client.Controllers.ApplicationController.ApplicationMode = ApplicationController.ApplicationModeType.BrowseView;
                browse = keyboard.Client.Controllers.BrowseController;
                keyboard.Send("1,5,Va");
                Assert.Equal(new object[] { BrowseController.PlaybackModeType.Forward, 20.0 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
                keyboard.Send("0,5,Va");
                Assert.Equal(new object[] { BrowseController.PlaybackModeType.Stop, 1.0 }, new object[] { browse.PlaybackMode, browse.PlaybackSpeed });
            }
        }
    }
}
