/*
 * Exposes the IntervalValue of a PMSRescheduleRulesRequest for binding. It writes through to
 * Entity and calls AddConditionalIsDirty only on a real change. Sets are ignored when no entity is
 * attached.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PMSRescheduleRulesRequestViewModel : BaseEntityWrapper<PMSRescheduleRulesRequest>
    {
        #region Public Properties
        public int? IntervalValue
        {
            get => Entity?.IntervalValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal.
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        #endregion

    }
}
