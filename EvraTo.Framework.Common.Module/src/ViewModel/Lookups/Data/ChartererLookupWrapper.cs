/*
 * Presents a charterer record for binding in lookups, exposing its fields and a combined
 * id-and-name display string. The constructor copies five fields of the passed record into a new
 * ChartererDetail held by the wrapper, so later field assignments on the caller's object do not
 * show through. Each property returns an empty string when Entity is null.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class ChartererLookupWrapper : BaseWrapper<ChartererDetail>
    {
        public ChartererLookupWrapper(ChartererDetail entity, INavigationContext context)
            : base(context)
        {
            // Reads entity directly, so a null argument throws NullReferenceException. Fields not
            // listed here are not carried over.
            Entity = new ChartererDetail() { ChartererId = entity.ChartererId, ChartererName = entity.ChartererName, Address = entity.Address, Country = entity.Country, ChartererRef = entity.ChartererRef };
        }

        public string Display
        {
            get
            {
                // Gives, for example, "C01 - North Line" only when ChartererId is non-blank;
                // otherwise the result is empty even if a name is present.
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.ChartererId) ? (Entity.ChartererId + " - " + Entity.ChartererName) : string.Empty;
            }
        }

        public string ChartererName
        {
            get
            {
                return Entity != null ? Entity.ChartererName : string.Empty;
            }
        }

        public string Address
        {
            get
            {
                return Entity != null ? Entity.Address : string.Empty;
            }
        }

        public string Country
        {
            get
            {
                return Entity != null ? Entity.Country : string.Empty;
            }
        }
        public string ChartererId
        {
            get
            {
                return Entity != null ? Entity.ChartererId : string.Empty;
            }
        }
        public string ChartererRef
        {
            get
            {
                return Entity != null ? Entity.ChartererRef : string.Empty;
            }
        }
    }
}
