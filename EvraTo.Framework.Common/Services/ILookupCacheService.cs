using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Shared.Common;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Keeps the lookup lists that view models resolve by text, each loaded once from the server.
    /// </summary>
    public interface ILookupCacheService
    {
        /// <summary>
        /// Gets the lookup of the given list whose text is the given text, or null when the list has none.
        /// </summary>
        /// <param name="lookupType">The list to look in.</param>
        /// <param name="lookupText">The text of the lookup.</param>
        Lookup GetLookupByLookupText(LookupType lookupType, string lookupText);
    }
}
