/*
 * Wraps a CurrentPeriodsPORequest and exposes its nullable TotalRecords as a plain int for
 * binding.
 */
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class CurrentPeriodsPORequestViewModel : BaseEntityWrapper<CurrentPeriodsPORequest>
    {
        #region Properties

        [DependsOn(nameof(Entity) + "." + nameof(CurrentPeriodsPORequest.TotalRecords))]
        public int TotalRecords
        {
            // A missing entity and a null total both read as 0.
            get { return Entity != null ? Entity.TotalRecords.GetValueOrDefault(): 0; }
            set
            {
                if (Entity != null)
                {
                    // Compares against the defaulted value, so assigning 0 while the stored total
                    // is null counts as no change. The entity keeps null and is not marked dirty.
                    if (!Equals(Entity.TotalRecords.GetValueOrDefault(), value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        #endregion
    }
}
