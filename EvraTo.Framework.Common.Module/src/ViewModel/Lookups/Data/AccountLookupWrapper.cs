/*
 * Wraps a Lookup entity for display. Its identifier and description come back as empty strings
 * when no entity is set, and a combined label joins the two.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AccountLookupWrapper : BaseWrapper<Lookup>
    {
        public AccountLookupWrapper(Lookup entity)
            : base(entity)
        {
        }

        /// <summary>
        /// Empty unless an identifier exists; a missing description still leaves the trailing " -
        /// ".
        /// </summary>
        public string Display                       { get { return Entity != null && !string.IsNullOrWhiteSpace(Entity.Identifier) ? Entity.Identifier + " - " + Entity.Description : ""; } }
        /// <summary>
        /// An empty string means only that no entity is set; otherwise the entity's value is
        /// returned as it is, with no trimming.
        /// </summary>
        public string Description                   { get { return Entity != null ? Entity.Description : ""; } }
        public string Identifier                    { get { return Entity != null ? Entity.Identifier  : ""; } }
    }
}
