/*
 * Checks how KeyInfoDecetor.GetKeyCommand turns single keyboard messages into key commands: a key
 * name, a number and an on/off state, joystick information for movement messages, and null for
 * input it does not recognise. The Key helper flattens each command to one "name number on"
 * string, so every expectation is a single string comparison.
 */
using VideoOS.RemoteClient.Plugin.ADCC300;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;
using Xunit;

namespace KeyboardPlugin.Tests
{
    public class DecodingTests
    {
        private static string Key(string message)
        {
            KeyCommandBase command = KeyInfoDecetor.GetKeyCommand(message);
            // A null command maps to null so unrecognised input can be checked with Assert.Null;
            // otherwise, for example, "12#" becomes "CAMERA 12 True".
            return command == null ? null : string.Format("{0} {1} {2}", command.KeyInfo.KeyName, command.KeyInfo.Number, command.KeyInfo.IsOn);
        }

        [Fact]
        public void KeyPatternsJoystickAndEmptyInput()
        {
            Assert.Equal("CAMERA 12 True", Key("12#"));
            Assert.Equal("MONITOR 2 True", Key("2M"));
            Assert.Equal("PRESET 5 True", Key("5\\"));
            Assert.Equal("ENTER 12 True", Key("12_"));
            Assert.Equal("ACK 0 True", Key("_"));
            Assert.Equal("NEAR 1 True", Key("1N"));
            // A count of zero gives the same key name with IsOn false, so "1N" and "0N" are press
            // and release of NEAR; AUX1 below behaves the same way.
            Assert.Equal("NEAR 0 False", Key("0N"));
            Assert.Equal("OPEN 1 True", Key("1O"));
            Assert.Equal("AUX1 1 True", Key("1A"));
            Assert.Equal("AUX1 0 False", Key("0A"));
            Assert.Equal("AUX3 3 True", Key("3B"));
            // The same letter A gives AUX1 for 1 but AUX for 6, so the name depends on the number
            // as well as the letter.
            Assert.Equal("AUX 6 True", Key("6A"));
            // With "%" the number picks the name: 1 gives F1 and 19 gives FLIP, both reporting
            // number 0, while 7 gives PATTERN and keeps 7.
            Assert.Equal("F1 0 True", Key("1%"));
            Assert.Equal("FLIP 0 True", Key("19%"));
            Assert.Equal("PATTERN 7 True", Key("7%"));
            Assert.Equal("F1_1 0 True", Key("J"));
            Assert.Equal("F1_2 0 True", Key("K"));
            Assert.Equal("LAST 0 True", Key("11"));
            Assert.Equal("NEXT 0 True", Key("2"));
            Assert.Equal("UNIT_SELECT 4 True", Key("4;"));
            Assert.Equal("SITE 0 True", Key(";"));
            // Comma-separated messages take the number from their first field: "1,5,V" gives PLAY
            // 1, and "x3,7,V" gives FASTFORWARD 3.
            Assert.Equal("PLAY 1 True", Key("1,5,V"));
            Assert.Equal("FASTFORWARD 3 True", Key("x3,7,V"));
            Assert.Equal("CAMERA_ARM 0 True", Key("("));

            // One message can carry several axes: "3L2T" yields Left 3 and ZoomIn 2 in the same
            // joystick command.
            KeyCommandBase joystick = KeyInfoDecetor.GetKeyCommand("3L2T");
            Assert.True(joystick.IsJoystickCommand);
            Assert.Equal("JoystickInformation(Left: 3; Right: 0; Up: 0; Down: 0; ZoomIn: 2; ZoomOut: 0;)", joystick.JoystickInfo.ToString());
            // In "3LU" the U has no count of its own and gets Up 3, the same value as the Left
            // before it.
            Assert.Equal("JoystickInformation(Left: 3; Right: 0; Up: 3; Down: 0; ZoomIn: 0; ZoomOut: 0;)", KeyInfoDecetor.GetKeyCommand("3LU").JoystickInfo.ToString());
            // A zero Left count marks the command as a PTZ stop rather than a movement.
            Assert.True(KeyInfoDecetor.GetKeyCommand("0L").JoystickInfo.IsPTZStop);
            Assert.False(KeyInfoDecetor.GetKeyCommand("12#").IsProductCode);
            Assert.DoesNotContain("PTZ", KeyInfoDecetor.VisibleKeyNames);

            // Empty text, null, an unknown letter ("99X") and a joystick count of 9 all give no
            // command.
            Assert.Null(Key(""));
            Assert.Null(Key(null));
            Assert.Null(Key("99X"));
            Assert.Null(Key("9L"));
        }
    }
}
