/*
 * Wraps an onboard crew service record for editing: most properties write through to the entity,
 * mark it dirty and raise change notices. Change hooks keep dependent values in step, chiefly the
 * sign-off date, which is recalculated from the sign-on date plus the contract length and
 * extension. OnInitialised sets defaults, snapshots the starting values and clears the dirty
 * state. SetPayrollEmploymentDetails then supplies the payroll state that decides whether a date
 * change is blocked and reverted to that snapshot. Saving fills in derived fields and may ask the
 * user to confirm, or show a back-date pay dialog that runs the save, before telling other parts
 * of the app to refresh leave balance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CrewServiceOnBoardTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using BackDateDetailsResponse = EvraTo.Framework.Common.Model.GrossPayroll.BackDateDetailsResponse;
using Constants = EvraTo.Framework.Resource.Helpers.Constants;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;
using KPI = EvraTo.Framework.Common.Model.KPI;
using NavigationHelper = EvraTo.Framework.Common.Module.Helper.NavigationHelper;
using CrewServiceNote = EvraTo.Contracts.DtoClasses.CrewServicePlannedTypes.CrewServiceNote;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceOnBoardViewModel : BaseEntityWrapper<CrewServiceOnBoard>
    {
        /// <summary>
        /// Callback that receives the sub-status id to restore when RollBackDetails undoes a status
        /// change; Cleanup sets it to null.
        /// </summary>
        private Action<string> _onRollBackStatusRequested;
        /// <summary>
        /// Backing fields for the lazily created notes commands; Cleanup sets them to null.
        /// </summary>
        private RelayCommand _editMobilisationNotesCommand;
        private RelayCommand _saveMobilisationNotesCommand;

        /// <summary>
        /// Payroll state supplied by SetPayrollEmploymentDetails. Until that call the
        /// permanent-employment flag is false, so none of the paid-period locks in the change
        /// handlers can trigger.
        /// </summary>
        private string _previousStxId;
        private bool _isPermanentEmployment;
        private DateTime? _paidUptoDate;
        private bool _isFullyPaid;
        private string _lastClosedPeriod;
        /// <summary>
        /// Worked out once in SetPayrollEmploymentDetails from the sign-on date at that moment;
        /// later edits to the sign-on date do not update it.
        /// </summary>
        private bool _isSignOnDateInPaidUpToDateRange;

        /// <summary>
        /// Snapshot of the date and length fields, taken only at the end of OnInitialised. The
        /// change handlers compare new values against it to decide whether a lock applies, and
        /// ResetIfTrainingOverlaps and RollBackDetails write it back when a change is refused.
        /// </summary>
        private DateTime? _previousSignOnDate;
        private DateTime? _previousSignOffDate;
        private int? _previousInitialContractLength;
        private string _previousInitialContractUnit;
        private int? _previousExtension;
        private string _previousExtensionUnit;
        private DateTime? _previousTransitStartDate;

        /// <summary>
        /// True while OnSignOnDateChanged is running after the sign-on alert has been shown, so
        /// ShowSignOffMessage does not add a second alert for the same edit.
        /// </summary>
        private bool _isSignOnDateAlertAlreadyShow;
        /// <summary>
        /// Notes text captured when editing starts; CanSaveMobilisationNotes compares the current
        /// notes against it.
        /// </summary>
        private string _mobilisationNotesBeforeEdit;

        /// <summary>
        /// Raised with the service id and the notes when edited mobilisation notes are saved.
        /// </summary>
        public event Action<string, string> OnSaveMobilisationNotesRequested;

        /// <summary>
        /// Filled in by the caller. These three lists feed the training overlap check run after
        /// date changes, and Cleanup clears them.
        /// </summary>
        public List<Framework.Common.Model.Crew.SeafarerCalenderEventDetailsResponse> TrainingBookingDetails;
        public List<Framework.Common.Model.Crew.CrewServiceDetailResponse> CrewServiceRecords;
        public List<Framework.Common.Model.Crew.CrewMovementTypesResponse> CrewMovementTypesResponses;
        /// <summary>
        /// Backing fields for view values that are not stored on the entity: days left, the
        /// relieving crew member's sign-off date and the onboard notes text.
        /// </summary>
        private int? _daysLeft;
        private KPI _daysLeftForegroundColor;
        private DateTime? _reliverSignOffDate;
        private string _onboardNotes;

        /// <summary>
        /// Set as the last step of OnInitialised. Until then UpdateSignOffDate returns the current
        /// sign-off date unchanged, so the defaults written during construction cannot recalculate
        /// it.
        /// </summary>
        private bool _isInitialised;
        /// <summary>
        /// Extension details, loaded from the first CrewServiceDetailExtensions entry in
        /// OnInitialised.
        /// </summary>
        private bool _agreedBySeafarer;
        private long? _extensionReasonId;
        private bool _isNotesMandatory;
        private bool _isExtensionReasonMandatory;
        private string _extendedBy;
        private DateTime? _extendedOn;
        private DateTime? _setExtensionValidUntil;
        private bool? _setIsExtensionApproved;
        private string _extensionReason;
        /// <summary>
        /// Pattern shared by every entity-backed property down to PlanningServiceNotes: with a null
        /// Entity the setter does nothing; otherwise the value is stored and marked dirty only when
        /// it differs, and the change notice is raised either way.
        /// </summary>
        public int? ActualContractDays
        {
            get { return Entity?.ActualContractDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualContractDays, value))
                    {
                        Entity.ActualContractDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualContractDays);
                }
            }
        }

        public string BudgetedRankDescription
        {
            get { return Entity?.BudgetedRankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetedRankDescription, value))
                    {
                        Entity.BudgetedRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetedRankDescription);
                }
            }
        }

        public string ContractCompany
        {
            get { return Entity?.ContractCompany; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractCompany, value))
                    {
                        Entity.ContractCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractCompany);
                }
            }
        }

        public string ContractCompanyName
        {
            get { return Entity?.ContractCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractCompanyName, value))
                    {
                        Entity.ContractCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractCompanyName);
                }
            }
        }

        public DateTime? ContractEndDate
        {
            get { return Entity?.ContractEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractEndDate, value))
                    {
                        Entity.ContractEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractEndDate);
                }
            }
        }

        public DateTime? ContractStartDate
        {
            get { return Entity?.ContractStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractStartDate, value))
                    {
                        Entity.ContractStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractStartDate);
                }
            }
        }

        public string ContractType
        {
            get { return Entity?.ContractType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractType, value))
                    {
                        Entity.ContractType = value;
                        AddConditionalIsDirty();
                        // Raises ContractCompany so its validation rule, whose message depends on
                        // ContractType, runs again.
                        OnContractTypeChanged();
                    }
                    RaisePropertyChanged(() => ContractType);
                }
            }
        }

        public string ContractTypeDescription
        {
            get { return Entity?.ContractTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractTypeDescription, value))
                    {
                        Entity.ContractTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractTypeDescription);
                }
            }
        }

        public string CoordinatingOffice
        {
            get { return Entity?.CoordinatingOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoordinatingOffice, value))
                    {
                        Entity.CoordinatingOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoordinatingOffice);
                }
            }
        }

        public string CrewServiceId
        {
            get { return Entity?.CrewServiceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewServiceId, value))
                    {
                        Entity.CrewServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }

        public int? Extension
        {
            get { return Entity?.Extension; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Extension, value))
                    {
                        Entity.Extension = value;
                        AddConditionalIsDirty();
                        // The hook runs only on a real change and may set Extension back, which
                        // re-enters this setter.
                        OnExtensionChanged();
                    }
                    RaisePropertyChanged(() => Extension);
                }
            }
        }

        public string ExtensionUnit
        {
            get { return Entity?.ExtensionUnit; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook can replace null before the comparison, so clearing the
                    // unit stores the Days key instead of null.
                    OnExtensionUnitChanging(ref value);
                    if (!Equals(Entity.ExtensionUnit, value))
                    {
                        Entity.ExtensionUnit = value;
                        AddConditionalIsDirty();
                        OnExtensionUnitChanged();
                    }
                    RaisePropertyChanged(() => ExtensionUnit);
                }
            }
        }

        public int? InitialContractLength
        {
            get { return Entity?.InitialContractLength; }
            set
            {
                if (Entity != null)
                {
                    // A null length becomes 1 before the comparison, so this setter never stores
                    // null.
                    OnInitialContractLengthChanging(ref value);
                    if (!Equals(Entity.InitialContractLength, value))
                    {
                        Entity.InitialContractLength = value;
                        AddConditionalIsDirty();
                        OnInitialContractLengthChanged();
                    }
                    RaisePropertyChanged(() => InitialContractLength);
                }
            }
        }

        public string InitialContractLengthUnit
        {
            get { return Entity?.InitialContractLengthUnit; }
            set
            {
                if (Entity != null)
                {
                    // As with ExtensionUnit, null becomes the Days key before the comparison.
                    OnInitialContractLengthUnitChanging(ref value);
                    if (!Equals(Entity.InitialContractLengthUnit, value))
                    {
                        Entity.InitialContractLengthUnit = value;
                        AddConditionalIsDirty();
                        OnInitialContractLengthUnitChanged();
                    }
                    RaisePropertyChanged(() => InitialContractLengthUnit);
                }
            }
        }

        public string JoiningPortCountryId
        {
            get { return Entity?.JoiningPortCountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JoiningPortCountryId, value))
                    {
                        Entity.JoiningPortCountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JoiningPortCountryId);
                }
            }
        }

        public string JoiningPortId
        {
            get { return Entity?.JoiningPortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JoiningPortId, value))
                    {
                        Entity.JoiningPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JoiningPortId);
                }
            }
        }

        public string JoiningPortName
        {
            get { return Entity?.JoiningPortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JoiningPortName, value))
                    {
                        Entity.JoiningPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JoiningPortName);
                }
            }
        }

        public string Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public int? OverlapDays
        {
            get { return Entity?.OverlapDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverlapDays, value))
                    {
                        Entity.OverlapDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapDays);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get { return Entity?.SignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                        // Refreshes days left and contract days, then runs the training overlap
                        // check, which may put the dates back.
                        OnSignOffDateChanged();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get { return Entity?.SignOnDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                        // The hook may revert SignOnDate to the snapshot, which enters this setter
                        // again with the old value.
                        OnSignOnDateChanged();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public string StxId
        {
            get { return Entity?.StxId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StxId, value))
                    {
                        Entity.StxId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StxId);
                }
            }
        }

        public DateTime? TransitContractEndDate
        {
            get { return Entity?.TransitContractEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransitContractEndDate, value))
                    {
                        Entity.TransitContractEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransitContractEndDate);
                }
            }
        }

        public DateTime? TransitContractStartDate
        {
            get { return Entity?.TransitContractStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransitContractStartDate, value))
                    {
                        Entity.TransitContractStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransitContractStartDate);
                }
            }
        }

        public int? TransitDays
        {
            get { return Entity?.TransitDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransitDays, value))
                    {
                        Entity.TransitDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransitDays);
                }
            }
        }

        public DateTime? TransitEndDate
        {
            get { return Entity?.TransitEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransitEndDate, value))
                    {
                        Entity.TransitEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransitEndDate);
                }
            }
        }

        public string TransitId
        {
            get { return Entity?.TransitId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransitId, value))
                    {
                        Entity.TransitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransitId);
                }
            }
        }

        public DateTime? TransitStartDate
        {
            get { return Entity?.TransitStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransitStartDate, value))
                    {
                        Entity.TransitStartDate = value;
                        AddConditionalIsDirty();
                        // The hook may refuse the new left-home date and write the snapshot back.
                        OnTransitStartDateChanged();
                    }
                    RaisePropertyChanged(() => TransitStartDate);
                }
            }
        }

        public int? TravelDays
        {
            get { return Entity?.TravelDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelDays, value))
                    {
                        Entity.TravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDays);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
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
        public string VesselId
        {
            get { return Entity?.VesselId; }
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
        public string SignOnReasonId
        {
            get { return Entity?.SignOnReasonId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOnReasonId, value))
                    {
                        Entity.SignOnReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnReasonId);
                }
            }
        }
        public string CrewId
        {
            get { return Entity?.CrewId; }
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
        public string StsId
        {
            get { return Entity?.StsId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        public string MobilisationServiceNotes
        {
            get { return Entity?.MobilisationServiceNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilisationServiceNotes, value))
                    {
                        Entity.MobilisationServiceNotes = value;
                        AddConditionalIsDirty();
                        OnMobilisationServiceNotesChanged();
                    }
                    RaisePropertyChanged(() => MobilisationServiceNotes);
                }
            }
        }
        public string PlanningServiceNotes
        {
            get { return Entity?.PlanningServiceNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningServiceNotes, value))
                    {
                        Entity.PlanningServiceNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningServiceNotes);
                }
            }
        }

        /// <summary>
        /// Permission to edit payroll-linked records. It starts as true and is replaced from a
        /// module security key in SetPayrollEmploymentDetails. While it is true no paid-period lock
        /// applies, and saves go through the confirmation and back-date steps.
        /// </summary>
        private bool _canEditPayrollLinkServiceRecord = true;
        private string _initialOnboardNotes;

        /// <summary>
        /// Holds the onboard note found in CrewServiceNotes at load time. It stays null when the
        /// note had to be built from Entity.Notes.
        /// </summary>
        public string InitialOnboardNotes
        {
            get
            {
                return _initialOnboardNotes;
            }
            set
            {
                _initialOnboardNotes = value;
                RaisePropertyChanged(() => InitialOnboardNotes);
            }
        }

        /// <summary>
        /// Wraps an existing record. Both constructors end in OnInitialised; they differ only in
        /// the entity and the third base argument.
        /// </summary>
        public CrewServiceOnBoardViewModel(CrewServiceOnBoard entity, Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from an empty CrewServiceOnBoard.
        /// </summary>
        public CrewServiceOnBoardViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new CrewServiceOnBoard(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The order matters. Defaults and derived values are written through the setters first.
        /// The snapshot of previous values then sees those defaults. ClearIsDirty comes last so the
        /// marks those writes made are dropped and a freshly loaded record starts clean.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
            // A missing left-home date defaults to the sign-on date, which gives zero travel days.
            if (!TransitStartDate.HasValue)
            {
                if (SignOnDate.HasValue)
                {
                    TransitStartDate = SignOnDate;
                }
            }
            SetDaysLeft();
            SetTravelDays();
            SetActualContractDays();
            // Works back to the reliever's sign-off date from the overlap: sign on 10 Mar with 3
            // overlap days gives 7 Mar. OnSignOnDateChanged later derives OverlapDays from this
            // date.
            if (OverlapDays.HasValue)
            {
                if (SignOnDate.HasValue) ReliverSignOffDate = SignOnDate.Value.AddDays(-OverlapDays.Value);
            }

            // Looks for the onboard-type note. If none exists but Entity.Notes has text, an
            // onboard note is added from it, so the text is carried in CrewServiceNotes too.
            if (Entity != null && Entity.CrewServiceNotes != null)
            {
                var matchingDetail = Entity.CrewServiceNotes.FirstOrDefault(x => x.NoteType == Convert.ToInt32(EnumsHelper.GetKeyValue(ServiceNoteType.OnBoardNote)));
                if (matchingDetail != null)
                {
                    OnboardNotes = matchingDetail.Note;
                    InitialOnboardNotes = matchingDetail.Note;
                }
                else if (!string.IsNullOrEmpty(Entity.Notes))
                {
                    OnboardNotes = Entity.Notes;
                    Entity.CrewServiceNotes.Add(new CrewServiceNote { Note = Entity.Notes, NoteType = Convert.ToInt32(EnumsHelper.GetKeyValue(ServiceNoteType.OnBoardNote)) });
                }
            }
            else if (Entity != null && !string.IsNullOrEmpty(Entity.Notes))
            {
                // When the entity has no note list, one is created to hold the note built from
                // Entity.Notes.
                OnboardNotes = Entity.Notes;
                Entity.CrewServiceNotes = new List<CrewServiceNote>();
                Entity.CrewServiceNotes.Add(new CrewServiceNote { Note = Entity.Notes, NoteType = Convert.ToInt32(EnumsHelper.GetKeyValue(ServiceNoteType.OnBoardNote)) });
            }

            // Blank units default to the description of Days. Because _isInitialised is still
            // false, this cannot recalculate the sign-off date.
            if (string.IsNullOrWhiteSpace(ExtensionUnit))
            {
                ExtensionUnit = EnumsHelper.GetDescription(ContractLengthUnit.Days);
            }

            if (string.IsNullOrWhiteSpace(InitialContractLengthUnit))
            {
                InitialContractLengthUnit = EnumsHelper.GetDescription(ContractLengthUnit.Days);
            }

            // Only the first extension entry is read; any others are ignored.
            if (Entity != null && Entity.CrewServiceDetailExtensions != null && Entity.CrewServiceDetailExtensions.Any())
            {
                var extensionDetails = Entity.CrewServiceDetailExtensions.FirstOrDefault();
                ExtensionReasonId = extensionDetails.ExtExtensionReason;
                AgreedBySeafarer = extensionDetails.ExtAgreedBySeafarer.GetValueOrDefault();
                ExtendedBy = extensionDetails.ExtExtendedBy;
                ExtendedOn = extensionDetails.ExtExtendedOn;
                SetExtensionValidUntil = extensionDetails.SetExtensionValidUntil;
                SetIsExtensionApproved = extensionDetails.SetIsExtensionApproved;
            }
            // The mandatory flags are set after the extension reason is loaded, because the notes
            // rule reads both the reason and the extension flag.
            CheckIfExtensionReasonRequired();
            CheckIfNotesIsMandatory();

            // The snapshot is taken after all defaults are written, so a later revert restores the
            // defaulted units rather than blanks.
            _previousStxId = StxId;
            _previousSignOnDate = SignOnDate;
            _previousSignOffDate = SignOffDate;
            _previousInitialContractLength = InitialContractLength;
            _previousInitialContractUnit = InitialContractLengthUnit;
            _previousExtension = Extension;
            _previousExtensionUnit = ExtensionUnit;
            _previousTransitStartDate = TransitStartDate;
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // From here on, unit, length and date changes recalculate the sign-off date.
            _isInitialised = true;
        }

        private void OnContractTypeChanged()
        {

            // ContractCompany validation reads ContractType, so it has to be checked again.
            RaisePropertyChanged(() => ContractCompany);
        }

        /// <summary>
        /// Works out the sign-off date implied by the new extension. When the user lacks permission
        /// on a permanent employment, and the new date differs from the snapshot and falls on or
        /// before the paid-up-to date (or the record is fully paid), the alert is shown and
        /// Extension reverts, which re-enters this handler. Otherwise the new date is applied and
        /// both mandatory flags are refreshed.
        /// </summary>
        private void OnExtensionChanged()
        {
            var updatedSignOffDate = UpdateSignOffDate();
            if (!_canEditPayrollLinkServiceRecord && _isPermanentEmployment && !_previousSignOffDate.Equals(updatedSignOffDate) && CheckDateinRange(_paidUptoDate, updatedSignOffDate))
            {
                ShowSignOffMessage();
                Extension = _previousExtension;
                return;
            }
            SignOffDate = updatedSignOffDate;
            CheckIfExtensionReasonRequired();
            CheckIfNotesIsMandatory();
        }

        /// <summary>
        /// Runs before the comparison in the ExtensionUnit setter and only replaces null.
        /// </summary>
        private void OnExtensionUnitChanging(ref string value)
        {
            if (value == null)
            {
                value = EnumsHelper.GetKeyValue(ContractLengthUnit.Days);
            }
        }

        /// <summary>
        /// Same lock and revert as OnExtensionChanged, but the unit is what gets restored.
        /// </summary>
        private void OnExtensionUnitChanged()
        {
            var updatedSignOffDate = UpdateSignOffDate();
            if (!_canEditPayrollLinkServiceRecord && _isPermanentEmployment && !_previousSignOffDate.Equals(updatedSignOffDate) && CheckDateinRange(_paidUptoDate, updatedSignOffDate))
            {
                ShowSignOffMessage();
                ExtensionUnit = _previousExtensionUnit;
                return;
            }
            SignOffDate = updatedSignOffDate;
            CheckIfExtensionReasonRequired();
            CheckIfNotesIsMandatory();
        }

        /// <summary>
        /// Called before the comparison, so a cleared length is treated as 1.
        /// </summary>
        private void OnInitialContractLengthChanging(ref int? value)
        {
            if (value == null)
            {
                value = 1;
            }
        }

        /// <summary>
        /// Same lock as for the extension. The mandatory flags are not refreshed here because they
        /// depend only on the extension.
        /// </summary>
        private void OnInitialContractLengthChanged()
        {
            var updatedSignOffDate = UpdateSignOffDate();
            if (!_canEditPayrollLinkServiceRecord && _isPermanentEmployment && !_previousSignOffDate.Equals(updatedSignOffDate) && CheckDateinRange(_paidUptoDate, updatedSignOffDate))
            {
                ShowSignOffMessage();
                InitialContractLength = _previousInitialContractLength;
                return;
            }
            SignOffDate = updatedSignOffDate;
        }

        private void OnInitialContractLengthUnitChanging(ref string value)
        {
            if (value == null)
            {
                value = EnumsHelper.GetKeyValue(ContractLengthUnit.Days);
            }
        }

        /// <summary>
        /// Same lock again, restoring the initial length unit.
        /// </summary>
        private void OnInitialContractLengthUnitChanged()
        {
            var updatedSignOffDate = UpdateSignOffDate();
            if (!_canEditPayrollLinkServiceRecord && _isPermanentEmployment && !_previousSignOffDate.Equals(updatedSignOffDate) && CheckDateinRange(_paidUptoDate, updatedSignOffDate))
            {
                ShowSignOffMessage();
                InitialContractLengthUnit = _previousInitialContractUnit;
                return;
            }
            SignOffDate = updatedSignOffDate;
        }

        private void OnSignOffDateChanged()
        {
            // Refreshes the left-home binding, then days left and contract days, and last checks
            // for training overlap.
            RaisePropertyChanged(() => TransitStartDate);
            SetDaysLeft();
            SetActualContractDays();
            ResetIfTrainingOverlaps();
        }

        /// <summary>
        /// Runs in order: the sign-on lock, travel days, overlap days from the reliever date, the
        /// recalculated sign-off date with its own lock, and the training overlap check.
        /// </summary>
        private void OnSignOnDateChanged()
        {
            _isSignOnDateAlertAlreadyShow = false;
            // Blocks the edit when the user lacks permission on a permanent employment, the date
            // differs from the snapshot, and either the sign-on date was in the paid range when
            // payroll details were set or the new date is. Setting the snapshot back enters the
            // setter, and this handler, again.
            if (!_canEditPayrollLinkServiceRecord && _isPermanentEmployment && !_previousSignOnDate.Equals(SignOnDate) && (_isSignOnDateInPaidUpToDateRange || (!_isSignOnDateInPaidUpToDateRange && CheckDateinRange(_paidUptoDate, SignOnDate))))
            {
                _isSignOnDateAlertAlreadyShow = true;
                ShowValidationConfirmation($"The Service record has already been processed and paid until {_paidUptoDate.Value.ToString(Constants.ApplicationDateFormat)}.\nYou cannot change the \"{"Sign On Date"}\" for this record.");
                SignOnDate = _previousSignOnDate;
            }
            SetTravelDays();
            // Overlap is the gap from the reliever's sign-off to the new sign-on, floored at zero:
            // reliever 7 Mar and sign-on 12 Mar give 5; a sign-on before 7 Mar gives 0.
            var daysDifference = SignOnDate.HasValue && ReliverSignOffDate.HasValue ? (SignOnDate.Value.Date - ReliverSignOffDate.Value.Date).Days : 0;
            OverlapDays = daysDifference > 0 ? daysDifference : 0;
            var updatedSignOffDate = UpdateSignOffDate();
            // When the recalculated sign-off is blocked, only the alert is shown and SignOffDate
            // keeps its value.
            if (!_canEditPayrollLinkServiceRecord && _isPermanentEmployment && !_previousSignOffDate.Equals(updatedSignOffDate) && CheckDateinRange(_paidUptoDate, updatedSignOffDate))
            {
                ShowSignOffMessage();
            }
            else
            {
                SignOffDate = updatedSignOffDate;
            }
            // Raised again because the lock above may have changed SignOnDate inside this handler.
            RaisePropertyChanged(() => SignOnDate);
            _isSignOnDateAlertAlreadyShow = false;
            ResetIfTrainingOverlaps();
        }

        private void OnTransitStartDateChanged()
        {
            // The lock depends only on where the sign-on date stood when
            // SetPayrollEmploymentDetails ran, not on the left-home date itself.
            if (!_canEditPayrollLinkServiceRecord && _isPermanentEmployment && !_previousTransitStartDate.Equals(TransitStartDate) && _isSignOnDateInPaidUpToDateRange)
            {
                ShowValidationConfirmation($"The Service record has already been processed and paid until {_paidUptoDate.Value.ToString(Constants.ApplicationDateFormat)}.\nYou cannot change the \"{"left Home Date"}\" for this record.");
                TransitStartDate = _previousTransitStartDate;
                return;
            }
            // Travel days are counted from the left-home date to the sign-on date.
            SetTravelDays();
            RaisePropertyChanged(() => SignOnDate);
        }

        /// <summary>
        /// Equality uses CrewServiceId alone, so two unsaved records whose ids are both null
        /// compare as equal.
        /// </summary>
        public bool Equals(CrewServiceOnBoardViewModel vm)
        {
            return Equals(vm.CrewServiceId, CrewServiceId);
        }
        public RelayCommand EditMobilisationNotesCommand
        {
            get
            {
                // Created on first read and reused after that.
                return _editMobilisationNotesCommand = _editMobilisationNotesCommand ?? new RelayCommand(EditMobilisationNotes);
            }
        }
        public RelayCommand SaveMobilisationNotesCommand
        {
            get
            {
                // Its enabled state comes from CanSaveMobilisationNotes and is refreshed through
                // RaiseCommandChanges.
                return _saveMobilisationNotesCommand = _saveMobilisationNotesCommand ?? new RelayCommand(SaveMobilisationNotes, CanSaveMobilisationNotes);
            }
        }
        /// <summary>
        /// Reverts six fields to the snapshot by writing to Entity directly rather than through the
        /// setters, so no change handlers, dirty marks or lock alerts run. The change notices
        /// afterwards refresh the bindings. The left-home date is not part of this revert.
        /// </summary>
        private void ResetIfTrainingOverlaps()
        {
            // reset the date fields if training overlaps
            var isOverlapped = (TrainingBookingDetails != null && TrainingBookingDetails.Any()) || (CrewServiceRecords != null && CrewServiceRecords.Any());
            // The lists only decide whether the detailed check runs; the overlap itself is decided
            // in CheckIfTrainingRecordExists.
            if (isOverlapped)
            {
                isOverlapped = CheckIfTrainingRecordExists();
            }
            if (isOverlapped)
            {
                if (Entity != null)
                {
                    Entity.SignOffDate = _previousSignOffDate;
                    Entity.SignOnDate = _previousSignOnDate;
                    Entity.InitialContractLength = _previousInitialContractLength;
                    Entity.InitialContractLengthUnit = _previousInitialContractUnit;
                    Entity.ExtensionUnit = _previousExtensionUnit;
                    Entity.Extension = _previousExtension;
                }
                RaisePropertyChanged(() => SignOffDate);
                RaisePropertyChanged(() => SignOnDate);
                RaisePropertyChanged(() => InitialContractLength);
                RaisePropertyChanged(() => InitialContractLengthUnit);
                RaisePropertyChanged(() => ExtensionUnit);
                RaisePropertyChanged(() => Extension);
            }
        }

        /// <summary>
        /// Fills in derived fields, then saves, possibly through the confirmation and back-date
        /// dialog. The entity is returned only on success; null means nothing was saved.
        /// </summary>
        protected override async Task<UpdateResponse<CrewServiceOnBoard>> ExecuteSave(CrewServiceOnBoard entity, CancellationToken token)
        {
            // Must run before the save so the entity sent already carries the transit and contract
            // dates.
            UpdateDefaultFields();
            var result = false;
            // result becomes true only if the save delegate runs and the data service reports
            // success. It stays false when the user declines, and when the dialog closes without
            // calling the delegate.
            await NavigateBackDateDialog(async () =>
            {
                result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewServiceOnboardDetail(entity, token);
                return new UpdateResponse<List<PrimaryKeyGuidMapper>> { OperationSuccess = result };
            });

            if (result)
            {
                // Sends true under the "RefreshLeaveBalance" token so listeners reload leave
                // balances.
                Messenger.Default.Send(true, "RefreshLeaveBalance");
                return new UpdateResponse<CrewServiceOnBoard>() { Result = Entity };
            }
            return null;
        }

        protected override void RaiseCommandChanges()
        {
            if (SaveMobilisationNotesCommand != null)
            {
                // Refreshes the notes save command before the base commands, so its enabled state
                // follows the latest notes text.
                SaveMobilisationNotesCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps the notes as they were before editing, so a save is offered only for a change.
        /// </summary>
        private void EditMobilisationNotes()
        {
            // Each edit starts from the current text. With no change since this point, the save
            // command stays disabled.
            _mobilisationNotesBeforeEdit = MobilisationServiceNotes;

            // Re-evaluates the save command against the new baseline.
            RaiseCommandChanges();
        }

        private bool CanSaveMobilisationNotes()
        {
            // Saving notes needs an existing record, non-blank notes and an actual change. A note
            // that was empty before editing can be saved too.
            return !string.IsNullOrWhiteSpace(CrewServiceId) && !string.IsNullOrWhiteSpace(MobilisationServiceNotes) && !Equals(_mobilisationNotesBeforeEdit, MobilisationServiceNotes);
        }

        private void SaveMobilisationNotes()
        {
            // Handing the notes to subscribers is the whole save; this class does not call a data
            // service for it.
            OnSaveMobilisationNotesRequested?.Invoke(CrewServiceId, MobilisationServiceNotes);

            // _mobilisationNotesBeforeEdit is not updated here, so the command's state after a
            // save still compares against the text from the start of the edit.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Asks for confirmation only when a paid-up-to date and a closed period are both known and
        /// the sub-status changed. Changes to dates alone produce no prompt, and the method returns
        /// true.
        /// </summary>
        private async Task<bool> GetUserBackDatePayConfirmation()
        {
            bool isConfirmed = true;
            if (_paidUptoDate.HasValue && !string.IsNullOrWhiteSpace(_lastClosedPeriod))
            {
                string message = "";
                List<string> changedFields = new List<string>();
                List<string> dateFields = new List<string>();
                // Only the sub-status counts as a changed field; the date changes are used only to
                // word the message.
                if (_previousStxId != StxId) changedFields.Add("Sub-Status");
                if (_previousSignOnDate != SignOnDate) dateFields.Add("Start");
                if (_previousSignOffDate != SignOffDate) dateFields.Add("End");

                // Example: a changed sub-status and sign-on date give "Updating Sub-Status will
                // affect payroll without generating backdate pay. Changes to Start Date will
                // generate backdate pay". With both dates changed it reads "Start and End Date".
                if (changedFields.Any() && dateFields.Any())
                {
                    message = $"Payroll is closed until {_lastClosedPeriod}. Updating {string.Join(", ", changedFields)} will affect payroll without generating backdate pay. Changes to {string.Join(" and ", dateFields)} Date will generate backdate pay.\nDo you want to continue?";
                }
                else if (changedFields.Any())
                {
                    message = $"Payroll is closed until {_lastClosedPeriod}. Updating {string.Join(", ", changedFields)} will affect payroll and no backdate pay will be generated for this change.\nDo you want to continue?";
                }

                if (!string.IsNullOrWhiteSpace(message))
                {
                    // Returns the user's answer; false makes NavigateBackDateDialog undo the
                    // changes and skip the save.
                    isConfirmed = await NavigationHelper.GetConfirmationFromUserAsync(message);
                }
            }
            return isConfirmed;
        }
        /// <summary>
        /// Undoes the changed fields after a declined save by writing the snapshot to Entity
        /// directly, so no change handlers run. The contract length and its unit are restored only
        /// when the snapshot holds a value.
        /// </summary>
        private void RollBackDetails()
        {
            if (_previousStxId != StxId && Entity != null)
            {
                // Passes the old sub-status to the callback before the entity is changed back.
                _onRollBackStatusRequested?.Invoke(_previousStxId);
                Entity.StxId = _previousStxId;
                RaisePropertyChanged(() => StxId);
            }
            if (_previousSignOnDate != SignOnDate && Entity != null)
            {
                Entity.SignOnDate = _previousSignOnDate;
                RaisePropertyChanged(() => SignOnDate);
            }
            if (_previousSignOffDate != SignOffDate && Entity != null)
            {
                Entity.SignOffDate = _previousSignOffDate;
                RaisePropertyChanged(() => SignOffDate);
            }
            if (_previousInitialContractLength != null && _previousInitialContractLength != InitialContractLength && Entity != null)
            {
                Entity.InitialContractLength = _previousInitialContractLength;
                RaisePropertyChanged(() => InitialContractLength);
            }
            if (!string.IsNullOrWhiteSpace(_previousInitialContractUnit) && _previousInitialContractUnit != InitialContractLengthUnit && Entity != null)
            {
                Entity.InitialContractLengthUnit = _previousInitialContractUnit;
                RaisePropertyChanged(() => InitialContractLengthUnit);
            }
        }
        /// <summary>
        /// With edit permission: confirm with the user, ask the payroll service for back-date
        /// details, then either show the back-date dialog, which receives the save delegate, or
        /// save directly. Without permission it simply saves.
        /// </summary>
        private async Task NavigateBackDateDialog(Func<Task<UpdateResponse<List<PrimaryKeyGuidMapper>>>> saveServiceDetails)
        {
            if (_canEditPayrollLinkServiceRecord)
            {
                var isSaveConfirmed = await GetUserBackDatePayConfirmation();
                if (!isSaveConfirmed)
                {
                    // Declining undoes the edits and returns without saving, so ExecuteSave's
                    // result stays false.
                    RollBackDetails();
                    return;
                }
                Guid? tempId = null;
                // An unsaved record has no id, so a new Guid is sent as TempId to identify it in
                // the request.
                if (string.IsNullOrWhiteSpace(CrewServiceId))
                {
                    tempId = Guid.NewGuid();
                }
                BackDateDetailsResponse backDateDetails = null;
                var request = new BackDateDetailsRequest
                {
                    ServiceList = new List<BackDateServiceDetails>
                    {
                        new BackDateServiceDetails
                        {
                            CrewId = CrewId,
                            SetId = CrewServiceId,
                            ServiceStartDate = SignOnDate,
                            ServiceEndDate = SignOffDate,
                            StsId = StsId,
                            TempId = tempId,
                        }
                    }
                };
                // The finally block removes the busy mark even if the call throws. A cancelled
                // call is swallowed and leaves backDateDetails null.
                AddIsBusy();
                try
                {
                    backDateDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetBackDateDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Back-date rows lead to the dialog; no rows, or a cancelled lookup, lead to a
                // direct save.
                if (backDateDetails != null && backDateDetails.CrewBackDateDetails != null &&
                    backDateDetails.CrewBackDateDetails.Any())
                {
                    // The dialog reports its closing through oncloseExecuted. The loop below
                    // checks that flag every 500 ms, so this method, and ExecuteSave with it,
                    // return only after the dialog closes. The save runs only if the dialog calls
                    // SaveExecuted.
                    var isPopUpClosed = false;

                    Action oncloseExecuted = () =>
                    {
                        isPopUpClosed = true;
                    };

                    CrewBackDateNavParam param = new CrewBackDateNavParam
                    {
                        HideColumns = true,
                        BackDateDetails = backDateDetails,
                        SaveExecuted = saveServiceDetails,
                        OncloseExecuted = oncloseExecuted,
                        PayrollClosedTillDate = backDateDetails.PayrollClosedTillDate,
                        ServiceDetails = new List<SaveBackDateDetailsRequest>
                        {
                            new SaveBackDateDetailsRequest
                            {
                                // The dialog gets the snapshot dates from before this edit, while
                                // the request above carried the current dates.
                                StsId = "OB",
                                SetStartDate = _previousSignOnDate,
                                SetEndDate =_previousSignOffDate,
                                SetId = CrewServiceId
                            }
                        }
                    };

                    VMService.ModuleNavigationService.Crew.NavigateToCrewBackDatePayDetailsDialogView(NavigationContext, param);

                    while (!isPopUpClosed)
                        await Task.Delay(500);
                }
                else
                {
                    // No back-date impact, so the save runs straight away without a dialog.
                    await saveServiceDetails();
                }
            }
            else
            {
                // Without the permission there is no confirmation or back-date lookup.
                await saveServiceDetails();
            }
        }
        /// <summary>
        /// Finds training or other service records that overlap, and tests them against the current
        /// sign-on and sign-off dates. On a match it opens the training booking details view with
        /// the overlapping entries and returns true, which makes ResetIfTrainingOverlaps revert the
        /// dates.
        /// </summary>
        private bool CheckIfTrainingRecordExists()
        {
            DateTime? serviceStartDate;
            DateTime? serviceEndDate;
            var overlappedServices = Helper.Crew.ExtensionMethodsHelper.GetOverlappedTrainingServiceRecords(CrewServiceRecords, TrainingBookingDetails, CrewMovementTypesResponses);
            if (overlappedServices != null && overlappedServices.Any())
            {
                serviceStartDate = SignOnDate;
                serviceEndDate = SignOffDate;
                // Get Overlapped training details
                var isSignOnDateTrainingOverlapped = serviceStartDate.HasValue && serviceEndDate.HasValue && overlappedServices.Any(x => serviceStartDate <= x.EndDateTime && serviceEndDate >= x.StartDateTime);
                // The overlap test is inclusive at both ends and needs both dates: service 1–10
                // Mar overlaps training 10–12 Mar, but 1–9 Mar does not.
                if (isSignOnDateTrainingOverlapped)
                {
                    //Navigate to training details page
                    VMService.ModuleNavigationService.Crew.CrewingNavigateTrainingBookingServiceDetailsView(NavigationContext, overlappedServices.Where(x => serviceEndDate.HasValue && serviceStartDate <= x.EndDateTime && serviceEndDate >= x.StartDateTime).ToList(), false, serviceStartDate.Value);
                }
                return isSignOnDateTrainingOverlapped;
            }
            return false;
        }
        /// <summary>
        /// Callers reach this only after CheckDateinRange has returned true, which needs a
        /// paid-up-to date, so reading its Value here does not fail.
        /// </summary>
        private void ShowSignOffMessage()
        {
            if (!_isSignOnDateAlertAlreadyShow)
            {
                ShowValidationConfirmation($"This service record has already been processed and paid until {_paidUptoDate.Value.ToString(Constants.ApplicationDateFormat)}.\nYou cannot change \"{"Estimate End Date"}\" to be less than this date.");
            }
        }

        /// <summary>
        /// Returns null for a string that does not match a unit, which makes UpdateSignOffDate skip
        /// that part of the calculation.
        /// </summary>
        private ContractLengthUnit? GetContractLengthUnitEnum(string unitInString)
        {
            return EnumsHelper.HasValidEnumById<ContractLengthUnit>(unitInString) ? unitInString.GetEnumById<ContractLengthUnit>() : null;
        }

        /// <summary>
        /// Days adds the count directly. Months adds calendar months, and AddMonths clamps to month
        /// end: 31 Jan plus 1 month gives the last day of February. Weeks multiplies the count by
        /// the integer value of the Weeks member. Any other unit returns the start date unchanged.
        /// </summary>
        private DateTime GetIncreamentedDate(DateTime startDate, int days, ContractLengthUnit daysUnit)
        {
            switch (daysUnit)
            {
                case ContractLengthUnit.Days:
                    return startDate.AddDays(days);
                case ContractLengthUnit.Weeks:
                    return startDate.AddDays(days * (int)daysUnit);
                case ContractLengthUnit.Months:
                    return startDate.AddMonths(days);
                default:
                    break;
            }

            return startDate;
        }

        /// <summary>
        /// Rebuilds the sign-off date from the sign-on date. Example: sign on 1 Mar with 10 Days
        /// and an extension of 0 Days gives 11 Mar, less one day, so 10 Mar. Sign on 15 Jan with 6
        /// Months and 0 Days gives 15 Jul with no offset.
        /// </summary>
        private DateTime? UpdateSignOffDate()
        {
            var updatedSignOffDate = SignOffDate;
            // Before initialisation, or without a sign-on date, the current sign-off date is
            // returned unchanged.
            if (_isInitialised && SignOnDate.HasValue)
            {
                // need to take the original start date and add the initial contract duration and extension duration using months and weeks
                var initialContractUnit = GetContractLengthUnitEnum(InitialContractLengthUnit);
                var extensionUnit = GetContractLengthUnitEnum(ExtensionUnit);
                DateTime? initialContractEndDate = null;
                if (initialContractUnit != null && InitialContractLength != null)
                {
                    initialContractEndDate = GetIncreamentedDate(SignOnDate.Value, InitialContractLength.Value, initialContractUnit.Value);
                }
                // The extension is counted from the end of the initial contract, or from the
                // sign-on date when the initial length or unit could not be resolved.
                if (extensionUnit != null && Extension != null)
                {
                    initialContractEndDate = GetIncreamentedDate(initialContractEndDate ?? SignOnDate.Value, Extension.Value, extensionUnit.Value);
                }
                // offset the sign off date back by 1 day unless the initial contract or extension are in months
                if (initialContractEndDate != null && initialContractUnit != null && extensionUnit != null)
                {
                    // The result is applied only when both units resolve; otherwise the existing
                    // sign-off date is kept even if an end date was worked out.
                    var offsetFactor = (initialContractUnit.Value != ContractLengthUnit.Months && extensionUnit.Value != ContractLengthUnit.Months) ? -1 : 0;
                    updatedSignOffDate = offsetFactor != 0 ? initialContractEndDate.Value.AddDays(offsetFactor) : initialContractEndDate.Value;
                }
            }
            return updatedSignOffDate;
        }

        /// <summary>
        /// Called after extension changes and from the ExtensionReasonId setter. The result drives
        /// the OnboardNotes validation rule.
        /// </summary>
        private void CheckIfNotesIsMandatory()
        {
            // Notes are required when the extension reason is Other.
            IsNotesMandatory = IsExtensionReasonMandatory && ExtensionReasonId.HasValue && Convert.ToString(ExtensionReasonId.Value) == EnumsHelper.GetKeyValue(CrewServiceExtensionReason.Other);
        }

        private void CheckIfExtensionReasonRequired()
        {
            // Example: an extension of 2 with unit Days makes a reason mandatory; 0, null or a
            // blank unit do not.
            IsExtensionReasonMandatory = Extension.HasValue && Extension.Value > 0 && !string.IsNullOrWhiteSpace(ExtensionUnit);
        }

        /// <summary>
        /// Example: left home 1 Mar with 3 transit days gives a transit end of 3 Mar; 0 or 1
        /// transit days end on 1 Mar. The contract dates are then copied from the sign-on and
        /// sign-off dates, and travel days from transit days.
        /// </summary>
        private void UpdateDefaultFields()
        {
            // apply system calculations
            if (TransitStartDate.HasValue)
            {
                // end of travel on the same day if transit days are zero or one
                TransitEndDate = (TransitDays.GetValueOrDefault() > 1) ? TransitStartDate.Value.AddDays(Convert.ToDouble(TransitDays - 1)).Date : TransitStartDate.Value.Date;
                TransitContractStartDate = TransitStartDate.Value.Date;
            }
            // Copied even when there is no left-home date, in which case it takes whatever transit
            // end is stored.
            TransitContractEndDate = TransitEndDate;
            ContractEndDate = SignOffDate;
            ContractStartDate = SignOnDate;
            TravelDays = TransitDays;
        }

        private void ShowValidationConfirmation(string message)
        {
            // Shows a single-button alert; the text is a notice, not a question.
            VMService.DialogService.Alert(new DialogParameters { Content = message, OkButtonContent = "OK", Header = "Alert" });
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid, or the message to show.
        /// </summary>
        private void CreateValidationRules()
        {
            // Rejects null, zero and negative lengths. The InitialContractLength setter already
            // turns null into 1, so null reaches this rule only through the entity.
            AddPropertyValidation(() => InitialContractLength, () => { string message = string.Empty; if (InitialContractLength == null || InitialContractLength <= 0) { message = "Contract length should be greater than zero."; } return message; });
            AddPropertyValidation(() => InitialContractLengthUnit, () => { string message = string.Empty; if (string.IsNullOrWhiteSpace(InitialContractLengthUnit)) { message = "Contract length unit cannot be blank."; } return message; });
            // The left-home date is required and may not fall after the sign-on date; only the
            // date parts are compared.
            AddPropertyValidation(() => TransitStartDate, () =>
            {
                string message = string.Empty;
                if (!TransitStartDate.HasValue)
                {
                    message = "Left home date cannot be blank";
                }
                else if (SignOnDate.HasValue && TransitStartDate.HasValue && TransitStartDate.Value.Date > SignOnDate.Value.Date)
                {
                    return "Left home date should be less than or equal to sign on date";
                }
                return message;
            });

            // The sign-on date is required, may not be later than today's local date, and may not
            // be after the sign-off date. That last check compares full date-time values.
            AddPropertyValidation(() => SignOnDate, () =>
            {
                string message = string.Empty;
                if (SignOnDate == null)
                {
                    message = "Sign on date cannot be blank.";
                }
                else if (SignOnDate != null && SignOnDate.Value.Date > DateTime.Now.Date)
                {
                    return "Sign on date should be less than or equal to today's date.";
                }
                else if (SignOnDate != null && SignOffDate != null && SignOnDate > SignOffDate)
                {
                    return "Sign on date should be less than or equal to sign off date";
                }
                return message;
            });

            // A blank company is rejected only when the contract type is DirectHire or ThirdParty,
            // each with its own message. Any other type, or a blank type, accepts a blank company.
            AddPropertyValidation(() => ContractCompany, () =>
            {
                string message = string.Empty;
                if (string.IsNullOrWhiteSpace(ContractCompany))
                {
                    if (!string.IsNullOrWhiteSpace(ContractType))
                    {
                        if (ContractType.Equals(EnumsHelper.GetKeyValue(CrewEmploymentType.DirectHire)))
                        {
                            message = "Direct employment cannot be blank.";
                        }
                        else if (ContractType.Equals(EnumsHelper.GetKeyValue(CrewEmploymentType.ThirdParty)))
                        {
                            message = "Third party agent cannot be blank.";
                        }
                    }
                }
                return message;
            });
            // The two rules below depend on flags set by CheckIfExtensionReasonRequired and
            // CheckIfNotesIsMandatory.
            AddPropertyValidation(() => ExtensionReasonId, () => { string message = string.Empty; if (IsExtensionReasonMandatory && !ExtensionReasonId.HasValue) { message = $"Please select any extension reason."; } return message; });
            AddPropertyValidation(() => OnboardNotes, () => { string message = string.Empty; if (IsNotesMandatory && string.IsNullOrEmpty(OnboardNotes) ) { message = "Note is missing."; } return message; });
        }

        /// <summary>
        /// Example: sign-off 20 Mar with today 15 Mar gives 5. A past sign-off gives a negative
        /// count, and no sign-off gives 0. Uses local time.
        /// </summary>
        public void SetDaysLeft()
        {
            if (SignOffDate.HasValue)
            {
                DateTime currentdate = DateTime.Now;
                DaysLeft = Convert.ToInt32((SignOffDate.Value.Date - currentdate.Date).TotalDays);
            }
            else
            {
                DaysLeft = 0;
            }
        }

        public void SetTravelDays()
        {
            // Example: left home 1 Mar and sign on 4 Mar give 3. The result is negative if the
            // left-home date is later, which the left-home validation flags.
            TransitDays = TransitStartDate.HasValue && SignOnDate.HasValue ? Convert.ToInt32((SignOnDate.Value.Date - TransitStartDate.Value.Date).TotalDays) : 0;
        }

        /// <summary>
        /// Days from sign-on to today: sign on 1 Mar with today 15 Mar gives 14. A future sign-on
        /// gives a negative number, and no sign-on gives 0.
        /// </summary>
        public void SetActualContractDays()
        {
            if (SignOnDate.HasValue)
            {
                DateTime currentDate = DateTime.Now;
                ActualContractDays = Convert.ToInt32((currentDate.Date - SignOnDate.Value.Date).TotalDays);
            }
            else
            {
                ActualContractDays = 0;
            }
        }

        /// <summary>
        /// method to pass the values of permanemt employment inside the view model
        /// </summary>
        /// <param name="isPermanemtEmployment"></param>
        public void SetPayrollEmploymentDetails(bool isPermanemtEmployment, DateTime? paidUptoDate, bool isFullyPaid, string lastClosedPeriod)
        {
            _isPermanentEmployment = isPermanemtEmployment;
            _paidUptoDate = paidUptoDate;
            _isFullyPaid = isFullyPaid;
            _lastClosedPeriod = lastClosedPeriod;
            // Replaces the default permission from the module security key. Once false, the
            // paid-period locks in the change handlers can apply.
            _canEditPayrollLinkServiceRecord = VMService.ModuleService.GetSecurityKey("Crew", "5891A319-3B07-4DB9-89D6-963AE2DF1B0B").Permission;
            // Worked out once from the current sign-on date; the sign-on and left-home handlers
            // reuse it.
            _isSignOnDateInPaidUpToDateRange = CheckDateinRange(_paidUptoDate, SignOnDate);
        }

        /// <summary>
        /// True when both dates exist and the selected date is on or before the paid-up-to date, or
        /// for any selected date when the record is fully paid. Example: paid up to 31 Mar makes 15
        /// Mar in range and 5 Apr out of range, unless fully paid.
        /// </summary>
        private bool CheckDateinRange(DateTime? paidUptoDate, DateTime? selectedDate)
        {
            return paidUptoDate.HasValue && selectedDate.HasValue && (selectedDate.Value <= paidUptoDate.Value || _isFullyPaid);
        }

        /// <summary>
        /// Clears the caller's lists, detaches every notes-save handler, and drops the callback and
        /// commands before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            TrainingBookingDetails?.Clear();
            TrainingBookingDetails = null;

            CrewServiceRecords?.Clear();
            CrewServiceRecords = null;

            CrewMovementTypesResponses?.Clear();
            CrewMovementTypesResponses = null;

            // Removes each subscribed handler one by one, then sets the event field to null.
            OnSaveMobilisationNotesRequested?.GetInvocationList().ToList().ForEach(j => OnSaveMobilisationNotesRequested -= (Action<string, string>)j);
            OnSaveMobilisationNotesRequested = null;

            _onRollBackStatusRequested = null;

            _editMobilisationNotesCommand = null;
            _saveMobilisationNotesCommand = null;

            base.Cleanup();
        }
        /// <summary>
        /// Partial hook called from the MobilisationServiceNotes setter after a real change; a
        /// partial method with no implementation compiles to nothing.
        /// </summary>
        partial void OnMobilisationServiceNotesChanged();

        public int? DaysLeft
        {
            get { return _daysLeft; }
            set
            {
                _daysLeft = value;
                RaisePropertyChanged(() => DaysLeft);
            }
        }

        /// <summary>
        /// Not stored on the entity. OnSignOnDateChanged uses it to recalculate OverlapDays.
        /// </summary>
        public DateTime? ReliverSignOffDate
        {
            get { return _reliverSignOffDate; }
            set
            {
                _reliverSignOffDate = value;
                RaisePropertyChanged(() => ReliverSignOffDate);
            }
        }

        /// <summary>
        /// Read by the notes validation rule; OnInitialised fills it from the onboard note or from
        /// Entity.Notes.
        /// </summary>
        public string OnboardNotes
        {
            get { return _onboardNotes; }
            set
            {
                _onboardNotes = value;
                RaisePropertyChanged(() => OnboardNotes);
            }
        }

        public bool AgreedBySeafarer
        {
            get { return _agreedBySeafarer; }
            set
            {
                _agreedBySeafarer = value;
                RaisePropertyChanged(() => AgreedBySeafarer);
            }
        }

        public long? ExtensionReasonId
        {
            get { return _extensionReasonId; }
            set
            {
                _extensionReasonId = value;
                RaisePropertyChanged(() => ExtensionReasonId);
                // Every set re-evaluates whether notes are mandatory, because a reason of Other
                // makes them required.
                CheckIfNotesIsMandatory();
            }
        }

        /// <summary>
        /// Set only by CheckIfNotesIsMandatory; it makes a blank OnboardNotes invalid.
        /// </summary>
        public bool IsNotesMandatory
        {
            get { return _isNotesMandatory; }
            set
            {
                _isNotesMandatory = value;
                RaisePropertyChanged(() => IsNotesMandatory);
            }
        }

        /// <summary>
        /// Set only by CheckIfExtensionReasonRequired; it makes a missing extension reason invalid
        /// and is a precondition for mandatory notes.
        /// </summary>
        public bool IsExtensionReasonMandatory
        {
            get { return _isExtensionReasonMandatory; }
            set
            {
                _isExtensionReasonMandatory = value;
                RaisePropertyChanged(() => IsExtensionReasonMandatory);
            }
        }

        public string ExtendedBy
        {
            get { return _extendedBy; }
            set
            {
                _extendedBy = value;
                RaisePropertyChanged(() => ExtendedBy);
            }
        }

        public DateTime? ExtendedOn
        {
            get { return _extendedOn; }
            set
            {
                _extendedOn = value;
                RaisePropertyChanged(() => ExtendedOn);
            }
        }

        /// <summary>
        /// Loaded from the first extension entry in OnInitialised; nothing shown here writes it
        /// back to the entity.
        /// </summary>
        public DateTime? SetExtensionValidUntil
        {
            get { return _setExtensionValidUntil; }
            set
            {
                _setExtensionValidUntil = value;
                RaisePropertyChanged(() => SetExtensionValidUntil);
            }
        }

        public bool? SetIsExtensionApproved
        {
            get { return _setIsExtensionApproved; }
            set
            {
                _setIsExtensionApproved = value;
                RaisePropertyChanged(() => SetIsExtensionApproved);
            }
        }
    }
}
