using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for  - <see cref="CriticalRejectedPlanningDetail"/>.
    /// </summary>
    public class CriticalRejectedPlanningDetailViewModel : BaseEntityWrapper<CriticalRejectedPlanningDetail>
    {
        /// <summary>
        /// Gets the Crew name.
        /// </summary>
        public string CrewFullName => CrewFirstName + "," + CrewLastName;

        /// <summary>
        /// Gets or sets the value of CrewId which is mapped to <see name= "CriticalRejectedPlanningDetail.CrewId"/>.
        /// </summary>
        public string CrewId
        {
            // With no wrapped entity the getter yields null instead of throwing, so bindings can
            // evaluate before an entity is attached.
            get => Entity?.CrewId;
            set
            {
                // Without an entity the assignment is dropped entirely and no change notification
                // is raised.
                if (Entity != null)
                {
                    // The equality guard keeps an assignment of the same value from marking the
                    // record dirty.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    // Change notification is raised even when the value is unchanged, so bound
                    // controls always re-read the property.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of VesName which is mapped to <see name= "CriticalRejectedPlanningDetail.VesName"/>.
        /// </summary>
        public string VesName
        {
            get => Entity?.VesName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of NoOfDueDays which is mapped to <see name= "CriticalRejectedPlanningDetail.NoOfDueDays"/>.
        /// </summary>
        public int NoOfDueDays
        {
            // Without an entity this reads as zero, which is indistinguishable from a record with
            // zero due days.
            get => Entity?.NoOfDueDays ?? 0;
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so only a real
                    // change reaches the dirty marking.
                    if (!object.Equals(Entity.NoOfDueDays, value))
                    {
                        Entity.NoOfDueDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NoOfDueDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RankDescription which is mapped to <see name= "CriticalRejectedPlanningDetail.RankDescription"/>.
        /// </summary>
        public string RankDescription
        {
            get => Entity?.RankDescription;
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
        /// Gets or sets the value of CrewFirstName which is mapped to <see name= "CriticalRejectedPlanningDetail.CrewFirstName"/>.
        /// </summary>
        public string CrewFirstName
        {
            // CrewFullName is computed from this and CrewLastName but gets no change notification
            // of its own when either name changes.
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CrewMiddleName which is mapped to <see name= "CriticalRejectedPlanningDetail.CrewMiddleName"/>.
        /// </summary>
        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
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
        /// Gets or sets the value of CrewLastName which is mapped to <see name= "CriticalRejectedPlanningDetail.CrewLastName"/>.
        /// </summary>
        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CriticalPlanningTypeValue which is mapped to <see name= "CriticalRejectedPlanningDetail.CriticalPlanningTypeValue"/>.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Crew.CriticalPlanningType CriticalPlanningTypeValue
        {
            // Without an entity this falls back to the enum's default member, which a caller
            // cannot tell apart from a stored value.
            get => Entity?.CriticalPlanningTypeValue ?? default(EvraTo.DataServices.Shared.Enumerations.Crew.CriticalPlanningType);
            set
            {
                if (Entity != null)
                {
                    // Both sides box to the same enum type, so the comparison is by value.
                    if (!object.Equals(Entity.CriticalPlanningTypeValue, value))
                    {
                        Entity.CriticalPlanningTypeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CriticalPlanningTypeValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of PlanningTypeValue which is mapped to <see name= "CriticalRejectedPlanningDetail.PlanningTypeValue"/>.
        /// </summary>
        public int? PlanningTypeValue
        {
            // Nullable values compare by value, and null equals null, so clearing an already empty
            // field does not mark the record dirty.
            get => Entity?.PlanningTypeValue;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningTypeValue, value))
                    {
                        Entity.PlanningTypeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningTypeValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RejectReason which is mapped to <see name= "CriticalRejectedPlanningDetail.RejectReason"/>.
        /// </summary>
        public string RejectReason
        {
            get => Entity?.RejectReason;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectReason, value))
                    {
                        Entity.RejectReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RejectReason);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of PlanningCell which is mapped to <see name= "CriticalRejectedPlanningDetail.PlanningCell"/>.
        /// </summary>
        public string PlanningCell
        {
            get => Entity?.PlanningCell;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCell, value))
                    {
                        Entity.PlanningCell = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCell);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CellManager which is mapped to <see name= "CriticalRejectedPlanningDetail.CellManager"/>.
        /// </summary>
        public string CellManager
        {
            get => Entity?.CellManager;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CellManager, value))
                    {
                        Entity.CellManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CellManager);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of AssignedRecruiter which is mapped to <see name= "CriticalRejectedPlanningDetail.AssignedRecruiter"/>.
        /// </summary>
        public string AssignedRecruiter
        {
            get => Entity?.AssignedRecruiter;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignedRecruiter, value))
                    {
                        Entity.AssignedRecruiter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssignedRecruiter);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DateReceived which is mapped to <see name= "CriticalRejectedPlanningDetail.DateReceived"/>.
        /// </summary>
        public System.DateTime? DateReceived
        {
            // A null date means no date was recorded; the getter also returns null when there is
            // no entity.
            get => Entity?.DateReceived;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateReceived, value))
                    {
                        Entity.DateReceived = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateReceived);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ExactDateNeeded which is mapped to <see name= "CriticalRejectedPlanningDetail.ExactDateNeeded"/>.
        /// </summary>
        public string ExactDateNeeded
        {
            // This date is held as text, so no parsing or date validation happens here.
            get => Entity?.ExactDateNeeded;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExactDateNeeded, value))
                    {
                        Entity.ExactDateNeeded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExactDateNeeded);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of Status which is mapped to <see name= "CriticalRejectedPlanningDetail.Status"/>.
        /// </summary>
        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of USVisaRequired which is mapped to <see name= "CriticalRejectedPlanningDetail.USVisaRequired"/>.
        /// </summary>
        public bool? USVisaRequired
        {
            // The three-state flag keeps null distinct from false, both in the getter and in the
            // equality check.
            get => Entity?.USVisaRequired;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.USVisaRequired, value))
                    {
                        Entity.USVisaRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => USVisaRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of IsCritical which is mapped to <see name= "CriticalRejectedPlanningDetail.IsCritical"/>.
        /// </summary>
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of NumberOfberth which is mapped to <see name= "CriticalRejectedPlanningDetail.NumberOfberth"/>.
        /// </summary>
        public int? NumberOfberth
        {
            // Null here can mean either that no berth count was recorded or that no entity is
            // attached.
            get => Entity?.NumberOfberth;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfberth, value))
                    {
                        Entity.NumberOfberth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfberth);
                }
            }
        }
    }
}
