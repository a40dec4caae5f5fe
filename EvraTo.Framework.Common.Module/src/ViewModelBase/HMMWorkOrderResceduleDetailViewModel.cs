/*
 * Exposes each field of a HMMWorkOrderResceduleDetail record as a bindable property by forwarding
 * reads and writes to the entity held by BaseEntityWrapper. Every property follows one pattern.
 * The getter falls back to a default when no entity is wrapped. The setter writes through, flags
 * the wrapper dirty only on a real change, and then raises a change notification. No state is kept
 * here beyond the base class's entity, so the entity is the single source of truth and edits made
 * directly to it are seen on the next read.
 */
#region Namespace Imports

using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own and adds no lookups, validations or cleanup, so all behaviour
    /// comes from the base wrapper plus the write-through properties below.
    /// </summary>
    public class HMMWorkOrderResceduleDetailViewModel : BaseEntityWrapper<HMMWorkOrderResceduleDetail>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HMMWorkOrderResceduleDetailViewModel(HMMWorkOrderResceduleDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }


        /// <summary>
        /// Write-through view of the entity's HdwId; every property that follows repeats this
        /// shape, so a change to the pattern has to be made in each one.
        /// </summary>
        public string HdwId
        {
            // Returns null rather than throwing while no entity is wrapped, so bindings can read
            // before a record is attached.
            get { return this.Entity == null ? null : Entity.HdwId; }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised,
                // so a value set before a record is attached is lost.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // value, so assigning the same text again does not mark the record dirty.
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        // Only reached on an actual change, which keeps a redundant assignment
                        // from the view from flagging unsaved edits.
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound controls refresh on every
                    // assignment; the lambda lets the base resolve the property name from the
                    // expression.
                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        public string HdaStatusId
        {
            get { return this.Entity == null ? null : Entity.HdaStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HdaStatusId, value))
                    {
                        Entity.HdaStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HdaStatusId);
                }
            }
        }

        public string PtrId
        {
            get { return this.Entity == null ? null : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string HjbId
        {
            get { return this.Entity == null ? null : Entity.HjbId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HjbId, value))
                    {
                        Entity.HjbId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HjbId);
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing date reads as null both when the entity has none and when no
        /// entity is wrapped.
        /// </summary>
        public DateTime? PreviousDueDate
        {
            get { return this.Entity == null ? null : Entity.PreviousDueDate; }
            set
            {
                if (Entity != null)
                {
                    // For DateTime? values Equals compares the boxed dates, so null against null
                    // counts as equal, while 09:00:00 against 09:00:01 on the same day counts as a
                    // change and marks the record dirty.
                    if (!Equals(Entity.PreviousDueDate, value))
                    {
                        Entity.PreviousDueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousDueDate);
                }
            }
        }

        public DateTime? CurrentDueDate
        {
            get { return this.Entity == null ? null : Entity.CurrentDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentDueDate, value))
                    {
                        Entity.CurrentDueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrentDueDate);
                }
            }
        }

        /// <summary>
        /// The reason text is stored exactly as given, so empty or whitespace-only strings are
        /// accepted because nothing here trims or validates it.
        /// </summary>
        public string ReasonForRescedule
        {
            get { return this.Entity == null ? null : Entity.ReasonForRescedule; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReasonForRescedule, value))
                    {
                        Entity.ReasonForRescedule = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReasonForRescedule);
                }
            }
        }

        /// <summary>
        /// Descriptive fields such as this one are writable like the identifiers, and nothing here
        /// keeps them in step with HjbId or any other id.
        /// </summary>
        public string ComponentName
        {
            get { return this.Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobName
        {
            get { return this.Entity == null ? null : Entity.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobType
        {
            get { return this.Entity == null ? null : Entity.JobType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string JobTypeShortCode
        {
            get { return this.Entity == null ? null : Entity.JobTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Status and StatusShortCode are stored separately and are not derived from HdaStatusId,
        /// so updating one leaves the others unchanged.
        /// </summary>
        public string Status
        {
            get { return this.Entity == null ? null : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string StatusShortCode
        {
            get { return this.Entity == null ? null : Entity.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// This is a non-nullable int, so the getter yields 0 when no entity is wrapped and a
        /// reader cannot tell an absent record from a stored interval of zero.
        /// </summary>
        public int IntervalValue
        {
            get { return this.Entity == null ? 0 : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed ints here, so Equals compares values; setting 5 over a
                    // stored 5 leaves the dirty state untouched but still notifies.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        public string Intervaltype
        {
            get { return this.Entity == null ? null : Entity.Intervaltype; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Intervaltype, value))
                    {
                        Entity.Intervaltype = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Intervaltype);
                }
            }
        }

        public string ResponsibleRank
        {
            get { return this.Entity == null ? null : Entity.ResponsibleRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        /// <summary>
        /// Forwards straight to the entity with no link to ResponsibleRank, so the two can be set
        /// independently and may disagree.
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get { return this.Entity == null ? null : Entity.ResponsibleRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }
    }
}
