// Stand-in for Prism's UriQuery: builds a navigation query string from name/value pairs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Prism.Common
{
    /// <summary>
    /// Name/value pairs written as a URI query.
    /// </summary>
    public class UriQuery
    {
        private readonly List<KeyValuePair<string, string>> _entries = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Adds a pair.
        /// </summary>
        public void Add(string name, string value)
        {
            _entries.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>
        /// The query, starting with '?' when not empty.
        /// </summary>
        public override string ToString()
        {
            return _entries.Count == 0
                ? string.Empty
                : "?" + string.Join("&", _entries.Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value ?? string.Empty)));
        }
    }
}
