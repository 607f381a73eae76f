using System.Collections.Generic;

// Stand-in (see Window.cs): 066's ChipsVersionHelper reads the version notices from a language
// dictionary when no WPF application runs (Current is null here: none runs under Mono).
namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }
    }

    public class ResourceDictionary
    {
        private readonly Dictionary<object, object> _items = new Dictionary<object, object>();

        public object this[object key]
        {
            get => _items.TryGetValue(key, out object value) ? value : null;
            set => _items[key] = value;
        }

        public bool Contains(object key)
        {
            return _items.ContainsKey(key);
        }
    }
}
