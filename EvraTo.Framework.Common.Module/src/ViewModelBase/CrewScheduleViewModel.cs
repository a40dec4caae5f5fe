/*
 * Exposes the FromDate and ToDate of a wrapped CrewSchedule entity as bindable properties. Each
 * getter reads through to Entity. Each setter writes to Entity, calls AddConditionalIsDirty only
 * when the value actually differs, and raises a change notice whenever an entity is present.
 */
#region Using Directives

using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using System;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewScheduleViewModel : BaseEntityWrapper<CrewSchedule>
    {
        public DateTime FromDate
        {
            get
            {
                // FromDate is non-nullable, so with no entity this returns DateTime.MinValue
                // rather than null.
                return Entity?.FromDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged. Like the write, it is skipped when
                    // Entity is null.
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return Entity?.ToDate ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
    }
}
