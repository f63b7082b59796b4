// Stand-in for the UnityScript runtime (UnityScript.Lang.dll) that the
// scripts ported from UnityScript call. Only the members that src/ uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    // UnityScript's growable Array.
    public class Array : List<object>
    {
        public Array(int n) { for (int i = 0; i < n; i++) Add(null); }

        public System.Array ToBuiltin(Type t)
        {
            var a = System.Array.CreateInstance(t, Count);
            for (int i = 0; i < Count; i++) if (this[i] != null) a.SetValue(this[i], i);
            return a;
        }
    }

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
        public static int parseInt(float f) { return (int)f; }
    }
}
