// Stand-in for UnityScript's UnityScript.Lang.Array: a dynamic list of objects (JavaScript-style Array) as the UnityScript runtime gives it.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityScript.Lang
{
    /// <summary>
    /// UnityScript's Array also has methods such as pop, shift, join and sort; only the members
    /// below exist in this stub.
    /// </summary>
    public class Array
    {
        readonly List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(params object[] items)
        {
            if (items != null) this.items.AddRange(items);
        }

        public static implicit operator Array(System.Array array)
        {
            if (array == null) return null;
            var result = new Array();
            foreach (var item in array) result.items.Add(item);
            return result;
        }

        public int length
        {
            get { return items.Count; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                if (value < items.Count) items.RemoveRange(value, items.Count - value);
                while (items.Count < value) items.Add(null);
            }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(object value)
        {
            items.Add(value);
        }

        public int push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public System.Array ToBuiltin(Type type)
        {
            var result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
            return result;
        }

        public string toString()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                if (items[i] != null) sb.Append(items[i]);
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return toString();
        }
    }
}
