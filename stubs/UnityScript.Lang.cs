// Stand-in for UnityScript.Lang, the runtime library Unity ships beside its engine: the
// JavaScript-style Array the scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items;
        public Array() { items = new List<object>(); }
        public Array(params object[] items) { this.items = new List<object>(items); }
        public int length => items.Count;
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public void push(object value) => items.Add(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
    }
}
