// Stand-in for the UnityScript runtime (UnityScript.Lang.dll) that the
// scripts ported from UnityScript call. Only the members that src/ uses.
using System;
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // parseInt: the leading integer of a string (as UnityScript's parseInt), 0 if none.
        public static int parseInt(string s)
        {
            s = s.Trim();
            int i = 0;
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
            while (i < s.Length && char.IsDigit(s[i])) i++;
            int v;
            return int.TryParse(s.Substring(0, i), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }
    }
}
