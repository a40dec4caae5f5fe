// Stand-in for CefSharp's object repository: keeps the objects registered by name.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public bool HasBoundObjects
        {
            get { return _objects.Count > 0; }
        }

        public IDictionary<string, object> Objects
        {
            get { return _objects; }
        }

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A bound object needs a name.", nameof(name));
            }

            if (_objects.ContainsKey(name))
            {
                throw new ArgumentException("An object is already bound as '" + name + "'.", nameof(name));
            }

            // This stub ignores isAsync and options and keeps the object as given, while CefSharp
            // uses them to set the call style and value binding.
            _objects.Add(name, objectToBind);
        }
    }
}
