// Stand-in for the host's KFO COM library: a keyed dictionary and a 1-based vector, with only the
// members the code calls. The interfaces are COM imports so that `new Dictionary()` and
// `let_Value` without `ref` compile as they do against the real type library.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace KFO
{
    [ComImport, Guid("6F1C3A2E-0B51-4C3B-9A0E-2D3C1E7B5A01")]
    public interface IDictionary
    {
        object this[object key] { get; set; }
        void let_Value(string key, ref object value);
        object GetValue(string key, object defaultValue = null);
    }

    [ComImport, Guid("6F1C3A2E-0B51-4C3B-9A0E-2D3C1E7B5A02"), CoClass(typeof(DictionaryClass))]
    public interface Dictionary : IDictionary
    {
    }

    public class DictionaryClass : Dictionary
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[object key]
        {
            get { return GetValue(key.ToString()); }
            set { values[key.ToString()] = value; }
        }

        public void let_Value(string key, ref object value)
        {
            values[key] = value;
        }

        public object GetValue(string key, object defaultValue = null)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }
    }

    [ComImport, Guid("6F1C3A2E-0B51-4C3B-9A0E-2D3C1E7B5A03"), CoClass(typeof(VectorClass))]
    public interface Vector
    {
        object this[int index] { get; set; }
        int Size { get; }
        int UBound { get; }
        void Add(object value);
        void Insert(int index, object value);
    }

    public class VectorClass : Vector
    {
        private readonly List<object> items = new List<object>();

        public object this[int index]
        {
            get { return items[index - 1]; }
            set { items[index - 1] = value; }
        }

        public int Size
        {
            get { return items.Count; }
        }

        public int UBound
        {
            get { return items.Count; }
        }

        public void Add(object value)
        {
            items.Add(value);
        }

        public void Insert(int index, object value)
        {
            items.Insert(index - 1, value);
        }
    }
}
