/*
 * Presents a payroll detail record for binding: every property reads its value from the wrapped
 * Entity and, when one is present, writes changes back to it. A setter calls AddConditionalIsDirty
 * only when the new value differs from the stored one, yet calls RaisePropertyChanged for any
 * assignment. With no Entity the getters return the type's default and assignments are silently
 * ignored.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayrollDetailResponseViewModel : BaseEntityWrapper<PayrollDetailResponse>
    {
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The string comparison is ordinal and case-sensitive: "Vessel" to "VESSEL"
                    // marks dirty, and null versus "" also counts as a change.
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment.
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string PayPeriodId
        {
            get { return Entity != null ? Entity.PayPeriodId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayPeriodId, value))
                    {
                        Entity.PayPeriodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayPeriodId);
                }
            }
        }

        public string PayName
        {
            get { return Entity != null ? Entity.PayName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayName, value))
                    {
                        Entity.PayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayName);
                }
            }
        }

        public string PeriodStatusId
        {
            get { return Entity != null ? Entity.PeriodStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PeriodStatusId, value))
                    {
                        Entity.PeriodStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PeriodStatusId);
                }
            }
        }

        public DateTime PeriodStartDate
        {
            // With no entity this yields DateTime.MinValue, not null, since the property is
            // non-nullable.
            get { return Entity == null ? default(DateTime) : Entity.PeriodStartDate; }
            set
            {
                if (Entity != null)
                {
                    // Both DateTimes are boxed and compared by their ticks, so the same tick count
                    // with a different Kind counts as unchanged.
                    if (!Equals(Entity.PeriodStartDate, value))
                    {
                        Entity.PeriodStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PeriodStartDate);
                }
            }
        }

        public DateTime PeriodEndDate
        {
            // No ordering against PeriodStartDate is enforced here; each date is set
            // independently.
            get { return Entity == null ? default(DateTime) : Entity.PeriodEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PeriodEndDate, value))
                    {
                        Entity.PeriodEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PeriodEndDate);
                }
            }
        }

        public bool IsOnShoreRecord
        {
            // A missing entity and a stored false both read as false, so the two cannot be told
            // apart through this property.
            get { return Entity != null && Entity.IsOnShoreRecord; }
            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value, so assigning the current value leaves the
                    // dirty state alone.
                    if (!Equals(Entity.IsOnShoreRecord, value))
                    {
                        Entity.IsOnShoreRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnShoreRecord);
                }
            }
        }

        public string ClientDescription
        {
            get { return Entity != null ? Entity.ClientDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientDescription, value))
                    {
                        Entity.ClientDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientDescription);
                }
            }
        }

        public string CrewStatusId
        {
            get { return Entity != null ? Entity.CrewStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Follows the same write-through rule as the other setters, and the ID is
                    // stored as given, with no trimming or format check.
                    if (!Equals(Entity.CrewStatusId, value))
                    {
                        Entity.CrewStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatusId);
                }
            }
        }
    }
}
