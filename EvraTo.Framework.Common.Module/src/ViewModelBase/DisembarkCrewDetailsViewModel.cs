using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    /// <summary>
    /// View model for  - <see cref="DisembarkCrewDetails"/>.
    /// </summary>
    public class DisembarkCrewDetailsViewModel : BaseEntityWrapper<DisembarkCrewDetails>
    {
        /// <summary>
        /// Crew FullName - 
        /// </summary>
        public string CrewFullName => $"{(CrewSurname ?? string.Empty)}, {(CrewForeName ?? string.Empty)}";

        /// <summary>
        /// Crew ContractLength
        /// </summary>
        public string CrewContractLength => !(string.IsNullOrWhiteSpace(ContractLengthUnit) || string.IsNullOrWhiteSpace(ContractLength)) ? ContractLength + " " + ContractLengthUnit : string.Empty;

        /// <summary>
        /// Gets or sets the value of CrewId which is mapped to <see name= "DisembarkCrewDetails.CrewId"/>.
        /// </summary>
        public string CrewId
        {
            // Every setter in this class follows one pattern: it is ignored with no entity, marks
            // dirty only on a real change, and always raises notification.
            get => Entity?.CrewId;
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
        /// Gets or sets the value of CrewSurname which is mapped to <see name= "DisembarkCrewDetails.CrewSurname"/>.
        /// </summary>
        public string CrewSurname
        {
            // CrewFullName puts the surname first and treats a missing part as empty, so a record
            // with no names shows as ", ".
            get => Entity?.CrewSurname;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CrewForeName which is mapped to <see name= "DisembarkCrewDetails.CrewForeName"/>.
        /// </summary>
        public string CrewForeName
        {
            get => Entity?.CrewForeName;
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
        /// Gets or sets the value of CrewPcn which is mapped to <see name= "DisembarkCrewDetails.CrewPcn"/>.
        /// </summary>
        public string CrewPcn
        {
            get => Entity?.CrewPcn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPcn, value))
                    {
                        Entity.CrewPcn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPcn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of VesselName which is mapped to <see name= "DisembarkCrewDetails.VesselName"/>.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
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
        /// Gets or sets the value of SignOffDate which is mapped to <see name= "DisembarkCrewDetails.SignOffDate"/>.
        /// </summary>
        public System.DateTime? SignOffDate
        {
            get => Entity?.SignOffDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of PortName which is mapped to <see name= "DisembarkCrewDetails.PortName"/>.
        /// </summary>
        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ContractLengthUnit which is mapped to <see name= "DisembarkCrewDetails.ContractLengthUnit"/>.
        /// </summary>
        public string ContractLengthUnit
        {
            // CrewContractLength is empty unless both this unit and ContractLength are non-blank;
            // for example "6" and "Months" give "6 Months".
            get => Entity?.ContractLengthUnit;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ContractLength which is mapped to <see name= "DisembarkCrewDetails.ContractLength"/>.
        /// </summary>
        public string ContractLength
        {
            // Contract length is kept as text and is joined to its unit without being parsed as a
            // number.
            get => Entity?.ContractLength;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DaysOnboard which is mapped to <see name= "DisembarkCrewDetails.DaysOnboard"/>.
        /// </summary>
        public string DaysOnboard
        {
            // Days on board is held as text, so it is not checked to be numeric.
            get => Entity?.DaysOnboard;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DaysOnboard, value))
                    {
                        Entity.DaysOnboard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DaysOnboard);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of Lineup which is mapped to <see name= "DisembarkCrewDetails.Lineup"/>.
        /// </summary>
        public string Lineup
        {
            get => Entity?.Lineup;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Lineup, value))
                    {
                        Entity.Lineup = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Lineup);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RankShortCode which is mapped to <see name= "DisembarkCrewDetails.RankShortCode"/>.
        /// </summary>
        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RankDescription.
        /// </summary>
        public string RankDescription
        {
            // The getter returns null when no entity is attached, like the other properties.
            get
            {
                return this.Entity?.RankDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DebriefingStatus which is mapped to <see name= "DisembarkCrewDetails.DebriefingStatus"/>.
        /// </summary>
        public string DebriefingStatus
        {
            // Blank values are replaced with "Pending" only once, at construction, and are not
            // replaced again on later sets.
            get => Entity?.DebriefingStatus;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebriefingStatus, value))
                    {
                        Entity.DebriefingStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DebriefingStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of AvailableFrom which is mapped to <see name= "DisembarkCrewDetails.AvailableFrom"/>.
        /// </summary>
        public System.DateTime? AvailableFrom
        {
            get => Entity?.AvailableFrom;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvailableFrom, value))
                    {
                        Entity.AvailableFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AvailableFrom);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of LastContactedOn which is mapped to <see name= "DisembarkCrewDetails.LastContactedOn"/>.
        /// </summary>
        public System.DateTime? LastContactedOn
        {
            get => Entity?.LastContactedOn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastContactedOn, value))
                    {
                        Entity.LastContactedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastContactedOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of LastContactedBy which is mapped to <see name= "DisembarkCrewDetails.LastContactedBy"/>.
        /// </summary>
        public string LastContactedBy
        {
            get => Entity?.LastContactedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastContactedBy, value))
                    {
                        Entity.LastContactedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastContactedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of DebriefingDate which is mapped to <see name= "DisembarkCrewDetails.DebriefingDate"/>.
        /// </summary>
        public System.DateTime? DebriefingDate
        {
            get => Entity?.DebriefingDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebriefingDate, value))
                    {
                        Entity.DebriefingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DebriefingDate);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisembarkCrewDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">Context containing view and module related data/services.</param>
        /// <param name="isStartMarkingDirty">Flag indicating whether to consider the instance to be dirty on property changed.</param>
        public DisembarkCrewDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DisembarkCrewDetails(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // This runs after the base constructor has attached a new entity, so the
            // DebriefingStatus setter actually writes through; whether the default marks the
            // record dirty depends on isStartMarkingDirty.
            this.OnInitialised();
        }

        /// <summary>
        /// Set Default debrief value pending right after initialise 
        /// </summary>
        private void OnInitialised()
        {
            // A null, empty or whitespace status becomes "Pending"; any other value is kept as it
            // is.
            DebriefingStatus = string.IsNullOrWhiteSpace(DebriefingStatus) ? "Pending" : DebriefingStatus;
        }
    }
}
