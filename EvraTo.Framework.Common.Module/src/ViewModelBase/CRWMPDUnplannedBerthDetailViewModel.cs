/*
 * Wraps a CRWMPDUnplannedBerthDetail entity held by the base BaseEntityWrapper and exposes each of
 * its fields as a bindable property. Every property follows one pattern. The getter reads straight
 * through to Entity. The setter writes back to Entity and calls AddConditionalIsDirty only when
 * the value really differs, then raises PropertyChanged. All state lives in the wrapped entity, so
 * two view models over the same entity instance read each other's writes. The constructors differ
 * only in whether they wrap a supplied entity or a newly created one, and in the
 * isStartMarkingDirty flag handed to the base, which defaults to true when not given.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Implements a view model for the CRWMPDUnplannedBerthDetail class.
    /// </summary>
    public class CRWMPDUnplannedBerthDetailViewModel : BaseEntityWrapper<CRWMPDUnplannedBerthDetail>
    {
        /// <summary>
        /// Supplies no entity and no navigation context to the base. While Entity is null, every
        /// getter here returns null and every setter returns without storing, marking dirty or
        /// notifying.
        /// </summary>
        public CRWMPDUnplannedBerthDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CRWMPDUnplannedBerthDetailViewModel(CRWMPDUnplannedBerthDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CRWMPDUnplannedBerthDetailViewModel(CRWMPDUnplannedBerthDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CRWMPDUnplannedBerthDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CRWMPDUnplannedBerthDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CRWMPDUnplannedBerthDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Gets or sets the value of VesselId.
        /// </summary>
        public string VesselId
        {
            // Reads through to the entity on each call rather than caching. A change made directly
            // on Entity therefore shows on the next read, though no PropertyChanged is raised for
            // it.
            get { return Entity != null ? Entity.VesselId : null; }

            set
            {
                // With no entity the assignment is dropped: nothing is stored and no notification
                // is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by value, ordinally and case-sensitively.
                    // Changing "v1" to "V1" counts as a change, assigning "v1" again does not, and
                    // null and "" are treated as different values.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only on a real change, so re-assigning the current value never
                        // marks the wrapper dirty.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment while an entity is present. Moving this inside the change check
                    // would stop that refresh.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of BerthId.
        /// </summary>
        public string BerthId
        {
            // Returns null both when no entity is wrapped and when the entity's BerthId is null;
            // callers cannot tell these apart from the value alone.
            get { return Entity != null ? Entity.BerthId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of VesselName.
        /// </summary>
        public string VesselName
        {
            // VesselName is stored beside VesselId, but nothing here keeps the two consistent;
            // each is set on its own.
            get { return Entity != null ? Entity.VesselName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RankId.
        /// </summary>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RankDescription.
        /// </summary>
        public string RankDescription
        {
            // RankDescription is likewise independent of RankId; setting one never updates or
            // notifies for the other.
            get { return Entity != null ? Entity.RankDescription : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CrewId.
        /// </summary>
        public string CrewId
        {
            // CrewId follows the same rule: an exact string match, including case, skips the dirty
            // marking.
            get { return Entity != null ? Entity.CrewId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CrewForeName.
        /// </summary>
        public string CrewForeName
        {
            // Name parts are stored exactly as given; this wrapper does no trimming, combining or
            // blank checks.
            get { return Entity != null ? Entity.CrewForeName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CrewMiddleName.
        /// </summary>
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CrewSurName.
        /// </summary>
        public string CrewSurName
        {
            get { return Entity != null ? Entity.CrewSurName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of EstSignOn.
        /// </summary>
        public DateTime? EstSignOn
        {
            // The getter yields a null DateTime? when no entity is wrapped, the same as an entity
            // with no estimated sign-on.
            get { return Entity != null ? Entity.EstSignOn : null; }

            set
            {
                if (Entity != null)
                {
                    // For DateTime? values, object.Equals boxes both sides. Null versus null is
                    // equal, and null versus a date is a change. Two dates compare by their ticks,
                    // so 08:00:00 and 08:00:01 on the same day count as different.
                    if (!object.Equals(Entity.EstSignOn, value))
                    {
                        Entity.EstSignOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstSignOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DueDays.
        /// </summary>
        public int? DueDays
        {
            get { return Entity != null ? Entity.DueDays : null; }

            set
            {
                if (Entity != null)
                {
                    // A boxed null and a boxed 0 are not equal, so setting DueDays from null to 0
                    // counts as a change and reaches AddConditionalIsDirty.
                    if (!object.Equals(Entity.DueDays, value))
                    {
                        Entity.DueDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of PlanningHorizonLevel.
        /// </summary>
        public int? PlanningHorizonLevel
        {
            get { return Entity != null ? Entity.PlanningHorizonLevel : null; }

            set
            {
                if (Entity != null)
                {
                    // Any int is accepted, negatives included; no range check is applied before
                    // storing.
                    if (!object.Equals(Entity.PlanningHorizonLevel, value))
                    {
                        Entity.PlanningHorizonLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningHorizonLevel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SlotId.
        /// </summary>
        public string SlotId
        {
            get { return Entity != null ? Entity.SlotId : null; }

            set
            {
                if (Entity != null)
                {
                    // SlotId is stored on its own and is not checked against the slot dates below.
                    if (!object.Equals(Entity.SlotId, value))
                    {
                        Entity.SlotId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlotId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SlotStartDate.
        /// </summary>
        public DateTime? SlotStartDate
        {
            get { return Entity != null ? Entity.SlotStartDate : null; }

            set
            {
                if (Entity != null)
                {
                    // SlotStartDate uses the same tick-based comparison as EstSignOn, so only an
                    // identical instant or a null-to-null assignment skips the dirty marking.
                    if (!object.Equals(Entity.SlotStartDate, value))
                    {
                        Entity.SlotStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlotStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SlotEndDate.
        /// </summary>
        public DateTime? SlotEndDate
        {
            get { return Entity != null ? Entity.SlotEndDate : null; }

            set
            {
                if (Entity != null)
                {
                    // Stored independently of SlotStartDate; the setter does not compare the two
                    // dates.
                    if (!object.Equals(Entity.SlotEndDate, value))
                    {
                        Entity.SlotEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlotEndDate);
                }
            }
        }
    }
}
