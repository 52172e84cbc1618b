// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int NormalizeArrayIndex(System.Array a, int i) => i < 0 ? i + a.Length : i;
    }
}

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public Array(IEnumerable e) { foreach (object o in e) items.Add(o); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public static implicit operator Array(System.Array a) => new Array(a);
    }
}
