/*
 * Wraps a fixed asset project search row as a scroll item and builds its display label from the
 * short code and the description.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class FixedAssetProjectLookupWrapper : BaseScrollItem<FixedAssetProjectLookupSearchResponse>
    {
        public FixedAssetProjectLookupWrapper(FixedAssetProjectLookupSearchResponse entity)
            : base(entity)
        {
        }

        public string ShortCodeDesc
        {
            get
            {
                // ShortCode "FA1" with Description "Crane" gives "FA1 - Crane", and with no
                // description just "FA1". Without a short code the result is empty even if a
                // description exists.
                if (!string.IsNullOrEmpty(this.Entity.ShortCode))
                {
                    if (!string.IsNullOrEmpty(this.Entity.Description))
                    {
                        return this.Entity.ShortCode + " - " + this.Entity.Description;
                    }
                    else
                        return this.Entity.ShortCode;
                }
                else
                    return string.Empty;
            }
        }
    }
}
