/*
 * Exposes the fields of a PayrollPayScaleHeader entity as bindable properties on top of
 * BaseEntityWrapper. Every property follows one pattern. The getter reads straight from Entity and
 * yields null, or 0 for SeniorityType, when no entity is wrapped. The setter writes through to
 * Entity, calls AddConditionalIsDirty only when the value actually differs, and then raises
 * PropertyChanged. IsPayScaleExpired is the one derived value, computed on each read from EndDate
 * and the current local date.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayrollPayScaleHeaderViewModel_Split : BaseEntityWrapper<PayrollPayScaleHeader>
    {
        public string PayScaleHeaderId
        {
            get => Entity?.PayScaleHeaderId;
            // Setters do nothing while no entity is wrapped, so a value assigned before Entity is
            // set is dropped, not kept for later, and no notification is raised.
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value and treats two nulls as
                    // equal, so assigning the same text, or null over null, leaves the dirty state
                    // untouched.
                    if (!Equals(Entity.PayScaleHeaderId, value))
                    {
                        Entity.PayScaleHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised on every assignment while an entity is wrapped,
                    // even when the value did not change; only the dirty marking is skipped for an
                    // unchanged value.
                    RaisePropertyChanged(() => PayScaleHeaderId);
                }
            }
        }

        public string PayScaleHeaderDescription
        {
            get => Entity?.PayScaleHeaderDescription;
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
            get => Entity?.PayScaleHeaderClient;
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
            get => Entity?.Agreement;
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
            get => Entity?.CurrencyCode;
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
            get => Entity?.NationalityId;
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
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    // The comparison covers the full DateTime including time of day, so the same
                    // day with a different time counts as a change and marks the wrapper dirty;
                    // null over null does not.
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
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string ContractId
        {
            get => Entity?.ContractId;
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
            get => Entity?.CrewContractDetailId;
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
            // With no entity the getter returns 0, which cannot be told apart from a stored
            // SeniorityType of 0.
            get => Entity?.SeniorityType ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for Equals, which still compares them numerically, so
                    // setting 3 over an existing 3 changes nothing and leaves the dirty state
                    // alone.
                    if (!Equals(Entity.SeniorityType, value))
                    {
                        Entity.SeniorityType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityType);
                }
            }
        }

        public string SeniorityTypeDesc
        {
            get => Entity?.SeniorityTypeDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityTypeDesc, value))
                    {
                        Entity.SeniorityTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityTypeDesc);
                }
            }
        }

        /// <summary>
        /// Only the date parts are compared, against the local DateTime.Now, so time of day is
        /// ignored. An EndDate of yesterday at 23:59 gives a negative Compare and counts as
        /// expired. An EndDate of today at 00:00 gives 0 and does not count, even late in the day.
        /// A null EndDate never counts as expired.
        /// </summary>
        public Boolean IsPayScaleExpired => EndDate.HasValue && (DateTime.Compare(EndDate.Value.Date, DateTime.Now.Date) < 0);
    }
}
