// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string a, string b) => a + b;
        public static object Coerce(object o, Type t)
        {
            if (o == null || t.IsInstanceOfType(o)) return o;
            return Convert.ChangeType(o, t, CultureInfo.InvariantCulture);
        }
        public static bool ToBool(object o) => o switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            UnityEngine.Object u => (bool)u,
            IConvertible c when c.GetTypeCode() >= TypeCode.Char && c.GetTypeCode() <= TypeCode.Decimal => c.ToDouble(CultureInfo.InvariantCulture) != 0,
            _ => true
        };
        public static bool EqualityOperator(object a, object b)
        {
            if (a == b) return true;
            if (a == null || b == null) return false;
            if (a is IConvertible x && b is IConvertible y && IsNumber(x) && IsNumber(y))
                return x.ToDouble(CultureInfo.InvariantCulture) == y.ToDouble(CultureInfo.InvariantCulture);
            return a.Equals(b);
        }
        static bool IsNumber(IConvertible c) => c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal;
        public static int NormalizeArrayIndex(System.Array a, int i) => i < 0 ? i + a.Length : i;
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object o) => o is IEnumerable e ? e.GetEnumerator() : new object[] { o }.GetEnumerator();
        public static void Update(IEnumerator e, object value) { }
    }

    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public Array(IEnumerable e) { foreach (object o in e) items.Add(o); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public static implicit operator Array(System.Array a) => new Array(a);
    }
}
