/*
 * Wraps a crew planning details entity for data binding. Almost every public property reads and
 * writes straight through to the entity, calls AddConditionalIsDirty only on a real change, and
 * then raises a change notification. Construction ends in OnInitialised, which derives display
 * values once from the entity data: full name, contract duration, wage-scale label, line-up flag,
 * three travel flags and the planning status code. Mobilisation notes follow an edit cycle:
 * EditMobilisationNotes takes a snapshot, edits may switch edit mode on, CanSaveMobilisationNotes
 * gates the save command, and SaveMobilisationNotes raises OnSaveMobilisationNotesRequested and
 * resets the state. Commands are created lazily and open the wage-contract dialog or the vessel
 * line-up tab, and the four-argument constructor can add mutual readiness and owner validation
 * rules.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPlanningDetailsViewModel : BaseEntityWrapper<CrewPlanningDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPlanningDetailsViewModel(CrewPlanningDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPlanningDetailsViewModel(CrewPlanningDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Derived values are built only after the base constructor has run, so OnInitialised
            // reads the wrapped entity through the pass-through properties. The two- and
            // four-argument constructors for existing entities also reach this call through
            // chaining.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewPlanningDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Private Fields
        /// <summary>
        /// Set to true by OnMobilisationNotesChanged and cleared only by SaveMobilisationNotes.
        /// While it is true, CanSaveMobilisationNotes returns true on its own.
        /// </summary>
        private bool _isInEditMode;
        /// <summary>
        /// Snapshot of the notes taken by EditMobilisationNotes and reset to null after a save. It
        /// is compared with the live text to decide both edit mode and whether saving is allowed.
        /// </summary>
        private string _mobilisationNotes;

        /// <summary>
        /// Raised with the service id and the notes when edited mobilisation notes are saved.
        /// </summary>
        public event Action<string, string> OnSaveMobilisationNotesRequested;
        /// <summary>
        /// Backing value for IsStatusVisible. SetStatusVisibility computes it once, and
        /// PlanningDetailsStatus reads it to choose which code to show.
        /// </summary>
        private bool _isStatusVisible;
        /// <summary>
        /// Holds the code chosen by SetPlanningStatusShortCode. It keeps its previous value when
        /// the planning status id matches no branch.
        /// </summary>
        private string _planningStatusShortCode;
        /// <summary>
        /// Written in the same branch as the short code, so the two always come from the same
        /// matched status.
        /// </summary>
        private string _planningStatusDescription;
        /// <summary>
        /// Coordinator selection held only in this wrapper. It is cleared when MobilisedById
        /// becomes blank and again in Cleanup.
        /// </summary>
        private Lookup _selectedCrewCoordinator;
        /// <summary>
        /// Computed full name written by OnInitialised. Its setter does not touch the entity, so it
        /// never marks the wrapper dirty.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Contract length and unit joined with a single space, built once in OnInitialised.
        /// </summary>
        private string _contractDuration;
        /// <summary>
        /// Mobilisation cell selection held only in this wrapper and cleared in Cleanup.
        /// </summary>
        private Lookup _selectedMobilisationCell;
        /// <summary>
        /// Travel time that UpdateOnboardTravelDetails builds from minutes. It stays null until
        /// that method receives a non-null value.
        /// </summary>
        private TimeSpan? _onboardTravelTime;
        /// <summary>
        /// The three travel display flags are computed together in OnInitialised, and
        /// FlightStatusFormat reads them in a fixed order.
        /// </summary>
        private bool _canShowOnboardTravelStatus;
        private bool _canShowOnboardTravelCancelled;
        private bool _canShowOnboardTravelConfirmed;
        /// <summary>
        /// Each command field starts null and is filled on the first read of the matching command
        /// property.
        /// </summary>
        private RelayCommand _navigateLineupCommand;
        private RelayCommand _createWagesContractCommand;
        private bool _isLineUpPresent;
        /// <summary>
        /// Also created lazily. RaiseCommandChanges reads the property rather than the field, so
        /// the save command exists after the first notes change or edit.
        /// </summary>
        private RelayCommand _saveMobilisationNotesCommand;
        private RelayCommand _editMobilisationNotesCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// VesselId is copied into the wage-contract model by CreateWagesContract and passed first
        /// to the line-up navigation. Both actions use whatever the entity holds at the moment they
        /// run.
        /// </summary>
        public string VesselId
        {
            // The null-conditional makes the getter return null instead of throwing when no entity
            // is wrapped. The reference-typed and nullable properties below read the same way.
            get { return Entity?.VesselId; }
            set
            {
                // With no entity the write is dropped silently. Because this return comes first,
                // no change notification is raised either.
                if (Entity == null) return;

                // object.Equals treats two nulls as equal and compares strings by value, so
                // assigning identical text does not count as a change.
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    // Dirty marking happens only inside the change branch, so assigning the
                    // current value again never calls it.
                    AddConditionalIsDirty();
                }

                // The notification is raised even when the value did not change, so bindings
                // refresh on every assignment that gets past the entity check.
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Passed as the vessel name argument to the line-up tab navigation. The line-up command
        /// reads it when it executes, not when it is created.
        /// </summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Handed to OnSaveMobilisationNotesRequested as the first argument and copied into the
        /// wage-contract model. A null id is passed on unchanged.
        /// </summary>
        public string ServiceId
        {
            get { return Entity?.ServiceId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ServiceId, value))
                {
                    Entity.ServiceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceId);
            }
        }

        public string AssignmentId
        {
            get { return Entity?.AssignmentId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.AssignmentId, value))
                {
                    Entity.AssignmentId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AssignmentId);
            }
        }

        public string BerthId
        {
            get { return Entity?.BerthId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.BerthId, value))
                {
                    Entity.BerthId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BerthId);
            }
        }

        /// <summary>
        /// Copied into the wage-contract model that CreateWagesContract builds.
        /// </summary>
        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewId);
            }
        }

        public string CrewAssignedStatusId
        {
            get { return Entity?.CrewAssignedStatusId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewAssignedStatusId, value))
                {
                    Entity.CrewAssignedStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewAssignedStatusId);
            }
        }

        /// <summary>
        /// One of the two names that must be non-blank for OnInitialised to build CrewFullName. It
        /// is placed last in that text.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity?.CrewFirstName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewFirstName, value))
                {
                    Entity.CrewFirstName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewFirstName);
            }
        }

        /// <summary>
        /// Not required for CrewFullName. Example: first "Ann", middle "Lee" and last "Smith" give
        /// "Smith, Lee Ann".
        /// </summary>
        public string CrewMiddleName
        {
            get { return Entity?.CrewMiddleName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewMiddleName, value))
                {
                    Entity.CrewMiddleName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewMiddleName);
            }
        }

        /// <summary>
        /// Comes first in CrewFullName, followed by a comma and a space. A whitespace-only last
        /// name yields an empty full name.
        /// </summary>
        public string CrewLastName
        {
            get { return Entity?.CrewLastName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewLastName, value))
                {
                    Entity.CrewLastName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewLastName);
            }
        }

        public string Nationality
        {
            get { return Entity?.Nationality; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.Nationality, value))
                {
                    Entity.Nationality = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Nationality);
            }
        }

        /// <summary>
        /// For nullable dates, object.Equals boxes both sides. Two nulls are equal, and two dates
        /// are equal when their ticks match, whatever their DateTimeKind.
        /// </summary>
        public DateTime? NANExpiryDate
        {
            get { return Entity?.NANExpiryDate; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.NANExpiryDate, value))
                {
                    Entity.NANExpiryDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NANExpiryDate);
            }
        }

        /// <summary>
        /// Feeds ContractDuration and the wage-contract model. Example: 12 with unit "Months" gives
        /// "12 Months", and a null length becomes 0 in the wage model.
        /// </summary>
        public int? ContractLength
        {
            get { return Entity?.ContractLength; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractLength, value))
                {
                    Entity.ContractLength = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractLength);
            }

        }

        /// <summary>
        /// Copied unchanged into the wage-contract model. Example: length 6 with a null unit gives
        /// a ContractDuration of "6 " with a trailing space.
        /// </summary>
        public string ContractLengthUnit
        {
            get { return Entity?.ContractLengthUnit; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractLengthUnit, value))
                {
                    Entity.ContractLengthUnit = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractLengthUnit);
            }
        }

        /// <summary>
        /// Becomes StartDate of the wage-contract model, including when it is null.
        /// </summary>
        public DateTime? ContractStartDate
        {
            get { return Entity?.ContractStartDate; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractStartDate, value))
                {
                    Entity.ContractStartDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractStartDate);
            }
        }

        public DateTime? EstimatedSignOnDate
        {
            get { return Entity?.EstimatedSignOnDate; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.EstimatedSignOnDate, value))
                {
                    Entity.EstimatedSignOnDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EstimatedSignOnDate);
            }
        }

        public string Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.Rank, value))
                {
                    Entity.Rank = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Rank);
            }
        }

        public string CrewEmailId
        {
            get { return Entity?.CrewEmailId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewEmailId, value))
                {
                    Entity.CrewEmailId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewEmailId);
            }
        }

        public string CrewPhoneNumber
        {
            get { return Entity?.CrewPhoneNumber; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewPhoneNumber, value))
                {
                    Entity.CrewPhoneNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewPhoneNumber);
            }
        }

        public string CrewMobileNumber
        {
            get { return Entity?.CrewMobileNumber; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewMobileNumber, value))
                {
                    Entity.CrewMobileNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewMobileNumber);
            }
        }

        public string CrewCurrentStatus
        {
            get { return Entity?.CrewCurrentStatus; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewCurrentStatus, value))
                {
                    Entity.CrewCurrentStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewCurrentStatus);
            }
        }

        public string ContractType
        {
            get { return Entity?.ContractType; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractType, value))
                {
                    Entity.ContractType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractType);
            }
        }

        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CompanyName, value))
                {
                    Entity.CompanyName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CompanyName);
            }
        }

        /// <summary>
        /// Nullable ints compare through object.Equals with null and 0 as different values, so
        /// changing null to 0 counts as a change and is marked dirty.
        /// </summary>
        public int? NoOfDueDays
        {
            get { return Entity?.NoOfDueDays; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.NoOfDueDays, value))
                {
                    Entity.NoOfDueDays = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NoOfDueDays);
            }

        }

        /// <summary>
        /// With no entity the getter falls back to false through ??, so bindings never see null for
        /// this flag.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity?.IsCritical ?? false; }
            set
            {
                if (Entity == null) return;

                // The bool is boxed for object.Equals, which compares the two values, so setting
                // true over true only raises the notification.
                if (!object.Equals(Entity.IsCritical, value))
                {
                    Entity.IsCritical = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCritical);
            }
        }

        public string PersonalCompanyNumber
        {
            get { return Entity?.PersonalCompanyNumber; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.PersonalCompanyNumber, value))
                {
                    Entity.PersonalCompanyNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PersonalCompanyNumber);
            }
        }

        public int? NANAwaitingType
        {
            get { return Entity?.NANAwaitingType; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.NANAwaitingType, value))
                {
                    Entity.NANAwaitingType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NANAwaitingType);
            }
        }

        public string PlanningHorizonLevel
        {
            get { return Entity?.PlanningHorizonLevel; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.PlanningHorizonLevel, value))
                {
                    Entity.PlanningHorizonLevel = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PlanningHorizonLevel);
            }
        }

        public string ContractCreatedBy
        {
            get { return Entity?.ContractCreatedBy; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractCreatedBy, value))
                {
                    Entity.ContractCreatedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractCreatedBy);
            }
        }

        public DateTime? ContractCreatedOn
        {
            get { return Entity?.ContractCreatedOn; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractCreatedOn, value))
                {
                    Entity.ContractCreatedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractCreatedOn);
            }
        }

        public string ContractUpdatedBy
        {
            get { return Entity?.ContractUpdatedBy; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractUpdatedBy, value))
                {
                    Entity.ContractUpdatedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractUpdatedBy);
            }
        }

        public DateTime? ContractUpdatedOn
        {
            get { return Entity?.ContractUpdatedOn; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractUpdatedOn, value))
                {
                    Entity.ContractUpdatedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractUpdatedOn);
            }
        }

        public string ContractSigningManager
        {
            get { return Entity?.ContractSigningManager; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractSigningManager, value))
                {
                    Entity.ContractSigningManager = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractSigningManager);
            }
        }

        public string CrewPoolDescription
        {
            get { return Entity?.CrewPoolDescription; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewPoolDescription, value))
                {
                    Entity.CrewPoolDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewPoolDescription);
            }
        }

        public string CrewPoolManager
        {
            get { return Entity?.CrewPoolManager; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewPoolManager, value))
                {
                    Entity.CrewPoolManager = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewPoolManager);
            }
        }

        public DateTime? CrewAssignedStatusDate
        {
            get { return Entity?.CrewAssignedStatusDate; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewAssignedStatusDate, value))
                {
                    Entity.CrewAssignedStatusDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewAssignedStatusDate);
            }
        }

        /// <summary>
        /// IsLineUpPresent is derived from this name with IsNullOrWhiteSpace, so a name of only
        /// spaces is treated the same as null.
        /// </summary>
        public string LineUpName
        {
            get { return Entity?.LineUpName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.LineUpName, value))
                {
                    Entity.LineUpName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineUpName);
            }
        }


        public DateTime? NANResponseDate
        {
            get { return Entity?.NANResponseDate; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.NANResponseDate, value))
                {
                    Entity.NANResponseDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NANResponseDate);
            }
        }

        public string ExtId
        {
            get { return Entity?.ExtId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ExtId, value))
                {
                    Entity.ExtId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ExtId);
            }
        }

        /// <summary>
        /// Both validation rules read this id, and a change to a blank id clears
        /// SelectedCrewCoordinator. Example: "M1" to "" clears the selection, while "" to "" never
        /// reaches the handler.
        /// </summary>
        public string MobilisedById
        {
            get { return Entity?.MobilisedById; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.MobilisedById, value))
                {
                    // The entity is updated before OnMobilisedByIdChanged runs, so that method
                    // reads the new id.
                    Entity.MobilisedById = value;
                    AddConditionalIsDirty();
                    // Runs only when the id actually changes, so setting the same value again
                    // never clears the coordinator.
                    OnMobilisedByIdChanged();
                }

                RaisePropertyChanged(() => MobilisedById);
            }
        }

        /// <summary>
        /// Display counterpart of MobilisedById. Changing it does not run OnMobilisedByIdChanged,
        /// so the coordinator selection stays as it is.
        /// </summary>
        public string MobilisedBy
        {
            get { return Entity?.MobilisedBy; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.MobilisedBy, value))
                {
                    Entity.MobilisedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MobilisedBy);
            }
        }

        public string MobilisationAcceptedById
        {
            get { return Entity?.MobilisationAcceptedById; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.MobilisationAcceptedById, value))
                {
                    Entity.MobilisationAcceptedById = value;
                    AddConditionalIsDirty();
                }


                RaisePropertyChanged(() => MobilisationAcceptedById);
            }
        }

        public string MobilisationAcceptedBy
        {
            get { return Entity?.MobilisationAcceptedBy; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.MobilisationAcceptedBy, value))
                {
                    Entity.MobilisationAcceptedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MobilisationAcceptedBy);
            }
        }

        public DateTime? MobilisationAcceptedOn
        {
            get { return Entity?.MobilisationAcceptedOn; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.MobilisationAcceptedOn, value))
                {
                    Entity.MobilisationAcceptedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MobilisationAcceptedOn);
            }
        }

        /// <summary>
        /// A separate date from CrewReadyOn. The readiness validation rule reads CrewReadyOn, not
        /// this property.
        /// </summary>
        public DateTime? EstimatedReadiness
        {
            get { return Entity?.EstimatedReadiness; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.EstimatedReadiness, value))
                {
                    Entity.EstimatedReadiness = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EstimatedReadiness);
            }
        }

        public string CrewCoordinatorName
        {
            get { return Entity?.CrewCoordinatorName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewCoordinatorName, value))
                {
                    Entity.CrewCoordinatorName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewCoordinatorName);
            }
        }

        public string ApprovedBy
        {
            get { return Entity?.ApprovedBy; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ApprovedBy, value))
                {
                    Entity.ApprovedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ApprovedBy);
            }
        }

        public string NANAcceptedBy
        {
            get { return Entity?.NANAcceptedBy; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.NANAcceptedBy, value))
                {
                    Entity.NANAcceptedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NANAcceptedBy);
            }
        }

        /// <summary>
        /// The readiness rule requires this date whenever MobilisedById is non-blank. The owner
        /// rule requires an owner whenever this date has a value.
        /// </summary>
        public DateTime? CrewReadyOn
        {
            get { return Entity?.CrewReadyOn; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewReadyOn, value))
                {
                    Entity.CrewReadyOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewReadyOn);
            }
        }

        public string ReleasedById
        {
            get { return Entity?.ReleasedById; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ReleasedById, value))
                {
                    Entity.ReleasedById = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReleasedById);
            }
        }

        public string ReleasedBy
        {
            get { return Entity?.ReleasedBy; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ReleasedBy, value))
                {
                    Entity.ReleasedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReleasedBy);
            }
        }

        public DateTime? ReleasedOn
        {
            get { return Entity?.ReleasedOn; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ReleasedOn, value))
                {
                    Entity.ReleasedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReleasedOn);
            }
        }

        public string ReleasedReasonNote
        {
            get { return Entity?.ReleasedReasonNote; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ReleasedReasonNote, value))
                {
                    Entity.ReleasedReasonNote = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReleasedReasonNote);
            }
        }

        public string ReleasedSubStatus
        {
            get { return Entity?.ReleasedSubStatus; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ReleasedSubStatus, value))
                {
                    Entity.ReleasedSubStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReleasedSubStatus);
            }
        }

        public string AcknowledgeById
        {
            get { return Entity?.AcknowledgeById; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.AcknowledgeById, value))
                {
                    Entity.AcknowledgeById = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AcknowledgeById);
            }
        }

        public string AcknowledgeBy
        {
            get { return Entity?.AcknowledgeBy; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.AcknowledgeBy, value))
                {
                    Entity.AcknowledgeBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AcknowledgeBy);
            }
        }

        public DateTime? AcknowledgeOn
        {
            get { return Entity?.AcknowledgeOn; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.AcknowledgeOn, value))
                {
                    Entity.AcknowledgeOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AcknowledgeOn);
            }
        }

        /// <summary>
        /// Nullable flag, so unlike IsCritical it reads null rather than false when no entity is
        /// wrapped. Null, false and true are three distinct values for the change test.
        /// </summary>
        public bool? IsAcknowledge
        {
            get { return Entity?.IsAcknowledge; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.IsAcknowledge, value))
                {
                    Entity.IsAcknowledge = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsAcknowledge);
            }
        }

        public string CphId
        {
            get { return Entity?.CphId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CphId, value))
                {
                    Entity.CphId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CphId);
            }
        }

        /// <summary>
        /// Copied into the wage-contract model as its contract id.
        /// </summary>
        public string CrewContractId
        {
            get { return Entity?.CrewContractId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewContractId, value))
                {
                    Entity.CrewContractId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewContractId);
            }
        }

        /// <summary>
        /// Decides the wage-scale label at initialisation. Example: "W1" gives "Edit Wage Scale",
        /// while null, empty or whitespace gives "Assign Wage Scale".
        /// </summary>
        public string CrewWageId
        {
            get { return Entity?.CrewWageId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewWageId, value))
                {
                    Entity.CrewWageId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewWageId);
            }
        }

        /// <summary>
        /// OnInitialised writes this label straight into the entity. Assigning it through this
        /// setter instead marks the wrapper dirty whenever the text differs.
        /// </summary>
        public string CrewWageName
        {
            get { return Entity?.CrewWageName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrewWageName, value))
                {
                    Entity.CrewWageName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewWageName);
            }
        }

        /// <summary>
        /// PlanningDetailsStatus shows this code whenever the service is not PartialAssigned.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.StatusShortCode, value))
                {
                    Entity.StatusShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        /// <summary>
        /// Non-nullable int, so ?? 0 makes it read 0 when no entity is wrapped. SetStatusVisibility
        /// compares it with the parsed PartialAssigned key.
        /// </summary>
        public int ServiceActiveStatusId
        {
            get { return Entity?.ServiceActiveStatusId ?? 0; }
            set
            {
                if (Entity == null) return;

                // Boxed ints compare by value, so assigning 5 over 5 is not treated as a change.
                if (!object.Equals(Entity.ServiceActiveStatusId, value))
                {
                    Entity.ServiceActiveStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceActiveStatusId);
            }
        }

        /// <summary>
        /// SetPlanningStatusShortCode maps this id to PlanningStatusShortCode and
        /// PlanningStatusDescription. That public method has to be called again after a change for
        /// the codes to follow.
        /// </summary>
        public string PlanningStatusId
        {
            get { return Entity?.PlanningStatusId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.PlanningStatusId, value))
                {
                    Entity.PlanningStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PlanningStatusId);
            }
        }

        /// <summary>
        /// Copied to IsPermanentContract of the wage-contract model, and reads false when no entity
        /// is wrapped.
        /// </summary>
        public bool IsContractTypePermanent
        {
            get { return Entity?.IsContractTypePermanent ?? false; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.IsContractTypePermanent, value))
                {
                    Entity.IsContractTypePermanent = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsContractTypePermanent);
            }
        }

        public string ChecklistId
        {
            get { return Entity?.ChecklistId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ChecklistId, value))
                {
                    Entity.ChecklistId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChecklistId);
            }
        }

        public string ChecklistStatusId
        {
            get { return Entity?.ChecklistStatusId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ChecklistStatusId, value))
                {
                    Entity.ChecklistStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChecklistStatusId);
            }
        }

        public string ChecklistStatusDesc
        {
            get { return Entity?.ChecklistStatusDesc; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ChecklistStatusDesc, value))
                {
                    Entity.ChecklistStatusDesc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChecklistStatusDesc);
            }
        }

        public string ChecklistStatusShortCode
        {
            get { return Entity?.ChecklistStatusShortCode; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ChecklistStatusShortCode, value))
                {
                    Entity.ChecklistStatusShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChecklistStatusShortCode);
            }
        }

        public string ChecklistStatusColorCode
        {
            get { return Entity?.ChecklistStatusColorCode; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ChecklistStatusColorCode, value))
                {
                    Entity.ChecklistStatusColorCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChecklistStatusColorCode);
            }
        }

        /// <summary>
        /// Passed as the line-up id to the navigation, null included.
        /// </summary>
        public string LineUpId
        {
            get { return Entity?.LineUpId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.LineUpId, value))
                {
                    Entity.LineUpId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineUpId);
            }
        }

        public DateTime? LineupDate
        {
            get { return Entity?.LineupDate; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.LineupDate, value))
                {
                    Entity.LineupDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineupDate);
            }
        }

        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.PortName, value))
                {
                    Entity.PortName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PortName);
            }
        }

        public string TravelBookingRef
        {
            get { return Entity?.TravelBookingRef; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.TravelBookingRef, value))
                {
                    Entity.TravelBookingRef = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TravelBookingRef);
            }
        }

        /// <summary>
        /// Separate from MobilisationNotes. Changing it does not touch the snapshot, edit mode or
        /// the save command.
        /// </summary>
        public string Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.Notes, value))
                {
                    Entity.Notes = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Notes);
            }
        }

        public DateTime? RelieverTravelDepartureDate
        {
            get { return Entity?.RelieverTravelDepartureDate; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.RelieverTravelDepartureDate, value))
                {
                    Entity.RelieverTravelDepartureDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RelieverTravelDepartureDate);
            }
        }

        /// <summary>
        /// UpdateOnboardTravelDetails writes here through this setter, so a new formatted value
        /// marks the wrapper dirty just like a user edit.
        /// </summary>
        public string OnboardTravelTimeFormatted
        {
            get { return Entity?.OnboardTravelTimeFormatted; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelTimeFormatted, value))
                {
                    Entity.OnboardTravelTimeFormatted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelTimeFormatted);
            }
        }

        public string OnboardAirportCodes
        {
            get { return Entity?.OnboardAirportCodes; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardAirportCodes, value))
                {
                    Entity.OnboardAirportCodes = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardAirportCodes);
            }
        }

        public string OnboardAirportCodesDesc
        {
            get { return Entity?.OnboardAirportCodesDesc; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardAirportCodesDesc, value))
                {
                    Entity.OnboardAirportCodesDesc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardAirportCodesDesc);
            }
        }

        /// <summary>
        /// Shown by FlightStatusFormat only while CanShowOnboardTravelStatus is true. Example:
        /// provider 30 with onboard status 10 and no flight details shows this text.
        /// </summary>
        public string OnBoardTravelStatusDescription
        {
            get { return Entity?.OnBoardTravelStatusDescription; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnBoardTravelStatusDescription, value))
                {
                    Entity.OnBoardTravelStatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnBoardTravelStatusDescription);
            }
        }

        public string OnBoardTravelStatusShortCode
        {
            get { return Entity?.OnBoardTravelStatusShortCode; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnBoardTravelStatusShortCode, value))
                {
                    Entity.OnBoardTravelStatusShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnBoardTravelStatusShortCode);
            }
        }

        public string OnboardTravelStausBgColorCode
        {
            get { return Entity?.OnboardTravelStausBgColorCode; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelStausBgColorCode, value))
                {
                    Entity.OnboardTravelStausBgColorCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelStausBgColorCode);
            }
        }

        /// <summary>
        /// Example: provider 20 with no flight details leaves confirmed and status both false, so
        /// cancelled is true and FlightStatusFormat gives "x".
        /// </summary>
        public int? OnboardTravelProviderId
        {
            get { return Entity?.OnboardTravelProviderId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelProviderId, value))
                {
                    Entity.OnboardTravelProviderId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelProviderId);
            }
        }

        public string OnboardTravelProviderDesc
        {
            get { return Entity?.OnboardTravelProviderDesc; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelProviderDesc, value))
                {
                    Entity.OnboardTravelProviderDesc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelProviderDesc);
            }
        }

        public string OnboardTravelProviderColorCode
        {
            get { return Entity?.OnboardTravelProviderColorCode; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelProviderColorCode, value))
                {
                    Entity.OnboardTravelProviderColorCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelProviderColorCode);
            }
        }

        public string OnboardTravelProviderShortCode
        {
            get { return Entity?.OnboardTravelProviderShortCode; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelProviderShortCode, value))
                {
                    Entity.OnboardTravelProviderShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelProviderShortCode);
            }
        }

        public string TriFrom
        {
            get { return Entity?.TriFrom; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.TriFrom, value))
                {
                    Entity.TriFrom = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TriFrom);
            }
        }

        public string TriTo
        {
            get { return Entity?.TriTo; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.TriTo, value))
                {
                    Entity.TriTo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TriTo);
            }
        }

        /// <summary>
        /// When this is true, the confirmed flag is set whatever the provider or status, so
        /// FlightStatusFormat gives "✓".
        /// </summary>
        public bool IsOnboardCrewHasFlightDetails
        {
            get { return Entity?.IsOnboardCrewHasFlightDetails ?? false; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.IsOnboardCrewHasFlightDetails, value))
                {
                    Entity.IsOnboardCrewHasFlightDetails = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsOnboardCrewHasFlightDetails);
            }
        }

        /// <summary>
        /// Example: provider 30 with onboard status 30 sets the confirmed flag even without flight
        /// details.
        /// </summary>
        public int? OnboardStatusId
        {
            get { return Entity?.OnboardStatusId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardStatusId, value))
                {
                    Entity.OnboardStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardStatusId);
            }
        }

        public string TriId
        {
            get { return Entity?.TriId; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.TriId, value))
                {
                    Entity.TriId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TriId);
            }
        }

        public bool? IsBerthExpired
        {
            get { return Entity?.IsBerthExpired; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.IsBerthExpired, value))
                {
                    Entity.IsBerthExpired = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsBerthExpired);
            }
        }

        public int? TotalMemoCount
        {
            get { return Entity?.TotalMemoCount; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.TotalMemoCount, value))
                {
                    Entity.TotalMemoCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TotalMemoCount);
            }
        }

        public int? UnreadMemoCount
        {
            get { return Entity?.UnreadMemoCount; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.UnreadMemoCount, value))
                {
                    Entity.UnreadMemoCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UnreadMemoCount);
            }
        }

        /// <summary>
        /// The wage-contract command's guard reads this flag. This setter raises only its own
        /// notification and does not itself re-query that command.
        /// </summary>
        public bool IsCrewLock
        {
            get { return Entity?.IsCrewLock ?? false; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.IsCrewLock, value))
                {
                    Entity.IsCrewLock = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCrewLock);
            }
        }

        public string ContractStatusDesc
        {
            get { return Entity?.ContractStatusDesc; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractStatusDesc, value))
                {
                    Entity.ContractStatusDesc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractStatusDesc);
            }
        }

        public int? ContractCurrentVersion
        {
            get { return Entity?.ContractCurrentVersion; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.ContractCurrentVersion, value))
                {
                    Entity.ContractCurrentVersion = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractCurrentVersion);
            }
        }

        public bool IsContractSigned
        {
            get { return Entity?.IsContractSigned ?? false; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.IsContractSigned, value))
                {
                    Entity.IsContractSigned = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsContractSigned);
            }
        }
        /// <summary>
        /// Decimal equality compares numeric value, so assigning 1.00 over 1.0 is not a change and
        /// does not mark the wrapper dirty.
        /// </summary>
        public decimal? OnboardTravelCost
        {
            get { return Entity?.OnboardTravelCost; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelCost, value))
                {
                    Entity.OnboardTravelCost = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelCost);
            }
        }

        public string OnboardTravelCostCurrency
        {
            get { return Entity?.OnboardTravelCostCurrency; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.OnboardTravelCostCurrency, value))
                {
                    Entity.OnboardTravelCostCurrency = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OnboardTravelCostCurrency);
            }
        }

        public string CrwOwnerPool
        {
            get { return Entity?.CrwOwnerPool; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrwOwnerPool, value))
                {
                    Entity.CrwOwnerPool = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrwOwnerPool);
            }
        }

        public string CrwEmploymentType
        {
            get { return Entity?.CrwEmploymentType; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrwEmploymentType, value))
                {
                    Entity.CrwEmploymentType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrwEmploymentType);
            }
        }

        public string CrwEmploymentEntity
        {
            get { return Entity?.CrwEmploymentEntity; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.CrwEmploymentEntity, value))
                {
                    Entity.CrwEmploymentEntity = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrwEmploymentEntity);
            }
        }

        /// <summary>
        /// Example: after EditMobilisationNotes takes snapshot "A", typing "AB" switches edit mode
        /// on and re-queries the save command. Clearing the text afterwards leaves edit mode
        /// unchanged but still re-queries the command.
        /// </summary>
        public string MobilisationNotes
        {
            get { return Entity?.MobilisationNotes; }
            set
            {
                if (Entity == null) return;

                if (!object.Equals(Entity.MobilisationNotes, value))
                {
                    // The entity is updated first so that OnMobilisationNotesChanged compares the
                    // new text with the snapshot.
                    Entity.MobilisationNotes = value;
                    AddConditionalIsDirty();
                    // Edit-state tracking and the command refresh happen only on a real change.
                    // Assigning the same text again leaves the save command as it is.
                    OnMobilisationNotesChanged();
                }

                RaisePropertyChanged(() => MobilisationNotes);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// This constructor wraps a new, empty entity, so every derived value starts from blank
        /// data.
        /// </summary>
        public CrewPlanningDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewPlanningDetails(), context, true, isStartMarkingDirty, true)
        {
            // With a freshly created entity, OnInitialised works from that type's starting values.
            // For example, null names give an empty CrewFullName, and a null CrewWageId gives the
            // "Assign Wage Scale" label.
            OnInitialised();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the derived display values from the entity once, at construction. Later changes
        /// to the name, contract or travel properties do not recompute CrewFullName,
        /// ContractDuration, the flight flags or the status code.
        /// </summary>
        private void OnInitialised()
        {
            // A full name is produced only when both the first and last names are non-blank;
            // otherwise the result is an empty string. The middle name is always inserted, so an
            // empty middle name leaves a double space. Example: last "Smith", middle "", first
            // "Ann" gives "Smith,  Ann".
            CrewFullName = !(string.IsNullOrWhiteSpace(CrewLastName) || string.IsNullOrWhiteSpace(CrewFirstName)) ? CrewLastName + ", " + CrewMiddleName + " " + CrewFirstName : "";
            // String concatenation turns a null ContractLength or unit into empty text. Example: 6
            // and "Months" gives "6 Months", and null with null gives " ".
            ContractDuration = ContractLength + " " + ContractLengthUnit;

            // Writes to the entity field directly instead of using the CrewWageName setter. This
            // avoids marking the wrapper dirty just for a label that depends on whether a wage
            // scale is assigned.
            if (Entity != null)
            {
                Entity.CrewWageName = !string.IsNullOrWhiteSpace(CrewWageId) ? "Edit Wage Scale" : "Assign Wage Scale";
                // Because the setter was bypassed, the change notification has to be raised here
                // by hand so that bindings pick up the label.
                RaisePropertyChanged(() => CrewWageName);
            }

            // IsLineUpPresent is true when LineUpName is blank, which is the opposite of what the
            // name says. Bindings depend on this current polarity.
            IsLineUpPresent = string.IsNullOrWhiteSpace(LineUpName);
            // The confirmed tick appears when the crew has flight details, or when both the
            // provider id and the onboard status are 30. Convert.ToInt32 turns a null
            // OnboardStatusId into 0, which never matches 30.
            CanShowOnboardTravelConfirmed = IsOnboardCrewHasFlightDetails || ((OnboardTravelProviderId == 30) && (Convert.ToInt32(OnboardStatusId) == 30));
            // Status text is shown only when the travel is not confirmed and the provider id is
            // 30.
            CanShowOnboardTravelStatus = !CanShowOnboardTravelConfirmed && OnboardTravelProviderId == 30;
            // Cancelled is the fallback whenever neither of the other two applies. Exactly one of
            // the three flags is true after initialisation.
            CanShowOnboardTravelCancelled = !CanShowOnboardTravelConfirmed && !CanShowOnboardTravelStatus; ;
            // The status visibility has to be set before PlanningDetailsStatus is raised, because
            // that property reads IsStatusVisible.
            SetStatusVisibility();
            // Runs after SetStatusVisibility, so both inputs of PlanningDetailsStatus are ready
            // before it is raised below. If the service is not PartialAssigned,
            // PlanningDetailsStatus shows StatusShortCode whatever code is set here.
            SetPlanningStatusShortCode();

            // notify updated planningDetailsStatus
            RaisePropertyChanged(() => PlanningDetailsStatus);
        }

        /// <summary>
        /// Clearing the responsible person also clears the coordinator selection. A non-empty id
        /// leaves the current selection as it is.
        /// </summary>
        private void OnMobilisedByIdChanged()
        {
            // IsNullOrWhiteSpace treats an id made only of spaces the same as null, so such an id
            // also clears the selection.
            if (string.IsNullOrWhiteSpace(MobilisedById))
            {
                // Assigning through the property raises its notification, so a bound coordinator
                // picker is emptied too.
                SelectedCrewCoordinator = null;
            }
        }

        /// <summary>
        /// _mobilisationNotes acts as a snapshot of the notes, not as their backing store, since
        /// the property reads and writes Entity.MobilisationNotes. Edit mode is switched on only
        /// when both the new text and the snapshot are non-blank and they differ. A snapshot that
        /// is null, for example just after a save, never turns edit mode on by itself.
        /// </summary>
        private void OnMobilisationNotesChanged()
        {
            // object.Equals compares the strings by value. Text that differs only in whitespace
            // still counts as a change.
            if (!string.IsNullOrWhiteSpace(MobilisationNotes) && !string.IsNullOrWhiteSpace(_mobilisationNotes) && !object.Equals(_mobilisationNotes, MobilisationNotes))
            {
                // Once set, edit mode stays on through later edits until SaveMobilisationNotes
                // clears it. Example: snapshot "A" and text "B" set it, and changing the text back
                // to "A" leaves it set.
                _isInEditMode = true;
            }

            // The save command's CanExecute depends on the notes text and on _isInEditMode, so it
            // has to be re-queried after every change to the notes.
            RaiseCommandChanges();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// When the service is PartialAssigned, IsStatusVisible is false and the computed planning
        /// status code is shown. In every other case the entity's StatusShortCode is shown.
        /// </summary>
        public string PlanningDetailsStatus => !IsStatusVisible ? PlanningStatusShortCode : StatusShortCode;

        /// <summary>
        /// The flags are checked in a fixed order: status text first, then "x" for cancelled, and
        /// otherwise "✓" for confirmed. This matches the three mutually exclusive flags set at
        /// initialisation.
        /// </summary>
        public string FlightStatusFormat => CanShowOnboardTravelStatus ? OnBoardTravelStatusDescription : CanShowOnboardTravelCancelled ? "x" : "✓";
        #endregion

        #region Commands

        /// <summary>
        /// The line-up command has no CanExecute delegate, so RelayCommand reports it as always
        /// executable.
        /// </summary>
        public RelayCommand NavigateLineupCommand
        {
            get
            {
                // The ?? with assignment creates the command on first read and returns that same
                // instance afterwards, until Cleanup resets the field.
                return _navigateLineupCommand ?? (_navigateLineupCommand = new RelayCommand(NavigateLineup));
            }
        }

        public RelayCommand CreateWagesContractCommand
        {
            get
            {
                // CanCreateWagesContract is the guard, so the command reports itself disabled
                // while IsCrewLock is true whenever its state is re-queried.
                return _createWagesContractCommand ?? (_createWagesContractCommand = new RelayCommand(CreateWagesContract, CanCreateWagesContract));
            }
        }

        public RelayCommand SaveMobilisationNotesCommand
        {
            get
            {
                // Pairing SaveMobilisationNotes with CanSaveMobilisationNotes lets
                // RaiseCommandChanges re-evaluate the save button after each notes change, edit or
                // save.
                return _saveMobilisationNotesCommand ?? (_saveMobilisationNotesCommand = new RelayCommand(SaveMobilisationNotes, CanSaveMobilisationNotes));
            }
        }

        public RelayCommand EditMobilisationNotesCommand
        {
            get
            {
                // The edit command has no guard. It only takes the snapshot and leaves the text
                // unchanged.
                return _editMobilisationNotesCommand ?? (_editMobilisationNotesCommand = new RelayCommand(EditMobilisationNotes));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Validation rules are attached only when the caller asks for them. Without them, the
        /// mutual readiness and owner check never runs.
        /// </summary>
        public CrewPlanningDetailsViewModel(CrewPlanningDetails entity, INavigationContext context, bool isStartMarkingDirty, bool isValidationRequired) : this(entity, context, isStartMarkingDirty)
        {
            // The chained constructor runs first, so OnInitialised has already computed the
            // derived values before any rule is added.
            if (isValidationRequired)
            {
                // Both rules are added together because each one checks the other property.
                AddValidations();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Updates the travel time and its text only when a value is given. The airport description
        /// arguments are not used by this method. A null travelTime leaves the previous values in
        /// place.
        /// </summary>
        public void UpdateOnboardTravelDetails(int? travelTime, string fromAirportDesc, string toAirportDesc)
        {
            // A null travelTime skips both assignments, so no dirty marking or notification
            // happens for the travel time.
            if (travelTime != null)
            {
                // The cast to double feeds TimeSpan.FromMinutes. Example: 90 gives 1 hour 30
                // minutes, so TotalHours is 1.5 and the formatted text becomes "01:30".
                OnboardTravelTime = TimeSpan.FromMinutes((double)travelTime);
                // Formats the time as total hours and minutes, each padded to at least two digits,
                // using whole hours cast from TotalHours. Example: 1505 minutes gives "25:05".
                // Hours of 100 or more print with three or more digits.
                OnboardTravelTimeFormatted = OnboardTravelTime != null ? $"{(((int)OnboardTravelTime?.TotalHours).ToString("0#"))}:{OnboardTravelTime?.Minutes.ToString("0#")}" : null;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// IsStatusVisible is false only when ServiceActiveStatusId equals the key of
        /// PartialAssigned. A missing entity yields 0 from the property, which is compared like any
        /// other id.
        /// </summary>
        private void SetStatusVisibility()
        {
            // EnumsHelper.GetKeyValue returns the key as text, and Convert.ToInt32 parses it
            // before the comparison. When the ids match, IsStatusVisible becomes false and
            // PlanningDetailsStatus shows the planning code instead.
            IsStatusVisible = !((ServiceActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.PartialAssigned))));
        }

        /// <summary>
        /// Maps the planning status id to a short code and a description by comparing it with each
        /// enum key, in order; the first match wins. A null or unmatched id leaves the previous
        /// code and description unchanged, not cleared.
        /// </summary>
        public void SetPlanningStatusShortCode()
        {
            // The later branches call PlanningStatusId.Equals on the instance, which would throw
            // on null, so this guard is needed. The == comparisons would simply be false for null.
            if (PlanningStatusId != null)
            {
                // String == compares text ordinally and is case-sensitive, so an id that differs
                // only in case falls through to the next branch.
                if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Unplanned))
                {
                    // For planning statuses, the short code comes from the enum's description and
                    // the description text from the member name.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Unplanned);
                    PlanningStatusDescription = CrewPlanningStatus.Unplanned.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Unverified))
                {
                    // The branches are tried in order, and once a key matches no later comparison
                    // runs.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Unverified);
                    PlanningStatusDescription = CrewPlanningStatus.Unverified.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.AwaitingSignOff))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.AwaitingSignOff);
                    PlanningStatusDescription = CrewPlanningStatus.AwaitingSignOff.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ReadyInt))
                {
                    // ReadyInt and ReadyExt are matched in separate branches, each with its own
                    // key and short code.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ReadyInt);
                    PlanningStatusDescription = CrewPlanningStatus.ReadyInt.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ReadyExt))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ReadyExt);
                    PlanningStatusDescription = CrewPlanningStatus.ReadyExt.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.AwaitingNAN))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.AwaitingNAN);
                    PlanningStatusDescription = CrewPlanningStatus.AwaitingNAN.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.PendingWages))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.PendingWages);
                    PlanningStatusDescription = CrewPlanningStatus.PendingWages.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.PendingContract))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.PendingContract);
                    PlanningStatusDescription = CrewPlanningStatus.PendingContract.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ContractCreated))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ContractCreated);
                    PlanningStatusDescription = CrewPlanningStatus.ContractCreated.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ReadyOnline))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ReadyOnline);
                    PlanningStatusDescription = CrewPlanningStatus.ReadyOnline.ToString();
                }
                else if (PlanningStatusId.Equals(EnumsHelper.GetKeyValue(CrewStatus.ActiveOnboard)))
                {
                    // Here the roles swap: the key itself becomes the short code, and the enum's
                    // description becomes the description text.
                    PlanningStatusShortCode = EnumsHelper.GetKeyValue(CrewStatus.ActiveOnboard);
                    PlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.ActiveOnboard);
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotAvailable))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotAvailable);
                    PlanningStatusDescription = CrewPlanningStatus.NotAvailable.ToString();
                }
                else if (PlanningStatusId.Equals(EnumsHelper.GetKeyValue(OptimiserPublishDiscardStatus.Publish)))
                {
                    // The optimiser publish status has no description lookup here; its code and
                    // text are fixed literals.
                    PlanningStatusShortCode = "O";
                    PlanningStatusDescription = "Optimised";
                }
            }
        }

        /// <summary>
        /// The two rules depend on each other: setting a mobilisation owner requires a readiness
        /// date, and setting a readiness date requires an owner. Both being empty is valid.
        /// </summary>
        private void AddValidations()
        {
            // Attached to CrewReadyOn; an empty string means the rule holds. Example:
            // MobilisedById "M1" with CrewReadyOn null gives the readiness message, while a set
            // date or a blank id gives an empty string.
            AddPropertyValidation(() => CrewReadyOn, () =>
            {
                // Starting from an empty message means that every case not caught below counts as
                // no error.
                string errorMessage = "";

                // Whitespace-only ids count as empty, so they never require a date.
                if (!string.IsNullOrWhiteSpace(MobilisedById) && !CrewReadyOn.HasValue)
                {
                    errorMessage = "Est. Readiness date is mandatory.";
                }

                return errorMessage;
            });

            // Mirror rule attached to MobilisedById. Example: CrewReadyOn set with a null or blank
            // owner id gives the owner message, and both left empty pass both rules.
            AddPropertyValidation(() => MobilisedById, () =>
            {
                string errorMessage = "";

                if (CrewReadyOn.HasValue && string.IsNullOrWhiteSpace(MobilisedById))
                {
                    errorMessage = "Responsible for mobilisation is mandatory";
                }

                return errorMessage;
            });

        }

        /// <summary>
        /// Wage contracts cannot be created while the crew record is locked.
        /// </summary>
        private bool CanCreateWagesContract()
        {
            // Reads IsCrewLock, which is false when no entity is wrapped, so the command is
            // enabled in that case.
            return !IsCrewLock;
        }
        /// <summary>
        /// Copies the contract fields into a new planned-detail model and opens the wage dialog for
        /// it. A null contract length is passed as 0.
        /// </summary>
        private void CreateWagesContract()
        {
            // The initializer copies the current values when the command runs, so later edits to
            // this wrapper do not reach the new model. Example: a null ContractLength is stored as
            // 0.
            var crewServicePlannedDetail = new CrewServicePlannedDetail()
            {
                VesselId = VesselId,
                CrewId = CrewId,
                ServiceId = ServiceId,
                CrewContractId = CrewContractId,
                StartDate = ContractStartDate,
                ContractLength = ContractLength ?? 0,
                ContractLengthUnit = ContractLengthUnit,
                IsPermanentContract = IsContractTypePermanent
            };

            // The new view model receives this wrapper's NavigationContext together with the
            // copied details.
            var crewServicePlannedDetailViewModel = new CrewServicePlannedDetailViewModel(crewServicePlannedDetail, NavigationContext);

            // The wage dialog opens through the module navigation service with the same context
            // and the new view model.
            VMService.ModuleNavigationService.Crew.NavigateCrewContractWagesDialogView(NavigationContext, crewServicePlannedDetailViewModel);
        }

        /// <summary>
        /// Opens the vessel's line-up tab, passing LineUpId even when it is null.
        /// </summary>
        private void NavigateLineup()
        {
            // Vessel id, name and line-up id are read when the command executes, not when it was
            // created.
            VMService.ModuleNavigationService.Crew.NavigateToCrewlistLineupTab(VesselId, VesselName, LineUpId);
        }

        /// <summary>
        /// Keeps the notes as they were before editing, so a save is offered only for a change.
        /// </summary>
        private void EditMobilisationNotes()
        {
            // Taking the snapshot does not change MobilisationNotes, so OnMobilisationNotesChanged
            // does not run here.
            _mobilisationNotes = MobilisationNotes;

            // Re-queries the save command, because its guard compares the live text with the
            // snapshot just taken. Example: snapshot and text both "A" outside edit mode give
            // false.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Two branches decide whether saving notes is allowed. The operator &amp;&amp; binds
        /// tighter than ||, so each branch reads as "_isInEditMode OR (notes non-blank AND ... AND
        /// not in edit mode)". The result is true in three cases. The first is edit mode. The
        /// second is current notes that are non-blank and differ from a non-blank snapshot. The
        /// third is current notes that are non-blank and differ from a snapshot that may itself be
        /// null or blank. Otherwise the command stays disabled.
        /// </summary>
        private bool CanSaveMobilisationNotes()
        {
            // Example: snapshot "A", text "B", not in edit mode. Every condition of this branch
            // holds, so the result is true.
            if (_isInEditMode || !string.IsNullOrWhiteSpace(MobilisationNotes)
                && !string.IsNullOrWhiteSpace(_mobilisationNotes) && !object.Equals(_mobilisationNotes, MobilisationNotes)
                && !_isInEditMode)
            {
                return true;
            }
            else if (_isInEditMode || !string.IsNullOrWhiteSpace(MobilisationNotes) && !object.Equals(_mobilisationNotes, MobilisationNotes)
                && !_isInEditMode)
            {
                // Reached when the snapshot is null or blank. Example: snapshot null, text "B",
                // not in edit mode; the text is non-blank and differs from null, so this returns
                // true.
                return true;
            }

            // Blank text, or text equal to the snapshot, ends here when not in edit mode. Example:
            // text "   " gives false.
            return false;
        }

        /// <summary>
        /// After handing the notes to the subscriber, the snapshot is cleared and edit mode is
        /// turned off. This disables saving again until the text changes. If no handler is
        /// attached, nothing is persisted, but the state is still reset.
        /// </summary>
        private void SaveMobilisationNotes()
        {
            // The null check skips invoking an event that has no subscribers, since invoking a
            // null delegate would throw.
            if (OnSaveMobilisationNotesRequested != null)
            {
                // Subscribers receive the service id first and the current notes second.
                OnSaveMobilisationNotesRequested(ServiceId, MobilisationNotes);
            }

            // The snapshot is cleared rather than set to the saved text. From here on, any later
            // non-blank text that differs from null makes CanSaveMobilisationNotes true through
            // its second branch.
            _mobilisationNotes = null;
            // With edit mode off, only the text comparisons in CanSaveMobilisationNotes decide the
            // button state.
            _isInEditMode = false;
            // Re-queries the save command so it reflects the cleared snapshot and edit mode.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The save command is refreshed before the base class refreshes its own commands. The
        /// null-conditional is written here, but the getter creates the command lazily, so calling
        /// this property always creates the command first.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The property getter is used, not the field, so the command is created if needed
            // before its CanExecute listeners are notified.
            SaveMobilisationNotesCommand?.RaiseCanExecuteChanged();
            // The base implementation runs afterwards and sees the same notes state.
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Drops the command instances and the selections, and unsubscribes every handler of the
        /// save-notes event one by one. This releases the references the event holds before the
        /// base class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            // Only these two command fields are reset here. Their getters would build new
            // instances if they were read again after Cleanup.
            _createWagesContractCommand = null;
            _navigateLineupCommand = null;
            // The null checks avoid raising change notifications for selections that are already
            // empty.
            if (SelectedCrewCoordinator != null)
            {
                SelectedCrewCoordinator = null;
            }
            if (SelectedMobilisationCell != null)
            {
                SelectedMobilisationCell = null;
            }

            // Removing each handler from the invocation list and then assigning null leaves the
            // event with no subscribers. After that, SaveMobilisationNotes becomes a no-op apart
            // from resetting its state.
            if (OnSaveMobilisationNotesRequested != null)
            {
                // GetInvocationList returns a separate array of handlers, so removing handlers
                // from the event while looping over that array is allowed.
                foreach (Action<string, string> action in OnSaveMobilisationNotesRequested.GetInvocationList())
                {
                    OnSaveMobilisationNotesRequested -= action;
                }
                // Assigning null afterwards leaves the event field null whatever the removals
                // produced.
                OnSaveMobilisationNotesRequested = null;
            }
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Field-backed flag set by SetStatusVisibility. Its setter does not re-raise
        /// PlanningDetailsStatus; OnInitialised does that once both inputs are set.
        /// </summary>
        public bool IsStatusVisible
        {
            get { return _isStatusVisible; }
            set
            {
                _isStatusVisible = value;
                RaisePropertyChanged(() => IsStatusVisible);
            }
        }

        /// <summary>
        /// Written by SetPlanningStatusShortCode. Like the other field-backed properties, it raises
        /// a notification on every assignment, even of the same value, and does not mark the
        /// wrapper dirty.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        /// <summary>
        /// Filled with either the enum member name or its description, depending on which branch of
        /// SetPlanningStatusShortCode matched.
        /// </summary>
        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        /// <summary>
        /// The value lives only in this wrapper, not in the entity. OnMobilisedByIdChanged and
        /// Cleanup both clear it.
        /// </summary>
        public Lookup SelectedCrewCoordinator
        {
            get { return _selectedCrewCoordinator; }
            set
            {
                _selectedCrewCoordinator = value;
                RaisePropertyChanged(() => SelectedCrewCoordinator);
            }
        }

        /// <summary>
        /// Setting it replaces only the derived text and does not touch the entity's name fields.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Setting it replaces only the derived text; ContractLength and ContractLengthUnit are
        /// left unchanged.
        /// </summary>
        public string ContractDuration
        {
            get { return _contractDuration; }
            set
            {
                _contractDuration = value;
                RaisePropertyChanged(() => ContractDuration);
            }
        }

        /// <summary>
        /// Held only in this wrapper and cleared by Cleanup; nothing else in this class writes it.
        /// </summary>
        public Lookup SelectedMobilisationCell
        {
            get { return _selectedMobilisationCell; }
            set
            {
                _selectedMobilisationCell = value;
                RaisePropertyChanged(() => SelectedMobilisationCell);
            }
        }

        /// <summary>
        /// Held only in this wrapper. UpdateOnboardTravelDetails stores the TimeSpan here and the
        /// formatted text in the entity.
        /// </summary>
        public TimeSpan? OnboardTravelTime
        {
            get { return _onboardTravelTime; }
            set
            {
                _onboardTravelTime = value;
                RaisePropertyChanged(() => OnboardTravelTime);
            }
        }

        /// <summary>
        /// FlightStatusFormat reads this flag first, but this setter does not re-raise
        /// FlightStatusFormat.
        /// </summary>
        public bool CanShowOnboardTravelStatus
        {
            get { return _canShowOnboardTravelStatus; }
            set
            {
                _canShowOnboardTravelStatus = value;
                RaisePropertyChanged(() => CanShowOnboardTravelStatus);
            }
        }

        /// <summary>
        /// Checked by FlightStatusFormat only after the status flag. When true, the result is "x".
        /// </summary>
        public bool CanShowOnboardTravelCancelled
        {
            get { return _canShowOnboardTravelCancelled; }
            set
            {
                _canShowOnboardTravelCancelled = value;
                RaisePropertyChanged(() => CanShowOnboardTravelCancelled);
            }
        }

        /// <summary>
        /// Not read directly by FlightStatusFormat, which shows "✓" when neither of the other two
        /// flags is set.
        /// </summary>
        public bool CanShowOnboardTravelConfirmed
        {
            get { return _canShowOnboardTravelConfirmed; }
            set
            {
                _canShowOnboardTravelConfirmed = value;
                RaisePropertyChanged(() => CanShowOnboardTravelConfirmed);
            }
        }

        /// <summary>
        /// Set once in OnInitialised from LineUpName, and raises its notification on every
        /// assignment.
        /// </summary>
        public bool IsLineUpPresent
        {
            get { return _isLineUpPresent; }
            set
            {
                _isLineUpPresent = value;
                RaisePropertyChanged(() => IsLineUpPresent);
            }
        }
    }
}
