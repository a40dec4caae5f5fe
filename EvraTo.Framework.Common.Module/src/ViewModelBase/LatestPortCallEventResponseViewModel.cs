/*
 * Wraps a LatestPortCallEventResponse so a bound view can read and edit its event date. Reads
 * yield null and writes are ignored while no entity is attached.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LatestPortCallEventResponseViewModel : BaseEntityWrapper<LatestPortCallEventResponse>
    {
        #region [Properties]
        public DateTime? EventDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.EventDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Only a real change calls AddConditionalIsDirty; the change notice below is
                    // raised even when the same date is written again.
                    if (!Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDate);
                }
            }
        }
        #endregion
    }
}
