/*
 * Exposes one audit-log entry of weekly minutes for binding, holding a UTC time, a local time and
 * a status. Each setter writes through to the entity, marks it dirty only when the value changes
 * and raises PropertyChanged whenever an entity exists.
 */
using System;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WeeklyMinuteAuditLogViewModel : BaseEntityWrapper<WeeklyMinuteAuditLog>
    {
        public DateTime LogDateUTC
        {
            // Both timestamps are kept as separate entity fields; neither is derived from the
            // other here. Without an Entity each reads DateTime's default value.
            get { return Entity?.LogDateUTC ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        public DateTime LogDateLocal
        {
            get { return Entity?.LogDateLocal ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }
        /// <summary>
        /// Nullable, so an entry can have no status. It then reads as null rather than a default
        /// enum member.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.WeeklyMinutesStatus? Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
    }
}
