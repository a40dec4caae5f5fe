/*
 * Wraps one planned crew service record as a bindable view model whose entity-backed properties
 * read and write the wrapped entity, call AddConditionalIsDirty on real changes and run change
 * hooks, while plain properties hold screen-only state. Every constructor runs OnInitialised,
 * which derives status choices, employment flags, NAN state, validation rules and lookup lists
 * from the loaded entity, then sets _isInitialised so later changes count as user edits. Edits
 * flow through hooks for contract type, length unit, planning status, wage contract and response
 * status, which keep the company fields, end date and NAN flags in step and call the owner's
 * callbacks. ExecuteSave sends the DTO from GetCrewServicePlannedInstance to the crewing data
 * service, and commands resend a NAN, reject one for no response, load crew experience and open
 * the travel cost dialog. Cleanup releases lists, callbacks and commands before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model used for <see cref="Contracts.Custom.Crew.CrewServicePlannedDetail"/> entity.
    /// </summary>
    public partial class CrewServicePlannedDetailViewModel : BaseEntityWrapper<Contracts.Custom.Crew.CrewServicePlannedDetail>
    {
        #region Private Variables

        /// <summary>
        /// False while OnInitialised loads the entity and true from its last statement onward. The
        /// LOI selection handler, UpdateEndDate and OnPlanningStatusIdChanged read it to tell
        /// loading from user edits, so setting it earlier could make construction prompt for a
        /// mobilisation cell, write ResponseStatusId and flag incompatibility checks.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// Holds the planning status seen when GetPlanningStatus starts, so that the same value can
        /// be written back after CrewPlanningStatusList has been replaced.
        /// </summary>
        private string _planningStatusExistingValue = null;
        /// <summary>
        /// Owner callback taken from the endDateChanged argument of the longest constructor, and
        /// null for the shorter ones. It is called after every UpdateEndDate, after a planning
        /// status change made through the setter, and when a reliever is picked.
        /// </summary>
        private System.Action _onPlanningDetailChanged = null;
        /// <summary>
        /// Owner callback that receives this view model after each real PlanningStatusId change
        /// made through the setter. UpdatePlanningStatusIdInternally does not call it.
        /// </summary>
        private System.Action<CrewServicePlannedDetailViewModel> _onPlanningStatusChanged = null;
        /// <summary>
        /// Backing value for IsValidCrewWagesContract. OnInitialised starts it at true, and
        /// ValidateCrewWages recomputes it from the planning status, the wage contract and the
        /// training overlap list.
        /// </summary>
        private bool _isValidCrewWagesContract;
        /// <summary>
        /// Display text for the NAN state, written by SetLOIStatus from AssignmentNotificationId
        /// and ResponseStatusId at construction.
        /// </summary>
        private string _loiStatus;

        /// <summary>
        /// Set to true by SetLOIStatus when the loaded response is Rejected. Resend then passes a
        /// null notification id to the NAN dialog and sends the old id separately.
        /// </summary>
        private bool _isResend = false;
        private string _crewContractWagesStatus;
        /// <summary>
        /// Copied into the save DTO as IsCrewRankUpdateRequired.
        /// </summary>
        private bool _isCrewRankUpdateRequired;
        /// <summary>
        /// Experience figures in whole months for display. OnInitialised fills them from the
        /// entity's day counts, and GetCrewExperience may overwrite them later with totals from the
        /// service.
        /// </summary>
        private int? _rankExperienceInMonths;
        private int? _vesselExperienceInMonths;
        private int? _companyExperienceInMonths;
        /// <summary>
        /// Created on the first read of ShowCrewExperienceCommand and released in Cleanup.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _showCrewExperienceCommand;
        /// <summary>
        /// Filled through the image cache callback started by SetCrewImage, so it can arrive after
        /// the view has bound.
        /// </summary>
        private System.Windows.Media.ImageSource _crewImage;
        /// <summary>
        /// Employment type flags set by UpdateContractType from ContractType; at most one of the
        /// four is true at a time, and the company validation rules read them.
        /// </summary>
        private bool _isThirdPartyAgent;
        private bool _isOwnerSupplied;
        private bool _isDirectEmployment;
        private bool _isContractType;
        /// <summary>
        /// Short code and description of the current planning status, both written by
        /// SetStatusShortCode; the expired-berth list copies them for the current entry.
        /// </summary>
        private string _planningStatusShortCode;
        /// <summary>
        /// Choices offered for the planning status. It stays null until GetPlanningStatus runs with
        /// a non-blank status, and SetPlanningStatusForExpiredBerth replaces it only when it
        /// already exists.
        /// </summary>
        private List<CrewPlanningStatusViewModel> _crewPlanningStatusList;
        private bool _isOverlap;
        private string crewFullName;
        private bool _isApprovedOverlap;
        private string _planningStatusDescription;
        private bool _isSubStatusRequired;
        /// <summary>
        /// Typed rejection text copied into the save DTO, unless overlapping records are being
        /// cancelled, in which case the DTO carries an approval message instead.
        /// </summary>
        private string _rejectionReason;
        /// <summary>
        /// Snapshot of Notes taken in OnInitialised. GetCrewServicePlannedInstance compares Notes
        /// against it to decide whether a planning note is sent.
        /// </summary>
        private string _initialNotes;
        /// <summary>
        /// Last non-blank planning status recorded by UpdateInitialPlanningStatusId.
        /// </summary>
        private string _initialPlanningStatusId;
        /// <summary>
        /// Company names kept per employment type. Each setter copies its value into
        /// ContractCompany on every assignment, and GetContractCompany fills them from
        /// ContractCompany.
        /// </summary>
        private string _tpaCompany;
        private string _directEmploymentCompany;
        /// <summary>
        /// Selectable NAN response statuses. OnInitialised creates it, GetNANStatusList fills it,
        /// and its selection handler writes ResponseStatusId once loading is over.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _loiStatusList;
        /// <summary>
        /// Reject reasons loaded once from the crewing data service; it stays null until that
        /// request finishes.
        /// </summary>
        private List<Lookup> _rejectReasonList;
        /// <summary>
        /// True when the response is Rejected. It gates the reject reason rule, and while it is
        /// false a response change clears InternalNote.
        /// </summary>
        private bool _isRejectedSelected;
        /// <summary>
        /// The validation lambdas read this each time they run, so a value set after construction
        /// still changes which fields are required. SetCrewImage also reads it and loads no image
        /// when it is true.
        /// </summary>
        private bool _isIntialisedByNANManager;
        /// <summary>
        /// Sub status choices loaded from the release sub status table, and the one picked; the
        /// pick's Description becomes the save DTO's SubStatus.
        /// </summary>
        private List<Lookup> _releasedSubStatus;
        private Lookup _selectedReleasedSubStatus;
        private int? _planningSearchType;
        /// <summary>
        /// Set to true by OnInitialised and by SetInitialDefaultValues.
        /// </summary>
        private bool _canApproveReliever;
        /// <summary>
        /// Non-blank text here switches GetSuccessSaveMessage to the auto-approve-failed wording,
        /// while the save itself still counts as successful.
        /// </summary>
        private string _autoApproveErrorMessage;
        /// <summary>
        /// NAN access flags computed by SetCanAccessNAN. CanEditRecordDetailAllowed can also force
        /// _canDisableNAN to true.
        /// </summary>
        private bool _canAccessNAN;
        /// <summary>
        /// Overlapping planning previews, created empty at construction and released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewOverlapPlanningList;
        private bool _canDisableNAN;
        /// <summary>
        /// Description chosen by SetPoolStatusDescription from CrewPoolStatus at construction.
        /// </summary>
        private string _poolStatusDescription;
        /// <summary>
        /// Search type display values written by SetPlanningSearchTypeBackground from
        /// PlannedSearchType.
        /// </summary>
        private KPI _planningSearchTypeBackground;
        private string _planningSearchTypeShortCode;
        private string _planningSearchTypeDescription;
        /// <summary>
        /// True while GetCrewExperience has its three requests in flight, and reset in that
        /// method's finally block.
        /// </summary>
        private bool _isBusyCrewExperience;
        /// <summary>
        /// Lazily built commands, released in Cleanup; reading the command property again
        /// afterwards builds a new one.
        /// </summary>
        private RelayCommand _resendNanCommand;
        private RelayCommand _noResponseCommand;
        /// <summary>
        /// True for a ToBeAssigned record with no crew member. CheckForSlotRecord sets it at
        /// construction, and the contract type, company and planning status rules skip such
        /// records.
        /// </summary>
        private bool _isSlotRecord;
        /// <summary>
        /// Lock display flags; SetLockVisibility sets both from the user's and the onboard crew's
        /// TPA flags.
        /// </summary>
        private bool _isLockVisible;
        private bool _isTBALocked;
        /// <summary>
        /// Reliever candidates. Their selection callback copies the chosen reliever's service and
        /// crew ids into this record.
        /// </summary>
        private SpecialisedObservableCollection<Common.Module.ViewModel.Crew.CrewRelievingDetail> _crewRelievingDetails;
        private bool _isInternalNoteInEditMode;
        /// <summary>
        /// Read when the Proposed choice list is built; when true, ReProposed is offered.
        /// </summary>
        private bool _canAccessDisputeStatus;
        /// <summary>
        /// Read when the Proposed choice list is built; for a ReProposed record it limits the
        /// choices to ReProposed alone.
        /// </summary>
        private bool _isUserIsCellManager;
        /// <summary>
        /// NAN progress flags set by SetLOIStatus, by the override block in OnInitialised and by
        /// OnResponseStatusIdChanged; the start date and contract length rules read the awaiting
        /// flag.
        /// </summary>
        private bool _isNANAwaiting;
        private bool _isNANStatusAcceptOrReject;
        /// <summary>
        /// Starts true in OnInitialised; OnResponseStatusIdChanged sets it to false once the
        /// response becomes Rejected.
        /// </summary>
        private bool _isRejectReasonEnabled;
        /// <summary>
        /// Geometry name chosen from NTBRStatusId at construction.
        /// </summary>
        private string _notToBeReEmployedIcon;
        /// <summary>
        /// Table attributes passed to the longest constructor. UpdateTrainingBookingDetails matches
        /// booking status numbers against their BitValue to pick a description.
        /// </summary>
        private List<TableAttribute> _attributeList;
        /// <summary>
        /// Recruitment cell id sent with every save alongside the DTO list.
        /// </summary>
        private string _recruitmentCelld;
        /// <summary>
        /// Set to _isInitialised by UpdateEndDate and OnPlanningStatusIdChanged, so it is true only
        /// for changes made after loading.
        /// </summary>
        private bool _isCheckForIncompatibility;
        /// <summary>
        /// Overlapping training and service events found by UpdateTrainingBookingDetails.
        /// ValidateCrewWages treats any content as an overlap and marks wages invalid.
        /// </summary>
        private List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails> _trainingBookingList;
        /// <summary>
        /// Training calendar events supplied by the caller; UpdateTrainingBookingDetails tests them
        /// against the planned service window.
        /// </summary>
        public List<Framework.Common.Model.Crew.SeafarerCalenderEventDetailsResponse> TrainingBookingDetails;
        /// <summary>
        /// Service records supplied by the caller, tested against the same window and filtered to
        /// this CrewId before the overlap helper runs.
        /// </summary>
        public List<Framework.Common.Model.Crew.CrewServiceDetailResponse> CrewServiceRecords;
        /// <summary>
        /// Movement types passed on to the overlap helper used by UpdateTrainingBookingDetails.
        /// </summary>
        public List<Framework.Common.Model.Crew.CrewMovementTypesResponse> CrewMovementTypesResponses;
        /// <summary>
        /// Start of the service window, recorded when at least one overlapping event is kept.
        /// </summary>
        private DateTime _joiningDate;
        /// <summary>
        /// Travel target cost and its label; each assignment to the cost rebuilds the label.
        /// </summary>
        private decimal? _crewTravelTargetCost;
        private string _crewTravelTargetCostFormatted;
        private RelayCommand _addTravelTargetCostCommand;

        #endregion

        #region Public Variables

        /// <summary>
        /// Requirement cancellation note and sub status, copied into both the save DTO and the
        /// no-response NAN request.
        /// </summary>
        public string CancellationNotes;
        public int? CancelSubStatus;
        /// <summary>
        /// Owner callback run by RaiseExternalChanges after a contract type change or a
        /// direct-employment company assignment; Cleanup nulls it.
        /// </summary>
        public System.Action ExternalChanges;
        /// <summary>
        /// When true, the save DTO asks for overlapping planning records to be cancelled and its
        /// RejectionReason is replaced with an approval message naming the vessel.
        /// </summary>
        public bool IsCancelOverlappingPlanningRecords = false;
        /// <summary>
        /// Copied into the save DTO. The no-response NAN request always sends false instead.
        /// </summary>
        public bool IsBerthAutoApprove = false;
        /// <summary>
        /// Owner callback released in Cleanup.
        /// </summary>
        public System.Action CrewContractDetailSavedEvent;
        /// <summary>
        /// Starts true; CanEditRecordDetailAllowed recomputes it from a security key and the
        /// record's external source.
        /// </summary>
        private bool _isEditServiceRecordAllowed = true;
        /// <summary>
        /// When true, Validate returns true without running any property rule.
        /// </summary>
        private bool _isOverrideValidations;
        /// <summary>
        /// Copied into the save DTO as IsUnlinkAttachmentRequested.
        /// </summary>
        private bool _isUnlinkAttachmentRequested;

        #endregion

        #region Public Properties

        /// <summary>
        /// The entity-backed properties below share one pattern: the getter returns the type's
        /// default, null, 0 or false, while Entity is null, and the setter then ignores the value.
        /// A different value is written to Entity, AddConditionalIsDirty is called and any change
        /// hook runs, while PropertyChanged is raised even for an equal value. ServiceId also
        /// enables the travel cost command and, when null, makes the save DTO's contract type
        /// FreeLance.
        /// </summary>
        public string ServiceId
        {
            get
            {
                return (Entity == null) ? null : Entity.ServiceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ServiceId, value)))
                    {
                        Entity.ServiceId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceId);
                }
            }
        }

        public string PCN
        {
            get
            {
                return (Entity == null) ? null : Entity.PCN;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PCN, value)))
                    {
                        Entity.PCN = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PCN);
                }
            }
        }

        /// <summary>
        /// A real change calls the partial OnContractLengthChanged hook. UpdateEndDate and
        /// UpdateTrainingBookingDetails multiply this by the unit, and a value of 0 fails the
        /// length rule.
        /// </summary>
        public int ContractLength
        {
            get
            {
                return (Entity == null) ? 0 : Entity.ContractLength;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ContractLength, value)))
                    {
                        Entity.ContractLength = value;
                        this.AddConditionalIsDirty();
                        OnContractLengthChanged();
                    }

                    RaisePropertyChanged(() => this.ContractLength);
                }
            }
        }

        /// <summary>
        /// A real change calls the partial OnStartDateChanged hook. The save DTO sends it as
        /// SignOnDate, and UpdateEndDate clears EndDate while it is null.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return (Entity == null) ? null : Entity.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.StartDate, value)))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        OnStartDateChanged();
                    }

                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// Usually derived by UpdateEndDate; a real change calls the partial OnEndDateChanged hook,
        /// and the save DTO sends it as SignOffDate.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return (Entity == null) ? null : Entity.EndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.EndDate, value)))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        OnEndDateChanged();
                    }

                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        /// <summary>
        /// A real change runs OnContractTypeChanged, which resets the company fields and employment
        /// flags and then notifies ExternalChanges.
        /// </summary>
        public string ContractType
        {
            get
            {
                return (Entity == null) ? null : Entity.ContractType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ContractType, value)))
                    {
                        Entity.ContractType = value;
                        this.AddConditionalIsDirty();
                        OnContractTypeChanged();
                    }

                    RaisePropertyChanged(() => this.ContractType);
                }
            }
        }

        /// <summary>
        /// Compared with the snapshot taken at construction; any difference adds a planning note to
        /// the save DTO.
        /// </summary>
        public string Notes
        {
            get
            {
                return (Entity == null) ? null : Entity.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Notes, value)))
                    {
                        Entity.Notes = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        /// <summary>
        /// A real change to a non-blank unit recalculates EndDate through
        /// OnContractLengthUnitChanged.
        /// </summary>
        public string ContractLengthUnit
        {
            get
            {
                return (Entity == null) ? null : Entity.ContractLengthUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ContractLengthUnit, value)))
                    {
                        Entity.ContractLengthUnit = value;
                        this.AddConditionalIsDirty();
                        OnContractLengthUnitChanged();
                    }

                    RaisePropertyChanged(() => this.ContractLengthUnit);
                }
            }
        }

        /// <summary>
        /// Overwritten on every assignment to TPACompany or DirectEmploymentCompany. At
        /// construction GetContractCompany copies it the other way, into the field for the current
        /// type.
        /// </summary>
        public string ContractCompany
        {
            get
            {
                return (Entity == null) ? null : Entity.ContractCompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ContractCompany, value)))
                    {
                        Entity.ContractCompany = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ContractCompany);
                }
            }
        }

        /// <summary>
        /// A real change runs OnPlanningStatusIdChanged, which calls both owner callbacks. That
        /// hook does not rebuild CrewPlanningStatusList, IsSlotRecord or IsOverrideValidations,
        /// which are derived at construction.
        /// </summary>
        public string PlanningStatusId
        {
            get
            {
                return (Entity == null) ? null : Entity.PlanningStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PlanningStatusId, value)))
                    {
                        Entity.PlanningStatusId = value;
                        this.AddConditionalIsDirty();
                        OnPlanningStatusIdChanged();
                    }

                    RaisePropertyChanged(() => this.PlanningStatusId);
                }
            }
        }

        /// <summary>
        /// Passed to the save DTO, to the NAN resend dialog and to the no-response request.
        /// </summary>
        public string BerthId
        {
            get
            {
                return (Entity == null) ? null : Entity.BerthId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.BerthId, value)))
                    {
                        Entity.BerthId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BerthId);
                }
            }
        }

        /// <summary>
        /// Saved as the DTO's BerthRankId. The no-response NAN request sends it as RankId, whereas
        /// GetCrewNANDetail sends RankId there.
        /// </summary>
        public string BerthRankId
        {
            get
            {
                return (Entity == null) ? null : Entity.BerthRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.BerthRankId, value)))
                    {
                        Entity.BerthRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BerthRankId);
                }
            }
        }

        public string RankId
        {
            get
            {
                return (Entity == null) ? null : Entity.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankId, value)))
                    {
                        Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return (Entity == null) ? null : Entity.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankDescription, value)))
                    {
                        Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        /// <summary>
        /// A blank CrewId with the ToBeAssigned status marks a slot record at construction.
        /// Experience loading and the image cache need it, and service and training records are
        /// filtered to it.
        /// </summary>
        public string CrewId
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewId, value)))
                    {
                        Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        /// <summary>
        /// Set together with RelieverCrewId when a reliever is selected in CrewRelievingDetails.
        /// </summary>
        public string RelieverServiceId
        {
            get
            {
                return (Entity == null) ? null : Entity.RelieverServiceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RelieverServiceId, value)))
                    {
                        Entity.RelieverServiceId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverServiceId);
                }
            }
        }

        public string RelieverCrewId
        {
            get
            {
                return (Entity == null) ? null : Entity.RelieverCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RelieverCrewId, value)))
                    {
                        Entity.RelieverCrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RelieverCrewId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return (Entity == null) ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselId, value)))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Inserted into the approval message when overlapping records are cancelled on save.
        /// </summary>
        public string VesselName
        {
            get
            {
                return (Entity == null) ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselName, value)))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string LineupIdJoiner
        {
            get
            {
                return (Entity == null) ? null : Entity.LineupIdJoiner;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LineupIdJoiner, value)))
                    {
                        Entity.LineupIdJoiner = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LineupIdJoiner);
                }
            }
        }

        public string LineupIdLeaver
        {
            get
            {
                return (Entity == null) ? null : Entity.LineupIdLeaver;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LineupIdLeaver, value)))
                    {
                        Entity.LineupIdLeaver = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LineupIdLeaver);
                }
            }
        }

        public int ServiceActiveStatusId
        {
            get
            {
                return (Entity == null) ? 0 : Entity.ServiceActiveStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ServiceActiveStatusId, value)))
                    {
                        Entity.ServiceActiveStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceActiveStatusId);
                }
            }
        }

        /// <summary>
        /// The three name parts are joined once at construction by SetCrewFullName; later edits
        /// through these setters do not rejoin them.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewFirstName, value)))
                    {
                        Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewLastName, value)))
                    {
                        Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public string CrewMiddleName
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewMiddleName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewMiddleName, value)))
                    {
                        Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }

        public string Nationality
        {
            get
            {
                return (Entity == null) ? null : Entity.Nationality;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Nationality, value)))
                    {
                        Entity.Nationality = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Nationality);
                }
            }
        }

        public DateTime? LastContactDate
        {
            get
            {
                return (Entity == null) ? null : Entity.LastContactDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LastContactDate, value)))
                    {
                        Entity.LastContactDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastContactDate);
                }
            }
        }

        public string LastVessel
        {
            get
            {
                return (Entity == null) ? null : Entity.LastVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LastVessel, value)))
                    {
                        Entity.LastVessel = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastVessel);
                }
            }
        }

        /// <summary>
        /// Rank, vessel and company experience here are day counts. OnInitialised divides each by
        /// 30 into the matching InMonths property, and later changes to these setters do not update
        /// the month values.
        /// </summary>
        public int? RankExperience
        {
            get
            {
                return (Entity == null) ? null : Entity.RankExperience;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankExperience, value)))
                    {
                        Entity.RankExperience = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankExperience);
                }
            }
        }

        public int? VesselExperience
        {
            get
            {
                return (Entity == null) ? null : Entity.VesselExperience;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselExperience, value)))
                    {
                        Entity.VesselExperience = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselExperience);
                }
            }
        }

        public int? CompanyExperience
        {
            get
            {
                return (Entity == null) ? null : Entity.CompanyExperience;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CompanyExperience, value)))
                    {
                        Entity.CompanyExperience = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanyExperience);
                }
            }
        }

        public string ServiceStatus
        {
            get
            {
                return (Entity == null) ? null : Entity.ServiceStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ServiceStatus, value)))
                    {
                        Entity.ServiceStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceStatus);
                }
            }
        }

        public string Country
        {
            get
            {
                return (Entity == null) ? null : Entity.Country;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Country, value)))
                    {
                        Entity.Country = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Country);
                }
            }
        }

        public string LineupName
        {
            get
            {
                return (Entity == null) ? null : Entity.LineupName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LineupName, value)))
                    {
                        Entity.LineupName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LineupName);
                }
            }
        }

        public int? NumberOfServiceOverlap
        {
            get
            {
                return (Entity == null) ? null : Entity.NumberOfServiceOverlap;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NumberOfServiceOverlap, value)))
                    {
                        Entity.NumberOfServiceOverlap = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NumberOfServiceOverlap);
                }
            }
        }

        public string VesselTypeId
        {
            get
            {
                return (Entity == null) ? null : Entity.VesselTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselTypeId, value)))
                    {
                        Entity.VesselTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselTypeId);
                }
            }
        }

        /// <summary>
        /// UpdateCrewContractIdInternally changes this without marking the record dirty.
        /// </summary>
        public string CrewContractId
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewContractId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewContractId, value)))
                    {
                        Entity.CrewContractId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewContractId);
                }
            }
        }

        /// <summary>
        /// A real change runs OnCrewWagesContractIdChanged. UpdateCrewWagesContractIdInternally
        /// reaches the same hook without marking the record dirty.
        /// </summary>
        public string CrewWagesContractId
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewWagesContractId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewWagesContractId, value)))
                    {
                        Entity.CrewWagesContractId = value;
                        this.AddConditionalIsDirty();
                        OnCrewWagesContractIdChanged();
                    }

                    RaisePropertyChanged(() => this.CrewWagesContractId);
                }
            }
        }

        /// <summary>
        /// A non-blank id means a NAN exists: at construction it keeps NAN access on, stops NAN
        /// being disabled and selects the LOIStatus text.
        /// </summary>
        public string AssignmentNotificationId
        {
            get
            {
                return (Entity == null) ? null : Entity.AssignmentNotificationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.AssignmentNotificationId, value)))
                    {
                        Entity.AssignmentNotificationId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AssignmentNotificationId);
                }
            }
        }

        /// <summary>
        /// A real change runs OnResponseStatusIdChanged, which does not rebuild LOIStatus. After
        /// loading, the LOI selection handler writes this property.
        /// </summary>
        public string ResponseStatusId
        {
            get
            {
                return (Entity == null) ? null : Entity.ResponseStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ResponseStatusId, value)))
                    {
                        Entity.ResponseStatusId = value;
                        this.AddConditionalIsDirty();

                        OnResponseStatusIdChanged();
                    }

                    RaisePropertyChanged(() => this.ResponseStatusId);
                }
            }
        }

        public string RejectReason
        {
            get
            {
                return (Entity == null) ? null : Entity.RejectReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RejectReason, value)))
                    {
                        Entity.RejectReason = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RejectReason);
                }
            }
        }

        /// <summary>
        /// Required by validation whenever the record is opened by the NAN manager.
        /// </summary>
        public DateTime? NANExpiryDate
        {
            get
            {
                return (Entity == null) ? null : Entity.NANExpiryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NANExpiryDate, value)))
                    {
                        Entity.NANExpiryDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NANExpiryDate);
                }
            }
        }

        /// <summary>
        /// Its emptiness decides IsInternalNoteInEditMode, and GetCrewNANDetail sends it as the NAN
        /// notes.
        /// </summary>
        public string InternalNote
        {
            get
            {
                return (Entity == null) ? null : Entity.InternalNote;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.InternalNote, value)))
                    {
                        Entity.InternalNote = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InternalNote);
                }
            }
        }

        /// <summary>
        /// Sent by GetCrewNANDetail; the no-response request uses a fixed reject reason id instead.
        /// </summary>
        public string RejectReasonId
        {
            get
            {
                return (Entity == null) ? null : Entity.RejectReasonId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RejectReasonId, value)))
                    {
                        Entity.RejectReasonId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RejectReasonId);
                }
            }
        }

        public DateTime? ResponseDate
        {
            get
            {
                return (Entity == null) ? null : Entity.ResponseDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ResponseDate, value)))
                    {
                        Entity.ResponseDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ResponseDate);
                }
            }
        }

        /// <summary>
        /// Read by SetCanAccessNAN. CanAccessNAN is recomputed at construction and on wage contract
        /// changes, not when this flag is set.
        /// </summary>
        public bool UseNANProcess
        {
            get
            {
                return (Entity == null) ? false : Entity.UseNANProcess;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.UseNANProcess, value)))
                    {
                        Entity.UseNANProcess = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UseNANProcess);
                }
            }
        }

        public bool IsRestrictNAN
        {
            get
            {
                return (Entity == null) ? false : Entity.IsRestrictNAN;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsRestrictNAN, value)))
                    {
                        Entity.IsRestrictNAN = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRestrictNAN);
                }
            }
        }

        /// <summary>
        /// Saved as the DTO's PlanningSearchType; SetPlanningSearchTypeBackground maps it to a
        /// short code, description and background.
        /// </summary>
        public int? PlannedSearchType
        {
            get
            {
                return (Entity == null) ? null : Entity.PlannedSearchType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PlannedSearchType, value)))
                    {
                        Entity.PlannedSearchType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlannedSearchType);
                }
            }
        }

        public int OverlapingCrewApprovalStatus
        {
            get
            {
                return (Entity == null) ? 0 : Entity.OverlapingCrewApprovalStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.OverlapingCrewApprovalStatus, value)))
                    {
                        Entity.OverlapingCrewApprovalStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OverlapingCrewApprovalStatus);
                }
            }
        }

        /// <summary>
        /// Trimmed into AdditionalInformation of NAN requests; a blank or whitespace-only value is
        /// passed through untrimmed.
        /// </summary>
        public string ContractRate
        {
            get
            {
                return (Entity == null) ? null : Entity.ContractRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ContractRate, value)))
                    {
                        Entity.ContractRate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ContractRate);
                }
            }
        }

        public string MobilisationCellDescription
        {
            get
            {
                return (Entity == null) ? null : Entity.MobilisationCellDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.MobilisationCellDescription, value)))
                    {
                        Entity.MobilisationCellDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MobilisationCellDescription);
                }
            }
        }

        /// <summary>
        /// Needed before a NAN can be resent or accepted. Resend writes a chosen cell straight to
        /// Entity, while the LOI handler goes through this setter and marks the record dirty.
        /// </summary>
        public string MobilisationCellId
        {
            get
            {
                return (Entity == null) ? null : Entity.MobilisationCellId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.MobilisationCellId, value)))
                    {
                        Entity.MobilisationCellId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MobilisationCellId);
                }
            }
        }

        public string MobilisationCellManager
        {
            get
            {
                return (Entity == null) ? null : Entity.MobilisationCellManager;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.MobilisationCellManager, value)))
                    {
                        Entity.MobilisationCellManager = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MobilisationCellManager);
                }
            }
        }

        public string PlanningCellDescription
        {
            get
            {
                return (Entity == null) ? null : Entity.PlanningCellDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PlanningCellDescription, value)))
                    {
                        Entity.PlanningCellDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlanningCellDescription);
                }
            }
        }

        /// <summary>
        /// Mapped to PoolStatusDescription once, at construction.
        /// </summary>
        public int? CrewPoolStatus
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewPoolStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewPoolStatus, value)))
                    {
                        Entity.CrewPoolStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewPoolStatus);
                }
            }
        }

        /// <summary>
        /// Vessel experience loaded from the service counts only records whose ExperienceCode
        /// equals this value.
        /// </summary>
        public string VesselGenType
        {
            get
            {
                return (Entity == null) ? null : Entity.VesselGenType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.VesselGenType, value)))
                    {
                        Entity.VesselGenType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselGenType);
                }
            }
        }

        public string TBASlotName
        {
            get
            {
                return (Entity == null) ? null : Entity.TBASlotName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.TBASlotName, value)))
                    {
                        Entity.TBASlotName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TBASlotName);
                }
            }
        }

        /// <summary>
        /// Together with IsWageScaleSettingRequired, this decides IsWagescaleButtonVisible.
        /// </summary>
        public int? WageScaleRequiredType
        {
            get
            {
                return (Entity == null) ? null : Entity.WageScaleRequiredType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.WageScaleRequiredType, value)))
                    {
                        Entity.WageScaleRequiredType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WageScaleRequiredType);
                }
            }
        }

        public bool? IsWageScaleSettingRequired
        {
            get
            {
                return (Entity == null) ? null : Entity.IsWageScaleSettingRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsWageScaleSettingRequired, value)))
                    {
                        Entity.IsWageScaleSettingRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsWageScaleSettingRequired);
                }
            }
        }

        /// <summary>
        /// The three pay wage scale values can be replaced together, without marking dirty, by
        /// UpdatePayscaleWagesDetailsInternally.
        /// </summary>
        public string PayWageScaleHeaderName
        {
            get
            {
                return (Entity == null) ? null : Entity.PayWageScaleHeaderName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PayWageScaleHeaderName, value)))
                    {
                        Entity.PayWageScaleHeaderName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayWageScaleHeaderName);
                }
            }
        }

        public string PayWageScaleRankDesc
        {
            get
            {
                return (Entity == null) ? null : Entity.PayWageScaleRankDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PayWageScaleRankDesc, value)))
                    {
                        Entity.PayWageScaleRankDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayWageScaleRankDesc);
                }
            }
        }

        public int? PayWageScaleSeniorityYear
        {
            get
            {
                return (Entity == null) ? null : Entity.PayWageScaleSeniorityYear;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PayWageScaleSeniorityYear, value)))
                    {
                        Entity.PayWageScaleSeniorityYear = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayWageScaleSeniorityYear);
                }
            }
        }

        /// <summary>
        /// Read by SetLockVisibility, where a null value counts as false.
        /// </summary>
        public bool? IsUserTPA
        {
            get
            {
                return (Entity == null) ? null : Entity.IsUserTPA;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsUserTPA, value)))
                    {
                        Entity.IsUserTPA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsUserTPA);
                }
            }
        }

        /// <summary>
        /// A null value counts as false in SetLockVisibility, which shows the lock for a TPA user.
        /// </summary>
        public bool? IsCrewOnboardTPA
        {
            get
            {
                return (Entity == null) ? null : Entity.IsCrewOnboardTPA;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsCrewOnboardTPA, value)))
                    {
                        Entity.IsCrewOnboardTPA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCrewOnboardTPA);
                }
            }
        }

        public string CrewOwnerPoolId
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewOwnerPoolId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewOwnerPoolId, value)))
                    {
                        Entity.CrewOwnerPoolId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewOwnerPoolId);
                }
            }
        }

        public bool IsPermanentContract
        {
            get
            {
                return (Entity == null) ? false : Entity.IsPermanentContract;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsPermanentContract, value)))
                    {
                        Entity.IsPermanentContract = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsPermanentContract);
                }
            }
        }

        public bool IsFowardPlanningApplicable
        {
            get
            {
                return (Entity == null) ? false : Entity.IsFowardPlanningApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsFowardPlanningApplicable, value)))
                    {
                        Entity.IsFowardPlanningApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsFowardPlanningApplicable);
                }
            }
        }

        public bool IsUserHavePlanningCellAccess
        {
            get
            {
                return (Entity == null) ? false : Entity.IsUserHavePlanningCellAccess;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsUserHavePlanningCellAccess, value)))
                    {
                        Entity.IsUserHavePlanningCellAccess = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsUserHavePlanningCellAccess);
                }
            }
        }

        public DateTime? NANSentDate
        {
            get
            {
                return (Entity == null) ? null : Entity.NANSentDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NANSentDate, value)))
                    {
                        Entity.NANSentDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NANSentDate);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return (Entity == null) ? null : Entity.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.RankShortCode, value)))
                    {
                        Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public bool? IsPlanningApplicable
        {
            get
            {
                return (Entity == null) ? null : Entity.IsPlanningApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsPlanningApplicable, value)))
                    {
                        Entity.IsPlanningApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsPlanningApplicable);
                }
            }
        }

        public bool? IsRelieverLOCMismatch
        {
            get
            {
                return (Entity == null) ? null : Entity.IsRelieverLOCMismatch;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsRelieverLOCMismatch, value)))
                    {
                        Entity.IsRelieverLOCMismatch = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRelieverLOCMismatch);
                }
            }
        }

        public bool? IsHighlightLOCMismatch
        {
            get
            {
                return (Entity == null) ? null : Entity.IsHighlightLOCMismatch;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsHighlightLOCMismatch, value)))
                    {
                        Entity.IsHighlightLOCMismatch = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsHighlightLOCMismatch);
                }
            }
        }

        /// <summary>
        /// Chooses NotToBeReEmployedIcon at construction.
        /// </summary>
        public string NTBRStatusId
        {
            get
            {
                return (Entity == null) ? null : Entity.NTBRStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NTBRStatusId, value)))
                    {
                        Entity.NTBRStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRStatusId);
                }
            }
        }

        public string NTBRShortCode
        {
            get
            {
                return (Entity == null) ? null : Entity.NTBRShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NTBRShortCode, value)))
                    {
                        Entity.NTBRShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRShortCode);
                }
            }
        }

        public string NTBRStatusDesc
        {
            get
            {
                return (Entity == null) ? null : Entity.NTBRStatusDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NTBRStatusDesc, value)))
                    {
                        Entity.NTBRStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRStatusDesc);
                }
            }
        }

        public string NTBRColorCode
        {
            get
            {
                return (Entity == null) ? null : Entity.NTBRColorCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.NTBRColorCode, value)))
                    {
                        Entity.NTBRColorCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NTBRColorCode);
                }
            }
        }

        /// <summary>
        /// When true, an Approved or ForceApproved plan without CrewWagesContractId fails the wage
        /// check.
        /// </summary>
        public bool IsCrewWagesApplicable
        {
            get
            {
                return (Entity == null) ? false : Entity.IsCrewWagesApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsCrewWagesApplicable, value)))
                    {
                        Entity.IsCrewWagesApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCrewWagesApplicable);
                }
            }
        }

        public string CrewNotes
        {
            get
            {
                return (Entity == null) ? null : Entity.CrewNotes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CrewNotes, value)))
                    {
                        Entity.CrewNotes = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewNotes);
                }
            }
        }

        public bool IsVesselPayscaleRequired
        {
            get
            {
                return (Entity == null) ? false : Entity.IsVesselPayscaleRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsVesselPayscaleRequired, value)))
                    {
                        Entity.IsVesselPayscaleRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsVesselPayscaleRequired);
                }
            }
        }

        /// <summary>
        /// Copied into the save DTO as IsKeepStartEndDateSame.
        /// </summary>
        public bool IsKeepStartEndDateSame
        {
            get
            {
                return (Entity == null) ? false : Entity.IsKeepStartEndDateSame;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsKeepStartEndDateSame, value)))
                    {
                        Entity.IsKeepStartEndDateSame = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsKeepStartEndDateSame);
                }
            }
        }

        /// <summary>
        /// External source id compared with the crew source list by CanEditRecordDetailAllowed; a
        /// blank id allows editing.
        /// </summary>
        public string SetExternalRecordId
        {
            get
            {
                return (Entity == null) ? null : Entity.SetExternalRecordId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.SetExternalRecordId, value)))
                    {
                        Entity.SetExternalRecordId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SetExternalRecordId);
                }
            }
        }

        /// <summary>
        /// Computed on every read, with no backing field. The security key permission is checked
        /// first, and without it the button is hidden whatever the wage scale values are.
        /// </summary>
        public bool IsWagescaleButtonVisible
        {
            get
            {
                if (base.VMService.ModuleService.GetSecurityKey(null, "78289105-DE67-45DC-958C-7A89C00927A5").Permission)
                {
                    // The && binds tighter than ?:, so this reads as (type is Optional or
                    // Mandatory && IsWageScaleSettingRequired has a value) ? its value : false. A
                    // null setting therefore hides the button even for an Optional or Mandatory
                    // type.
                    return (Object.Equals(Convert.ToString(WageScaleRequiredType), CrewWageScaleRequiredType.Optional.GetKeyValue()) || Object.Equals(Convert.ToString(WageScaleRequiredType), CrewWageScaleRequiredType.Mandatory.GetKeyValue())) && IsWageScaleSettingRequired.HasValue ? IsWageScaleSettingRequired.Value : false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Depends only on a second security key permission, checked on every read.
        /// </summary>
        public bool IsWagescaleIconVisible
        {
            get
            {
                return base.VMService.ModuleService.GetSecurityKey(null, "D898523E-6125-4D79-83B2-75AF261A4CB5").Permission;
            }
        }

        /// <summary>
        /// Created on first read and cached. Its can-execute predicate requires a non-blank
        /// ServiceId, and executing it opens the travel cost dialog.
        /// </summary>
        public RelayCommand AddTravelTargetCostCommand
        {
            get
            {
                return _addTravelTargetCostCommand ?? (_addTravelTargetCostCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AddTravelTargetCost, CanAddTravelTargetCost));
            }
        }

        /// <summary>
        /// Has no can-execute predicate; execution does nothing while CrewId is blank.
        /// </summary>
        public RelayCommand ShowCrewExperienceCommand
        {
            get
            {
                return _showCrewExperienceCommand ?? (_showCrewExperienceCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowCrewExperience));
            }
        }

        /// <summary>
        /// Runs Resend and is enabled by CanResend; the backing field is released in Cleanup.
        /// </summary>
        public RelayCommand ResendCommand
        {
            get
            {
                return _resendNanCommand ?? (_resendNanCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Resend, CanResend));
            }
        }

        /// <summary>
        /// Always executable; it asks for confirmation before rejecting the NAN for no response.
        /// </summary>
        public RelayCommand NoResponseCommand
        {
            get
            {
                return _noResponseCommand ?? (_noResponseCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveNoResponseDetails));
            }
        }

        /// <summary>
        /// The plain properties from here on hold screen state: their setters raise PropertyChanged
        /// on every assignment and never mark the record dirty. The selection handler attached in
        /// OnInitialised stays on the original collection, so a replacement list does not write
        /// ResponseStatusId.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> LOIStatusList
        {
            get
            {
                return _loiStatusList;
            }
            set
            {
                _loiStatusList = value;
                RaisePropertyChanged(() => LOIStatusList);
            }
        }

        public bool IsValidCrewWagesContract
        {
            get
            {
                return _isValidCrewWagesContract;
            }
            set
            {
                _isValidCrewWagesContract = value;
                RaisePropertyChanged(() => IsValidCrewWagesContract);
            }
        }

        public int? RankExperienceInMonths
        {
            get
            {
                return _rankExperienceInMonths;
            }
            set
            {
                _rankExperienceInMonths = value;
                RaisePropertyChanged(() => RankExperienceInMonths);
            }
        }

        public int? CompanyExperienceInMonths
        {
            get
            {
                return _companyExperienceInMonths;
            }
            set
            {
                _companyExperienceInMonths = value;
                RaisePropertyChanged(() => CompanyExperienceInMonths);
            }
        }

        public int? VesselExperienceInMonths
        {
            get
            {
                return _vesselExperienceInMonths;
            }
            set
            {
                _vesselExperienceInMonths = value;
                RaisePropertyChanged(() => VesselExperienceInMonths);
            }
        }

        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewOverlapPlanningList
        {
            get
            {
                return _crewOverlapPlanningList;
            }
            set
            {
                _crewOverlapPlanningList = value;
                RaisePropertyChanged(() => CrewOverlapPlanningList);
            }
        }

        public bool CanApproveReliever
        {
            get
            {
                return _canApproveReliever;
            }
            set
            {
                _canApproveReliever = value;
                RaisePropertyChanged(() => CanApproveReliever);
            }
        }

        public string NotToBeReEmployedIcon
        {
            get
            {
                return _notToBeReEmployedIcon;
            }
            set
            {
                _notToBeReEmployedIcon = value;
                RaisePropertyChanged(() => NotToBeReEmployedIcon);
            }
        }

        public bool IsRejectReasonEnabled
        {
            get
            {
                return _isRejectReasonEnabled;
            }
            set
            {
                _isRejectReasonEnabled = value;
                RaisePropertyChanged(() => IsRejectReasonEnabled);
            }
        }

        public SpecialisedObservableCollection<Common.Module.ViewModel.Crew.CrewRelievingDetail> CrewRelievingDetails
        {
            get
            {
                return _crewRelievingDetails;
            }
            set
            {
                _crewRelievingDetails = value;
                RaisePropertyChanged(() => CrewRelievingDetails);
            }
        }

        public bool IsRejectedSelected
        {
            get
            {
                return _isRejectedSelected;
            }
            set
            {
                _isRejectedSelected = value;
                RaisePropertyChanged(() => IsRejectedSelected);
            }
        }

        /// <summary>
        /// True when InternalNote is blank; set at construction and after each response status
        /// change.
        /// </summary>
        public bool IsInternalNoteInEditMode
        {
            get
            {
                return _isInternalNoteInEditMode;
            }
            set
            {
                _isInternalNoteInEditMode = value;
                RaisePropertyChanged(() => IsInternalNoteInEditMode);
            }
        }

        public bool IsNANStatusAcceptOrReject
        {
            get
            {
                return _isNANStatusAcceptOrReject;
            }
            set
            {
                _isNANStatusAcceptOrReject = value;
                RaisePropertyChanged(() => IsNANStatusAcceptOrReject);
            }
        }

        public bool IsNANAwaiting
        {
            get
            {
                return _isNANAwaiting;
            }
            set
            {
                _isNANAwaiting = value;
                RaisePropertyChanged(() => IsNANAwaiting);
            }
        }

        public string AutoApproveErrorMessage
        {
            get
            {
                return _autoApproveErrorMessage;
            }
            set
            {
                _autoApproveErrorMessage = value;
                RaisePropertyChanged(() => AutoApproveErrorMessage);
            }
        }

        public bool IsEditServiceRecordAllowed
        {
            get
            {
                return _isEditServiceRecordAllowed;
            }
            set
            {
                _isEditServiceRecordAllowed = value;
                RaisePropertyChanged(() => IsEditServiceRecordAllowed);
            }
        }

        public bool CanDisableNAN
        {
            get
            {
                return _canDisableNAN;
            }
            set
            {
                _canDisableNAN = value;
                RaisePropertyChanged(() => CanDisableNAN);
            }
        }

        /// <summary>
        /// Required by validation while the status is Released, Cancelled or OnHold; its
        /// Description, not its Identifier, is saved.
        /// </summary>
        public Lookup SelectedReleasedSubStatus
        {
            get
            {
                return _selectedReleasedSubStatus;
            }
            set
            {
                _selectedReleasedSubStatus = value;
                RaisePropertyChanged(() => SelectedReleasedSubStatus);
            }
        }

        /// <summary>
        /// Filled asynchronously after construction, so it may still be null right after the
        /// constructor returns.
        /// </summary>
        public List<Lookup> ReleasedSubStatus
        {
            get
            {
                return _releasedSubStatus;
            }
            set
            {
                _releasedSubStatus = value;
                RaisePropertyChanged(() => ReleasedSubStatus);
            }
        }

        public List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails> TrainingBookingList
        {
            get
            {
                return _trainingBookingList;
            }
            set
            {
                _trainingBookingList = value;
                RaisePropertyChanged(() => TrainingBookingList);
            }
        }

        public string CrewTravelTargetCostFormatted
        {
            get
            {
                return _crewTravelTargetCostFormatted;
            }
            set
            {
                _crewTravelTargetCostFormatted = value;
                RaisePropertyChanged(() => CrewTravelTargetCostFormatted);
            }
        }

        /// <summary>
        /// After PropertyChanged for the cost, the label is rebuilt on every assignment, including
        /// null.
        /// </summary>
        public decimal? CrewTravelTargetCost
        {
            get
            {
                return _crewTravelTargetCost;
            }
            set
            {
                _crewTravelTargetCost = value;
                RaisePropertyChanged(() => CrewTravelTargetCost);
                SetCrewTravelTargetCostFormatted();
            }
        }

        public bool IsBusyCrewExperience
        {
            get
            {
                return _isBusyCrewExperience;
            }
            set
            {
                _isBusyCrewExperience = value;
                RaisePropertyChanged(() => IsBusyCrewExperience);
            }
        }

        public bool IsIntialisedByNANManager
        {
            get
            {
                return _isIntialisedByNANManager;
            }
            set
            {
                _isIntialisedByNANManager = value;
                RaisePropertyChanged(() => IsIntialisedByNANManager);
            }
        }

        public bool IsSlotRecord
        {
            get
            {
                return _isSlotRecord;
            }
            set
            {
                _isSlotRecord = value;
                RaisePropertyChanged(() => IsSlotRecord);
            }
        }

        /// <summary>
        /// Every assignment, including null or the same value, rewrites ContractCompany through
        /// OnTPACompanyChanged.
        /// </summary>
        public string TPACompany
        {
            get
            {
                return _tpaCompany;
            }
            set
            {
                _tpaCompany = value;
                RaisePropertyChanged(() => TPACompany);
                OnTPACompanyChanged();
            }
        }

        public bool IsThirdPartyAgent
        {
            get
            {
                return _isThirdPartyAgent;
            }
            set
            {
                _isThirdPartyAgent = value;
                RaisePropertyChanged(() => IsThirdPartyAgent);
            }
        }

        /// <summary>
        /// Every assignment rewrites ContractCompany and then fires ExternalChanges through
        /// OnDirectEmploymentCompanyChanged.
        /// </summary>
        public string DirectEmploymentCompany
        {
            get
            {
                return _directEmploymentCompany;
            }
            set
            {
                _directEmploymentCompany = value;
                RaisePropertyChanged(() => DirectEmploymentCompany);
                OnDirectEmploymentCompanyChanged();
            }
        }

        public bool IsDirectEmployment
        {
            get
            {
                return _isDirectEmployment;
            }
            set
            {
                _isDirectEmployment = value;
                RaisePropertyChanged(() => IsDirectEmployment);
            }
        }

        public string InitialPlanningStatusId
        {
            get
            {
                return _initialPlanningStatusId;
            }
            set
            {
                _initialPlanningStatusId = value;
                RaisePropertyChanged(() => InitialPlanningStatusId);
            }
        }

        public bool IsCheckForIncompatibility
        {
            get
            {
                return _isCheckForIncompatibility;
            }
            set
            {
                _isCheckForIncompatibility = value;
                RaisePropertyChanged(() => IsCheckForIncompatibility);
            }
        }

        public System.Windows.Media.ImageSource CrewImage
        {
            get
            {
                return _crewImage;
            }
            set
            {
                _crewImage = value;
                RaisePropertyChanged(() => CrewImage);
            }
        }

        public bool IsContractType
        {
            get
            {
                return _isContractType;
            }
            set
            {
                _isContractType = value;
                RaisePropertyChanged(() => IsContractType);
            }
        }

        public bool IsOwnerSupplied
        {
            get
            {
                return _isOwnerSupplied;
            }
            set
            {
                _isOwnerSupplied = value;
                RaisePropertyChanged(() => IsOwnerSupplied);
            }
        }

        public string PlanningStatusShortCode
        {
            get
            {
                return _planningStatusShortCode;
            }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get
            {
                return _planningStatusDescription;
            }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        public List<CrewPlanningStatusViewModel> CrewPlanningStatusList
        {
            get
            {
                return _crewPlanningStatusList;
            }
            set
            {
                _crewPlanningStatusList = value;
                RaisePropertyChanged(() => CrewPlanningStatusList);
            }
        }

        public bool IsUserIsCellManager
        {
            get
            {
                return _isUserIsCellManager;
            }
            set
            {
                _isUserIsCellManager = value;
                RaisePropertyChanged(() => IsUserIsCellManager);
            }
        }

        public bool CanAccessDisputeStatus
        {
            get
            {
                return _canAccessDisputeStatus;
            }
            set
            {
                _canAccessDisputeStatus = value;
                RaisePropertyChanged(() => CanAccessDisputeStatus);
            }
        }

        public string RejectionReason
        {
            get
            {
                return _rejectionReason;
            }
            set
            {
                _rejectionReason = value;
                RaisePropertyChanged(() => RejectionReason);
            }
        }

        public bool IsCrewRankUpdateRequired
        {
            get
            {
                return _isCrewRankUpdateRequired;
            }
            set
            {
                _isCrewRankUpdateRequired = value;
                RaisePropertyChanged(() => IsCrewRankUpdateRequired);
            }
        }

        public string LOIStatus
        {
            get
            {
                return _loiStatus;
            }
            set
            {
                _loiStatus = value;
                RaisePropertyChanged(() => LOIStatus);
            }
        }

        public bool IsResend
        {
            get
            {
                return _isResend;
            }
            set
            {
                _isResend = value;
                RaisePropertyChanged(() => IsResend);
            }
        }

        public string CrewContractWagesStatus
        {
            get
            {
                return _crewContractWagesStatus;
            }
            set
            {
                _crewContractWagesStatus = value;
                RaisePropertyChanged(() => CrewContractWagesStatus);
            }
        }

        public List<Lookup> RejectReasonList
        {
            get
            {
                return _rejectReasonList;
            }
            set
            {
                _rejectReasonList = value;
                RaisePropertyChanged(() => RejectReasonList);
            }
        }

        public bool CanAccessNAN
        {
            get
            {
                return _canAccessNAN;
            }
            set
            {
                _canAccessNAN = value;
                RaisePropertyChanged(() => CanAccessNAN);
            }
        }

        public string PoolStatusDescription
        {
            get
            {
                return _poolStatusDescription;
            }
            set
            {
                _poolStatusDescription = value;
                RaisePropertyChanged(() => PoolStatusDescription);
            }
        }

        public string PlanningSearchTypeShortCode
        {
            get
            {
                return _planningSearchTypeShortCode;
            }
            set
            {
                _planningSearchTypeShortCode = value;
                RaisePropertyChanged(() => PlanningSearchTypeShortCode);
            }
        }

        public string PlanningSearchTypeDescription
        {
            get
            {
                return _planningSearchTypeDescription;
            }
            set
            {
                _planningSearchTypeDescription = value;
                RaisePropertyChanged(() => PlanningSearchTypeDescription);
            }
        }

        public KPI PlanningSearchTypeBackground
        {
            get
            {
                return _planningSearchTypeBackground;
            }
            set
            {
                _planningSearchTypeBackground = value;
                RaisePropertyChanged(() => PlanningSearchTypeBackground);
            }
        }

        public bool IsTBALocked
        {
            get
            {
                return _isTBALocked;
            }
            set
            {
                _isTBALocked = value;
                RaisePropertyChanged(() => IsTBALocked);
            }
        }

        public bool IsLockVisible
        {
            get
            {
                return _isLockVisible;
            }
            set
            {
                _isLockVisible = value;
                RaisePropertyChanged(() => IsLockVisible);
            }
        }

        public DateTime JoiningDate
        {
            get
            {
                return _joiningDate;
            }
            set
            {
                _joiningDate = value;
                RaisePropertyChanged(() => JoiningDate);
            }
        }

        public string RecruitmentCellId
        {
            get
            {
                return _recruitmentCelld;
            }
            set
            {
                _recruitmentCelld = value;
                RaisePropertyChanged(() => RecruitmentCellId);
            }
        }

        public bool IsOverrideValidations
        {
            get
            {
                return _isOverrideValidations;
            }
            set
            {
                _isOverrideValidations = value;
                RaisePropertyChanged(() => IsOverrideValidations);
            }
        }

        public bool IsUnlinkAttachmentRequested
        {
            get
            {
                return _isUnlinkAttachmentRequested;
            }
            set
            {
                _isUnlinkAttachmentRequested = value;
                RaisePropertyChanged(() => IsUnlinkAttachmentRequested);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true; the three-argument
        /// constructor does the work.
        /// </summary>
        public CrewServicePlannedDetailViewModel(Contracts.Custom.Crew.CrewServicePlannedDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Each other constructor chains here or is the empty-entity one, so OnInitialised runs
        /// once per instance, after the base class has taken the entity and before any callback or
        /// attribute list is stored.
        /// </summary>
        public CrewServicePlannedDetailViewModel(Contracts.Custom.Crew.CrewServicePlannedDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new empty entity, so every entity getter starts at its default. With
        /// PlanningStatusId null, GetPlanningStatus leaves CrewPlanningStatusList null and
        /// SetStatusShortCode sets nothing.
        /// </summary>
        public CrewServicePlannedDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.Crew.CrewServicePlannedDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CrewServicePlannedDetailViewModel(Contracts.Custom.Crew.CrewServicePlannedDetail entity, INavigationContext context, System.Action endDateChanged, System.Action<CrewServicePlannedDetailViewModel> onPlanningStatusChanged, bool isPlanningFromBiodata, bool isStartMarkDirty, List<TableAttribute> attributeList = null)
            : this(entity, context, isStartMarkDirty)
        {
            // Callbacks are stored only after the chained constructor has finished OnInitialised,
            // so date and status changes made while loading never reach them.
            _onPlanningDetailChanged = endDateChanged;
            _onPlanningStatusChanged = onPlanningStatusChanged;

            if (isPlanningFromBiodata)
            {
                // This runs after OnInitialised, so for planning opened from biodata it overrides
                // the status-based value computed there.
                IsOverrideValidations = true;
            }

            // Stored after OnInitialised. Only UpdateTrainingBookingDetails reads it, and without
            // it every overlapping booking shows its own ServiceStatus.
            _attributeList = attributeList;
        }

        /// <summary>
        /// Derives all screen state from the wrapped entity. Order matters: LOIStatusList must
        /// exist before GetNANStatusList fills it, contract flags and status codes are set before
        /// the rules are registered, and _isInitialised becomes true only after the LOI selection
        /// has been restored.
        /// </summary>
        private void OnInitialised()
        {
            // Reset first so every setter and handler triggered below sees a loading state.
            _isInitialised = false;
            LOIStatusList = new SpecialisedObservableCollection<Lookup>();
            // Wages start valid; the first ValidateCrewWages call decides otherwise.
            IsValidCrewWagesContract = true;

            // Experience is held in days and turned into whole months by integer division by 30.
            // For example, 95 days gives 3 months and 29 days gives 0. A null value shows as 0.
            int? months = RankExperience == null ? 0 : RankExperience / 30;
            RankExperienceInMonths = months;

            months = CompanyExperience == null ? 0 : CompanyExperience / 30;
            CompanyExperienceInMonths = months;

            months = VesselExperience == null ? 0 : VesselExperience / 30;
            VesselExperienceInMonths = months;

            CrewOverlapPlanningList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>();
            CanApproveReliever = true;
            this._initialNotes = this.Notes;
            // Runs while IsUserIsCellManager and CanAccessDisputeStatus are still false, so a
            // Proposed or ReProposed list is built as if neither applied; later values take effect
            // only when GetPlanningStatus is called again.
            GetPlanningStatus();

            // Sets the employment flags that the company validation rules read.
            UpdateContractType();
            SetStatusShortCode();
            // Registers the property rules; they are lambdas evaluated at validation time, not
            // now.
            CreateValidations();
            UpdateInitialPlanningStatusId();

            // Splits ContractCompany into the TPA or direct-employment field, and each of those
            // setters writes ContractCompany back.
            GetContractCompany();
            // May set IsNANAwaiting, IsNANStatusAcceptOrReject and IsResend from the stored
            // response; the override block further down can reset the NAN flags.
            SetLOIStatus();
            // Adds Awaiting or Read only when that is the stored response, then Accepted and
            // Rejected.
            GetNANStatusList();
            // Not awaited: the sub status list arrives after the constructor returns, with a busy
            // indicator raised meanwhile.
            _ = GetReleasedSubStatus();
            // Also not awaited; RejectReasonList stays null until the reject reasons arrive.
            GetRejectReasonList();
            SetCanAccessNAN();
            SetPoolStatusDescription();
            SetPlanningSearchTypeBackground();
            // Sets IsSlotRecord, which several validation rules read when they run.
            CheckForSlotRecord();
            SetCrewContractWagesStatus();
            SetLockVisibility();
            SetCrewFullName();
            NotToBeReEmployedIcon = NTBRStatusId == ViewModel.Data.Enumerations.CrewNTBRStatus.MustNotLose.GetKeyValue() ? "AuthorisedGeometry" : "MarkAsIgnoredGeometry";
            IsRejectReasonEnabled = true;
            CrewRelievingDetails = new SpecialisedObservableCollection<Common.Module.ViewModel.Crew.CrewRelievingDetail>();
            // Assigning the callback, rather than adding with +=, replaces any earlier handler on
            // this collection.
            CrewRelievingDetails.OnSelectedItemChanged = OnSelectedCrewRelievingDetailChanged;
            // Mirrors ResponseStatusId at load without going through OnResponseStatusIdChanged, so
            // InternalNote is kept.
            IsRejectedSelected = ResponseStatusId == CrewLOIStatus.Rejected.GetKeyValue();
            IsInternalNoteInEditMode = string.IsNullOrWhiteSpace(InternalNote);
            // Released, OnHold and Cancelled records skip validation completely, because Validate
            // returns true whenever IsOverrideValidations is set. Note that this overwrites any
            // earlier value, including the biodata override, which is set after this in the longer
            // constructor.
            IsOverrideValidations = (PlanningStatusId == CrewPlanningStatus.Released.GetKeyValue() || PlanningStatusId == CrewPlanningStatus.OnHold.GetKeyValue()) || PlanningStatusId == CrewPlanningStatus.Cancelled.GetKeyValue();
            if (IsOverrideValidations)
            {
                // Treats the NAN as answered, overriding the flags SetLOIStatus set for these
                // three statuses.
                IsNANStatusAcceptOrReject = true;
                IsNANAwaiting = false;
            }

            // The handler is attached before the initial selection below is made. _isInitialised
            // is still false at that point, so the handler neither prompts nor writes
            // ResponseStatusId during construction.
            LOIStatusList.OnSelectedItemChanged += OnLOIStatusListSelectedItemChange;

            if (LOIStatusList.SelectedItem == null)
            {
                LOIStatusList.SelectedItem = new Lookup();
            }

            // This selects the lookup matching the stored response status. When there is no match,
            // the selection becomes null, replacing the placeholder Lookup set just above.
            LOIStatusList.SelectedItem = LOIStatusList.FirstOrDefault(x => x.Identifier == ResponseStatusId);

            // Code that checks _isInitialised, such as the LOI handler and
            // IsCheckForIncompatibility, treats changes made before this line as loading rather
            // than user edits.
            _isInitialised = true;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Builds the DTO from this view model's current properties through
        /// GetCrewServicePlannedInstance and saves it with RecruitmentCellId.
        /// </summary>
        protected override async Task<UpdateResponse<Contracts.Custom.Crew.CrewServicePlannedDetail>> ExecuteSave(Contracts.Custom.Crew.CrewServicePlannedDetail entity, CancellationToken token)
        {
            // The whole record is sent as a single-item list with the recruitment cell id, and the
            // server may return several saved records.
            var listSavedRecords = await base.VMService.DataService.CrewingDataserviceAPI
                .SaveCrewServicePlannedDetail(
                new List<Contracts.DtoClasses.CrewServicePlanned>()
                {
                    this.GetCrewServicePlannedInstance()
                },
                RecruitmentCellId,
                cancellationToken: token);

            // Success means at least one saved record came back; null and an empty list are both
            // failures.
            var result = listSavedRecords != null && listSavedRecords.Any();
            var firstItem = result ? listSavedRecords.First() : null;

            // Sets removed by the save have their runway cancelled before the result is examined,
            // so this happens even when the later checks warn.
            if (firstItem != null && firstItem.DeletedSetIds != null && firstItem.DeletedSetIds.Any())
            {
                // Awaited before the result checks, and nothing in this method catches its
                // exceptions, so a failure here ends the save before the warning and dirty-flag
                // steps.
                await base.VMService.DataService.CrewNotificationService.CancelRunway(firstItem.DeletedSetIds, token);
            }

            if (result)
            {
                // A single record whose auto-approve failed raises one warning, but the save still
                // counts as successful.
                if (listSavedRecords.Any(x => !x.IsAutoApproveSucceed))
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.RecruitmentRequestNotCancelledMessage);
                }

                // Dirty flags are cleared here, and on the parent context too, so the screen no
                // longer counts as changed after a successful save.
                if (base.NavigationContext != null && base.NavigationContext.IsDirty)
                {
                    // Clears this record's dirty state only when the context reports dirty; a
                    // clean context is left alone.
                    base.ClearIsDirty();

                    if (base.NavigationContext.ParentNavigationContext != null && base.NavigationContext.ParentNavigationContext.IsDirty)
                    {
                        base.NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }

                // The response wraps the local Entity; values in listSavedRecords other than the
                // auto-approve flag and deleted set ids are not copied back into it.
                return new UpdateResponse<Contracts.Custom.Crew.CrewServicePlannedDetail>() { Result = this.Entity };
            }

            // An empty or null result returns null, which the base class receives as an
            // unsuccessful save.
            return null;
        }

        protected override string GetSuccessSaveMessage(Contracts.Custom.Crew.CrewServicePlannedDetail entity)
        {
            // An auto-approve error message changes only the wording: the record is reported as
            // saved with the Planned status.
            if (string.IsNullOrWhiteSpace(AutoApproveErrorMessage))
            {
                return "Success! These planning details have been saved.";
            }

            // string.Format with no arguments returns the text unchanged.
            return string.Format("Success! planning details has been saved with Planned status as auto approve failed due to missing wage scale.");
        }

        #endregion

        #region Public methods

        /// <summary>
        /// IsOverrideValidations bypasses the base rules entirely, including the planning status
        /// rule that refreshes the wage flag.
        /// </summary>
        public override bool Validate()
        {
            return (IsOverrideValidations) ? true : base.Validate();
        }

        public void CanEditRecordDetailAllowed(List<Common.Model.Crew.CrewScreenFieldColumnDetail> crewSource)
        {
            // Editing is allowed with the security key, or when the record has no external source
            // id, or when no column detail lists that source. Otherwise the NAN controls are
            // disabled as well.
            IsEditServiceRecordAllowed = VMService.ModuleService.GetSecurityKey("Crew", "B44E6FFC-DE79-441E-9DBD-446E2FA3B5EC").Permission || (Entity != null && (string.IsNullOrWhiteSpace(SetExternalRecordId) || crewSource == null || !crewSource.Any(x => x.SourceId == SetExternalRecordId)));

            if (!IsEditServiceRecordAllowed)
            {
                // This only ever sets CanDisableNAN to true; an allowed edit leaves the value
                // SetCanAccessNAN chose.
                CanDisableNAN = true;
            }
        }

        public override void Cleanup()
        {
            // Callbacks and lists are released here so that the parent can drop this view model.
            // After this call, the view model should not be used.
            ExternalChanges = null;

            // Lists are emptied before the reference is dropped, so any other holder of the same
            // list instance also sees it empty.
            if (_crewPlanningStatusList != null)
            {
                _crewPlanningStatusList.Clear();
                _crewPlanningStatusList = null;
            }

            if (SelectedReleasedSubStatus != null)
            {
                SelectedReleasedSubStatus = null;
            }

            if (ReleasedSubStatus != null)
            {
                ReleasedSubStatus.Clear();
                ReleasedSubStatus = null;
            }

            if (LOIStatusList != null)
            {
                // The specialised collections run their own Cleanup before being released.
                LOIStatusList.Cleanup();
                LOIStatusList = null;
            }

            if (_rejectReasonList != null)
            {
                _rejectReasonList.Clear();
                _rejectReasonList = null;
            }

            if (_releasedSubStatus != null)
            {
                _releasedSubStatus.Clear();
                _releasedSubStatus = null;
            }

            if (_selectedReleasedSubStatus != null)
            {
                _selectedReleasedSubStatus = null;
            }

            if (CrewOverlapPlanningList != null)
            {
                CrewOverlapPlanningList.Cleanup();
                CrewOverlapPlanningList = null;
            }

            if (_crewRelievingDetails != null)
            {
                _crewRelievingDetails.Cleanup();
                _crewRelievingDetails = null;
            }

            // Commands are dropped; a later read of ResendCommand or NoResponseCommand would build
            // new ones.
            if (_resendNanCommand != null)
            {
                _resendNanCommand = null;
            }

            if (_noResponseCommand != null)
            {
                _noResponseCommand = null;
            }

            if (_attributeList != null)
            {
                _attributeList.Clear();
                _attributeList = null;
            }

            if (TrainingBookingList != null)
            {
                TrainingBookingList.Clear();
                TrainingBookingList = null;
            }

            if (TrainingBookingDetails != null)
            {
                TrainingBookingDetails.Clear();
                TrainingBookingDetails = null;
            }

            if (CrewServiceRecords != null)
            {
                CrewServiceRecords.Clear();
                CrewServiceRecords = null;
            }

            if (CrewMovementTypesResponses != null)
            {
                CrewMovementTypesResponses.Clear();
                CrewMovementTypesResponses = null;
            }

            _onPlanningDetailChanged = null;
            _crewImage = null;
            _onPlanningStatusChanged = null;
            _tpaCompany = null;
            _directEmploymentCompany = null;
            _showCrewExperienceCommand = null;
            _addTravelTargetCostCommand = null;
            CrewContractDetailSavedEvent = null;
            // The base Cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion

        #region Private Methods

        private void SetCrewTravelTargetCostFormatted()
        {
            // Without a group currency, the cost is labelled in USD.
            var currency = (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)) ? VMService.ModuleService.GlobalSettings.GroupCurrency : "USD";

            // For a cost of 1250 with no group currency setting, the label is "Travel Cost 1250
            // USD"; a null cost gives a null label. The number is formatted by decimal.ToString
            // with the current culture.
            CrewTravelTargetCostFormatted = CrewTravelTargetCost.HasValue && !string.IsNullOrWhiteSpace(currency) ? "Travel Cost " + CrewTravelTargetCost.Value.ToString() + " " + currency : null;
        }
        private void AddTravelTargetCost()
        {
            // Opens the travel cost dialog with the current cost. OnTravelCostUpdated receives the
            // result and assigns it through the setter, so the label is rebuilt.
            base.VMService.ModuleNavigationService.Crew.CrewingNavigateTravelTragetCostDialogView(base.NavigationContext, ServiceId, CrewTravelTargetCost, OnTravelCostUpdated);
        }

        private bool CanAddTravelTargetCost()
        {
            return !string.IsNullOrWhiteSpace(ServiceId);
        }

        private void OnTravelCostUpdated(decimal? travelTargetCost)
        {
            CrewTravelTargetCost = travelTargetCost;
        }

        private void OnTPACompanyChanged()
        {
            // A whitespace-only TPA company sets ContractCompany to null rather than storing
            // spaces.
            ContractCompany = !string.IsNullOrWhiteSpace(_tpaCompany) ? _tpaCompany : null;
        }

        private void OnDirectEmploymentCompanyChanged()
        {
            // Same rule for the direct-employment company, followed by the ExternalChanges
            // callback.
            ContractCompany = !string.IsNullOrWhiteSpace(_directEmploymentCompany) ? _directEmploymentCompany : null;
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            // The callback is optional; without one nothing happens.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void ShowCrewExperience()
        {
            if (!string.IsNullOrWhiteSpace(CrewId))
            {
                // Fire-and-forget: the command returns at once, and the month values change when
                // the requests complete.
                _ = GetCrewExperience();
            }
        }
        /// <summary>
        /// Loads current rank experience and all vessel and company experience for CrewId, then
        /// converts each total into whole months.
        /// </summary>
        private async Task GetCrewExperience()
        {
            var vesselExperienceDetail = new List<EvraTo.DataServices.Shared.Contracts.Crew.CrewExperienceDetail>();
            var rankDetails = new List<EvraTo.DataServices.Shared.Contracts.Crew.CrewExperienceDetail>();
            var companyExperienceDetails = new List<EvraTo.DataServices.Shared.Contracts.Crew.CrewExperienceDetail>();

            // Set before the try so the finally block always pairs it with a reset.
            IsBusyCrewExperience = true;

            try
            {
                // The three experience requests run one after another on the same token, so a
                // cancellation partway leaves later lists empty. Exceptions other than
                // cancellation leave this method after the busy flag is cleared in finally.
                rankDetails = await base.VMService.DataService.CrewingDataserviceAPI.
                    GetCrewExperience(new GetCrewExperienceRequest()
                    {
                        CrewId = CrewId,
                        ExperienceType = ExperienceType.Rank,
                        IsOnlyCurrrentExperienceRequired = true
                    }, base.GetCurrentCancellationToken());

                vesselExperienceDetail = await base.VMService.DataService.CrewingDataserviceAPI.
                    GetCrewExperience(new GetCrewExperienceRequest()
                    {
                        CrewId = CrewId,
                        ExperienceType = ExperienceType.Vessel,
                        IsOnlyCurrrentExperienceRequired = false
                    }, base.GetCurrentCancellationToken());

                companyExperienceDetails = await base.VMService.DataService.CrewingDataserviceAPI.
                    GetCrewExperience(new GetCrewExperienceRequest()
                    {
                        CrewId = CrewId,
                        ExperienceType = ExperienceType.Company,
                        IsOnlyCurrrentExperienceRequired = false
                    }, base.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                IsBusyCrewExperience = false;
            }

            // If the requests were cancelled, the lists are still the empty ones created above.
            // The month values then keep whatever they held before.
            if (rankDetails != null && rankDetails.Any())
            {
                // This sums the days over every returned rank record and then truncates to whole
                // months with the same divide-by-30 rule used at construction.
                int rankExperience = rankDetails.Select(x => x.ExperienceInDays).Sum();
                // For rank records of 200 and 250 days the sum is 450, giving 15 months.
                RankExperienceInMonths = (rankExperience / 30);
            }

            if (vesselExperienceDetail != null && vesselExperienceDetail.Any())
            {
                // Vessel experience counts only records whose ExperienceCode equals this berth's
                // VesselGenType. Other vessel types add nothing, even though the request asked for
                // all of them.
                int vesselExperience = vesselExperienceDetail.Where(x => x.ExperienceCode == VesselGenType).Select(y => y.ExperienceInDays).Sum();
                // For two records of 100 days with matching code and one of 400 days with another
                // code, the result is 200 / 30 = 6 months.
                VesselExperienceInMonths = (vesselExperience / 30);
            }

            if (companyExperienceDetails != null && companyExperienceDetails.Any())
            {
                int companyExperience = companyExperienceDetails.Select(x => x.ExperienceInDays).Sum();
                // Company experience adds every returned record, with no code filter.
                CompanyExperienceInMonths = (companyExperience / 30);
            }
        }

        /// <summary>
        /// Each rule returns an empty string for success or the message to show. The lambdas read
        /// flags live, so IsIntialisedByNANManager, IsSlotRecord and IsNANAwaiting set after
        /// construction still change the results.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => this.ContractType, () =>
            {
                string validationMessage = string.Empty;

                // Slot records, and records opened by the NAN manager, may have no contract type.
                if (string.IsNullOrEmpty(ContractType) && !IsIntialisedByNANManager && !IsSlotRecord)
                {
                    validationMessage = "Contract Type cannot be blank.";
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.TPACompany, () =>
            {
                string validationMessage = string.Empty;

                // Only a null company fails; an empty string passes this rule.
                if (TPACompany == null)
                {
                    if (IsThirdPartyAgent && !IsIntialisedByNANManager && !IsSlotRecord)
                    {
                        validationMessage = "Company cannot be blank.";
                    }

                    return validationMessage;
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.DirectEmploymentCompany, () =>
            {
                string validationMessage = string.Empty;

                // As with the TPA rule, only null fails, and only for direct-employment records.
                if (DirectEmploymentCompany == null && !IsIntialisedByNANManager && !IsSlotRecord)
                {
                    if (IsDirectEmployment)
                    {
                        validationMessage = "Company cannot be blank.";
                    }

                    return validationMessage;
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.StartDate, () =>
            {
                string validationMessage = string.Empty;

                // The start date, contract length and unit are required unless the record was
                // opened by the NAN manager. In that case they are required only while the NAN is
                // awaiting a response.
                if (!StartDate.HasValue && (!IsIntialisedByNANManager || (IsNANAwaiting && IsIntialisedByNANManager)))
                {
                    validationMessage = "Plan To Join date cannot be blank.";
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.PlanningStatusId, () =>
            {
                string validationMessage = string.Empty;

                if (PlanningStatusId == null && !IsSlotRecord)
                {
                    validationMessage = "Planning Status cannot be blank.";
                }

                // The planning status rule also refreshes the wage flag, so the wage state is
                // updated each time this property is validated. The returned message covers only a
                // blank status.
                ValidateCrewWages();

                return validationMessage;
            });

            AddPropertyValidation(() => this.ContractLengthUnit, () =>
            {
                string validationMessage = string.Empty;

                if (ContractLengthUnit == null && (!IsIntialisedByNANManager || (IsNANAwaiting && IsIntialisedByNANManager)))
                {
                    validationMessage = "Contract Length Unit cannot be blank.";
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.ContractLength, () =>
            {
                string validationMessage = string.Empty;

                // A length of zero counts as missing, since the int property cannot be null.
                if (ContractLength == 0 && (!IsIntialisedByNANManager || (IsNANAwaiting && IsIntialisedByNANManager)))
                {
                    validationMessage = "Contract Length cannot be zero.";
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.NANExpiryDate, () =>
            {
                string validationMessage = string.Empty;

                // Records opened by the NAN manager always need an expiry date, whatever the
                // response status.
                if (IsIntialisedByNANManager && !NANExpiryDate.HasValue)
                {
                    validationMessage = "NAN Expiry date cannot be blank.";
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.RejectReasonId, () =>
            {
                string validationMessage = string.Empty;

                // The reject reason is required only when the NAN manager has marked the response
                // as Rejected. An empty string fails the same way null does.
                if (IsRejectedSelected && IsIntialisedByNANManager)
                {
                    if (RejectReasonId == null)
                    {
                        validationMessage = "Reject Reason cannot be blank.";
                    }

                    if (String.IsNullOrEmpty(RejectReasonId))
                    {
                        validationMessage = "Reject Reason cannot be blank.";
                    }
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.SelectedReleasedSubStatus, () =>
            {
                string validationMessage = string.Empty;

                // A sub status is required once the plan is Released, Cancelled or OnHold.
                if (PlanningStatusId != null && (PlanningStatusId == CrewPlanningStatus.Released.GetKeyValue() || PlanningStatusId == CrewPlanningStatus.Cancelled.GetKeyValue() || PlanningStatusId == CrewPlanningStatus.OnHold.GetKeyValue()))
                {
                    if (SelectedReleasedSubStatus == null)
                    {
                        validationMessage = "Please select a sub status.";
                    }
                }

                return validationMessage;
            });

            AddPropertyValidation(() => this.CrewWagesContractId, () =>
            {
                string validationMessage = string.Empty;

                // This rule never returns a message itself: it only refreshes
                // IsValidCrewWagesContract.
                ValidateCrewWages();

                return validationMessage;
            });
        }

        public void UpdateInitialPlanningStatusId()
        {
            // A blank status keeps the previously recorded value.
            if (!string.IsNullOrWhiteSpace(this.PlanningStatusId))
            {
                this.InitialPlanningStatusId = this.PlanningStatusId;
            }
        }

        /// <summary>
        /// Recalculates EndDate from StartDate, ContractLength and ContractLengthUnit, then
        /// notifies the owner. OnContractLengthUnitChanged calls it for non-blank units.
        /// </summary>
        public void UpdateEndDate()
        {
            if (StartDate != null && !string.IsNullOrWhiteSpace(ContractLengthUnit))
            {
                // First() throws InvalidOperationException when ContractLengthUnit matches no
                // ContractLengthUnit key. The caller has only checked that the unit is not blank.
                var selectedContractLengthUnit = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit>().Where(x => x.GetKeyValue().Equals(ContractLengthUnit)).First();

                // For the Months unit this number is not used; only the other units multiply by
                // it.
                int days = (int)selectedContractLengthUnit;

                if (selectedContractLengthUnit == EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Months)
                {
                    // AddMonths clamps to the last day of a shorter month. For example, 31 January
                    // plus one month gives 28 or 29 February.
                    EndDate = StartDate.Value.AddMonths(this.ContractLength);
                }
                else
                {
                    // This treats the enum's integer value as days per unit and subtracts one so
                    // the end date is inclusive. For example, with a unit value of 7 and a length
                    // of 2 the end is the start plus 13 days. The month branch above uses
                    // AddMonths and has no minus one.
                    EndDate = StartDate.Value.AddDays(Convert.ToDouble(ContractLength) * days - 1);
                }

                // As in the status handler, only end-date changes after initialisation trigger the
                // incompatibility check.
                IsCheckForIncompatibility = _isInitialised;

            }
            else
            {
                // Without a start date or unit, the end date is cleared rather than kept.
                EndDate = null;
            }

            // The callback runs even when the end date was cleared, so listeners also see a
            // removed date.
            if (_onPlanningDetailChanged != null)
            {
                _onPlanningDetailChanged();
            }
        }

        public void SetCrewImage()
        {
            if (CrewImage == null && !IsIntialisedByNANManager)
            {
                // Images are not loaded for records opened by the NAN manager, and the callback
                // sets CrewImage once the cached image is available.
                CrewImageCacheManager.Instance.FetchImageIfNotInCacheThreadSafe(CrewId, image => CrewImage = image);
            }
        }

        public void SetInitialDefaultValues()
        {
            // When the unit actually changes, its setter runs UpdateEndDate against the StartDate
            // held before this call.
            ContractLengthUnit = EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Days.GetKeyValue();
            // Today's date is stored with an unspecified kind so that it is not treated as a local
            // or UTC instant.
            StartDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
            CanApproveReliever = true;
        }

        public void GetContractCompany()
        {
            if (this.ContractType != null && this.ContractType.Equals(CrewEmploymentType.DirectEmployment.GetKeyValue()))
            {
                // The stored company is routed into either the direct-employment or the TPA field,
                // depending on the type. Any other type leaves both empty.
                this.DirectEmploymentCompany = this.ContractCompany;
                this.TPACompany = null;
            }
            else if (this.ContractType != null && this.ContractType.Equals(CrewEmploymentType.TPA.GetKeyValue()))
            {
                this.DirectEmploymentCompany = null;
                this.TPACompany = this.ContractCompany;
            }
            else
            {
                this.DirectEmploymentCompany = null;
                this.TPACompany = null;
            }
        }

        private void UpdateContractType()
        {
            // All four flags are cleared first so that at most one is true; an unknown or null
            // type leaves all four false.
            IsThirdPartyAgent = false;
            IsDirectEmployment = false;
            IsContractType = false;
            IsOwnerSupplied = false;

            if (this.ContractType != null && this.ContractType.Equals(CrewEmploymentType.DirectEmployment.GetKeyValue()))
            {
                IsDirectEmployment = true;
            }
            else if (this.ContractType != null && this.ContractType.Equals(CrewEmploymentType.TPA.GetKeyValue()))
            {
                IsThirdPartyAgent = true;
            }
            else if (this.ContractType != null && this.ContractType.Equals(CrewEmploymentType.FreeLance.GetKeyValue()))
            {
                // FreeLance maps to IsContractType.
                IsContractType = true;
            }
            else if (this.ContractType != null && this.ContractType.Equals(CrewEmploymentType.OwnerSupplied.GetKeyValue()))
            {
                IsOwnerSupplied = true;
            }
        }

        /// <summary>
        /// Maps the status id to its GetDescription short code and enum-name description. A null or
        /// unlisted status, such as ToBeAssigned, leaves both values as they were.
        /// </summary>
        public void SetStatusShortCode()
        {
            if (this.PlanningStatusId != null)
            {
                if (this.PlanningStatusId == CrewPlanningStatus.Approved.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Approved.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Approved.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.ForceApproved.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.ForceApproved.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.ForceApproved.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.Planned.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Planned.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.Proposed.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Proposed.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Proposed.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.OnHold.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.OnHold.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.OnHold.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.Released.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Released.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Released.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.Resigned.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Resigned.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Resigned.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.Cancelled.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Cancelled.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Cancelled.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.Rejected.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Rejected.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Rejected.ToString();
                }
                else if (this.PlanningStatusId == CrewPlanningStatus.ReProposed.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.ReProposed.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.ReProposed.ToString();
                }
            }
        }

        public void GetPlanningStatus()
        {
            // A blank status skips everything, so CrewPlanningStatusList keeps its previous value,
            // which is null on the first call.
            List<CrewPlanningStatusViewModel> planningStatusList = new List<CrewPlanningStatusViewModel>();

            if (!string.IsNullOrWhiteSpace(this.PlanningStatusId))
            {
                _planningStatusExistingValue = this.PlanningStatusId;

                // Each current status gets its own set of next statuses. Approved and
                // ForceApproved share a list, as do Planned and Rejected, and Proposed and
                // ReProposed. Anything else falls to the default list.
                if (this.PlanningStatusId.Equals(CrewPlanningStatus.Approved.GetKeyValue()) || this.PlanningStatusId.Equals(CrewPlanningStatus.ForceApproved.GetKeyValue()))
                {
                    planningStatusList = GetPlanningStatusForApproved();
                }
                else if (this.PlanningStatusId.Equals(CrewPlanningStatus.Planned.GetKeyValue()) || this.PlanningStatusId.Equals(CrewPlanningStatus.Rejected.GetKeyValue()))
                {
                    planningStatusList = GetPlanningStatusForPlanned();
                }
                else if (this.PlanningStatusId.Equals(CrewPlanningStatus.Proposed.GetKeyValue()) || this.PlanningStatusId.Equals(CrewPlanningStatus.ReProposed.GetKeyValue()))
                {
                    planningStatusList = GetPlanningStatusForProposed();
                }
                else
                {
                    planningStatusList = GetDefaultPlanningStatus();
                }

                CrewPlanningStatusList = planningStatusList;

                // The status captured on entry is written back after the choice list is replaced.
                // The setter does nothing when the value is unchanged.
                this.PlanningStatusId = _planningStatusExistingValue;
            }
        }

        /// <summary>
        /// Examples of the resulting list: Approved gives Approved, Cancelled, Released; Proposed
        /// gives Proposed, Cancelled, OnHold; Planned gives Planned, Cancelled; Released gives only
        /// Cancelled.
        /// </summary>
        public void SetPlanningStatusForExpiredBerth()
        {
            List<CrewPlanningStatusViewModel> planningStatusList = new List<CrewPlanningStatusViewModel>();

            // For an expired berth, the current status stays selectable unless it is already
            // Released or Cancelled, and Cancelled is always offered.
            if (!PlanningStatusId.Equals(CrewPlanningStatus.Released.GetKeyValue()) && !PlanningStatusId.Equals(CrewPlanningStatus.Cancelled.GetKeyValue()))
            {
                // The current entry copies PlanningStatusDescription and PlanningStatusShortCode,
                // so it shows whatever SetStatusShortCode last stored.
                var currentPlanningStatus = new CrewPlanningStatusViewModel()
                {
                    StatusDescription = PlanningStatusDescription,
                    StatusId = PlanningStatusId,
                    StatusShortCode = PlanningStatusShortCode
                };

                planningStatusList.Add(currentPlanningStatus);
            }

            var cancelPlanningStatus = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Cancelled.ToString(),
                StatusId = CrewPlanningStatus.Cancelled.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Cancelled.GetDescription()
            };

            planningStatusList.Add(cancelPlanningStatus);

            // This calls Equals on PlanningStatusId, which throws NullReferenceException if the
            // status is null.
            if (this.PlanningStatusId.Equals(CrewPlanningStatus.Approved.GetKeyValue()) || this.PlanningStatusId.Equals(CrewPlanningStatus.ForceApproved.GetKeyValue()))
            {
                var releasePlanningStatus = new CrewPlanningStatusViewModel()
                {
                    StatusDescription = CrewPlanningStatus.Released.ToString(),
                    StatusId = CrewPlanningStatus.Released.GetKeyValue(),
                    StatusShortCode = CrewPlanningStatus.Released.GetDescription()
                };

                planningStatusList.Add(releasePlanningStatus);
            }

            if (this.PlanningStatusId.Equals(CrewPlanningStatus.Proposed.GetKeyValue()) || this.PlanningStatusId.Equals(CrewPlanningStatus.ReProposed.GetKeyValue()))
            {
                var planPlanningStatus = new CrewPlanningStatusViewModel()
                {
                    StatusDescription = CrewPlanningStatus.OnHold.ToString(),
                    StatusId = CrewPlanningStatus.OnHold.GetKeyValue(),
                    StatusShortCode = CrewPlanningStatus.OnHold.GetDescription()
                };

                planningStatusList.Add(planPlanningStatus);
            }

            // The list is replaced only when one was built before. A record whose status was blank
            // at construction has no list, so it is left without choices.
            if (this.CrewPlanningStatusList != null)
            {
                // Clear empties the old list instance before the new one replaces it, so anyone
                // still holding the old list sees it empty.
                this.CrewPlanningStatusList.Clear();
                this.CrewPlanningStatusList = planningStatusList;
            }
        }

        private List<CrewPlanningStatusViewModel> GetPlanningStatusForApproved()
        {
            List<CrewPlanningStatusViewModel> planningStatusList = new List<CrewPlanningStatusViewModel>();

            CrewPlanningStatusViewModel approved = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Approved.ToString(),
                StatusId = CrewPlanningStatus.Approved.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Approved.GetDescription()
            };

            CrewPlanningStatusViewModel forceApproved = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.ForceApproved.ToString(),
                StatusId = CrewPlanningStatus.ForceApproved.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.ForceApproved.GetDescription()
            };

            CrewPlanningStatusViewModel released = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Released.ToString(),
                StatusId = CrewPlanningStatus.Released.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Released.GetDescription()
            };

            // The offered order is Approved, ForceApproved, Released; Cancelled is not among the
            // choices.
            planningStatusList.Add(approved);
            planningStatusList.Add(forceApproved);
            planningStatusList.Add(released);
            return planningStatusList;
        }

        private List<CrewPlanningStatusViewModel> GetPlanningStatusForPlanned()
        {
            List<CrewPlanningStatusViewModel> planningStatusList = new List<CrewPlanningStatusViewModel>();

            CrewPlanningStatusViewModel planned = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Planned.ToString(),
                StatusId = CrewPlanningStatus.Planned.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Planned.GetDescription()
            };

            CrewPlanningStatusViewModel approved = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Approved.ToString(),
                StatusId = CrewPlanningStatus.Approved.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Approved.GetDescription()
            };

            CrewPlanningStatusViewModel rejected = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Rejected.ToString(),
                StatusId = CrewPlanningStatus.Rejected.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Rejected.GetDescription()
            };

            CrewPlanningStatusViewModel proposed = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Proposed.ToString(),
                StatusId = CrewPlanningStatus.Proposed.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Proposed.GetDescription()
            };

            CrewPlanningStatusViewModel cancel = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Cancelled.ToString(),
                StatusId = CrewPlanningStatus.Cancelled.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Cancelled.GetDescription()
            };

            // Added in the order Planned, Rejected, Proposed, Approved, Cancelled, which is the
            // display order, not the creation order above; ForceApproved is not offered.
            planningStatusList.Add(planned);
            planningStatusList.Add(rejected);
            planningStatusList.Add(proposed);
            planningStatusList.Add(approved);
            planningStatusList.Add(cancel);

            return planningStatusList;
        }

        /// <summary>
        /// Example: an OnHold record gets OnHold, Planned, Rejected, Proposed, Approved,
        /// ForceApproved, while a Cancelled or Resigned record gets the last five only.
        /// </summary>
        private List<CrewPlanningStatusViewModel> GetDefaultPlanningStatus()
        {
            List<CrewPlanningStatusViewModel> planningStatusList = new List<CrewPlanningStatusViewModel>();

            CrewPlanningStatusViewModel planned;
            CrewPlanningStatusViewModel rejected;

            // The current status is listed first only when it is Released or OnHold, so that value
            // can still be displayed. Other statuses reaching this default list are not added.
            if (PlanningStatusId.Equals(CrewPlanningStatus.Released.GetKeyValue()))
            {
                var currentPlanningStatus = new CrewPlanningStatusViewModel()
                {
                    StatusDescription = CrewPlanningStatus.Released.ToString(),
                    StatusId = CrewPlanningStatus.Released.GetKeyValue(),
                    StatusShortCode = CrewPlanningStatus.Released.GetDescription()
                };

                planningStatusList.Add(currentPlanningStatus);
            }
            else if (PlanningStatusId.Equals(CrewPlanningStatus.OnHold.GetKeyValue()))
            {
                var currentPlanningStatus = new CrewPlanningStatusViewModel()
                {
                    StatusDescription = CrewPlanningStatus.OnHold.ToString(),
                    StatusId = CrewPlanningStatus.OnHold.GetKeyValue(),
                    StatusShortCode = CrewPlanningStatus.OnHold.GetDescription()
                };

                planningStatusList.Add(currentPlanningStatus);
            }

            planned = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Planned.ToString(),
                StatusId = CrewPlanningStatus.Planned.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Planned.GetDescription()
            };

            rejected = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Rejected.ToString(),
                StatusId = CrewPlanningStatus.Rejected.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Rejected.GetDescription()
            };

            var approved = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Approved.ToString(),
                StatusId = CrewPlanningStatus.Approved.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Approved.GetDescription()
            };

            var proposed = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Proposed.ToString(),
                StatusId = CrewPlanningStatus.Proposed.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Proposed.GetDescription()
            };

            var forceApproved = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.ForceApproved.ToString(),
                StatusId = CrewPlanningStatus.ForceApproved.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.ForceApproved.GetDescription()
            };

            planningStatusList.Add(planned);
            planningStatusList.Add(rejected);
            planningStatusList.Add(proposed);
            planningStatusList.Add(approved);
            planningStatusList.Add(forceApproved);
            return planningStatusList;
        }

        private List<CrewPlanningStatusViewModel> GetPlanningStatusForProposed()
        {
            List<CrewPlanningStatusViewModel> planningStatusList = new List<CrewPlanningStatusViewModel>();

            CrewPlanningStatusViewModel forceApproved = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.ForceApproved.ToString(),
                StatusId = CrewPlanningStatus.ForceApproved.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.ForceApproved.GetDescription()
            };

            CrewPlanningStatusViewModel planned = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Planned.ToString(),
                StatusId = CrewPlanningStatus.Planned.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Planned.GetDescription()
            };

            CrewPlanningStatusViewModel approved = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Approved.ToString(),
                StatusId = CrewPlanningStatus.Approved.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Approved.GetDescription()
            };

            CrewPlanningStatusViewModel reProposed = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.ReProposed.ToString(),
                StatusId = CrewPlanningStatus.ReProposed.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.ReProposed.GetDescription()
            };

            // For a ReProposed record this entry reads "Re-Proposed" but still carries the
            // Proposed id and short code.
            CrewPlanningStatusViewModel proposed = new CrewPlanningStatusViewModel()
            {
                StatusDescription = (PlanningStatusId.Equals(CrewPlanningStatus.ReProposed.GetKeyValue()) ? "Re-" : string.Empty) + CrewPlanningStatus.Proposed.ToString(),
                StatusId = CrewPlanningStatus.Proposed.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Proposed.GetDescription()
            };

            CrewPlanningStatusViewModel rejected = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.Rejected.ToString(),
                StatusId = CrewPlanningStatus.Rejected.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.Rejected.GetDescription()
            };

            var onHold = new CrewPlanningStatusViewModel()
            {
                StatusDescription = CrewPlanningStatus.OnHold.ToString(),
                StatusId = CrewPlanningStatus.OnHold.GetKeyValue(),
                StatusShortCode = CrewPlanningStatus.OnHold.GetDescription()
            };

            // For a ReProposed record viewed by a cell manager, only ReProposed itself is offered.
            // In every other case the full Proposed set is offered.
            bool isExpireStatusAvailable = PlanningStatusId.Equals(CrewPlanningStatus.ReProposed.GetKeyValue()) ? !this.IsUserIsCellManager : true;

            // A Proposed record without dispute access gets Planned, Rejected, Proposed, Approved,
            // ForceApproved, OnHold; with access, ReProposed is inserted after Proposed.
            if (isExpireStatusAvailable)
            {
                planningStatusList.Add(planned);
                planningStatusList.Add(rejected);
                planningStatusList.Add(proposed);
            }

            // ReProposed is offered only with dispute-status access, or when the record is already
            // ReProposed so the current value stays selectable.
            if (this.CanAccessDisputeStatus || PlanningStatusId.Equals(CrewPlanningStatus.ReProposed.GetKeyValue()))
            {
                planningStatusList.Add(reProposed);
            }

            if (isExpireStatusAvailable)
            {
                planningStatusList.Add(approved);
                planningStatusList.Add(forceApproved);
                planningStatusList.Add(onHold);
            }

            // A ReProposed record seen by a cell manager ends with a single ReProposed entry.
            return planningStatusList;
        }

        /// <summary>
        /// Maps view state onto the save DTO: StartDate and EndDate travel as SignOnDate and
        /// SignOffDate, ServiceId as CrewServiceId, and length and unit as the initial contract
        /// values. The selected sub status is sent by Description, and IsPlanForTBASlots is read
        /// straight from the entity.
        /// </summary>
        public Contracts.DtoClasses.CrewServicePlanned GetCrewServicePlannedInstance()
        {
            var result = new Contracts.DtoClasses.CrewServicePlanned()
            {
                BerthId = this.BerthId,
                BerthRankId = this.BerthRankId,
                ContractCompany = this.ContractCompany,
                CrewId = this.CrewId,
                CrewServiceId = this.ServiceId,
                InitialContractLength = this.ContractLength,
                InitialContractLengthUnit = this.ContractLengthUnit,
                PlanningStatusId = this.PlanningStatusId,
                RankId = this.RankId,
                RelieverCrewId = RelieverCrewId,
                RelieverServiceId = RelieverServiceId,
                ServiceActiveStatusId = this.ServiceActiveStatusId,
                SignOnDate = this.StartDate,
                SignOffDate = this.EndDate,
                VesselId = this.VesselId,
                VesselTypeId = this.VesselTypeId,
                ContractType = ServiceId != null ? ContractType : CrewEmploymentType.FreeLance.GetKeyValue(),
                RejectionReason = this.RejectionReason,
                IsCrewRankUpdateRequired = IsCrewRankUpdateRequired,
                IsCancelOverlappingPlanningRecords = IsCancelOverlappingPlanningRecords,
                SubStatus = (SelectedReleasedSubStatus != null) ? SelectedReleasedSubStatus.Description : null,
                PlanningSearchType = PlannedSearchType,
                IsBerthAutoApprove = this.IsBerthAutoApprove,
                RequirementCancelNotes = CancellationNotes,
                RequirementSubStatus = CancelSubStatus,
                ServiceDetailChangedSource = CrewServiceDetailsChangedSource.CrewPlannedDetails,
                Notes = this.Notes,
                IsKeepStartEndDateSame = IsKeepStartEndDateSame,
                IsPlanForTBASlots = base.Entity != null && base.Entity.IsPlanForTBASlots,
                IsUnlinkAttachmentRequested = IsUnlinkAttachmentRequested
            };

            // When overlapping planning records are cancelled, the rejection reason carries an
            // approval message that names the vessel, replacing any typed reason.
            if (result.IsCancelOverlappingPlanningRecords)
            {
                result.RejectionReason = string.Format("Success! {0} has been approved.", this.VesselName);
            }

            // A planning note is sent only when Notes differs from the value captured at
            // construction. The setter never updates _initialNotes, so after a save the note is
            // sent again on the next save.
            if (!Object.Equals(Notes, _initialNotes))
            {
                // NoteType parses the planning note type's key with Convert.ToInt32, so that key
                // must be a numeric string.
                result.CrewServiceNotes = new List<Contracts.DtoClasses.CrewServicePlannedTypes.CrewServiceNote>()
                {
                    new Contracts.DtoClasses.CrewServicePlannedTypes.CrewServiceNote()
                    {
                        Note = this.Notes,
                        NoteType = Convert.ToInt32(ServiceNoteType.CrewServicePlanning.GetKeyValue())
                    }
                };
            }

            return result;
        }

        private void SetLOIStatus()
        {
            // With no notification id, the label invites creating one, and the NAN flags keep
            // their earlier values.
            if (string.IsNullOrWhiteSpace(AssignmentNotificationId))
            {
                LOIStatus = "Create NAN";
            }
            else
            {
                // A notification whose response matches none of the four statuses below leaves
                // LOIStatus unset.
                if (ResponseStatusId == CrewLOIStatus.Awaiting.GetKeyValue())
                {
                    LOIStatus = "NAN Awaiting Response";
                    IsNANAwaiting = true;
                    IsNANStatusAcceptOrReject = false;
                }
                else if (ResponseStatusId == CrewLOIStatus.Read.GetKeyValue())
                {
                    LOIStatus = "NAN Read By Seafarer";
                    IsNANAwaiting = true;
                    IsNANStatusAcceptOrReject = false;
                }
                else if (ResponseStatusId == CrewLOIStatus.Accepted.GetKeyValue())
                {
                    LOIStatus = "NAN Accepted";
                    IsNANAwaiting = false;
                    IsNANStatusAcceptOrReject = true;
                }
                else if (ResponseStatusId == CrewLOIStatus.Rejected.GetKeyValue())
                {
                    // A rejected notice makes the next resend create a new notification instead of
                    // reopening this one.
                    IsResend = true;
                    LOIStatus = "NAN Rejected";
                    IsNANAwaiting = false;
                    IsNANStatusAcceptOrReject = true;
                }
            }
        }

        private void SetCrewContractWagesStatus()
        {
            // Runs at construction and on every wage contract change, so the label follows
            // CrewWagesContractId.
            if (string.IsNullOrWhiteSpace(CrewWagesContractId))
            {
                CrewContractWagesStatus = "Assign Wage Scale";
            }
            else
            {
                CrewContractWagesStatus = "Edit Wage Scale";
            }
        }

        private void GetNANStatusList()
        {
            // For a stored Read response the list is Read, Accepted, Rejected; for Accepted it is
            // Accepted, Rejected.
            List<Lookup> nanStatusList = new List<Lookup>();

            // Awaiting and Read are offered only while they are the current status. Accepted and
            // Rejected are always offered.
            if (this.ResponseStatusId == CrewLOIStatus.Awaiting.GetKeyValue())
            {
                nanStatusList.Add(new Lookup()
                {
                    Description = CrewLOIStatus.Awaiting.GetDescription(),
                    Identifier = CrewLOIStatus.Awaiting.GetKeyValue()
                });
            }

            if (this.ResponseStatusId == CrewLOIStatus.Read.GetKeyValue())
            {
                nanStatusList.Add(new Lookup()
                {
                    Description = CrewLOIStatus.Read.GetDescription(),
                    Identifier = CrewLOIStatus.Read.GetKeyValue()
                });
            }

            nanStatusList.Add(new Lookup()
            {
                Description = CrewLOIStatus.Accepted.GetDescription(),
                Identifier = CrewLOIStatus.Accepted.GetKeyValue()
            });

            nanStatusList.Add(new Lookup()
            {
                Description = CrewLOIStatus.Rejected.GetDescription(),
                Identifier = CrewLOIStatus.Rejected.GetKeyValue()
            });

            // AddRange appends to whatever the list already holds.
            LOIStatusList.AddRange(nanStatusList);
        }

        /// <summary>
        /// async void: the constructor cannot wait for it, and RejectReasonList is set only when
        /// the request returns.
        /// </summary>
        private async void GetRejectReasonList()
        {
            // The list is loaded once. On cancellation the empty list is stored, and it is not
            // requested again.
            if (this.RejectReasonList == null)
            {
                List<Lookup> rejectReasonList = new List<Lookup>();

                try
                {
                    rejectReasonList = await base.VMService.DataService.CrewingDataserviceAPI.
                            GetCrewLOIRejectReason(base.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }

                this.RejectReasonList = rejectReasonList;
            }
        }

        /// <summary>
        /// Builds the NAN DTO from the given view model, not from this one. EndDate and StartDate
        /// must both have values, since .Value throws InvalidOperationException on null. Notes come
        /// from InternalNote and RankId from RankId.
        /// </summary>
        public Contracts.DtoClasses.CrewAssignmentNotificationMain GetCrewNANDetail(CrewServicePlannedDetailViewModel plannedDetail)
        {
            var result = new Contracts.DtoClasses.CrewAssignmentNotificationMain()
            {
                AssignmentNotificationId = plannedDetail.AssignmentNotificationId,
                CrewId = plannedDetail.CrewId,
                ExpiryDate = plannedDetail.NANExpiryDate,
                RankId = plannedDetail.RankId,
                Notes = plannedDetail.InternalNote,
                RejectReasonId = plannedDetail.RejectReasonId,
                ResponseDate = plannedDetail.ResponseDate,
                ResponseStatusId = plannedDetail.ResponseStatusId,
                ServiceId = plannedDetail.ServiceId,
                SignOffDate = plannedDetail.EndDate.Value,
                SignOnDate = plannedDetail.StartDate.Value,
                VesselId = plannedDetail.VesselId,
                ContractLength = plannedDetail.ContractLength,
                ContractLengthUnit = plannedDetail.ContractLengthUnit,
                AdditionalInformation = !string.IsNullOrWhiteSpace(plannedDetail.ContractRate) ? plannedDetail.ContractRate.Trim() : plannedDetail.ContractRate,
                MobilisationCellId = plannedDetail.MobilisationCellId
            };

            return result;
        }

        private async Task GetReleasedSubStatus()
        {
            List<TableAttribute> data = new List<TableAttribute>();
            // The previous token is released before a new one is created, so an earlier load still
            // in progress is cancelled.
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();
            base.AddIsBusy();

            try
            {
                data = await base.VMService.DataService.SSSharedAPI
                .GetTableAttributesByName(CrewMasterDataTables.CrewReleaseSubStatusReason.GetKeyValue(), token);
            }
            catch (OperationCanceledException)
            {
            }

            if (data != null && data.Any())
            {
                // Identifier is the attribute's BitValue as text and Description its attribute
                // description; an empty or cancelled result leaves ReleasedSubStatus as it was.
                ReleasedSubStatus = data
                    .Select(x => new Lookup()
                    {
                        Identifier = x.BitValue.ToString(),
                        Description = x.AttributeDescription,
                    }).ToList();
            }

            // Busy is released after the list is assigned, including after a cancelled request.
            base.RemoveIsBusy();
        }

        /// <summary>
        /// Runs at construction and after each wage contract change.
        /// </summary>
        private void SetCanAccessNAN()
        {
            // NAN stays accessible once a notification exists, even if UseNANProcess is later
            // false.
            CanAccessNAN = UseNANProcess || !string.IsNullOrWhiteSpace(AssignmentNotificationId);
            // NAN can be switched off only while no notification exists and the plan is Approved
            // or ForceApproved.
            CanDisableNAN = string.IsNullOrWhiteSpace(AssignmentNotificationId) && (PlanningStatusId == CrewPlanningStatus.Approved.GetKeyValue() || PlanningStatusId == CrewPlanningStatus.ForceApproved.GetKeyValue());
        }

        /// <summary>
        /// Each rule type's key is parsed with Convert.ToInt32 for the comparison, so those keys
        /// must be numeric strings; a null CrewPoolStatus leaves the description unset.
        /// </summary>
        private void SetPoolStatusDescription()
        {
            if (CrewPoolStatus != null)
            {
                // The pool status description is left unchanged when the status matches none of
                // the four rule types.
                if (CrewPoolStatus == Convert.ToInt32(VesselConfigurationRuleType.yellow.GetKeyValue()))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.yellow.GetDescription();
                }
                else if (CrewPoolStatus == Convert.ToInt32(VesselConfigurationRuleType.red.GetKeyValue()))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.red.GetDescription();
                }
                else if (CrewPoolStatus == Convert.ToInt32(VesselConfigurationRuleType.lockedOut.GetKeyValue()))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.lockedOut.GetDescription();
                }
                else if (CrewPoolStatus == Convert.ToInt32(VesselConfigurationRuleType.white.GetKeyValue()))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.white.GetDescription();
                }
            }
        }

        public void SetPlanningSearchTypeBackground()
        {
            // A null search type, or one matching none of the three types, leaves all three
            // display values as they were.
            if (PlannedSearchType.HasValue)
            {
                // Optimum sets no background, so a background left from an earlier call remains.
                if (PlannedSearchType.Value == Convert.ToInt32(PlanningSearchType.ShortMatch.GetKeyValue()))
                {
                    PlanningSearchTypeShortCode = "M";
                    PlanningSearchTypeDescription = PlanningSearchType.ShortMatch.GetDescription();
                    PlanningSearchTypeBackground = KPI.G;
                }
                else if (PlannedSearchType.Value == Convert.ToInt32(PlanningSearchType.Optimum.GetKeyValue()))
                {
                    PlanningSearchTypeShortCode = "O";
                    PlanningSearchTypeDescription = PlanningSearchType.Optimum.GetDescription();
                }
                else if (PlannedSearchType.Value == Convert.ToInt32(PlanningSearchType.Substitute.GetKeyValue()))
                {
                    PlanningSearchTypeShortCode = "S";
                    PlanningSearchTypeDescription = PlanningSearchType.Substitute.GetDescription();
                    PlanningSearchTypeBackground = KPI.R;
                }
            }
        }

        /// <summary>
        /// Example: a ForceApproved plan with wages applicable and no wage contract is invalid; a
        /// Planned plan with no training overlap is valid even without a contract.
        /// </summary>
        private void ValidateCrewWages()
        {
            // Wages are invalid for Approved or ForceApproved plans that need wages and have no
            // wage contract. Any training or service overlap also marks them invalid, whatever the
            // status.
            if ((Object.Equals(PlanningStatusId, CrewPlanningStatus.Approved.GetKeyValue()) || Object.Equals(PlanningStatusId, CrewPlanningStatus.ForceApproved.GetKeyValue()))
                && IsCrewWagesApplicable && string.IsNullOrWhiteSpace(CrewWagesContractId))
            {
                IsValidCrewWagesContract = false;
            }
            else if (TrainingBookingList != null && TrainingBookingList.Any())
            {
                IsValidCrewWagesContract = false;
            }
            else
            {
                IsValidCrewWagesContract = true;
            }
        }

        public void UpdateCrewWagesContractIdInternally(string value)
        {
            // This updates the wage contract without marking the record dirty, but still refreshes
            // the wage label, NAN access and validation.
            if (Entity != null && !Object.Equals(Entity.CrewWagesContractId, value))
            {
                Entity.CrewWagesContractId = value;
                RaisePropertyChanged(() => CrewWagesContractId);
            }

            // The hook runs even when the value is unchanged or Entity is null, so the label and
            // NAN flags are refreshed either way.
            OnCrewWagesContractIdChanged();
        }

        /// <summary>
        /// Writes the contract id without AddConditionalIsDirty and without any change hook.
        /// </summary>
        public void UpdateCrewContractIdInternally(string value)
        {
            if (Entity != null && !Object.Equals(Entity.CrewContractId, value))
            {
                Entity.CrewContractId = value;
                RaisePropertyChanged(() => CrewContractId);
            }
        }

        public void UpdatePayscaleWagesDetailsInternally(string wageScaleName, string wageScaleRank, int? wageScaleSeniority)
        {
            // All three values are written and announced even when unchanged, and the record is
            // not marked dirty; without an Entity nothing happens.
            if (Entity != null)
            {
                Entity.PayWageScaleHeaderName = wageScaleName;
                Entity.PayWageScaleRankDesc = wageScaleRank;
                Entity.PayWageScaleSeniorityYear = wageScaleSeniority;

                RaisePropertyChanged(() => PayWageScaleHeaderName);
                RaisePropertyChanged(() => PayWageScaleRankDesc);
                RaisePropertyChanged(() => PayWageScaleSeniorityYear);
            }
        }

        private void SetLockVisibility()
        {
            if (IsUserTPA.GetValueOrDefault())
            {
                // For TPA users, a record with no crew member in TBA status is a locked slot. The
                // lock is shown unless the onboard crew is also from a TPA.
                IsTBALocked = string.IsNullOrWhiteSpace(CrewId) && Object.Equals(PlanningStatusId, CrewPlanningStatus.ToBeAssigned.GetKeyValue());
                IsLockVisible = !IsCrewOnboardTPA.GetValueOrDefault();
            }
            else
            {
                // Non-TPA users never get the lock or a locked slot.
                IsLockVisible = false;
                IsTBALocked = false;
            }
        }

        public void OnSelectedCrewRelievingDetailChanged(Common.Module.ViewModel.Crew.CrewRelievingDetail selectedItem)
        {
            // A null selection is ignored, so clearing the selection keeps the previous reliever.
            // Both ids go through their setters and mark the record dirty.
            if (selectedItem != null)
            {
                RelieverServiceId = selectedItem.ServiceId;
                RelieverCrewId = selectedItem.CrewId;

                // Choosing a reliever notifies the owner in the same way as a date change.
                if (this._onPlanningDetailChanged != null)
                {
                    this._onPlanningDetailChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the setter, this does not rebuild the choice list or call the status callbacks.
        /// It only raises the change, refreshes the short code and marks the record dirty.
        /// </summary>
        public void UpdatePlanningStatusIdInternally(string planningStatusId)
        {
            if (Entity != null)
            {
                Entity.PlanningStatusId = planningStatusId;
                RaisePropertyChanged(() => PlanningStatusId);
                SetStatusShortCode();
                // Dirty marking happens even when the id was already equal; a null Entity makes
                // the whole call do nothing.
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// async void command handler; it may wait on the mobilisation cell dialog before the NAN
        /// dialog opens.
        /// </summary>
        private async void Resend()
        {
            string mobilisationCellId = null;

            // The user is asked for a cell only when none is stored. The chosen cell is written
            // straight to the entity without going through the setter, so it does not mark the
            // record dirty.
            if (string.IsNullOrWhiteSpace(MobilisationCellId))
            {
                mobilisationCellId = await GetMobCellIdFromUserAsync(false);
            }

            if (!string.IsNullOrWhiteSpace(mobilisationCellId))
            {
                if (Entity != null)
                {
                    Entity.MobilisationCellId = mobilisationCellId;
                }
            }

            // Either a stored cell or a newly chosen one allows the resend.
            if (!string.IsNullOrWhiteSpace(MobilisationCellId) || !string.IsNullOrWhiteSpace(mobilisationCellId))
            {
                var existingId = this.AssignmentNotificationId;
                // After a rejection (IsResend), a null id is passed so that a new notification is
                // opened. The old id still goes through as existingId.
                var notificationId = IsResend ? null : AssignmentNotificationId;

                // Opens the NAN dialog with this service, the notification id to edit, the context
                // id, the berth and the previous notification id.
                base.VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditLOIDialogView(base.NavigationContext, this.ServiceId, notificationId, base.NavigationContext.ID, BerthId, false, true, existingId);
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot resend NAN without mobilisation cell");
            }
        }

        private bool CanResend()
        {
            // Resending requires a saved, unchanged context and a status other than Released,
            // OnHold or Cancelled.
            return (base.NavigationContext != null && !base.NavigationContext.IsDirty && PlanningStatusId != CrewPlanningStatus.Released.GetKeyValue() && PlanningStatusId != CrewPlanningStatus.OnHold.GetKeyValue() && PlanningStatusId != CrewPlanningStatus.Cancelled.GetKeyValue());
        }

        /// <summary>
        /// Asks for confirmation; the rejection request is sent from the dialog's Closed callback.
        /// </summary>
        private void SaveNoResponseDetails()
        {
            var dialogParameter = new Common.Model.DialogParameters()
            {
                Content = "Are you sure you want to reject this NAN?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async result =>
                {
                    // Only a boxed true from the dialog proceeds; false or null closes without any
                    // request.
                    if (Object.Equals(result, true))
                    {
                        await NoResponseRejectNAN();
                    }
                }
            };

            base.VMService.DialogService.Confirm(dialogParameter);
        }

        private async Task NoResponseRejectNAN()
        {
            // Builds the rejection from this record: Notes, not InternalNote, becomes the NAN
            // note, BerthRankId is sent as RankId, and the reject reason is a fixed id rather than
            // RejectReasonId. EndDate and StartDate must have values for .Value.
            var response = new Contracts.DtoClasses.CrewAssignmentNotificationMain()
            {
                AssignmentNotificationId = AssignmentNotificationId,
                CrewId = CrewId,
                ExpiryDate = NANExpiryDate,
                Notes = !string.IsNullOrWhiteSpace(Notes) ? Notes.Trim() : null,
                RankId = BerthRankId,
                RejectReasonId = "VGRP00000009",
                ResponseStatusId = CrewLOIStatus.Rejected.GetKeyValue(),
                ResponseDate = ResponseDate,
                ServiceId = ServiceId,
                SignOffDate = this.EndDate.Value,
                SignOnDate = this.StartDate.Value,
                VesselId = VesselId,
                AdditionalInformation = !string.IsNullOrWhiteSpace(ContractRate) ? ContractRate.Trim() : ContractRate,
                BerthId = BerthId,
                IsBerthAutoApprove = false,
                RequirementCancelNotes = CancellationNotes,
                RequirementSubStatus = CancelSubStatus
            };

            List<Contracts.DtoClasses.CrewAssignmentNotificationMain> listUpdateLoiDetailsRequest = new List<Contracts.DtoClasses.CrewAssignmentNotificationMain>();
            listUpdateLoiDetailsRequest.Add(response);
            List<Contracts.Custom.Crew.SaveCrewServicePlannedResponse> result = null;

            // The JSON string is built from the request list but is not used afterwards.
            var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(listUpdateLoiDetailsRequest);
            // Busy is raised after the request is built and released in finally, even on
            // cancellation.
            base.AddIsBusy();

            try
            {
                result = await base.VMService.DataService.CrewingDataserviceAPI.
                    SaveCrewLOIDetail(listUpdateLoiDetailsRequest, false, cancellationToken: base.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // Only a non-empty result counts as success. A cancelled request shows the failure
            // alert.
            if (result != null && result.Any())
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Success, "NAN updated successfully.");
                // Listeners registered under this token receive the notification id after a
                // successful no-response save.
                Messenger.Default.Send(AssignmentNotificationId, "NANNoResponseSaveSuccessfulToken");
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, "Sorry! Failed to update NAN.");
            }
        }


        /// <summary>
        /// Recomputes TrainingBookingList, the events overlapping the planned service window, from
        /// TrainingBookingDetails, CrewServiceRecords, CrewMovementTypesResponses and
        /// _attributeList. ValidateCrewWages reads the result.
        /// </summary>
        private void UpdateTrainingBookingDetails()
        {
            // The previous overlap result is dropped first, so a recalculation that finds nothing
            // leaves TrainingBookingList null, and ValidateCrewWages then reports no overlap.
            if (TrainingBookingList != null && TrainingBookingList.Any())
            {
                TrainingBookingList.Clear();
                TrainingBookingList = null;
            }

            if (TrainingBookingDetails != null && TrainingBookingDetails.Any() || CrewServiceRecords != null && CrewServiceRecords.Any())
            {
                // When the start date is missing, the window is measured from today. Without a
                // recognised unit the window spans only today and tomorrow.
                DateTime serviceStartDate = this.StartDate ?? DateTime.Today;
                // Tomorrow is the fallback end; a non-blank unit other than M, D or W keeps it
                // whatever the start date is.
                DateTime serviceEndDate = DateTime.Today.AddDays(1);

                // This window uses the literal unit codes "M", "D" and "W", not the
                // ContractLengthUnit enum used by UpdateEndDate. The two end dates can therefore
                // differ for the same inputs.
                if (!string.IsNullOrWhiteSpace(this.ContractLengthUnit) && this.ContractLengthUnit == "M")
                {
                    serviceEndDate = serviceStartDate.AddMonths(this.ContractLength);
                }
                else
                if (!string.IsNullOrWhiteSpace(this.ContractLengthUnit) && this.ContractLengthUnit == "D")
                {
                    // For days, the minus one makes the window inclusive. For example, a 10-day
                    // contract starting on the 1st runs to the 10th.
                    serviceEndDate = serviceStartDate.AddDays(this.ContractLength - 1);
                }
                else if (!string.IsNullOrWhiteSpace(this.ContractLengthUnit) && this.ContractLengthUnit == "W")
                {
                    // Seven days a week, inclusive as for days: two weeks from the 1st run to the 14th.
                    serviceEndDate = serviceStartDate.AddDays(this.ContractLength * 7 - 1);
                }
                else if (string.IsNullOrWhiteSpace(this.ContractLengthUnit))
                {
                    // A blank unit gives a two-day window: the start date and the day after.
                    serviceEndDate = serviceStartDate.AddDays(1);
                }

                // Two ranges overlap when each starts on or before the other ends, so ranges that
                // touch on a single date count as overlapping. The test is applied to both
                // training bookings and other service records.
                var isRecordExist = (TrainingBookingDetails != null && TrainingBookingDetails.Any(x => serviceStartDate <= x.EndDateTime && serviceEndDate >= x.StartDateTime)) || (CrewServiceRecords != null && CrewServiceRecords.Any(x => serviceStartDate <= x.ServiceEndDate && serviceEndDate >= x.ServiceStartDate));

                // Example with all times at midnight: a 10-day window from the 1st to the 10th
                // overlaps a training booked from the 10th to the 12th, but not one starting on
                // the 11th.
                if (isRecordExist)
                {
                    // Starts as an empty list and is replaced by the kept events or set back to
                    // null below.
                    TrainingBookingList = new List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails>();
                    var overlappedTrainingBookingList = new List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails>();

                    // ToDictionary throws ArgumentException if two movement types share an StsId.
                    var statusDictionary = CrewMovementTypesResponses != null ? CrewMovementTypesResponses.ToDictionary(mt => mt.StsId, mt => mt.StatusShortCode) : new Dictionary<string, string>();

                    // Only this crew member's service records go to the helper, even if the
                    // overlap test above was met by another crew member's record.
                    List<EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse> serviceRecords = CrewServiceRecords != null ? CrewServiceRecords.Where(x => x.CrewId == CrewId).ToList() : null;
                    // Only records for this crew member are passed on. The outer Any check looks
                    // at CrewDetail, while the filter requires CrewServiceDetail.
                    List<EvraTo.Framework.Common.Model.Crew.SeafarerCalenderEventDetailsResponse> trainigs = (TrainingBookingDetails != null && TrainingBookingDetails.Any(x => x.CrewDetail != null)) ? TrainingBookingDetails.Where(x => x.CrewServiceDetail != null && x.CrewDetail.CrewId == CrewId).ToList() : null;

                    overlappedTrainingBookingList = ExtensionMethodsHelper.GetOverlappedTrainingServiceRecords(serviceRecords, trainigs, CrewMovementTypesResponses);
                    // After GetOverlappedTrainingServiceRecords merges the records, they are
                    // filtered again against the same inclusive window.
                    var aggregatedOverlappedEvents = (overlappedTrainingBookingList != null && overlappedTrainingBookingList.Any()) ? overlappedTrainingBookingList.Where(e => e.StartDateTime <= serviceEndDate && e.EndDateTime >= serviceStartDate).ToList() : null;

                    if (aggregatedOverlappedEvents != null && aggregatedOverlappedEvents.Any())
                    {
                        List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails> trainingBookings = new List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails>();

                        foreach (var record in aggregatedOverlappedEvents)
                        {
                            // A booking status number is shown with its matching attribute
                            // description when one exists. Otherwise the record's own
                            // ServiceStatus is shown.
                            var attribute = record.TraingBookingStatus.HasValue && _attributeList != null && _attributeList.Any() ? _attributeList.FirstOrDefault(attr => attr.BitValue == record.TraingBookingStatus.Value) : null;
                            record.BookingStatus = attribute != null ? attribute.AttributeDescription : record.ServiceStatus;
                            trainingBookings.Add(record);
                        }

                        TrainingBookingList = trainingBookings;
                        // JoiningDate is set only when at least one overlapping event is kept.
                        JoiningDate = serviceStartDate;
                    }
                    else
                    {
                        TrainingBookingList = null;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the mobilisation cell dialog and waits for its callback; isLocalSave chooses which
        /// callback the dialog receives. The result is null when the callback supplies no cell.
        /// </summary>
        private async Task<string> GetMobCellIdFromUserAsync(bool isLocalSave)
        {
            bool? isMobilisationCellSelectedForLocalSave = null;
            string mobilisationCellId = null;

            var parameter = new CrewNavParam()
            {
                IsLocalSave = isLocalSave,
                CrewId = CrewId
            };

            if (isLocalSave)
            {
                // In the local-save variant, the callback hands over the cell id directly. In the
                // other variant, the id is read from the returned CrewNavParam.
                parameter.SaveExecutedForLocalSave = new Action<bool, string>((isConfirmed, mobCellId) =>
                {
                    isMobilisationCellSelectedForLocalSave = isConfirmed;
                    mobilisationCellId = mobCellId;
                });
            }
            else
            {
                parameter.SaveExecuted = new Action<bool, object>((isConfirmed, result) =>
                {
                    isMobilisationCellSelectedForLocalSave = isConfirmed;

                    if (result != null)
                    {
                        mobilisationCellId = (result as CrewNavParam).MobCellId;
                    }
                });
            }

            base.VMService.ModuleNavigationService.Crew.CrewingNavigateAddMobilisationCellDialogView(base.NavigationContext, parameter);

            // This polls every 500 ms until the dialog callback sets the flag. The dialog result
            // reaches this method only through that callback, so the method does not return until
            // the dialog reports back.
            while (isMobilisationCellSelectedForLocalSave == null)
            {
                await Task.Delay(500);
            }

            return mobilisationCellId;
        }

        private async void OnLOIStatusListSelectedItemChange(Lookup selectedStatus)
        {
            // These checks are taken before the await, so they describe the selection that raised
            // this call.
            bool isMobCellMissing = string.IsNullOrWhiteSpace(MobilisationCellId);
            bool isSelectedLoiStatusNotNull = LOIStatusList != null && LOIStatusList.SelectedItem != null;
            bool isSelectedLoiStatusisAccept = isSelectedLoiStatusNotNull && LOIStatusList.SelectedItem.Identifier == CrewLOIStatus.Accepted.GetKeyValue();

            //Only in case of edit or insert mode and not in initialising mode.
            if (_isInitialised && isSelectedLoiStatusisAccept && isMobCellMissing)
            {
                string mobilisationCellId = await GetMobCellIdFromUserAsync(true);

                if (string.IsNullOrWhiteSpace(mobilisationCellId))
                {
                    // Resetting the selection re-enters this handler, which then writes the
                    // previous status back into ResponseStatusId.
                    LOIStatusList.SelectedItem = LOIStatusList.FirstOrDefault(x => x.Identifier == ResponseStatusId);
                    base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot accept NAN without mobilisation cell");
                }
                else
                {
                    // Unlike Resend, this goes through the setter and marks the record dirty.
                    MobilisationCellId = mobilisationCellId;
                }
            }

            // During construction the selection never reaches the entity, so loading does not mark
            // the record dirty or clear the internal note.
            if (isSelectedLoiStatusNotNull && _isInitialised)
            {
                // Goes through the ResponseStatusId setter, so a real change runs
                // OnResponseStatusIdChanged.
                ResponseStatusId = LOIStatusList.SelectedItem.Identifier;
            }
        }

        private void CheckForSlotRecord()
        {
            // A slot record is a TBA plan with no crew member assigned, and it skips the contract
            // type, company and status checks.
            IsSlotRecord = string.IsNullOrWhiteSpace(CrewId) && Object.Equals(PlanningStatusId, CrewPlanningStatus.ToBeAssigned.GetKeyValue());
        }

        private void SetCrewFullName()
        {
            // Missing name parts become empty strings, so the separators remain. For example, a
            // last name of "Lee" alone gives "Lee, ".
            this.crewFullName = CrewLastName + ", " + CrewFirstName + " " + CrewMiddleName;
        }

        #endregion

        #region Event Handlers

        private void OnContractTypeChanged()
        {
            // Both company fields are cleared before GetContractCompany copies ContractCompany
            // into the field matching the new type.
            TPACompany = null;
            DirectEmploymentCompany = null;
            UpdateContractType();
            GetContractCompany();
            // Owners are notified after both the flags and the company fields reflect the new
            // type.
            this.RaiseExternalChanges();
        }

        private void OnContractLengthUnitChanged()
        {
            // Clearing the unit does not reset EndDate: the previous end date is kept.
            if (!string.IsNullOrWhiteSpace(ContractLengthUnit))
            {
                UpdateEndDate();
            }
        }

        private void OnPlanningStatusIdChanged()
        {
            // Incompatibility is flagged only for changes after construction.
            IsCheckForIncompatibility = _isInitialised;

            if (this._onPlanningDetailChanged != null)
            {
                // The short code is refreshed only when a detail-changed callback was supplied, so
                // a view model without one keeps a stale short code.
                this._onPlanningDetailChanged();
                SetStatusShortCode();
            }

            if (this._onPlanningStatusChanged != null)
            {
                // The status callback runs whether or not a detail callback exists, and after it
                // when both do.
                this._onPlanningStatusChanged(this);
            }
        }

        private void OnCrewWagesContractIdChanged()
        {
            SetCrewContractWagesStatus();
            SetCanAccessNAN();

            // Wages are re-checked on a change only after validation has run once, so no wage
            // error shows before the first validate.
            if (base.IsValidated)
            {
                ValidateCrewWages();
            }
        }

        private void OnResponseStatusIdChanged()
        {
            // Choosing any response other than Rejected clears the internal note. Switching back
            // to Rejected does not restore it.
            IsRejectedSelected = ResponseStatusId == CrewLOIStatus.Rejected.GetKeyValue();

            if (!IsRejectedSelected)
            {
                InternalNote = null;
            }

            if (ResponseStatusId == CrewLOIStatus.Rejected.GetKeyValue())
            {
                // Once the status is Rejected, the reject reason is disabled, and nothing in this
                // class enables it again.
                IsRejectReasonEnabled = false;
            }

            // Evaluated after the possible clear above, so a non-Rejected response always leaves
            // edit mode on.
            IsInternalNoteInEditMode = string.IsNullOrWhiteSpace(InternalNote);
            // Only Awaiting counts as awaiting here, while SetLOIStatus also treats Read as
            // awaiting.
            IsNANAwaiting = ResponseStatusId == CrewLOIStatus.Awaiting.GetKeyValue();
        }

        #endregion

        #region Helper class

        /// <summary>
        /// One entry in a planning status choice list: StatusId holds the enum key value,
        /// StatusDescription the enum name and StatusShortCode its GetDescription text, except for
        /// the Re-Proposed label built for ReProposed records.
        /// </summary>
        public class CrewPlanningStatusViewModel
        {
            public string StatusId { get; set; }
            public string StatusDescription { get; set; }
            public string StatusShortCode { get; set; }
        }

        #endregion
        /// <summary>
        /// Partial hooks called from the ContractLength, StartDate and EndDate setters after a real
        /// change; a hook without an implementing declaration does nothing.
        /// </summary>
        partial void OnContractLengthChanged();
        partial void OnStartDateChanged();
        partial void OnEndDateChanged();

    }
}
