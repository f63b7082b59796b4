// Stand-in for the UnityScript and Boo runtime (Boo.Lang.dll, UnityScript.Lang.dll) that the
// scripts ported from UnityScript call. Only the members that src/ uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // UnityScript's "+": joins when either side is a string, adds numbers otherwise.
        public static string op_Addition(string a, string b) { return a + b; }
        public static string op_Addition(string a, object b) { return a + Str(b); }
        public static string op_Addition(object a, string b) { return Str(a) + b; }
        public static object op_Addition(object a, object b)
        {
            if (a is string || b is string) return Str(a) + Str(b);
            if (a is double || b is double) return Convert.ToDouble(a) + Convert.ToDouble(b);
            if (a is float || b is float) return Convert.ToSingle(a) + Convert.ToSingle(b);
            if (a is long || b is long) return Convert.ToInt64(a) + Convert.ToInt64(b);
            return Convert.ToInt32(a) + Convert.ToInt32(b);
        }

        public static bool EqualityOperator(object a, object b)
        {
            if (a == null || b == null) return a == b;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                return Convert.ToDouble(a) == Convert.ToDouble(b);
            return a.Equals(b);
        }

        static string Str(object o) { return o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : (o == null ? "" : o.ToString()); }
    }
}

namespace UnityScript.Lang
{
    // UnityScript's growable Array.
    public class Array : List<object>
    {
        public Array() { }
        public Array(int n) { for (int i = 0; i < n; i++) Add(null); }
        public int length { get { return Count; } }
        public void Push(object o) { Add(o); }

        public System.Array ToBuiltin(Type t)
        {
            var a = System.Array.CreateInstance(t, Count);
            for (int i = 0; i < Count; i++) if (this[i] != null) a.SetValue(this[i], i);
            return a;
        }
    }

    public static class Extensions
    {
        public static int get_length(System.Array a) { return a.Length; }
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
