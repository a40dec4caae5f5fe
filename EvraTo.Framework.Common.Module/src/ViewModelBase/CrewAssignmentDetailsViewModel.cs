/*
 * Wraps a CrewAssignmentDetails entity as a bindable view model. Each assignment field (vessel,
 * crew, service, rank, status and service dates) becomes a property that reads from and writes
 * straight through to the wrapped entity. Every setter follows one pattern: it does nothing while
 * no entity is wrapped, it writes and calls AddConditionalIsDirty only when the value actually
 * differs, and it then raises a change notification for that property. The class keeps no state
 * beyond what BaseEntityWrapper holds, so the entity is the only place any of these values live.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// BaseEntityWrapper supplies Entity, AddConditionalIsDirty and RaisePropertyChanged, which
    /// every property below relies on.
    /// </summary>
    public class CrewAssignmentDetailsViewModel : BaseEntityWrapper<CrewAssignmentDetails>
    {
        public string VesselId
        {
            get
            {
                // Returns null rather than throwing when no entity is wrapped.
                return Entity?.VesselId;
            }

            set
            {
                // With no entity the assigned value is discarded and no notification is raised, so
                // a value set before an entity exists is lost.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // setting "V1" over "V1" neither writes nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was unchanged, so bound
                    // controls refresh on every set while an entity is present.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern as VesselId, as are the remaining string properties.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string CrewServiceId
        {
            get
            {
                return Entity?.CrewServiceId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceId, value))
                    {
                        this.Entity.CrewServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string AssignmentDescription
        {
            get
            {
                return Entity?.AssignmentDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignmentDescription, value))
                    {
                        this.Entity.AssignmentDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssignmentDescription);
                }
            }
        }
        public string CrewRankShortCode
        {
            get
            {
                return Entity?.CrewRankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankShortCode, value))
                    {
                        this.Entity.CrewRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRankShortCode);
                }
            }
        }
        public string StatusShortCode
        {
            get
            {
                return Entity?.StatusShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        /// <summary>
        /// For the nullable dates object.Equals compares the boxed values, so two equal dates or
        /// two nulls count as unchanged, while null against a date counts as a change.
        /// </summary>
        public DateTime? ServiceStartDate
        {
            get
            {
                return Entity?.ServiceStartDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceStartDate, value))
                    {
                        this.Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }
        /// <summary>
        /// Stored independently of ServiceStartDate; this setter does not compare the two dates.
        /// </summary>
        public DateTime? ServiceEndDate
        {
            get
            {
                return Entity?.ServiceEndDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceEndDate, value))
                    {
                        this.Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        /// <summary>
        /// Hands the entity and navigation context to BaseEntityWrapper together with three fixed
        /// flags whose meaning is defined there; nothing else is set up.
        /// </summary>
        public CrewAssignmentDetailsViewModel(CrewAssignmentDetails entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base, so the wrapped entity is whatever BaseEntityWrapper's
        /// parameterless constructor leaves; while that is null, every getter returns null and
        /// every setter does nothing.
        /// </summary>
        public CrewAssignmentDetailsViewModel()
        {
        }
    }
}
