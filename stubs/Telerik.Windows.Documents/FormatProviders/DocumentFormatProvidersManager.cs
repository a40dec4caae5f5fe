// Stand-in for Telerik's flow-document library: the process-wide registry of flow-document format providers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.FormatProviders
{
    public static class DocumentFormatProvidersManager
    {
        private static readonly List<IDocumentFormatProvider> _providers = new List<IDocumentFormatProvider>();
        private static readonly object _sync = new object();

        /// <summary>Kept for callers that switch it off before registering their own providers; nothing is loaded automatically.</summary>
        public static bool AutomaticallyLoadFormatProviders { get; set; } = true;

        internal static IEnumerable<IDocumentFormatProvider> FormatProviders
        {
            get
            {
                lock (_sync)
                {
                    return _providers.ToList();
                }
            }
        }

        /// <summary>Registers the provider, replacing one of the same type registered before.</summary>
        public static void RegisterFormatProvider(IDocumentFormatProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException(nameof(provider));
            }

            lock (_sync)
            {
                _providers.RemoveAll(p => p.GetType() == provider.GetType());
                _providers.Add(provider);
            }
        }
    }
}
