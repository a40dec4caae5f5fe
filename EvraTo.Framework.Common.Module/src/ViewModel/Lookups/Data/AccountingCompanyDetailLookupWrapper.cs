/*
 * Wraps a Lookup entity as a scroll-list item and turns its identifier and description into
 * display strings, giving an empty string when no entity is set.
 */
using System.Diagnostics.CodeAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AccountingCompanyDetailLookupWrapper : BaseScrollItem<Lookup>
    {
        #region Properties
        [ExcludeFromCodeCoverage]
        public string Display
        {
            // Identifier "A1" and Description "Main" give "A1 - Main"; a blank or whitespace-only
            // Identifier gives "" even when a description exists.
            get { return Entity != null && !string.IsNullOrWhiteSpace(Entity.Identifier) ? Entity.Identifier + " - " + Entity.Description : ""; }
        }
        [ExcludeFromCodeCoverage]
        public string Description
        {
            get { return Entity != null ? Entity.Description : ""; }
        }
        [ExcludeFromCodeCoverage]
        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : ""; }
        }
        #endregion
    }
}
