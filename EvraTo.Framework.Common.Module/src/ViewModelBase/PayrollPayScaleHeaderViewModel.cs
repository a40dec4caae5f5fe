/*
 * Wraps a pay scale header entity for binding, exposing its identifiers, descriptions, validity
 * dates, seniority values and last-update details as properties. Each setter writes through to the
 * wrapped Entity when there is one, calling AddConditionalIsDirty only when the value really
 * changes and RaisePropertyChanged on every accepted assignment. With no Entity the getters give
 * defaults and assignments are dropped. The computed IsPayScaleExpired derives an expiry state
 * from EndDate and the current local date instead of storing it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayrollPayScaleHeaderViewModel : BaseEntityWrapper<PayrollPayScaleHeader>
    {
        public string PayScaleHeaderId
        {
            get { return Entity != null ? Entity.PayScaleHeaderId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // An ID changed only in letter case, such as "ps1" to "PS1", is treated as a
                    // change and marks the wrapper dirty.
                    if (!Equals(Entity.PayScaleHeaderId, value))
                    {
                        Entity.PayScaleHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    // Called even when the value was unchanged, so every assignment refreshes
                    // bindings.
                    RaisePropertyChanged(() => PayScaleHeaderId);
                }
            }
        }

        public string PayScaleHeaderDescription
        {
            get { return Entity != null ? Entity.PayScaleHeaderDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayScaleHeaderDescription, value))
                    {
                        Entity.PayScaleHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleHeaderDescription);
                }
            }
        }

        public string PayScaleHeaderClient
        {
            get { return Entity != null ? Entity.PayScaleHeaderClient : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayScaleHeaderClient, value))
                    {
                        Entity.PayScaleHeaderClient = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleHeaderClient);
                }
            }
        }

        public string Agreement
        {
            get { return Entity != null ? Entity.Agreement : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Agreement, value))
                    {
                        Entity.Agreement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Agreement);
                }
            }
        }

        public string CurrencyCode
        {
            // The currency code is stored as given, with no trimming or case normalisation, so
            // "usd" and "USD" are different values.
            get { return Entity != null ? Entity.CurrencyCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyCode, value))
                    {
                        Entity.CurrencyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyCode);
                }
            }
        }

        public string NationalityId
        {
            get { return Entity != null ? Entity.NationalityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        public DateTime? StartDate
        {
            // This property is nullable, so a missing entity and an entity without a start date
            // both read as null.
            get { return Entity == null ? default(DateTime?) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime comparison: null to null is unchanged, while null to a
                    // value, or one value to a different one, is a change.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            // Like StartDate, this is null when there is no entity, and a null EndDate keeps
            // IsPayScaleExpired false.
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        // EndDate feeds IsPayScaleExpired, but only EndDate's own change is
                        // announced here.
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string ContractId
        {
            // Returns null rather than an empty string when no entity is wrapped.
            get { return Entity != null ? Entity.ContractId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        public string CrewContractDetailId
        {
            get { return Entity != null ? Entity.CrewContractDetailId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewContractDetailId, value))
                    {
                        Entity.CrewContractDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewContractDetailId);
                }
            }
        }

        public int SeniorityType
        {
            // Returns 0 when there is no entity, the same as a stored 0, so callers cannot tell
            // the two apart from this value.
            get { return Entity != null ? Entity.SeniorityType : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value, so setting 3 over 3 does not mark
                    // the wrapper dirty.
                    if (!Equals(Entity.SeniorityType, value))
                    {
                        Entity.SeniorityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityType);
                }
            }
        }

        public string WagescaleId
        {
            get { return Entity != null ? Entity.WagescaleId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WagescaleId, value))
                    {
                        Entity.WagescaleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagescaleId);
                }
            }
        }

        public int SeniorityYear
        {
            // Uses the same 0 fallback as SeniorityType when no entity is wrapped.
            get { return Entity != null ? Entity.SeniorityYear : 0; }
            set
            {
                if (Entity != null)
                {
                    // There is no range check: any int, including a negative one, is stored and
                    // marks dirty when it differs.
                    if (!Equals(Entity.SeniorityYear, value))
                    {
                        Entity.SeniorityYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityYear);
                }
            }
        }

        public string WagescaleUpdatedBy
        {
            // This class never fills in this value or WagescaleUpdatedOn when other wage scale
            // fields change; both are stored only as assigned.
            get { return Entity != null ? Entity.WagescaleUpdatedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WagescaleUpdatedBy, value))
                    {
                        Entity.WagescaleUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagescaleUpdatedBy);
                }
            }
        }

        public DateTime? WagescaleUpdatedOn
        {
            // Null without an entity, the same as an entity with no update time recorded.
            get { return Entity == null ? default(DateTime?) : Entity.WagescaleUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WagescaleUpdatedOn, value))
                    {
                        Entity.WagescaleUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagescaleUpdatedOn);
                }
            }
        }

        public string WagescaleRankDescription
        {
            get { return Entity != null ? Entity.WagescaleRankDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WagescaleRankDescription, value))
                    {
                        Entity.WagescaleRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagescaleRankDescription);
                }
            }
        }


        #region Additional Property
        /// <summary>
        /// Computed on each read from EndDate and the machine's local clock. No change notification
        /// is raised for it in this class, and its value can flip at midnight without any setter
        /// running.
        /// </summary>
        public bool IsPayScaleExpired
        {
            // Only calendar days count, and the test is strictly earlier: an EndDate of yesterday
            // at 23:59 is expired, one of today at 00:00 is not, and a null EndDate is never
            // expired.
            get { return EndDate.HasValue && DateTime.Compare(EndDate.Value.Date, DateTime.Now.Date) < 0; }
        }



        #endregion
    }
}
