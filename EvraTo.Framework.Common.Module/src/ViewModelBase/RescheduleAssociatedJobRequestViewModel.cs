/*
 * Exposes the interval start and end of a RescheduleAssociatedJobRequest as nullable ints for
 * binding. Both setters call AddConditionalIsDirty and raise PropertyChanged under the same
 * conditions as the rest of the class. Nothing here checks that IntervalToValue is at least
 * IntervalValue or that either value is positive, so any pair is stored as given.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a reschedule request for an associated job; each interval setter flags dirty only on
    /// change and does nothing without an entity.
    /// </summary>
    public partial class RescheduleAssociatedJobRequestViewModel: BaseEntityWrapper<RescheduleAssociatedJobRequest>
    {
        public int? IntervalValue
        {
            get => Entity?.IntervalValue;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on int? treats null against null as equal, so clearing an
                    // already empty value marks nothing dirty.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        public int? IntervalToValue
        {
            // Returns null both when there is no entity and when the entity holds no end value.
            get => Entity?.IntervalToValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalToValue);
                }
            }
        }
    }
}
