/*
 * Wraps a crew month-history request entity, exposing its start and end dates as bindable
 * properties that write through to the entity and mark the wrapper dirty only on an actual change.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.WorkAndRest;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMonthHistoryRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.WorkAndRest.CrewMonthHistoryRequest>
    {
        public DateTime StartDate
        {
            get
            {
                // A missing entity reads as DateTime.MinValue; the setter then drops the value
                // without any notification.
                return Entity?.StartDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                return Entity?.EndDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning the current end date again leaves the dirty state unchanged but
                    // still raises the EndDate notification.
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
    }
}
