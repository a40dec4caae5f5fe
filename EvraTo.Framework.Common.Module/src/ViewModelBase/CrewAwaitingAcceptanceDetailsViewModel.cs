using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Crew Details ViewModel
    /// </summary>
    public partial class CrewAwaitingAcceptanceDetailsViewModel : BaseEntityWrapper<CrewAwaitingAcceptanceDetails>
    {
        #region Fields

        /// <summary>
        /// The selected crew coordinator is cleared when MobilisedById becomes blank and during
        /// cleanup.
        /// </summary>
        private Lookup _selectedCrewCoordinator;

        /// <summary>
        /// This is set once, at initialisation, from the last, middle and first names.
        /// </summary>
        private string _crewFullName;

        /// <summary>
        /// This is set once, at initialisation, from the contract length and unit.
        /// </summary>
        private string _contractDuration;



        #endregion

        public CrewAwaitingAcceptanceDetailsViewModel(CrewAwaitingAcceptanceDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewAwaitingAcceptanceDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">CrewAwaitingAcceptanceDetails</param>
        /// <param name="context">Navigation context</param>
        /// <param name="isStartMarkingDirty">Determine whether to start marking Dirty</param>
        /// <param name="isValidationRequired">Determine whether to start validation. There are certain cases where we need to load existing validation results from database</param>
        public CrewAwaitingAcceptanceDetailsViewModel(CrewAwaitingAcceptanceDetails entity, INavigationContext context, bool isStartMarkingDirty, bool isValidationRequired)
            : this(entity, context, isStartMarkingDirty)
        {
            // The three-argument constructor runs first, so the entity and dirty tracking are set
            // up before any rule is attached. Without this flag no rules are added, and the two
            // fields below are never checked against each other.
            if (isValidationRequired)
            {
                AddValidations();
            }
        }


        #region private methods

        /// <summary>
        /// These two rules require the readiness date and the person responsible for mobilisation
        /// to be given together, with each error reported on the field that is blank. If both are
        /// empty, or both are filled, neither rule returns a message.
        /// </summary>
        private void AddValidations()
        {
            // If MobilisedById is "X" and CrewReadyOn is null, the error appears on CrewReadyOn. A
            // MobilisedById made only of whitespace counts as empty here, so no error is raised
            // for it.
            AddPropertyValidation(() => CrewReadyOn, () =>
            {
                return !string.IsNullOrWhiteSpace(MobilisedById) && !CrewReadyOn.HasValue
                       ? "Est. Readiness date is mandatory."
                       : string.Empty;
            });

            // This rule mirrors the one above. If CrewReadyOn has a date and MobilisedById is
            // null, empty or whitespace, the error appears on MobilisedById.
            AddPropertyValidation(() => MobilisedById, () =>
            {
                return CrewReadyOn.HasValue && string.IsNullOrWhiteSpace(MobilisedById)
                      ? "Responsible for mobilisation is mandatory"
                      : string.Empty;
            });
        }

        #endregion
        /// <summary>
        /// The selection is cleared before the base cleanup runs, so any change handling tied to it
        /// fires while the base state is still in place.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedCrewCoordinator != null)
            {
                SelectedCrewCoordinator = null;
            }

            base.Cleanup();
        }





        #region Proxy Properties

        /// <summary>
        /// Gets or sets the service id.
        /// </summary>
        /// <value>
        /// The service id.
        /// </value>
        public string ServiceId
        {
            // Every getter in this region returns null when there is no entity. This keeps
            // bindings working before an entity is assigned.
            get { return Entity != null ? Entity.ServiceId : null; }
            set
            {
                // With no entity, the setter does nothing. The value is discarded, and neither the
                // dirty mark nor a change notification is raised.
                if (Entity != null)
                {
                    // Only a real change marks the view model dirty, so writing back the same
                    // value leaves the unsaved-edits state as it was.
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    // A change notification is raised even when the value is unchanged. This lets
                    // bound controls refresh after a rejected or identical write.
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew id.
        /// </summary>
        /// <value>
        /// The crew id.
        /// </value>
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel id.
        /// </summary>
        /// <value>
        /// The vessel id.
        /// </value>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank id.
        /// </summary>
        /// <value>
        /// The rank id.
        /// </value>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        /// <value>
        /// The name of the vessel.
        /// </value>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the first name of the crew.
        /// </summary>
        /// <value>
        /// The first name of the crew.
        /// </value>
        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the middle name of the crew.
        /// </summary>
        /// <value>
        /// The middle name of the crew.
        /// </value>
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last name of the crew.
        /// </summary>
        /// <value>
        /// The last name of the crew.
        /// </value>
        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank description.
        /// </summary>
        /// <value>
        /// The rank description.
        /// </value>
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        /// <value>
        /// The rank.
        /// </value>
        public string Rank
        {
            get { return Entity != null ? Entity.Rank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew pool description.
        /// </summary>
        /// <value>
        /// The crew pool description.
        /// </value>
        public string CrewPoolDescription
        {
            get { return Entity != null ? Entity.CrewPoolDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew pool manager.
        /// </summary>
        /// <value>
        /// The crew pool manager.
        /// </value>
        public string CrewPoolManager
        {
            get { return Entity != null ? Entity.CrewPoolManager : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPoolManager, value))
                    {
                        Entity.CrewPoolManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolManager);
                }
            }
        }

        /// <summary>
        /// Gets or sets the contract updated by.
        /// </summary>
        /// <value>
        /// The contract updated by.
        /// </value>
        public string ContractUpdatedBy
        {
            get { return Entity != null ? Entity.ContractUpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractUpdatedBy, value))
                    {
                        Entity.ContractUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the contract updated on.
        /// </summary>
        /// <value>
        /// The contract updated on.
        /// </value>
        public DateTime? ContractUpdatedOn
        {
            // The nullable cast is needed so both branches of the conditional have the same type.
            // A missing entity then yields null rather than a default date.
            get { return Entity != null ? Entity.ContractUpdatedOn : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals on nullable dates compares their values, so null against null counts
                    // as no change, and so do two equal dates.
                    if (!Equals(Entity.ContractUpdatedOn, value))
                    {
                        Entity.ContractUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the lineup.
        /// </summary>
        /// <value>
        /// The name of the lineup.
        /// </value>
        public string LineupName
        {
            get { return Entity != null ? Entity.LineupName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew ready on.
        /// </summary>
        /// <value>
        /// The crew ready on.
        /// </value>
        public DateTime? CrewReadyOn
        {
            get { return Entity != null ? Entity.CrewReadyOn : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewReadyOn, value))
                    {
                        // Changing the readiness date can change the result of both paired rules,
                        // not only the rule on this field.
                        Entity.CrewReadyOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewReadyOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the estimated sign on date.
        /// </summary>
        /// <value>
        /// The estimated sign on date.
        /// </value>
        public DateTime? EstimatedSignOnDate
        {
            get { return Entity != null ? Entity.EstimatedSignOnDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedSignOnDate, value))
                    {
                        Entity.EstimatedSignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedSignOnDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the length of the contract.
        /// </summary>
        /// <value>
        /// The length of the contract.
        /// </value>
        public int? ContractLength
        {
            // A missing entity yields null here, not zero. This is what turns the contract
            // duration text into just the unit.
            get { return Entity != null ? Entity.ContractLength : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        /// <summary>
        /// Gets or sets the length of the contract unit.
        /// </summary>
        /// <value>
        /// The length of the contract unit.
        /// </value>
        public string ContractLengthUnit
        {
            get { return Entity != null ? Entity.ContractLengthUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        /// <summary>
        /// Gets or sets the mobilised by id.
        /// </summary>
        /// <value>
        /// The mobilised by id.
        /// </value>
        public string MobilisedById
        {
            get { return Entity != null ? Entity.MobilisedById : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilisedById, value))
                    {
                        // This value feeds both paired rules and also controls whether the crew
                        // coordinator selection is kept.
                        Entity.MobilisedById = value;
                        AddConditionalIsDirty();
                        // This runs only when the id actually changes, and after the dirty mark.
                        // Setting the same value again leaves the selected coordinator as it is.
                        OnMobilisedByIdChanged();
                    }
                    RaisePropertyChanged(() => MobilisedById);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PCN.
        /// </summary>
        /// <value>
        /// The PCN.
        /// </value>
        public string PCN
        {
            get { return Entity != null ? Entity.PCN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ext id.
        /// </summary>
        /// <value>
        /// The ext id.
        /// </value>
        public string ExtId
        {
            get { return Entity != null ? Entity.ExtId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExtId, value))
                    {
                        Entity.ExtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExtId);
                }
            }
        }





        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewAwaitingAcceptanceDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="isStartMarkingDirty">Determine whether to start marking Dirty</param>
        public CrewAwaitingAcceptanceDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAwaitingAcceptanceDetails(), context, true, isStartMarkingDirty, true)
        {
            // The entity here is a freshly created one, so the display values usually start out
            // empty or blank.
            OnInitialised();
        }

        #region Private methods
        /// <summary>
        /// Both display values are computed once, from the entity as it stands at this point. The
        /// name and contract-length setters do not refresh them.
        /// </summary>
        private void OnInitialised()
        {
            // The full name is built only when both last and first names are non-blank; otherwise
            // it is an empty string. The middle name is inserted as it is. For example, "Smith",
            // null and "Ann" give "Smith,  Ann", with two spaces.
            CrewFullName = !(string.IsNullOrWhiteSpace(CrewLastName) || string.IsNullOrWhiteSpace(CrewFirstName)) ?
                CrewLastName + ", " + CrewMiddleName + " " + CrewFirstName : "";
            // A null ContractLength becomes an empty string, so the result is " " followed by the
            // unit. For example, 6 and "Months" give "6 Months", while null and "Months" give "
            // Months".
            ContractDuration = ContractLength.ToString() + " " + ContractLengthUnit;

        }

        /// <summary>
        /// A blank id means no one is responsible for mobilisation, so the selected coordinator is
        /// dropped to match. A non-blank id leaves the current selection untouched.
        /// </summary>
        private void OnMobilisedByIdChanged()
        {
            if (string.IsNullOrWhiteSpace(MobilisedById))
            {
                SelectedCrewCoordinator = null;
            }
        }
        #endregion

        public Lookup SelectedCrewCoordinator
        {
            get { return _selectedCrewCoordinator; }
            set
            {
                _selectedCrewCoordinator = value;
                RaisePropertyChanged(() => SelectedCrewCoordinator);
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public string ContractDuration
        {
            get { return _contractDuration; }
            set
            {
                _contractDuration = value;
                RaisePropertyChanged(() => ContractDuration);
            }
        }
    }

}
