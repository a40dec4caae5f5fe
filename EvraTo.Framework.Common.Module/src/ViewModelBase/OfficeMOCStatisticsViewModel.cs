/*
 * Exposes the status and count of an OfficeMOCStatistics entity as bindable properties. Each
 * forwards to the entity, marks dirty only when the value changes, and raises the change
 * notification on every set while an entity is present.
 */
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMOCStatisticsViewModel : BaseEntityWrapper<OfficeMOCStatistics>
    {
        /// <summary>
        /// Without an entity, the getter returns default(MOCStatStatus), the enum's zero value, and
        /// a set is dropped without notification.
        /// </summary>
        public MOCStatStatus StatStatus
        {
            get
            {
                return Entity == null ? default(MOCStatStatus) : Entity.StatStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.StatStatus.Equals(value))
                    {
                        Entity.StatStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatStatus);
                }
            }
        }
        /// <summary>
        /// Returns 0 when no entity is wrapped; setting the same count again raises the
        /// notification but marks nothing dirty.
        /// </summary>
        public int Count
        {
            get
            {
                return Entity == null ? 0 : Entity.Count;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.Count.Equals(value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Count);
                }
            }
        }
    }
}
