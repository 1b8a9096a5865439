/*
 * Decodes one keyboard message body into a KeyCommandBase, which holds either a key press or
 * release or a joystick reading. FillKeystructs builds a static table of named regular expressions
 * on first use of either key-name property. GetMatchedKeyName searches that table, and the
 * matching name and its captured number decide the command. For PTZ text, the recursive GetPTZDic
 * splits it into speeds per direction, and GetJoystickInformation turns those into pan and zoom
 * values. The visible key names from the same table are the ones the configuration offers for
 * mapping.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase;

namespace VideoOS.RemoteClient.Plugin.ADCC300
{
    public static class KeyInfoDecetor
    {
        private static List<string> _nfocList;
        private static Dictionary<string, Regex> _keyNamePatternPairs;
        private static Dictionary<string, string> _visibleKeyNames;
        /// <summary>
        /// Focus and iris key names whose press state comes from the captured number rather than
        /// from the letter B. The list is built on first read.
        /// </summary>
        private static List<string> NFOC
        {
            get
            {
                if (_nfocList == null)
                {
                    List<string> nfocList = new List<string>();
                    nfocList.Add(KeyCodes.NEAR.ToString());
                    nfocList.Add(KeyCodes.OPEN.ToString());
                    nfocList.Add(KeyCodes.CLOSE.ToString());
                    nfocList.Add(KeyCodes.FAR.ToString());
                    _nfocList = nfocList;
                }
                return _nfocList;
            }
        }

        /// <summary>
        /// Either getter can trigger FillKeystructs, which fills both dictionaries at once.
        /// </summary>
        private static Dictionary<string, Regex> KeyNamePatternPairs
        {
            get
            {
                if (_keyNamePatternPairs == null)
                {
                    FillKeystructs();
                }
                return _keyNamePatternPairs;
            }
        }

        private static Dictionary<string, string> VisibleKeyNameList
        {
            get
            {
                if (_visibleKeyNames == null)
                {
                    FillKeystructs();
                }
                return _visibleKeyNames;
            }
        }

        /// <summary>
        /// Returns a new array on each call. PTZ is absent because it is registered as not visible.
        /// </summary>
        public static string[] VisibleKeyNames
        {
            get
            {
                List<string> keys = new List<string>(VisibleKeyNameList.Keys);
                return keys.ToArray();
            }
        }

        /// <summary>
        /// Returns null for null or empty input and for text that no pattern matches. It also
        /// returns null when parsing throws, because the exception is logged and swallowed here.
        /// </summary>
        public static KeyCommandBase GetKeyCommand(string input)
        {
            KeyCommandBase ret = null;
            if (!string.IsNullOrEmpty(input))
            {
                try
                {
                    int num;
                    string matchedKeyName = GetMatchedKeyName(input, out num);
                    if (!string.IsNullOrEmpty(matchedKeyName))
                    {
                        // For PTZ the captured number is ignored, and the speeds come from parsing
                        // the whole input again.
                        if (matchedKeyName == KeyCodes.PTZ.ToString())
                        {
                            JoystickInformation joystickInformation = GetJoystickInformation(input);
                            ret = new KeyCommandBase(joystickInformation);
                        }
                        else
                        {
                            //AUX1, AUX2, AUX3, AUX4[Num* A] = 1 --PRESSED; = 0 --RELEASED; NEAR; FAR; OPEN; CLOSE[Num * N; Num * F; Num * O; Num * C] = 1 --PRESSED; = 0 --RELEASED"
                            bool isPress = !input.Contains("B");
                            // For focus, iris and every name containing AUX, the number alone
                            // decides the state. "1A" is a press and "0A" a release, and "1B" also
                            // counts as a press.
                            if (NFOC.Contains(matchedKeyName) || matchedKeyName.Contains("AUX"))
                            {
                                isPress = num > 0;
                            }
                            KeyInformation keyInfo = new KeyInformation(matchedKeyName, num, isPress);
                            ret = new KeyCommandBase(keyInfo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("Failed to parse data " + input, ex);
                }
            }
            return ret;
        }

        /// <summary>
        /// Tries the patterns in the dictionary's enumeration order and returns the first name
        /// whose pattern matches, or an empty string if none does. The number comes from group 1
        /// when the pattern has one and stays 0 otherwise, as for ACK or F1. Overlapping patterns
        /// such as UNIT_SELECT and SITE both match "5;", so the enumeration order decides which
        /// name is returned.
        /// </summary>
        private static string GetMatchedKeyName(string input, out int number)
        {
            number = 0;
            foreach(string key in KeyNamePatternPairs.Keys)
            {
                Regex pattern = KeyNamePatternPairs[key];
                if (pattern != null)
                {
                    Match match = pattern.Match(input);
                    if (match.Success)
                    {
                        if (match.Groups.Count > 1)
                        {
                            number = Util.ConvertStringToInt(match.Groups[1].Value);
                        }
                        return key;
                    }
                }
            }
            return string.Empty;
        }

        #region PTZ
        /// <summary>
        /// Each direction letter sets one value to its speed digit, so "3L2T" gives panLeft 3 and
        /// zoomIn 2. U and D fill the up and down slots, W sets zoom out and T sets zoom in.
        /// Letters absent from the input stay 0.
        /// </summary>
        private static JoystickInformation GetJoystickInformation(string input)
        {
            double panLeft = 0;
            double panRight = 0;
            double panUp = 0;
            double panDown = 0;
            double zoomIn = 0;
            double zoomOut = 0;

            Dictionary<string, int> directions = new Dictionary<string, int>();
            GetPTZDic(input, ref directions);
            foreach (string direction in directions.Keys)
            {
                int num = directions[direction];
                switch (direction)
                {
                    case "L":
                        panLeft = num;
                        break;
                    case "R":
                        panRight = num;
                        break;
                    case "U":
                        panUp = num;
                        break;
                    case "D":
                        panDown = num;
                        break;
                    case "W":
                        zoomOut = num;
                        break;
                    case "T":
                        zoomIn = num;
                        break;
                }
            }
            return new JoystickInformation(panLeft, panRight, panUp, panDown, zoomIn, zoomOut);
        }

        /// <summary>
        /// This peels off the last direction letter, with its speed digit when it directly precedes
        /// it, per call and then recurses on the remaining text. With repeated captures, Groups
        /// returns the last capture, so "3L2T" adds T=2, removes "2T", and then adds L=3; "3LU"
        /// gives U=3 and L=3. Only the first value for each letter is kept.
        /// </summary>
        private static void GetPTZDic(string input, ref Dictionary<string,int> dic)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // FillKeystructs always registers the PTZ entry, so this lookup finds it.
                Regex pattern = KeyNamePatternPairs[KeyCodes.PTZ.ToString()];
                if (pattern != null)
                {
                    Match match = pattern.Match(input);
                    if (match.Success)
                    {
                        string num = match.Groups["num"].Value;
                        int number = 0;
                        int.TryParse(num, out number);
                        string direction = match.Groups["name"].Value;
                        if (!dic.ContainsKey(direction))
                        {
                            dic.Add(direction, number);
                        }
                        // The letter read is the last character, so the recursion always shrinks
                        // the input and ends once nothing matches.
                        input = input.Remove(match.Groups["name"].Index).TrimEnd(num.ToCharArray());
                        GetPTZDic(input, ref dic);
                    }
                }
            }
        }
        #endregion PTZ

        /// <summary>
        /// Registration order matters for duplicate names, because AddNewKeystruct keeps the first
        /// pattern given for a name.
        /// </summary>
        private static void FillKeystructs()
        {
            _keyNamePatternPairs = new Dictionary<string, Regex>();
            _visibleKeyNames = new Dictionary<string, string>();

            AddNewKeystruct(KeyCodes.ACK, "^_$");
            AddNewKeystruct(KeyCodes.ALARM_NEW, "^([0-9]+)E$");
            AddNewKeystruct(KeyCodes.ALARM_CLEAR, "^([0-9]+)I$");
            AddNewKeystruct(KeyCodes.ALARM_REFRESH, "^([0-9]+)G$");

            // CAMERA requires digits, while CAMERA_ARM, CAMERA_DISARM and CAMERA_HOLD allow none.
            // So "(" alone is CAMERA_ARM with an empty capture.
            AddNewKeystruct(KeyCodes.CAMERA, "^([0-9]+)#$");
            AddNewKeystruct(KeyCodes.CAMERA_ARM, @"^([0-9]*)\($");
            AddNewKeystruct(KeyCodes.CAMERA_DISARM, @"^([0-9]*)\)$");
            AddNewKeystruct(KeyCodes.CAMERA_HOLD, "^([0-9]*)H$");

            AddNewKeystruct(KeyCodes.MONITOR, "^([0-9]+)M$");
            AddNewKeystruct(KeyCodes.MONITOR_ARM, @"^([0-9]*)\[$");
            AddNewKeystruct(KeyCodes.MONITOR_DISARM, @"^([0-9]*)\]$");

            AddNewKeystruct(KeyCodes.PROGRAM, "^([0-9]+)P$");
            AddNewKeystruct(KeyCodes.SALVO, @"^([0-9]+)\$$");

            AddNewKeystruct(KeyCodes.UNIT_SELECT, "^([0-9]+);$");
            AddNewKeystruct(KeyCodes.SITE, "^([0-9]*);$");
            AddNewKeystruct(KeyCodes.FLIP, "^19%$");

            AddNewKeystruct(KeyCodes.LAST, "^1+$");
            AddNewKeystruct(KeyCodes.NEXT, "^2+$");
            AddNewKeystruct(KeyCodes.DIRECTSET, "^([0-9]+),5K$");

            AddNewKeystruct(KeyCodes.F1, "^1%$");
            AddNewKeystruct(KeyCodes.F1_1, "^J$");
            AddNewKeystruct(KeyCodes.F1_2, "^K$");

            //AUX1, AUX2, AUX3, AUX4[Num* A] = 1 --PRESSED; = 0 --RELEASED; NEAR; FAR; OPEN; CLOSE[Num * N; Num * F; Num * O; Num * C] = 1 --PRESSED; = 0 --RELEASED"
            AddNewKeystruct(KeyCodes.AUX1, "^([0|1])[A|B]$");
            AddNewKeystruct(KeyCodes.AUX2, "^([0|2])[A|B]$");
            AddNewKeystruct(KeyCodes.AUX3, "^([0|3])[A|B]$");
            AddNewKeystruct(KeyCodes.AUX4, "^([0|4])[A|B]$");
            // AUX accepts any single digit 0-8. Inside brackets "|" is a literal character, so
            // [A|B] accepts A, "|" or B, and [0|1] accepts 0, "|" or 1.
            AddNewKeystruct(KeyCodes.AUX, "^([0-8]{1})[A|B]$");

            AddNewKeystruct(KeyCodes.VIEW, "^([0-9]+)~$");
            AddNewKeystruct(KeyCodes.TOURSEQUENCE, "^([0-9]*)S$");
            AddNewKeystruct(KeyCodes.PATTERN, "^([0-9]+)%$");
            AddNewKeystruct(KeyCodes.PRESET, @"^([0-9]+)\\$");
            AddNewKeystruct(KeyCodes.SET_PRESET, @"^([0-9]+)\^$");
            AddNewKeystruct(KeyCodes.ENTER, "^([0-9]+)_$");

            // These playback patterns are not anchored at the start, so any text may come before
            // the digits, as in "x12,5,V" for PLAY.
            AddNewKeystruct(KeyCodes.EJECT, "([0-9]+),0,V$");
            AddNewKeystruct(KeyCodes.STOP, "([0-9]+),2,V$");
            AddNewKeystruct(KeyCodes.RECORD, "([0-9]+),3,V$");
            AddNewKeystruct(KeyCodes.PAUSE, "([0-9]+),4,V$");
            AddNewKeystruct(KeyCodes.PLAY, "([0-9]+),5,V$");
            AddNewKeystruct(KeyCodes.REWIND, "([0-9]+),6,V$");
            AddNewKeystruct(KeyCodes.FASTFORWARD, "([0-9]+),7,V$");
            // LAST and NEXT are already registered above, so these two calls change nothing. LAST
            // keeps "^1+$" and NEXT keeps "^2+$".
            AddNewKeystruct(KeyCodes.NEXT, "^1+$");
            AddNewKeystruct(KeyCodes.LAST, "^2+$");

            //NEAR, FAR, OPEN, CLOSE[NxN; FxN; 16O; 16C or 1N; 1F; 1O; 1C] = 1 --PRESS; = 0 --RELEASE
            AddNewKeystruct(KeyCodes.NEAR, "^([0|1])N$");
            AddNewKeystruct(KeyCodes.FAR, "^([0|1])F$");
            AddNewKeystruct(KeyCodes.OPEN, "^([0|1])O$");
            AddNewKeystruct(KeyCodes.CLOSE, "^([0|1])C$");
            
            // Registered as not visible, so PTZ is left out of VisibleKeyNames. The pattern
            // accepts one or more runs of a digit 0-8 followed by direction letters, such as
            // "3L2T" or "5LU".
            AddNewKeystruct(KeyCodes.PTZ, "^((?<num>[0-8]{1})(?<name>[LRUDTW])+)+$", false);
        }

        private static void AddNewKeystruct(KeyCodes key, string pattern)
        {
            AddNewKeystruct(key, pattern, true);
        }

        /// <summary>
        /// Skips a name already in the pattern table, and adds the name to the visible list only
        /// when visible is true.
        /// </summary>
        private static void AddNewKeystruct(KeyCodes key, string pattern, bool visible)
        {
            string keyname = key.ToString();
            if (!_keyNamePatternPairs.ContainsKey(keyname))
            {
                _keyNamePatternPairs.Add(keyname, new Regex(pattern));
                if (visible && !_visibleKeyNames.ContainsKey(keyname))
                {
                    _visibleKeyNames.Add(keyname, keyname);
                }
            }
        }
    }
}
