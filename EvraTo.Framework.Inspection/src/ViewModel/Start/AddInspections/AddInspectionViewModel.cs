/*
 * Drives the screen for adding or editing one vessel inspection record. It loads lookup data,
 * copies the record's fields into bindable properties, keeps dependent fields in step as the user
 * edits, and writes everything back onto the record before saving it through the vessel service.
 * Initialise starts Initialize, which loads inspection types, activities, the rating scale and the
 * lookup controls, then branches to InitialiseExistingInspection or InitialiseNewInspection
 * depending on whether the record already has an InspectionId. Much of the cross-field behaviour
 * sits in AddInspectionViewModel_PropertyChanged, which reacts to raised property names, so one
 * setter can cascade into department fetches, new lookups and cleared fields. On save, Save,
 * SaveInspectionDetail, SaveInspection, CallInspectionSave and CallScreeningSave run in that
 * order, and CloseDialog runs only after a successful save.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Vessel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    /// <summary>
    /// Bindable state for one inspection record. It relies on BaseNavigationViewModel for Set,
    /// RaisePropertyChanged, AddIsBusy and RemoveIsBusy, property validation, cancellation tokens
    /// and closing. The shared _entity record is read during set-up, changed by the selection
    /// callbacks and filled by SaveInspection, so most methods assume the constructor received
    /// parameters carrying an Inspection.
    /// </summary>
    public class AddInspectionViewModel : BaseNavigationViewModel
    {
        #region "Variables"

        /// <summary>
        /// Header of the selected vessel, filled by GetVesselHeaderDetail. Its name and company id
        /// build a lookup item when the vessel search cannot find the vessel, and its management
        /// start and end dates decide whether an inspection may be added at all. A blank vessel id
        /// leaves the previous header in place.
        /// </summary>
        private VesselPreview _vesselDetail;
        /// <summary>
        /// Inspector user used for office inspections. It is either the signed-in user from
        /// GetUserDetails or a user rebuilt from a saved inspector id by GetUserDetailsById.
        /// SetCurrentUser copies it into the inspector name, title, department and company fields.
        /// </summary>
        private User _currentUser;
        /// <summary>
        /// Inspection type of a saved record, captured in InitialiseExistingInspection. After the
        /// initial load, GetTemplateListOnInspectionType uses it to put the type back when the user
        /// picks a different type that has templates.
        /// </summary>
        private InspectionTypeDetailResponse _previousInspectiontype;
        private bool _isValidated;
        private bool _blockPropertyChanged = false;
        /// <summary>
        /// Callback taken from the parameters. AddInspectionViewModel_Closed invokes it with the
        /// record, which may have been filled and saved by then.
        /// </summary>
        private Action<Contracts.DtoClasses.Inspection> _closeAction;
        /// <summary>
        /// Inspection record being edited. Set-up reads from it, the selection callbacks update its
        /// ids, and SaveInspection overwrites it from the properties before it is sent. Many paths
        /// read it without a null check, so callers are expected to pass parameters carrying an
        /// Inspection.
        /// </summary>
        private Contracts.DtoClasses.Inspection _entity;
        /// <summary>
        /// OMV screening built by SaveInspection. CallScreeningSave sends it only after
        /// CallInspectionSave has copied the new inspection id into it.
        /// </summary>
        private InspectionOmvScreeningLite _screening;
        /// <summary>
        /// Fixed rating scale built in Initialize. Each entry's key equals its list position, so
        /// RatingValue is used directly as a list index.
        /// </summary>
        private List<KeyValuePair<int, string>> _ratings;
        /// <summary>
        /// True while the first load runs; Initialize sets it to false at the end. Until then
        /// GetTemplateListOnInspectionType never shows the alert that puts back the previous
        /// inspection type, so restoring a saved record cannot trigger it.
        /// </summary>
        private bool _isOldInspType = true;
        /// <summary>
        /// Whether the saved OMV record already has a screening. GetScreeningStatus sets it from
        /// the server, and CallInspectionSave sets it after a save. SaveInspection builds a
        /// screening for a saved record only while this is false.
        /// </summary>
        private bool _isScreeningExists = true;

        #endregion

        #region "Filters"
        /// <summary>
        /// Onboard departments of the selected vessel, kept after the first fetch.
        /// SelectedVesselChanged sets it to null so that the next GetOnboardDepartmentDetail
        /// fetches again for the new vessel.
        /// </summary>
        private List<Lookup> _onboardDepartments;
        /// <summary>
        /// Active office departments. GetAllOfficeDepartments fetches them once and reuses them for
        /// every later office or third-party selection.
        /// </summary>
        private List<Lookup> _officeDepartments;
        /// <summary>
        /// No and Yes pairs built in Initialize. They serve as the choices for VesselDetained, with
        /// the bool as the stored value.
        /// </summary>
        private List<KeyValuePair<string, bool>> _yesNoOptions;
        public List<KeyValuePair<string, bool>> YesNoOptions
        {
            get { return _yesNoOptions; }
            set { Set(() => YesNoOptions, ref _yesNoOptions, value); }
        }
        
        #endregion

        #region "Properties"
        /// <summary>
        /// Set when a saved record has no port id, so its free-text Where is shown and also used as
        /// a port search.
        /// </summary>
        private bool _isWhereTextVisible;
        public bool IsWhereTextVisible
        {
            get { return _isWhereTextVisible; }
            set { Set(() => IsWhereTextVisible, ref _isWhereTextVisible, value); }
        }

        /// <summary>
        /// The general section starts visible. SetInspectionTypeVisibility hides it only when the
        /// type id selects the PSC or OMV section.
        /// </summary>
        private bool _isInspectionVisible = true;
        public bool IsInspectionVisible
        {
            get { return _isInspectionVisible; }
            set { Set(() => IsInspectionVisible, ref _isInspectionVisible, value); }
        }

        private bool _isPSCVisible;
        public bool IsPSCVisible
        {
            get { return _isPSCVisible; }
            set { Set(() => IsPSCVisible, ref _isPSCVisible, value); }
        }

        private bool _isOMVVisible;
        public bool IsOMVVisible
        {
            get { return _isOMVVisible; }
            set { Set(() => IsOMVVisible, ref _isOMVVisible, value); }
        }

        /// <summary>
        /// Shown only when a saved record has a combined inspector name but no title, forename or
        /// surname parts.
        /// </summary>
        private bool _isInspectorNameVisible;
        public bool IsInspectorNameVisible
        {
            get { return _isInspectorNameVisible; }
            set { Set(() => IsInspectorNameVisible, ref _isInspectorNameVisible, value); }
        }

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Start, end and report dates are checked against each other, so the related
                // properties are raised again and their indexer validation reruns in the view.
                Set(() => FromDate, ref _fromDate, value);
                RaisePropertyChanged("ToDate");
                RaisePropertyChanged("ClientReportIssuedDate");
                // The new start date is passed on to the office schedule and to the crew lookup,
                // so both work from the inspection date. A null start date leaves them unchanged.
                if (FromDate.HasValue && ScheduleList != null && ScheduleList.Any())
                {
                    ScheduleList.SetInspectionStartDate(FromDate.Value);
                }
                if (FromDate.HasValue && CrewLookup != null)
                {
                    CrewLookup.SelectedTransactionDate = FromDate.Value;
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Next visit date, written to NextVisit on save. UpdateNextDue can overwrite it from the
        /// end date and the type's interval.
        /// </summary>
        private DateTime? _nextDueDate;
        public DateTime? NextDueDate
        {
            get { return _nextDueDate; }
            set
            {
                Set(() => NextDueDate, ref _nextDueDate, value);
                // The start and end date checks also compare against the next due date, so both
                // are raised again.
                RaisePropertyChanged("FromDate");
                RaisePropertyChanged("ToDate");
                RaiseCommandChanges();
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
                RaisePropertyChanged("FromDate");
                // When the end date is set, it goes to the schedule. When a risk-rating template
                // is selected and no report date exists yet, it also becomes the report-issued
                // date. A report date that is already there is kept.
                if (ToDate.HasValue)
                {
                    if (ScheduleList != null && ScheduleList.Any())
                    {
                        ScheduleList.SetInspectionEndDate(ToDate.Value);
                    }
                    if (!ClientReportIssuedDate.HasValue && SelectedTemplate != null && SelectedTemplate.IsTemplateRiskRatingApplicable)
                    {
                        ClientReportIssuedDate = ToDate;
                    }
                }
                RaisePropertyChanged("ClientReportIssuedDate");
                // Recomputes the next due date from the new end date. This happens only when the
                // type has a positive interval and the date is mandatory.
                UpdateNextDue();
                RaiseCommandChanges();
            }
        }

        private DateTime? _clientReportIssuedDate;
        public DateTime? ClientReportIssuedDate
        {
            get { return _clientReportIssuedDate; }
            set { Set(() => ClientReportIssuedDate, ref _clientReportIssuedDate, value); }
        }

        /// <summary>
        /// Holds either the onboard or the office departments, depending on which inspector option
        /// ran last. Setting it makes the handler reselect the record's department from the new
        /// list.
        /// </summary>
        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        /// <summary>
        /// Changing the department makes the handler rebuild UserLookupData, limited to that
        /// department.
        /// </summary>
        private Lookup _department;
        public Lookup Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }

        private string _inspectorName;
        public string InspectorName
        {
            get { return _inspectorName; }
            set { Set(() => InspectorName, ref _inspectorName, value); }
        }

        private string _inspectorTitle;
        public string InspectorTitle
        {
            get { return _inspectorTitle; }
            set { Set(() => InspectorTitle, ref _inspectorTitle, value); }
        }

        private string _inspectorForename;
        public string InspectorForename
        {
            get { return _inspectorForename; }
            set { Set(() => InspectorForename, ref _inspectorForename, value); }
        }

        private string _inspectorSurname;
        public string InspectorSurname
        {
            get { return _inspectorSurname; }
            set { Set(() => InspectorSurname, ref _inspectorSurname, value); }
        }

        private PortLookupControlViewModel _portLookupControl;
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }

        private PortDetail _selectedPort;
        public PortDetail SelectedPort
        {
            get { return _selectedPort; }
            set { Set(() => SelectedPort, ref _selectedPort, value); }
        }

        /// <summary>
        /// Free-text location. On save it is rebuilt from the chosen ports rather than taken from
        /// this property.
        /// </summary>
        private string _where;
        public string Where
        {
            get { return _where; }
            set { Set(() => Where, ref _where, value); }
        }

        /// <summary>
        /// Destination port lookup for inspections at sea. A chosen destination turns the saved
        /// Where into 'From to To'.
        /// </summary>
        private PortLookupControlViewModel _toPortLookupControl;
        public PortLookupControlViewModel ToPortLookupControl
        {
            get { return _toPortLookupControl; }
            set { Set(() => ToPortLookupControl, ref _toPortLookupControl, value); }
        }

        private PortDetail _selectedToPort;
        public PortDetail SelectedToPort
        {
            get { return _selectedToPort; }
            set { Set(() => SelectedToPort, ref _selectedToPort, value); }
        }

        /// <summary>
        /// Every type returned for the record's vessel, plus the record's own type when the server
        /// no longer lists it. InspectionTypes is a filtered, name-sorted view of this list.
        /// </summary>
        private List<InspectionTypeDetailResponse> _allInspectionTypes;
        public List<InspectionTypeDetailResponse> AllInspectionTypes
        {
            get { return _allInspectionTypes; }
            set { Set(() => AllInspectionTypes, ref _allInspectionTypes, value); }
        }

        /// <summary>
        /// Types that match the internal or external choice, plus those whose IsInternalType is
        /// null. Setting it makes the handler reselect the record's type in the new list.
        /// </summary>
        private List<InspectionTypeDetailResponse> _inspectionTypes;
        public List<InspectionTypeDetailResponse> InspectionTypes
        {
            get { return _inspectionTypes; }
            set { Set(() => InspectionTypes, ref _inspectionTypes, value); }
        }

        private InspectionTypeDetailResponse _inspectiontype;
        public InspectionTypeDetailResponse InspectionType
        {
            get { return _inspectiontype; }
            set
            {
                // Everything below runs only when the type actually changes, so selecting the same
                // type again does not reload templates or questions.
                if (Set(() => InspectionType, ref _inspectiontype, value))
                {
                    if (InspectionType != null)
                    {
                        // The flags are written to their fields and raised one by one, without
                        // their setters. VrpOther1 equal to 1 shows the vessel rating.
                        _isVesselRatingVisible = InspectionType.VrpOther1 == 1 ? true : false;
                        RaisePropertyChanged(() => IsVesselRatingVisible);

                        _isNextVisitDateMandatory = InspectionType.IsRequiredNextDueDate;
                        RaisePropertyChanged(() => IsNextVisitDateMandatory);
                        _isNextVisitDateReadonly = !InspectionType.IsNextDueDateEditable;
                        RaisePropertyChanged(() => IsNextVisitDateReadonly);
                        // A null or 0 DefaultInterval means no interval. With interval 6 and a
                        // mandatory next date, the interval shows and the due-date message hides.
                        // With interval 0 it is the other way round.
                        _isDueIntervalVisible = InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval != 0 && IsNextVisitDateMandatory ? true : false;
                        RaisePropertyChanged(() => IsDueIntervalVisible);
                        _isNextDueDateMessageVisible = IsNextVisitDateMandatory && (!InspectionType.DefaultInterval.HasValue || InspectionType.DefaultInterval == 0) ? true : false;
                        RaisePropertyChanged(() => IsNextDueDateMessageVisible);
                        if (InspectionType.DefaultInterval.HasValue)
                        {
                            NextVisitDateLabel = SetMonthLabel(InspectionType.DefaultInterval.Value.ToString());
                        }
                        else
                        {
                            NextVisitDateLabel = SetMonthLabel("0");
                        }
                        // The next due date is filled only when none is set yet and an end date
                        // exists, so a date entered by the user survives a type change.
                        if (IsNextVisitDateMandatory && !NextDueDate.HasValue && ToDate.HasValue)
                        {
                            UpdateNextDue();
                        }
                        // A rating stored for another type is dropped when the type changes, both
                        // on the record and in the bound value and label.
                        if (_entity != null && _entity.InspectionTypeId != InspectionType.InspectiontypeId)
                        {
                            RatingValue = _entity.VesselRating = null;
                            RatingLabel = null;
                        }
                        // A new token covers this type's template and question loads, which run
                        // side by side.
                        ReleaseCurrentCancelationToken();
                        var cancelToken = CreateCurrentCancelationToken();
                        var tasks = new List<Task>
                        {
                            GetTemplateListOnInspectionType(InspectionType.InspectiontypeId, cancelToken),
                            GetQuestionAnswerDetails(cancelToken)
                        };
                        // Task.WhenAll is not awaited, so the setter returns while both loads run.
                        // Their results arrive later through TemplateList and QuestionsList.
                        Task.WhenAll(tasks);
                    }
                }
            }
        }

        /// <summary>
        /// Text from SetMonthLabel, such as '   6 Months', '   1 Month' or 'No Interval'.
        /// </summary>
        private string _nextVisitDateLabel;
        public string NextVisitDateLabel
        {
            get { return _nextVisitDateLabel; }
            set { Set(() => NextVisitDateLabel, ref _nextVisitDateLabel, value); }
        }

        private bool _isVesselRatingVisible;
        public bool IsVesselRatingVisible
        {
            get { return _isVesselRatingVisible; }
            set { Set(() => IsVesselRatingVisible, ref _isVesselRatingVisible, value); }
        }

        /// <summary>
        /// Comes from the type's IsRequiredNextDueDate, or in the constructor from the record's
        /// VrpAbbr being 'YES'. It switches on the blank, range and upper-bound checks in
        /// ValidateNextDueDateRange.
        /// </summary>
        private bool _isNextVisitDateMandatory;
        public bool IsNextVisitDateMandatory
        {
            get { return _isNextVisitDateMandatory; }
            set { Set(() => IsNextVisitDateMandatory, ref _isNextVisitDateMandatory, value); }
        }

        /// <summary>
        /// When true, ValidateNextDueDateRange skips all checks, because the date is then computed
        /// rather than typed.
        /// </summary>
        private bool _isNextVisitDateReadonly;
        public bool IsNextVisitDateReadonly
        {
            get { return _isNextVisitDateReadonly; }
            set { Set(() => IsNextVisitDateReadonly, ref _isNextVisitDateReadonly, value); }
        }

        private bool _isDueIntervalVisible;
        public bool IsDueIntervalVisible
        {
            get { return _isDueIntervalVisible; }
            set { Set(() => IsDueIntervalVisible, ref _isDueIntervalVisible, value); }
        }

        private bool _isNextDueDateMessageVisible;
        public bool IsNextDueDateMessageVisible
        {
            get { return _isNextDueDateMessageVisible; }
            set { Set(() => IsNextDueDateMessageVisible, ref _isNextDueDateMessageVisible, value); }
        }

        private string _nextDueDateMessage;
        public string NextDueDateMessage
        {
            get { return _nextDueDateMessage; }
            set { Set(() => NextDueDateMessage, ref _nextDueDateMessage, value); }
        }

        private string _comments;
        public string Comments
        {
            get { return _comments; }
            set
            {
                Set(() => Comments, ref _comments, value);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Replaced, not updated, whenever the department scope changes. Its callback
        /// SelectedInspectorChanged copies the chosen user's name into InspectorName.
        /// </summary>
        private UserLookupControlViewModel _userLookupData;
        public UserLookupControlViewModel UserLookupData
        {
            get { return _userLookupData; }
            set { Set(() => UserLookupData, ref _userLookupData, value); }
        }

        private UserSearchResponse _selectedUser;
        public UserSearchResponse SelectedUser
        {
            get { return _selectedUser; }
            set { Set(() => SelectedUser, ref _selectedUser, value); }
        }

        private CompanyLookupControlViewModel _companyList;
        public CompanyLookupControlViewModel CompanyList
        {
            get { return _companyList; }
            set { Set(() => CompanyList, ref _companyList, value); }
        }

        /// <summary>
        /// Set by SelectedCompanyChanged. OnShipStaffOrThirdPartyChecked and the ship-staff handler
        /// case clear it when ship staff is the inspector.
        /// </summary>
        private CompanySearchResponse _selectedCompany;
        public CompanySearchResponse SelectedCompany
        {
            get { return _selectedCompany; }
            set { Set(() => SelectedCompany, ref _selectedCompany, value); }
        }

        private CommonVesselLookupControlViewModel _vesselLookupControl;
        public CommonVesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        /// <summary>
        /// Set by SelectedVesselChanged. CanSave requires it, and GetOnboardDepartmentDetail
        /// returns early without it.
        /// </summary>
        private VesselLookupWrapper _selectedVessel;
        public VesselLookupWrapper SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        private SearchCrewRankResponse _selectedRank;
        public SearchCrewRankResponse SelectedRank
        {
            get { return _selectedRank; }
            set { Set(() => SelectedRank, ref _selectedRank, value); }
        }

        private RankLookupControlViewModel _rankLookupControl;
        public RankLookupControlViewModel RankLookupControl
        {
            get { return _rankLookupControl; }
            set { Set(() => RankLookupControl, ref _rankLookupControl, value); }
        }

        /// <summary>
        /// Cleared once the vessel is fixed, either by the record or by the current vessel view,
        /// together with the lookup's search and filtering.
        /// </summary>
        private bool _isVesselEnabled = true;
        public bool IsVesselEnabled
        {
            get { return _isVesselEnabled; }
            set { Set(() => IsVesselEnabled, ref _isVesselEnabled, value); }
        }

        private bool _isPortChecked;
        public bool IsPortChecked
        {
            get { return _isPortChecked; }
            set
            {
                // Any real change of the port option clears the destination port, so a destination
                // cannot linger after switching away from at sea.
                if (Set(() => IsPortChecked, ref _isPortChecked, value))
                {
                    if (SelectedToPort != null)
                    {
                        SelectedToPort = null;
                    }
                }
            }
        }

        private bool _isAtSeaChecked;
        public bool IsAtSeaChecked
        {
            get { return _isAtSeaChecked; }
            set
            {
                Set(() => IsAtSeaChecked, ref _isAtSeaChecked, value);
            }
        }

        /// <summary>
        /// Two fixed choices built in Initialize: true for 'In Operation' and false for 'Not
        /// Operating'.
        /// </summary>
        private List<KeyValuePair<bool, string>> _operations;
        public List<KeyValuePair<bool, string>> Operations
        {
            get { return _operations; }
            set { Set(() => Operations, ref _operations, value); }
        }

        private KeyValuePair<bool, string> _selectedOperation;
        public KeyValuePair<bool, string> SelectedOperation
        {
            get { return _selectedOperation; }
            set
            {
                // IsInOperation mirrors the pair's key. Choosing Not Operating clears the
                // activity, since CanSave asks for an activity only while in operation.
                Set(() => SelectedOperation, ref _selectedOperation, value);
                IsInOperation = value.Key;
                if ((!IsInOperation))
                    SelectedActivity = null;

            }
        }

        private bool _isInOperation;
        public bool IsInOperation
        {
            get { return _isInOperation; }
            set { Set(() => IsInOperation, ref _isInOperation, value); }
        }

        private List<PosActivityType> _activities;
        public List<PosActivityType> Activities
        {
            get { return _activities; }
            set { Set(() => Activities, ref _activities, value); }
        }

        private PosActivityType _selectedActivity;
        public PosActivityType SelectedActivity
        {
            get { return _selectedActivity; }
            set { Set(() => SelectedActivity, ref _selectedActivity, value); }
        }

        /// <summary>
        /// Vessel rating on the 0 to 9 scale built in Initialize, saved as Rating.
        /// </summary>
        private int? _ratingValue;
        public int? RatingValue
        {
            get { return _ratingValue; }
            set
            {
                Set(() => RatingValue, ref _ratingValue, value);
                // The label comes from the fixed scale only when no risk-rating template is
                // selected. The value indexes _ratings directly, so it must lie in 0..9; for
                // example, 7 gives 'Good'.
                if (_ratingValue.HasValue && (SelectedTemplate == null || (SelectedTemplate != null && !SelectedTemplate.IsTemplateRiskRatingApplicable)))
                    RatingLabel = _ratings[_ratingValue.Value].Value;
            }
        }

        /// <summary>
        /// Set by the handler to true for type ids 08 and 12, the same ids for which CanSave
        /// requires a rating.
        /// </summary>
        private bool _isRatingRequired;
        public bool IsRatingRequired
        {
            get { return _isRatingRequired; }
            set { Set(() => IsRatingRequired, ref _isRatingRequired, value); }
        }

        private string _ratingLabel;
        public string RatingLabel
        {
            get { return _ratingLabel; }
            set { Set(() => RatingLabel, ref _ratingLabel, value); }
        }

        /// <summary>
        /// All scale entries, one 'n. label' line each, starting with '0. Unexamined'.
        /// </summary>
        private string _ratingPopupLabel;
        public string RatingPopupLabel
        {
            get { return _ratingPopupLabel; }
            set { Set(() => RatingPopupLabel, ref _ratingPopupLabel, value); }
        }

        private bool _isVesselChecked;
        public bool IsVesselChecked
        {
            get { return _isVesselChecked; }
            set
            {
                // A real change recomputes office reviewer visibility. The handler separately
                // loads onboard departments when this option turns on.
                if (Set(() => IsVesselChecked, ref _isVesselChecked, value))
                {
                    OnShipStaffOrThirdPartyChecked();
                }
            }
        }

        private bool _isOfficeChecked;
        public bool IsOfficeChecked
        {
            get { return _isOfficeChecked; }
            set
            {
                // A real change builds and refreshes the office schedule, or disposes it when
                // office is switched off.
                if (Set(() => IsOfficeChecked, ref _isOfficeChecked, value))
                {
                    OnIsOfficeCheckedChange();
                }
            }
        }

        private bool _isThirdPartyChecked;
        public bool IsThirdPartyChecked
        {
            get { return _isThirdPartyChecked; }
            set
            {
                // A real change recomputes office reviewer visibility. The handler rebuilds the
                // company lookup for external companies.
                if (Set(() => IsThirdPartyChecked, ref _isThirdPartyChecked, value))
                {
                    OnShipStaffOrThirdPartyChecked();
                }
            }
        }

        private bool _isDepartMentMemberEnabled;
        public bool IsDepartMentMemberEnabled
        {
            get { return _isDepartMentMemberEnabled; }
            set { Set(() => IsDepartMentMemberEnabled, ref _isDepartMentMemberEnabled, value); }
        }

        private bool _isDepartMentEnabled;
        public bool IsDepartMentEnabled
        {
            get { return _isDepartMentEnabled; }
            set { Set(() => IsDepartMentEnabled, ref _isDepartMentEnabled, value); }
        }

        /// <summary>
        /// Starts true, so a new record shows internal types first. Every change makes the handler
        /// filter the type list again.
        /// </summary>
        private bool _isInternalInspectionChecked = true;
        public bool IsInternalInspectionChecked
        {
            get { return _isInternalInspectionChecked; }
            set { Set(() => IsInternalInspectionChecked, ref _isInternalInspectionChecked, value); }
        }

        /// <summary>
        /// The handler keeps the third-party option equal to this flag.
        /// </summary>
        private bool _isExternalInspectionChecked;
        public bool IsExternalInspectionChecked
        {
            get { return _isExternalInspectionChecked; }
            set { Set(() => IsExternalInspectionChecked, ref _isExternalInspectionChecked, value); }
        }

        /// <summary>
        /// When true, CanSave requires a selected company.
        /// </summary>
        private bool _isCompanyEnabled;
        public bool IsCompanyEnabled
        {
            get { return _isCompanyEnabled; }
            set { Set(() => IsCompanyEnabled, ref _isCompanyEnabled, value); }
        }

        /// <summary>
        /// Turned off when the record's type is no longer offered by the server or when a saved
        /// template is reselected, so the type can no longer be changed.
        /// </summary>
        private bool _isInspectionTypeSelectionEnable = true;
        public bool IsInspectionTypeSelectionEnable
        {
            get { return _isInspectionTypeSelectionEnable; }
            set { Set(() => IsInspectionTypeSelectionEnable, ref _isInspectionTypeSelectionEnable, value); }
        }

        #region PSC Properties

        private bool _isInitialInspection;
        public bool IsInitialInspection
        {
            get { return _isInitialInspection; }
            set { Set(() => IsInitialInspection, ref _isInitialInspection, value); }
        }

        private bool _isDetailedInspection;
        public bool IsDetailedInspection
        {
            get { return _isDetailedInspection; }
            set { Set(() => IsDetailedInspection, ref _isDetailedInspection, value); }
        }

        private bool _isExpandedInspection;
        public bool IsExpandedInspection
        {
            get { return _isExpandedInspection; }
            set { Set(() => IsExpandedInspection, ref _isExpandedInspection, value); }
        }

        /// <summary>
        /// Maps the three PSC flags to and from a three-letter code. The getter checks initial,
        /// detailed and expanded in that order, so the first true flag wins; it returns null when
        /// none is set.
        /// </summary>
        private string _inspectionCategory
        {
            get 
            {
                if (_isInitialInspection)
                    return "INI";
                else if (_isDetailedInspection)
                    return "DET";
                else if (_isExpandedInspection)
                    return "EXP";
                else
                    return null;
            }
            // The setter only turns a flag on. Any other code, including null, leaves all three
            // flags as they are.
            set
            {
                switch (value)
                {
                    case "INI":
                        IsInitialInspection = true;
                        break;
                    case "DET":
                        IsDetailedInspection = true;
                        break;
                    case "EXP":
                        IsExpandedInspection = true;
                        break;
                }
            }
        }

        private bool _isConcentratedInspectionCampaign;
        public bool IsConcentratedInspectionCampaign
        {
            get { return _isConcentratedInspectionCampaign; }
            set { Set(() => IsConcentratedInspectionCampaign, ref _isConcentratedInspectionCampaign, value); }
        }

        private bool _isRefusalofAccessIssued;
        public bool IsRefusalofAccessIssued
        {
            get { return _isRefusalofAccessIssued; }
            set { Set(() => IsRefusalofAccessIssued, ref _isRefusalofAccessIssued, value); }
        }

        /// <summary>
        /// Selected Yes or No pair for detention; its bool goes to the record as a byte on save.
        /// </summary>
        private KeyValuePair<string, bool> _vesselDetained;
        public KeyValuePair<string, bool> VesselDetained
        {
            get { return _vesselDetained;}
            set
            {
                // Only a real change acts. Choosing No resets the days to 0, and the handler
                // separately enables or disables the days field.
                if (Set(() => VesselDetained, ref _vesselDetained, value))
                {
                    if(!VesselDetained.Value)
                    {
                        DaysDetained = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Values above 3 make the handler ask for confirmation.
        /// </summary>
        private int? _daysDetained;
        public int? DaysDetained
        {
            get { return _daysDetained; }
            set { Set(() => DaysDetained, ref _daysDetained, value); }
        }

        /// <summary>
        /// When true, CanSave requires DaysDetained to be greater than 0.
        /// </summary>
        private bool _isDaysDetainedEnabled;
        public bool IsDaysDetainedEnabled
        {
            get { return _isDaysDetainedEnabled; }
            set { Set(() => IsDaysDetainedEnabled, ref _isDaysDetainedEnabled, value); }
        }

        #endregion

        #region OMV Properties

        /// <summary>
        /// OMV status list. Setting it makes the handler call GetScreeningStatus, which preselects
        /// the saved status.
        /// </summary>
        private List<Lookup> _inspectionStatuses;
        public List<Lookup> InspectionStatuses
        {
            get { return _inspectionStatuses; }
            set { Set(() => InspectionStatuses, ref _inspectionStatuses, value); }
        }

        /// <summary>
        /// Its identifier is saved as the record's StatusId and as the screening type of a new
        /// screening.
        /// </summary>
        private Lookup _inspectionStatus;
        public Lookup InspectionStatus
        {
            get { return _inspectionStatus; }
            set { Set(() => InspectionStatus, ref _inspectionStatus, value); }
        }

        private List<InspectionMaintainerAttributeDetail> _cargoTypes;
        public List<InspectionMaintainerAttributeDetail> CargoTypes
        {
            get { return _cargoTypes; }
            set { Set(() => CargoTypes, ref _cargoTypes, value); }
        }

        /// <summary>
        /// Required by validation while the OMV section shows. Its IalId is saved as CargoTypeId.
        /// </summary>
        private InspectionMaintainerAttributeDetail _cargoType;
        public InspectionMaintainerAttributeDetail CargoType
        {
            get { return _cargoType; }
            set { Set(() => CargoType, ref _cargoType, value); }
        }

        /// <summary>
        /// Exists only while office is the inspector. FromDate and ToDate push their values into
        /// it.
        /// </summary>
        private ScheduleDetailsEditableCollection _scheduleList;
        public ScheduleDetailsEditableCollection ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }

        #endregion

        #region Template
        /// <summary>
        /// Templates available for the current type, filled by GetTemplateListOnInspectionType.
        /// </summary>
        private List<InspectionTemplateResponse> _templateList;
        public List<InspectionTemplateResponse> TemplateList
        {
            get { return _templateList; }
            set { Set(() => TemplateList, ref _templateList, value); }
        }

        private InspectionTemplateResponse _selectedTemplate;
        public InspectionTemplateResponse SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                // A real change to a non-null template recomputes reviewer visibility. A
                // risk-rating template also copies the end date into an empty report-issued date.
                if (Set(() => SelectedTemplate, ref _selectedTemplate, value))
                {
                    if (SelectedTemplate != null)
                    {
                        OnShipStaffOrThirdPartyChecked();
                        if (!ClientReportIssuedDate.HasValue && SelectedTemplate.IsTemplateRiskRatingApplicable && ToDate.HasValue)
                        {
                            ClientReportIssuedDate = ToDate;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// When true, the end date becomes optional in CanSave, the 60-day and future end date
        /// checks are skipped, and a template is required.
        /// </summary>
        private bool _isTemplateListVisible;
        public bool IsTemplateListVisible
        {
            get { return _isTemplateListVisible; }
            set { Set(() => IsTemplateListVisible, ref _isTemplateListVisible, value); }
        }

        /// <summary>
        /// Turned off by the constructor when the record already carries a template id.
        /// </summary>
        private bool _isTemplateListEnabled;
        public bool IsTemplateListEnabled
        {
            get { return _isTemplateListEnabled; }
            set { Set(() => IsTemplateListEnabled, ref _isTemplateListEnabled, value); }
        }
        #endregion

        #region Approver
        /// <summary>
        /// Created when the inspector is not office and the view is not the vessel view.
        /// SaveInspection sends its entries only when the selected template needs office approval.
        /// </summary>
        private OfficeReviewerEditableCollectionViewModel _officeReviewerList;
        public OfficeReviewerEditableCollectionViewModel OfficeReviewerList
        {
            get { return _officeReviewerList; }
            set { Set(() => OfficeReviewerList, ref _officeReviewerList, value); }
        }

        private bool _isOfficeReviewerVisible;
        public bool IsOfficeReviewerVisible
        {
            get { return _isOfficeReviewerVisible; }
            set { Set(() => IsOfficeReviewerVisible, ref _isOfficeReviewerVisible, value); }
        }
        #endregion

        /// <summary>
        /// Cleared by the constructor when the record has an InspectionId. Only saved records that
        /// are not new send the refresh message after saving.
        /// </summary>
        private bool _isNewInspection = true;
        public bool IsNewInspection
        {
            get { return _isNewInspection; }
            set { Set(() => IsNewInspection, ref _isNewInspection, value); }
        }

        private InspectionLiteViewModel _inspection;
        public InspectionLiteViewModel Inspection
        {
            get { return _inspection; }
            set { Set(() => Inspection, ref _inspection, value); }
        }

        #region Questions
        /// <summary>
        /// Question view models for the current type. Each one's PropertyChanged is wired to
        /// Question_PropertyChanged when it is created.
        /// </summary>
        private SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel> _questionsList;
        public SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel> QuestionsList
        {
            get { return _questionsList; }
            set { Set(() => QuestionsList, ref _questionsList, value); }
        }

        /// <summary>
        /// Toggled by the two reporting commands.
        /// </summary>
        private bool _isQuestionsListSelected = true;
        public bool IsQuestionsListSelected
        {
            get { return _isQuestionsListSelected; }
            set { Set(() => IsQuestionsListSelected, ref _isQuestionsListSelected, value); }
        }

        private bool _isAnyQuestionMandatory;
        public bool IsAnyQuestionMandatory
        {
            get { return _isAnyQuestionMandatory; }
            set { Set(() => IsAnyQuestionMandatory, ref _isAnyQuestionMandatory, value); }
        }

        /// <summary>
        /// Read-only. GetQuestionAnswerDetails writes the field and raises the property.
        /// </summary>
        private bool _isQuestionListVisible;
        public bool IsQuestionListVisible
        {
            get { return _isQuestionListVisible; }
        }
        #endregion

        /// <summary>
        /// Crew picking is enabled only for ship-staff inspections. The office and third-party
        /// cases turn it off.
        /// </summary>
        private bool _isCrewDetailEnabled;
        public bool IsCrewDetailEnabled
        {
            get { return _isCrewDetailEnabled; }
            set { Set(() => IsCrewDetailEnabled, ref _isCrewDetailEnabled, value); }
        }

        private bool _crewNotFound;
        public bool CrewNotFound
        {
            get { return _crewNotFound; }
            set
            {
                // Any real change clears the selected crew and the inspector name parts. Set-up
                // writes the field directly when it must keep the loaded name.
                if (Set(() => CrewNotFound, ref _crewNotFound, value))
                {
                    ClearCrew();
                }
            }
        }

        /// <summary>
        /// Crew lookup for the record's vessel, dated by the start date.
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        #endregion

        #region "Commands"
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first use and gated by CanSave. The handler raises its state again after
            // every property change.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _reportingSelectCommand;
        public RelayCommand ReportingSelectCommand
        {
            get { return _reportingSelectCommand ?? (_reportingSelectCommand = new RelayCommand(ReportingSelect)); }
        }

        private RelayCommand _reportingUnSelectCommand;
        public RelayCommand ReportingUnSelectCommand
        {
            get { return _reportingUnSelectCommand ?? (_reportingUnSelectCommand = new RelayCommand(ReportingUnSelect)); }

        }

        #endregion

        #region "Constructor"
        /// <summary>
        /// Takes the record and close callback from the parameters. It derives the type flags from
        /// the record's own stored type fields, because the type list is not loaded yet, and
        /// switches the titles for saved records. It then registers validation and event handlers;
        /// loading is left to Initialise.
        /// </summary>
        public AddInspectionViewModel(AddInspectionParameters parameters)
            : base("Add Inspection",
                   "Add Inspection",
                   new ResourceIcon("InspectionGeometry"))
        {
            if (parameters != null)
            {
                _entity = parameters.Inspection;
                _closeAction = parameters.CloseAction;
                if (_entity != null)
                {
                    _isVesselRatingVisible = _entity.VrpOther1 == 1 ? true : false;
                    RaisePropertyChanged(() => IsVesselRatingVisible);
                    // The 'YES' check ignores case and surrounding spaces, so ' yes ' also makes
                    // the next visit date mandatory.
                    _isNextVisitDateMandatory = !string.IsNullOrWhiteSpace(_entity.VrpAbbr) && _entity.VrpAbbr.ToUpper().Trim() == "YES" ? true : false;
                    RaisePropertyChanged(() => IsNextVisitDateMandatory);
                    // Here a non-zero default interval makes the next date read-only. The
                    // InspectionType setter later uses the type's IsNextDueDateEditable instead.
                    _isNextVisitDateReadonly = _entity.InspectionTypeDefaultInterval.HasValue && _entity.InspectionTypeDefaultInterval != 0 ? true : false;
                    RaisePropertyChanged(() => IsNextVisitDateReadonly);
                    _isDueIntervalVisible = _entity.InspectionTypeDefaultInterval.HasValue && _entity.InspectionTypeDefaultInterval != 0 && IsNextVisitDateMandatory ? true : false;
                    RaisePropertyChanged(() => IsDueIntervalVisible);
                    _isNextDueDateMessageVisible = IsNextVisitDateMandatory && (!_entity.InspectionTypeDefaultInterval.HasValue || _entity.InspectionTypeDefaultInterval == 0) ? true : false;
                    RaisePropertyChanged(() => IsNextDueDateMessageVisible);

                    // A record already tied to a template cannot switch to another template.
                    if (!string.IsNullOrWhiteSpace(_entity.TplId))
                    {
                        IsTemplateListEnabled = false;
                    }
                    else
                    {
                        IsTemplateListEnabled = true;
                    }

                    Inspection = new InspectionLiteViewModel(_entity, NavigationContext);
                }
                // A non-blank InspectionId marks edit mode and changes both titles.
                if (!string.IsNullOrWhiteSpace(_entity.InspectionId))
                {
                    Title = "Edit Inspection";
                    Description = "Edit Inspection";
                    IsNewInspection = false;
                }
                // Shows the PSC, OMV or general section for the record's type before any types
                // load.
                SetInspectionTypeVisibility(_entity.InspectionTypeId);
            }
            // CreateValidation runs once, here. The OMV cargo and status rules check IsOMVVisible
            // each time they run.
            CreateValidation();
            // The cross-field reactions live in this handler, and Cleanup detaches it again. The
            // Closed handler passes the record back to the caller.
            this.PropertyChanged += AddInspectionViewModel_PropertyChanged;
            Closed += AddInspectionViewModel_Closed;
        }

        private void AddInspectionViewModel_Closed(object sender, EventArgs e)
        {
            if (_closeAction != null)
                _closeAction(_entity);
        }
        #endregion

        /// <summary>
        /// Parameterless constructor for the designer. Outside design mode it sets nothing up and
        /// registers no validation or handlers.
        /// </summary>
        public AddInspectionViewModel()
            : base("Add Inspection",
                   "Add Inspection",
                   new ResourceIcon("InspectionGeometry"))
        {
            if (IsInDesignMode)
            {
                IsOMVVisible = true;
                IsPSCVisible = true;
                IsInspectionVisible = true;
            }
        }

        /// <summary>
        /// Central reaction to raised property names. It is async void, so a case that awaits
        /// resumes later and other property changes may run in between. The final line raises
        /// SaveCommand state again after the switch, which for awaiting cases happens only once
        /// their awaits finish.
        /// </summary>
        private async void AddInspectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsInternalInspectionChecked":
                    // Internal and third-party are mutually exclusive, and the type list is
                    // filtered again. An internal record with a company id, or with a department
                    // found among office departments, is shown as office-inspected; otherwise ship
                    // staff is selected.
                    if (IsInternalInspectionChecked && IsThirdPartyChecked)
                        IsThirdPartyChecked = false;
                    if (AllInspectionTypes != null)
                        InspectionTypes = AllInspectionTypes.Where(x => x.IsInternalType == _isInternalInspectionChecked || x.IsInternalType == null).OrderBy(x => x.InspectionType).ToList();
                    if (IsInternalInspectionChecked)
                    {
                        if (!String.IsNullOrEmpty(_entity.CompanyId) || (_officeDepartments != null && _officeDepartments.Where(x => x.Identifier == _entity.DepartmentId).Any()))
                        {
                            IsOfficeChecked = true;
                        }
                        else
                        {
                            IsVesselChecked = true;
                        }
                    }
                    break;

                case "IsExternalInspectionChecked":
                    // The external option drives the third-party option both ways.
                    if (IsExternalInspectionChecked)
                    {
                        IsThirdPartyChecked = true;
                    }
                    else
                    {
                        IsThirdPartyChecked = false;
                    }
                    break;

                case "IsAtSeaChecked":
                    // Leaving at-sea mode clears the destination. When the record has no port, it
                    // tries to find one from the vessel's positions around the start date.
                    if (!IsAtSeaChecked)
                    {
                            ToPortLookupControl.SelectedItem = null;
                            if (_entity != null && String.IsNullOrEmpty(_entity.PortId))
                            {
                                GetInspectionPort();
                            }
                    }
                    else
                    {
                        // Entering at-sea mode restores the record's saved destination port.
                        if (_entity != null && !String.IsNullOrEmpty(_entity.ToPortId))
                        {
                            await ToPortLookupControl.UpdateSelectionFromId(_entity.ToPortId);
                        }
                        else if (_entity != null && String.IsNullOrEmpty(_entity.ToPortId))
                        {
                            GetInspectionSeaPassage();
                        }
                    }
                    break;

                case "InspectionTypes":
                    // The record's type is reselected whenever the filtered list is rebuilt. If it
                    // is not in the new list, the selection becomes null.
                    if (InspectionTypes != null && InspectionTypes.Count > 0)
                    {
                        if (_entity != null)
                        {
                            InspectionType = InspectionTypes.Where(x => x.InspectiontypeId == _entity.InspectionTypeId).FirstOrDefault();
                        }
                    }
                    break;

                case "InspectionType":
                    // A rating is mandatory for type ids 08 and 12. After that, the interval
                    // label, next due date and section visibility are refreshed for the new type.
                    if (InspectionType != null && (InspectionType.InspectiontypeId.Equals("08") || InspectionType.InspectiontypeId.Equals("12")))
                        IsRatingRequired = true;
                    else
                        IsRatingRequired = false;
                    RaiseVisibilityChanges();
                    break;

                case "IsVesselChecked":
                    // Ship-staff inspector: the company is disabled and cleared, onboard
                    // departments load, the user lookup is rebuilt over those departments, crew
                    // entry is enabled and the inspector fields are cleared.
                    if (IsVesselChecked)
                    {
                        IsCompanyEnabled = false;
                        if (_entity!=null && !string.IsNullOrWhiteSpace(_entity.CompanyId))
                        {
                            if (SelectedCompany != null)
                            {
                                SelectedCompany = null;
                            }
                        }
                        // Returns at once without a selected vessel, leaving the previous
                        // department list in place.
                        await GetOnboardDepartmentDetail();
                        if (string.IsNullOrWhiteSpace(_entity.DepartmentId))
                            Department = null;
                        else
                            Department = _onboardDepartments.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault();
                        // Each department identifier is parsed by name into Departments. A name
                        // with no match gives the enum's default value.
                        var departments = DepartmentList != null ? DepartmentList.Select(x => new UserDepartmentViewModel(ParseEnum<Departments>(x.Identifier), NavigationContext)).ToList() : new List<UserDepartmentViewModel>();
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, null, SelectedInspectorChanged);
                        if (UserLookupData != null) UserLookupData.SelectedItem = null;

                        IsDepartMentEnabled = true;
                        IsDepartMentMemberEnabled = true;
                        IsCrewDetailEnabled = true;

                        ClearCurrentUser();
                    }
                    break;

                case "IsOfficeChecked":
                    // Office inspector: the company lookup is limited to office companies and
                    // reselects the record's company. Office departments load, crew entry is
                    // cleared and disabled, and the inspector fields come from _currentUser.
                    if (IsOfficeChecked)
                    {
                        IsCompanyEnabled = true;
                        List<CompanyTypeEnum> companyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Office };
                        CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyType = null, SelectedItem = null, CompanyTypes = companyTypes, ShowCurrency = false }, SelectedCompanyChanged, false);
                        if (!string.IsNullOrEmpty(_entity.CompanyId))
                            await CompanyList.UpdateSelectionFromId(_entity.CompanyId);

                        await GetAllOfficeDepartments();
                        if (_entity == null || string.IsNullOrWhiteSpace(_entity.DepartmentId))
                            Department = null;
                        else
                            Department = _officeDepartments.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault();
                        var departments = DepartmentList.Select(x => new UserDepartmentViewModel(ParseEnum<Departments>(x.Identifier), NavigationContext)).ToList();
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, null, SelectedInspectorChanged);
                        if (UserLookupData != null) UserLookupData.SelectedItem = null;

                        IsDepartMentEnabled = true;
                        IsDepartMentMemberEnabled = true;

                        if (CrewLookup != null && CrewLookup.SelectedItem != null)
                        {
                            ClearCrew();
                        }
                        IsCrewDetailEnabled = false;
                        // Setting CrewNotFound to false runs ClearCrew only if it was true before.
                        CrewNotFound = false;

                        // The signed-in user is fetched only when the record names no inspector
                        // user. Otherwise _currentUser already holds the user that
                        // GetUserDetailsById rebuilt.
                        if (string.IsNullOrWhiteSpace(_entity.UsrIdInspector))
                        {
                            await GetUserDetails();
                        }
                        SetCurrentUser();
                    }
                    break;

                case "IsThirdPartyChecked":
                    // Third-party inspector: the company lookup is limited to external examiner,
                    // surveyor and authority companies. Departments and crew are disabled, and the
                    // inspector fields are cleared for manual entry.
                    if (IsThirdPartyChecked)
                    {
                        IsCompanyEnabled = true;
                        List<CompanyTypeEnum> companyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.ExternalExaminer, CompanyTypeEnum.Surveyor, CompanyTypeEnum.Authority };
                        CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyType = null, SelectedItem = null, CompanyTypes = companyTypes, ShowCurrency = false }, SelectedCompanyChanged, false);
                        if (!string.IsNullOrEmpty(_entity.CompanyId))
                            await CompanyList.UpdateSelectionFromId(_entity.CompanyId);

                        await GetAllOfficeDepartments();
                        if (_entity == null || string.IsNullOrWhiteSpace(_entity.DepartmentId))
                            Department = null;
                        else
                            Department = _officeDepartments.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault();
                        if (UserLookupData != null) UserLookupData.SelectedItem = null;

                        IsDepartMentEnabled = false;
                        IsDepartMentMemberEnabled = false;

                        if (CrewLookup.SelectedItem != null)
                        {
                            ClearCrew();
                        }
                        IsCrewDetailEnabled = false;
                        CrewNotFound = false;
                        ClearCurrentUser();
                    }
                    break;

                case "DepartmentList":
                    // Reselects the record's department in whichever list was just loaded. With no
                    // match it becomes null.
                    if (DepartmentList != null && _entity != null)
                        Department = DepartmentList.Where(x => x.Identifier == _entity.DepartmentId).FirstOrDefault();
                    break;

                case "Department":
                    // Narrows the user lookup to the chosen department. Without a department the
                    // lookup is built with no department filter.
                    if (Department != null && Department.Identifier != null)
                    {
                        Departments dp = ParseEnum<Departments>(Department.Identifier);
                        List<UserDepartmentViewModel> departments = new List<UserDepartmentViewModel>() { new UserDepartmentViewModel(dp, NavigationContext) };
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, departments, null, SelectedInspectorChanged);
                    }
                    else
                    {
                        UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, SelectedInspectorChanged);
                    }
                    break;

                case "UserLookupData":                    
                    break;

                case "VesselDetained":
                    // The days field is editable only while detention is Yes. CanSave then
                    // requires a positive value.
                    if(VesselDetained.Value)
                        IsDaysDetainedEnabled = true;                    
                    else
                        IsDaysDetainedEnabled = false;
                    break;

                case "InspectionStatuses":
                    // Once the statuses arrive, the saved screening preselects the matching
                    // status.
                    if (InspectionStatuses != null)
                        await GetScreeningStatus(_entity.InspectionId);
                    break;

                case "SelectedVessel":
                    break;
                case "DaysDetained":
                    // Values above 3 ask for confirmation. Declining restores the record's saved
                    // days, or 0 when none is saved. For example, entering 5 on a record saved
                    // with 2 and answering no sets 2 again.
                    if (DaysDetained > 3)
                    {
                        VMService.DialogService.Confirm(string.Format("Days Detained is larger than is typical, is {0} days correct?", DaysDetained), (confirm) =>
                        {
                            if (confirm != true)
                            {
                                DaysDetained = _entity.DaysDetained == null ? 0 : DaysDetained = Convert.ToInt32(_entity.DaysDetained);
                            }
                        });
                    }
                    break;
            }
            SaveCommand.RaiseCanExecuteChanged();
        }

        #region "Populate/Initialisation"
        /// <summary>
        /// Runs the whole load under the busy flag. The order matters: types first so
        /// InspectionType can resolve, then the fixed choices and lookup controls, and only then
        /// the record-specific set-up, which uses all of them. Any exception is logged without
        /// telling the user, and the busy flag is always removed.
        /// </summary>
        private async Task Initialize()
        {
            AddIsBusy();
            try
            {
                await GetInspectionTypes();
                var operations = new List<KeyValuePair<bool, string>>();
                operations.Add(new KeyValuePair<bool, string>(true, "In Operation"));
                operations.Add(new KeyValuePair<bool, string>(false, "Not Operating"));
                Operations = operations;

                await GetPortActivities();

                // The rating keys equal their list positions, which RatingValue relies on when it
                // indexes the list.
                _ratings = new List<KeyValuePair<int, string>>();
                _ratings.Add(new KeyValuePair<int, string>(0, "Unexamined"));
                _ratings.Add(new KeyValuePair<int, string>(1, "Unsatisfactory"));
                _ratings.Add(new KeyValuePair<int, string>(2, "Very Poor"));
                _ratings.Add(new KeyValuePair<int, string>(3, "Poor"));
                _ratings.Add(new KeyValuePair<int, string>(4, "Below Average"));
                _ratings.Add(new KeyValuePair<int, string>(5, "Satisfactory"));
                _ratings.Add(new KeyValuePair<int, string>(6, "Fair"));
                _ratings.Add(new KeyValuePair<int, string>(7, "Good"));
                _ratings.Add(new KeyValuePair<int, string>(8, "Very Good"));
                _ratings.Add(new KeyValuePair<int, string>(9, "Excellent"));
                // Builds one string such as '0. Unexamined', then a new line and '1.
                // Unsatisfactory', and so on up to '9. Excellent'.
                RatingPopupLabel = string.Format(@"{0}. {1}", _ratings[0].Key.ToString(), _ratings[0].Value);
                for (int i = 1; i < _ratings.Count; i++)
                {
                    RatingPopupLabel = RatingPopupLabel + string.Format("\n{0}. {1}", _ratings[i].Key.ToString(), _ratings[i].Value);
                }

                VesselLookupControl = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);
                
                PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);
                ToPortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, SelectedToPortChanged);

                var yesNoOptions = new List<KeyValuePair<string, bool>>();
                yesNoOptions.Add(new KeyValuePair<string, bool>("No", false));
                yesNoOptions.Add(new KeyValuePair<string, bool>("Yes", true));
                YesNoOptions = yesNoOptions;

                UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, SelectedInspectorChanged);
                RankLookupControl = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);

                CompanyLookupParameters parameters = new CompanyLookupParameters();
                parameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Office, CompanyTypeEnum.ExternalExaminer };
                CompanyList = new CompanyLookupControlViewModel(NavigationContext, parameters, SelectedCompanyChanged, false);

                if (CrewLookup == null)
                {
                    CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
                }

                // The crew lookup is tied to the record's vessel and dated by the start date, or
                // by the current time when no start date is set yet.
                if (CrewLookup != null)
                {
                    CrewLookup.VesselId = _entity != null ? _entity.VesselId : null;
                    CrewLookup.SelectedTransactionDate = FromDate.HasValue ? FromDate.Value : DateTime.Now;
                }

                // A non-blank InspectionId chooses the edit path; anything else prefills a new
                // record.
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionId))
                {
                    await InitialiseExistingInspection();
                }
                else
                {
                    await InitialiseNewInspection();
                }

                // Office inspections get a schedule seeded with the current dates. Otherwise,
                // outside the vessel view, an office reviewer list is loaded for the record.
                if (IsOfficeChecked)
                {
                    ScheduleList = new ScheduleDetailsEditableCollection(NavigationContext, _entity.VesselId, _entity.InspectionId);
                    ScheduleList.SetInspectionStartAndEndDates(FromDate, ToDate);
                    ScheduleList.Refresh();
                }
                else
                {
                    if (!(IsVesselView))
                    {
                        OfficeReviewerList = new OfficeReviewerEditableCollectionViewModel(NavigationContext, _entity.InspectionId);
                        OfficeReviewerList.Refresh();
                    }
                }

                // From here on, a type change that has templates can trigger the alert that puts
                // back the previous type.
                _isOldInspType = false;
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error(string.Format("An error occurred initialising the inspection details."), ex.Message, ex, false);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Copies a saved record into the properties. The vessel and both department lists load
        /// before the inspector options are set, because the handler cases for those options need
        /// them. The dates are set before the template and due-date logic reacts.
        /// </summary>
        private async Task InitialiseExistingInspection()
        {
            if (!string.IsNullOrEmpty(_entity.VesselId))
            {
                // If the vessel search finds nothing, a lookup item is built from the vessel
                // header so the vessel name still shows. The vessel is then locked against
                // changes.
                await VesselLookupControl.UpdateSelectionFromId(_entity.VesselId);
                if (VesselLookupControl != null)
                {
                    if (VesselLookupControl.SelectedItem == null)
                    {
                        await GetVesselHeaderDetail(_entity.VesselId);
                        if (_vesselDetail != null)
                        {
                            VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                            {
                                Entity = new VesselLookupWrapper(
                                new VesselDetails
                                {
                                    VesselId = _entity.VesselId,
                                    VesselName = _vesselDetail.Name,
                                    AccountingCompanyId = _vesselDetail.CoyId
                                },
                                NavigationContext)
                            };
                        }
                    }
                }

                VesselLookupControl.AllowLookup = false;
                VesselLookupControl.AllowSearch = false;
                VesselLookupControl.IsFilteringEnabled = false;
                IsVesselEnabled = false;
            }
            // In Operation is chosen when the record has an activity id, Not Operating otherwise.
            SelectedOperation = !string.IsNullOrEmpty(_entity.PlaId) ? Operations.Where(x => x.Key == true).First() : Operations.Where(x => x.Key == false).First();
            await GetAllOfficeDepartments();
            await GetOnboardDepartmentDetail();
            // InspectionType may already be set by the handler's InspectionTypes case. Its
            // internal flag picks the option, and it is remembered as the previous type for the
            // template alert.
            if (InspectionType != null)
            {
                if (InspectionType.IsInternalType == true)
                    IsInternalInspectionChecked = true;
                else
                    IsExternalInspectionChecked = true;
                _previousInspectiontype = InspectionType;
            }
            else
                IsInternalInspectionChecked = true;
            Where = _entity.Where;
            // Without a port id, the Where text is run as a port search and shown as free text.
            // With a destination id the inspection is treated as at sea.
            if (string.IsNullOrEmpty(_entity.PortId))
            {
                PortLookupControl.SearchCommand.Execute(Where);
                IsWhereTextVisible = true;
            }
            else
            {
                await PortLookupControl.UpdateSelectionFromId(_entity.PortId);
                if (!string.IsNullOrEmpty(_entity.ToPortId))
                {
                    IsAtSeaChecked = true;
                    await ToPortLookupControl.UpdateSelectionFromId(_entity.ToPortId);
                }
            }
            // Port mode is the default unless a saved destination switched on at-sea mode.
            if (!IsAtSeaChecked)
                IsPortChecked = true;

            // FromDate is set before ToDate so that ToDate's setter sees the start date. A stored
            // next visit then overrides any date UpdateNextDue computed.
            FromDate = _entity.FromDate;
            ToDate = _entity.EndDate;
            if (_entity.NextVisit.HasValue)
            {
                NextDueDate = _entity.NextVisit;
            }

            // Inspector options are copied from the record. Each assignment that changes a flag
            // runs its handler case, which loads departments and rebuilds lookups.
            if (string.IsNullOrWhiteSpace(_entity.InspectionId) && IsExternalInspectionChecked)
            {
                IsThirdPartyChecked = true;
            }
            else
            {
                IsThirdPartyChecked = _entity.IsInspectedByThirdParty;
                IsOfficeChecked = _entity.IsInspectedByOffice;
                IsVesselChecked = _entity.IsInspectedByShipStaff;
            }

            // The company is restored only for office or third-party inspections.
            if (!IsVesselChecked && !string.IsNullOrEmpty(_entity.CompanyId))
                await CompanyList.UpdateSelectionFromId(_entity.CompanyId);

            // A linked user id selects that user. Otherwise the stored inspector name is run as a
            // search.
            if (!String.IsNullOrEmpty(_entity.UserId))
                await UserLookupData.UpdateSelectionFromId(_entity.UserId);
            else if (!String.IsNullOrEmpty(_entity.InspectorName))
            {
                UserLookupData.SearchCommand.Execute(_entity.InspectorName);
            }
            InspectorName = _entity.InspectorName;
            InspectorTitle = _entity.InspectorTitle;
            InspectorForename = _entity.InspectorForename;
            InspectorSurname = _entity.InspectorSurname;

            // Only a combined name stored without any parts shows the free-text name field.
            if (string.IsNullOrEmpty(InspectorTitle) && string.IsNullOrEmpty(InspectorForename) && string.IsNullOrEmpty(InspectorSurname) && !string.IsNullOrEmpty(_entity.InspectorName))
                IsInspectorNameVisible = true;

            // The report date and rating are restored. Setting RatingValue also sets its label
            // when no risk-rating template is selected.
            ClientReportIssuedDate = _entity.ReportIssued;
            if (_entity.Rating.HasValue)
            {
                RatingValue = Convert.ToInt32(_entity.Rating);
            }
            Comments = _entity.Comments;

            // Returns at once when the record already has a port id.
            GetInspectionPort();

            // PSC
            _inspectionCategory = _entity.InspectionCategory;
            // Nullable PSC flags are copied only when stored, so they otherwise keep their default
            // of false.
            if (_entity.ConcentratedInspectionCampaign != null)
            {
                IsConcentratedInspectionCampaign = _entity.ConcentratedInspectionCampaign.Value;
            }

            if (_entity.RefusalofAccessIssued != null)
                IsRefusalofAccessIssued = Convert.ToBoolean(_entity.RefusalofAccessIssued);

            // A record with no detention value maps to the No option.
            VesselDetained = _entity.VesselDetained != null? YesNoOptions.Where(x => x.Value == Convert.ToBoolean(_entity.VesselDetained)).FirstOrDefault(): _yesNoOptions.Where(x => x.Value == false).FirstOrDefault();

            if (_entity.DaysDetained != null)
                DaysDetained = Convert.ToInt32(_entity.DaysDetained);
            
            // OMV
            if (_entity.InspectionTypeId == "17" || _entity.InspectionTypeId == "62")
            {
                // For OMV type ids 17 and 62, statuses load, which triggers status preselection.
                // The saved cargo type is matched by IalId only if the cargo list has already
                // arrived.
                await GetOMVInspectionStatuses();
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.CargoTypeId) && CargoTypes != null && CargoTypes.Any())
                {
                    CargoType = CargoTypes.FirstOrDefault(x => x.IalId == _entity.CargoTypeId);
                }
            }

            // A crew inspector is rebuilt from the stored ids and name parts rather than looked
            // up, so no crew search is needed.
            if ((!string.IsNullOrWhiteSpace(_entity.CrwIdInspector) || !string.IsNullOrWhiteSpace(_entity.CrwIdTpInspector)) && CrewLookup != null)
            {
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse() { CrewId = _entity.CrwIdInspector, CrewTempId = _entity.CrwIdTpInspector, FirstName = _entity.InspectorForename,LastName = _entity.InspectorSurname, RankShortCode = _entity.InspectorTitle }, NavigationContext, false) );
            }
            // A ship-staff record without a crew id is shown as crew not found. The field is
            // written directly so that the setter's ClearCrew does not wipe the loaded name.
            if (string.IsNullOrWhiteSpace(_entity.CrwIdInspector) && string.IsNullOrWhiteSpace(_entity.CrwIdTpInspector) && _entity.IsInspectedByShipStaff == true)
            {
                _crewNotFound = true;
                RaisePropertyChanged(() => CrewNotFound);
            }

            // For office records, the named inspector user is loaded into _currentUser for the
            // office handler case to use.
            if (_entity.IsInspectedByOffice && !string.IsNullOrWhiteSpace(_entity.UsrIdInspector))
            {
                await GetUserDetailsById(_entity.UsrIdInspector);
            }
        }

        /// <summary>
        /// Prefills a new record. The vessel comes from the record or from the current vessel view.
        /// The inspection is set to internal, ship staff, in operation, in port, with no detention.
        /// Port, company and user are selected from any ids passed in.
        /// </summary>
        private async Task InitialiseNewInspection()
        {
            if (!string.IsNullOrEmpty(_entity.VesselId) )
            {
                await VesselLookupControl.UpdateSelectionFromId(_entity.VesselId);
                if (VesselLookupControl != null)
                {
                    if (VesselLookupControl.SelectedItem == null)
                    {
                        await GetVesselHeaderDetail(_entity.VesselId);
                        if (_vesselDetail != null)
                        {
                            VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                            {
                                Entity = new VesselLookupWrapper(
                                new VesselDetails
                                {
                                    VesselId = _entity.VesselId,
                                    VesselName = _vesselDetail.Name,
                                    AccountingCompanyId = _vesselDetail.CoyId
                                },
                                NavigationContext)
                            };
                        }
                    }
                }

                VesselLookupControl.AllowLookup = false;
                VesselLookupControl.AllowSearch = false;
                VesselLookupControl.IsFilteringEnabled = false;
                IsVesselEnabled = false;
            }
            else if (IsVesselView && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
            {
                await VesselLookupControl.UpdateSelectionFromId(VMService.ModuleService.VesselDetails.VesselId);
                VesselLookupControl.AllowLookup = false;
                VesselLookupControl.AllowSearch = false;
                VesselLookupControl.IsFilteringEnabled = false;
                IsVesselEnabled = false;
            }
            SelectedOperation = Operations.Where(x => x.Key == true).First();
            if (!string.IsNullOrEmpty(_entity.PortId))
                await PortLookupControl.UpdateSelectionFromId(_entity.PortId);
            if (!string.IsNullOrEmpty(_entity.CompanyId))
                await CompanyList.UpdateSelectionFromId(_entity.CompanyId);
            if (!string.IsNullOrEmpty(_entity.UserId))
                await UserLookupData.UpdateSelectionFromId(_entity.UserId);

            // These assignments trigger the handler: the types are filtered, onboard departments
            // load and the inspector fields are cleared.
            IsInternalInspectionChecked = true;
            IsVesselChecked = true;
            IsPortChecked = true;
            IsDepartMentEnabled = true;
            IsDepartMentMemberEnabled = true;

            VesselDetained = _yesNoOptions.Where(x => x.Value == false).FirstOrDefault();
            
            // Fetches the signed-in user in advance, for use when office is chosen later.
            await GetUserDetails();
        }

        /// <summary>
        /// Null selections are ignored, so clearing the lookup keeps the previous vessel. A new
        /// vessel clears the onboard department cache, updates the record and crew lookup, and
        /// reloads the vessel header and the vessel's inspection types without awaiting them.
        /// </summary>
        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedVessel = selectedItem.Entity;
                _onboardDepartments = null;
                _entity.VesselId = SelectedVessel != null? SelectedVessel.VesselId : null;
                if (CrewLookup != null)
                {
                    CrewLookup.VesselId = _entity.VesselId;
                }

                var tasks = new List<Task>
                {
                    GetVesselHeaderDetail(_entity.VesselId),
                    GetInspectionTypes()
                };
                Task.WhenAll(tasks);
            }
        }

        private void SelectedPortChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null)
                SelectedPort = selectedItem.Entity;
        }

        private void SelectedToPortChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null)
                SelectedToPort = selectedItem.Entity;
        }

        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null)
                SelectedCompany = selectedItem.Entity;
        }

        /// <summary>
        /// Only the user name is copied into InspectorName.
        /// </summary>
        private void SelectedInspectorChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
                InspectorName = selectedItem.Entity.UserName;
        }

        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            if (selectedRank != null && selectedRank.Entity != null)
            {
                SelectedRank = selectedRank.Entity;
            }
        }

        /// <summary>
        /// Formats a month count. Above 1 gives three spaces plus 'n Months', exactly 1 gives '   1
        /// Month', 0 gives 'No Interval', and a negative number gives an empty string. Input that
        /// is not numeric throws from Convert.ToInt32.
        /// </summary>
        private string SetMonthLabel(string numberOfMonths)
        {
            var month = (Convert.ToInt32(numberOfMonths) > 1 ? "   " + numberOfMonths + " Months" : (Convert.ToInt32(numberOfMonths) == 0 ? "No Interval" : (Convert.ToInt32(numberOfMonths) == 1 ? "   " + numberOfMonths + " Month" : "")));
            numberOfMonths = month;
            return month;
        }

        /// <summary>
        /// A positive interval sets the label and recomputes the next due date; otherwise 'No
        /// Interval' is shown. The section visibility follows the type id, and an empty id when
        /// there is no type.
        /// </summary>
        private void RaiseVisibilityChanges()
        {
            if (InspectionType != null)
            {
                if (InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval.Value > 0)
                {
                    NextVisitDateLabel = SetMonthLabel(InspectionType.DefaultInterval.Value.ToString());
                    UpdateNextDue();
                }
                else
                {
                    NextVisitDateLabel = SetMonthLabel("0");
                }
                SetInspectionTypeVisibility(InspectionType.InspectiontypeId);
            }
            else
                SetInspectionTypeVisibility("");
        }

        /// <summary>
        /// Overwrites the next due date only when every condition holds, otherwise it keeps the
        /// current value. AddMonths clamps to the month end, so 31 Jan plus 1 month gives 28 Feb,
        /// or 29 Feb in a leap year.
        /// </summary>
        private void UpdateNextDue()
        {
            if (InspectionType != null && ToDate.HasValue && ToDate.Value > DateTime.MinValue && InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval.Value > 0 && IsNextVisitDateMandatory)
            {
                NextDueDate = ToDate.Value.AddMonths(InspectionType.DefaultInterval.Value);
            }
        }

        /// <summary>
        /// Id 10 shows the PSC section, 17 and 62 show OMV, and anything else shows the general
        /// section. The OMV lookups start without awaiting, and the null checks stop them from
        /// loading again once they have arrived.
        /// </summary>
        private void SetInspectionTypeVisibility(string inspectiontypeId)
        {
            if (inspectiontypeId == "10")
            {
                IsPSCVisible = true;
                IsInspectionVisible = false;
                IsOMVVisible = false;
            }
            else if (inspectiontypeId == "17" || inspectiontypeId == "62")
            {
                IsOMVVisible = true;
                IsInspectionVisible = false;
                IsPSCVisible = false;
                if (InspectionStatuses == null)
                {
                    Task GetOMVInspectionStatusesT = GetOMVInspectionStatuses();

                }
                if (CargoTypes == null)
                {
                    Task GetCargoTypesT = GetCargoTypes();
                }
            }
            else
            {
                IsInspectionVisible = true;
                IsPSCVisible = false;
                IsOMVVisible = false;
            }
        }

        /// <summary>
        /// Fetches the types available for the record's vessel. A type the server no longer returns
        /// is added from the record's own fields, and type selection is locked, so an old record
        /// still shows its type. Cancellation is ignored.
        /// </summary>
        private async Task GetInspectionTypes()
        {
            try
            {
                AllInspectionTypes = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeDetailResponse(new InspectionTypeDetailRequest() { Ves_Id = _entity != null ? _entity.VesselId : null, IsManualCreation = true}, GetCurrentCancellationToken());
                if (AllInspectionTypes != null)
                {
                    if (_entity != null && !string.IsNullOrEmpty(_entity.InspectionTypeId))
                    {
                        // For handling Obsolete Inspection types
                        if (!AllInspectionTypes.Any(x => x.InspectiontypeId == _entity.InspectionTypeId))
                        {
                            AllInspectionTypes.Add(new InspectionTypeDetailResponse()
                            {
                                InspectiontypeId = _entity.InspectionTypeId,
                                InspectionType = _entity.InspectionType,
                                IsInternalType = _entity.IsInternalType,
                                DefaultInterval = _entity.InspectionTypeDefaultInterval,
                                VrpOther1 = _entity.VrpOther1,
                                VrpOther2 = _entity.VrpOther2,
                                VrpAbbr = _entity.VrpAbbr
                            });
                            _isInspectionTypeSelectionEnable = false;
                            RaisePropertyChanged(() => IsInspectionTypeSelectionEnable);
                        }

                        var internalType = AllInspectionTypes.Where(x => x.InspectiontypeId == _entity.InspectionTypeId).Select(x => x.IsInternalType).FirstOrDefault();
                        // An external record type switches off the internal option, and the
                        // handler then filters the list. Otherwise the list is filtered here with
                        // the current option.
                        if (internalType != null && !internalType.Value)
                            IsInternalInspectionChecked = internalType.Value;
                        else
                            InspectionTypes = AllInspectionTypes.Where(x => x.IsInternalType == _isInternalInspectionChecked || x.IsInternalType == null).OrderBy(x => x.InspectionType).ToList();
                    }
                    else
                    {
                        InspectionTypes = AllInspectionTypes.Where(x => x.IsInternalType == _isInternalInspectionChecked || x.IsInternalType == null).OrderBy(x => x.InspectionType).ToList();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        /// <summary>
        /// Loads activity types and preselects the record's activity by PlaId. A default token is
        /// passed, so this call is never cancelled.
        /// </summary>
        private async Task GetPortActivities()
        {
            CancellationToken token = new CancellationToken();
            try
            {
                Activities = await VMService.DataService.VesselServiceCoreAPI.GetPosActivityType(PosActivityTypeLookupCode.ActivityType, token);
                if (Activities != null && _entity != null && !string.IsNullOrEmpty(_entity.PlaId))
                {
                    SelectedActivity = Activities.Where(x => x.Id == _entity.PlaId).FirstOrDefault();
                }
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        private async Task GetInspection(string inspectionId)
        {
            CancellationToken token = new CancellationToken();
            try
            {
                _entity = await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(inspectionId, token);
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        /// <summary>
        /// Looks up the screening for the record. A found screening selects the status whose
        /// identifier matches its ScreeningTypeId and marks the screening as existing. Otherwise
        /// the status is cleared, and SaveInspection will build a new screening.
        /// </summary>
        private async Task GetScreeningStatus(string inspectionId)
        {
            CancellationToken token = new CancellationToken();
            try
            {
                InspectionOmvScreeningLite screenings = await VMService.DataService.VesselServiceCoreAPI.GetScreeningDetailForOmvInspection(inspectionId, token);
                if (screenings != null && InspectionStatuses != null && InspectionStatuses.Any())
                {
                    string s = screenings.ScreeningTypeId;
                    InspectionStatus = InspectionStatuses.Where(x => x.Identifier == s).FirstOrDefault();
                    _isScreeningExists = true;
                }
                else
                {
                    InspectionStatus = null;
                    _isScreeningExists = false;
                }
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        private async Task GetOMVInspectionStatuses()
        {
            CancellationToken token = new CancellationToken();
            AddIsBusy();
            try
            {
                InspectionStatuses = await VMService.DataService.VesselServiceCoreAPI.GetOMVInspectionActionType(true, token);
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A vessel must be selected. Onboard departments are fetched once per vessel and then
        /// served from _onboardDepartments.
        /// </summary>
        private async Task GetOnboardDepartmentDetail()
        {
            if (SelectedVessel == null)
                return;

            // Onboard departments are cached after the first successful fetch; a change of vessel
            // clears the cache.
            if (_onboardDepartments != null)
                DepartmentList = _onboardDepartments;
            else
            {
                CancellationToken token = new CancellationToken();
                try
                {
                    _onboardDepartments = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(SelectedVessel.VesselId, token);
                    DepartmentList = _onboardDepartments;
                }
                catch (OperationCanceledException)
                {
                    // we don't mind!!!
                }
            }
        }

        /// <summary>
        /// Office departments are fetched once. Each entry's LongDescription is copied from its
        /// Description.
        /// </summary>
        private async Task GetAllOfficeDepartments()
        {
            if (_officeDepartments != null)
                DepartmentList = _officeDepartments;
            else
            {
                CancellationToken token = new CancellationToken();
                try
                {
                    _officeDepartments = await VMService.DataService.SSSharedAPI.GetActiveOfficeDepartments(token);
                    foreach (Lookup lk in _officeDepartments)
                    {
                        lk.LongDescription = lk.Description;
                    }
                    DepartmentList = _officeDepartments;
                }
                catch (OperationCanceledException)
                {
                    // we don't mind!!!
                }
            }
        }

        /// <summary>
        /// Finds the port where the vessel was on the start date. It fetches positions from 7 days
        /// before to 7 days after the start in one page of up to 1000, and takes the first stay
        /// that arrived on or before the start and departed on or after it. Runs only for a record
        /// with a start date and no port id.
        /// </summary>
        private async Task GetInspectionPort()
        {
            if (_entity == null || !_entity.FromDate.HasValue || _entity.PortId != null)
                return;

            CancellationToken token = new CancellationToken();

            try
            {
                string vesselId = VesselLookupControl.SelectedItem.Entity.VesselId;

                CorePagedRequest<GetVesPosListRangePagedRequest> request = new CorePagedRequest<GetVesPosListRangePagedRequest>(
                    new PagedRequest { TotalRecords = 1000, PageSize = 1000, PageNumber = 1 },
                    new GetVesPosListRangePagedRequest
                    {
                        VesselId = vesselId,
                        StartDate = _entity.FromDate.Value.AddDays(-7.00),
                        EndDate = _entity.FromDate.Value.AddDays(7.00)
                    }
                    );

                PagedResponse<List<VesselPosition>> ports = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(request, token);
                if (ports != null && ports.Result != null && ports.Result.Any())
                {
                    // Only the date part of the arrival is compared, so with a start of 10 May
                    // 12:00, a stay arriving at 15:00 that day and departing on 11 May still
                    // matches.
                    VesselPosition port = ports.Result.Where(x => x.DateOfArrival != null && x.DateOfArrival.Value.Date <= _entity.FromDate && x.DateOfDeparture >= _entity.FromDate).FirstOrDefault();
                    if (port != null)
                    {
                        await PortLookupControl.UpdateSelectionFromId(port.FromPortId);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        private async Task GetInspectionSeaPassage()
        {
            if (_entity == null || !_entity.FromDate.HasValue || _entity.PortId != null)
                return;

            try
            {
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }
        #endregion
    
        #region "Operation Methods"
        /// <summary>
        /// Copies the properties onto the record without calling the server, creating the record
        /// first if it is null. Any exception is logged and reported as false, which makes
        /// SaveInspectionDetail show the failure alert.
        /// </summary>
        private bool SaveInspection()
        {
            try
            {
                if (_entity == null)
                {
                    _entity = new Contracts.DtoClasses.Inspection();
                }

                _entity.VesselId = SelectedVessel != null? SelectedVessel.Entity.VesselId : null;
                _entity.VesselName = SelectedVessel != null? SelectedVessel.Entity.VesselName : null;
                _entity.InspectionTypeId = InspectionType.InspectiontypeId;
                _entity.InspectionType = InspectionType.InspectionType;
                _entity.PortId = SelectedPort != null? SelectedPort.PortIdentifier : null;
                _entity.PortName = SelectedPort != null? SelectedPort.PortName : null;
                _entity.ToPortId = SelectedToPort != null? SelectedToPort.PortIdentifier : null;
                _entity.ToPortName = SelectedToPort != null ? SelectedToPort.PortName : null;

                // Where becomes the start port's name, or 'A to B' when a destination B is chosen.
                // Without a start port it is null.
                string address = (SelectedPort != null) ? SelectedPort.PortName : "";
                if (SelectedToPort != null)
                    address = address + " to " + SelectedToPort.PortName;
                _entity.Where = SelectedPort != null? address : null;

                _entity.PlaId = SelectedActivity != null? SelectedActivity.Id : null;
                _entity.FromDate = FromDate;
                _entity.EndDate = ToDate;
                _entity.NextVisit = NextDueDate;
                _entity.CompanyId = SelectedCompany != null? SelectedCompany.CompanyId : null;
                _entity.CountryId = SelectedCompany != null? SelectedCompany.CountryId : null;
                _entity.UserId = SelectedUser != null ? SelectedUser.UserId : null;
                _entity.DepartmentId = Department != null? Department.Identifier : null;
                _entity.InspectorName = InspectorName;

                // Name parts override the typed name when forename and surname are both present.
                // With a title they give 'Title Forename Surname', otherwise 'Forename Surname'.
                if (!string.IsNullOrWhiteSpace(InspectorTitle) && !string.IsNullOrWhiteSpace(InspectorForename) && !string.IsNullOrWhiteSpace(InspectorSurname))
                {
                    _entity.InspectorName = string.Format("{0} {1} {2}", InspectorTitle, InspectorForename, InspectorSurname);
                }
                else if (!string.IsNullOrWhiteSpace(InspectorForename) && !string.IsNullOrWhiteSpace(InspectorSurname))
                {
                    _entity.InspectorName = string.Format("{0} {1}", InspectorForename, InspectorSurname);
                }

                _entity.InspectorTitle = InspectorTitle;
                _entity.InspectorForename = InspectorForename;
                _entity.InspectorSurname = InspectorSurname;
                _entity.ReportRequired = Convert.ToByte(true);

                // Only the date part of the report-issued date is kept. A null date leaves the
                // record's previous value.
                if (ClientReportIssuedDate != null)
                {                    
                    _entity.ReportIssued = new DateTime(ClientReportIssuedDate.Value.Year, ClientReportIssuedDate.Value.Month, ClientReportIssuedDate.Value.Day);
                }
                _entity.Rating = RatingValue == null ? null : RatingValue.Value;
                _entity.Comments = Comments;
                _entity.StatusId = InspectionStatus != null ? InspectionStatus.Identifier : null;
                _entity.CargoTypeId = CargoType != null ? CargoType.IalId : null;
                _entity.TplId = SelectedTemplate != null ? SelectedTemplate.TplId : null;

                // PSC fields are written only while the PSC section shows, so other types keep
                // whatever the record held.
                if (IsPSCVisible)
                {
                    _entity.InspectionCategory = _inspectionCategory;
                    _entity.ConcentratedInspectionCampaign = IsConcentratedInspectionCampaign;
                    _entity.VesselDetained = Convert.ToByte(VesselDetained.Value);
                    _entity.DaysDetained = DaysDetained == null ? null : DaysDetained.Value;
                }
                // A screening is built for new OMV records, and for saved ones only when a status
                // is chosen and no screening exists yet. Without an end date, the start date is
                // used as the screening date.
                if (IsOMVVisible && (string.IsNullOrWhiteSpace(_entity.InspectionId) || (!string.IsNullOrEmpty(_entity.InspectionId) && InspectionStatus != null && !_isScreeningExists)))
                {
                    InspectionOmvScreeningLite screening = new InspectionOmvScreeningLite
                        {
                            VesselId = _entity.VesselId,
                            Comments = Comments,
                            ScreeningDate = ToDate ?? FromDate.Value,
                            ActionDate = ToDate,
                            ScreeningTypeId = InspectionStatus != null ? InspectionStatus.Identifier : null,
                            CompanyId = _entity.CompanyId,
                            StatusId = true
                        };
                    _screening = screening;
                }

                // Schedule lines go with office inspections only.
                if (IsOfficeChecked && ScheduleList != null && ScheduleList.Any())
                {
                    _entity.ScheduleDetails = ScheduleList.Select(x => x.Entity).ToList();
                }

                // Reviewers are sent when the selected template needs office approval and the
                // inspector is ship staff or third party. Entries marked deleted are kept only if
                // they have a VorId. For office inspections every reviewer is marked deleted, so
                // only those already saved, with a VorId, are sent.
                if (IsTemplateListVisible && SelectedTemplate != null && SelectedTemplate.IsOfficeApprovalRequired && (IsVesselChecked || IsThirdPartyChecked) && OfficeReviewerList != null && OfficeReviewerList.Any())
                {
                    _entity.OfficeReviewerDetail = OfficeReviewerList.Where(y => y.IsDeleted == false || !string.IsNullOrWhiteSpace(y.VorId)).Select(x => x.Entity).ToList();
                }
                else if (IsOfficeChecked && OfficeReviewerList != null && OfficeReviewerList.Any())
                {
                    OfficeReviewerList.ToList().ForEach(x => x.IsDeleted = true);
                    _entity.OfficeReviewerDetail = OfficeReviewerList.Where(y => y.IsDeleted == false || !string.IsNullOrWhiteSpace(y.VorId)).Select(x => x.Entity).ToList();
                }

                // Mapped question answers are sent only when the type has mapped questions and the
                // list is not empty.
                if (InspectionType != null && InspectionType.HasMappedQuestions && QuestionsList != null && QuestionsList.Any())
                {
                    _entity.MappedQuestions = QuestionsList.Select(x => x.Entity).ToList();
                }

                return true;
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error(string.Format("An error occurred saving inspection details."), ex.Message, ex, false);
                return false;
            }
        }

        /// <summary>
        /// Saves the record, then copies the returned id back. A null response throws, so
        /// SaveInspectionDetail reports a failure. The OMV screening is saved only after the id
        /// exists, because it is linked by that id.
        /// </summary>
        private async Task CallInspectionSave()
        {
            CancellationToken token = new CancellationToken();
            try
            {

                UpdateResponse<Contracts.DtoClasses.Inspection> result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionNew(_entity, token);
                if (result == null || result.Result == null) throw new Exception("Save Inspection operation failed.");
                _entity.InspectionId = result.Result.InspectionId;
                if (IsOMVVisible && _screening != null)
                {
                    _screening.InspectionId = _entity.InspectionId;
                    await CallScreeningSave();
                }
                _isScreeningExists = true;
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        /// <summary>
        /// A response without OperationSuccess throws, and the exception surfaces in
        /// SaveInspectionDetail.
        /// </summary>
        private async Task CallScreeningSave()
        {
            CancellationToken token = new CancellationToken();
            try
            {
                UpdateResponse<InspectionOmvScreeningLite> result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionOmvScreening(_screening, token);
                if (!result.OperationSuccess)
                    throw new Exception("Save Inspection screening operation failed.");
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        /// <summary>
        /// Required fields and rules. The end date is optional only while templates show. A name
        /// needs the full name or both forename and surname. Every date validator must return
        /// empty, detained days must be positive when enabled, and a company is needed when
        /// enabled. An activity is needed only in operation in port, and a rating only for type ids
        /// 08 and 12. The earlier InspectionType check stops evaluation before the last clause
        /// reads its id.
        /// </summary>
        private bool CanSave()
        {
            return (
            (!IsBusy)
            && (SelectedVessel != null)
            && (InspectionType != null)
            && (SelectedPort != null)
            && (FromDate != null)
            && (IsTemplateListVisible || (!IsTemplateListVisible && ToDate != null))
            && ((!string.IsNullOrEmpty(InspectorName)) || (!string.IsNullOrEmpty(InspectorForename) && !string.IsNullOrEmpty(InspectorSurname)))
            && (string.IsNullOrEmpty(ValidateFromDateRange())) //instead of calling base.Error
            && (string.IsNullOrEmpty(ValidateToDateRange()))
            && (string.IsNullOrEmpty(ValidateNextDueDateRange()))
            && (string.IsNullOrEmpty(ValidateReportIssueDate()))
            && ((IsDaysDetainedEnabled == false) || (IsDaysDetainedEnabled == true && (DaysDetained != null && DaysDetained > 0)))
            && ((IsCompanyEnabled == true && SelectedCompany != null) || (IsCompanyEnabled == false))
            && ((IsInOperation == false) || (IsAtSeaChecked == true) || (IsInOperation && SelectedActivity != null))
            && ((InspectionType.InspectiontypeId.Equals("08") || InspectionType.InspectiontypeId.Equals("12")) ? (RatingValue != null && RatingValue.HasValue) : (!InspectionType.InspectiontypeId.Equals("08") && !InspectionType.InspectiontypeId.Equals("12")))
            );
        }

        /// <summary>
        /// Runs the registered validation first. A new record with a template asks for
        /// confirmation, and only OK starts the save. The save task starts without being awaited,
        /// so Save returns at once.
        /// </summary>
        private void Save()
        {
            if (!Validate())
            {
                return;
            }

            if (_entity != null && string.IsNullOrWhiteSpace(_entity.InspectionId) && SelectedTemplate != null && !string.IsNullOrWhiteSpace(SelectedTemplate.TplId))
            {
                var parameters = new DialogParameters
                {
                    Content = Messages.SaveInspectionConfirmationMessageWithTempate,
                    OkButtonContent = "OK",
                    CancelButtonContent = "Cancel",
                    Closed = value =>
                    {
                        if (value.HasValue && value.Value)
                        {
                            Task SaveInspectionDetailT = SaveInspectionDetail();
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);                
            }
            else
            {
                Task SaveInspectionDetailT = SaveInspectionDetail();
            }
        }

        /// <summary>
        /// Prepares and sends the save under the busy flag. Preparation errors and server errors
        /// are both logged and alerted, and the busy flag is always removed. Only a successful save
        /// goes on to the refresh message and CloseDialog.
        /// </summary>
        private async Task SaveInspectionDetail()
        {
            bool saved = false;
            AddIsBusy();
            try
            {
                if (SaveInspection())
                {
                    try
                    {
                        await CallInspectionSave();
                        saved = true;
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.Error(string.Format("An error occurred calling SaveInspection"), ex.Message, ex, false);
                        VMService.DialogService.AlertOnUI(MessageType.Danger, "Inspection Save Failed");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Danger, "Inspection Save Failed");
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error(string.Format("An error occurred preparing the inspection save"), ex.Message, ex, false);
                VMService.DialogService.AlertOnUI(MessageType.Danger, "Inspection Save Failed");
            }
            finally
            {
                RemoveIsBusy();
            }

            // Edits notify the open inspection view to reload. The dialog then closes only when
            // the save succeeded.
            if (!saved)
            {
                return;
            }
            if (!IsNewInspection && !string.IsNullOrWhiteSpace(_entity.InspectionId))
            {
                // Edited records notify listeners of the refreshed id through the messenger under
                // the 'RefreshSelectedInspection' token.
                Messenger.Default.Send(_entity.InspectionId, "RefreshSelectedInspection");
            }
            CloseDialog();
        }

        /// <summary>
        /// The first failing rule wins. The 60-day limit applies only while no templates show. For
        /// example, 1 Jan to 3 Mar in a non-leap year is 61 days and fails, while exactly 60 days
        /// passes.
        /// </summary>
        private string ValidateFromDateRange()
        {
            if (_fromDate.HasValue && _toDate.HasValue && _toDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                return "Start Date cannot be after End Date.";
            }
            else if (_fromDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                return "Start Date cannot be after Next visit Date.";
            }
            else if (_fromDate.HasValue && _fromDate.Value > DateTime.Now)
            {
                return "Start Date cannot be in the future.";
            }
            else if (!IsTemplateListVisible && _toDate.HasValue && _fromDate.HasValue && (_toDate.Value - _fromDate.Value) > new TimeSpan(60, 0, 0, 0))
            {
                return "Inspection Date Range is unusally long. Please ensure this is correct.";
            }
            return null;
        }

        /// <summary>
        /// The same order and 60-day rule as the start date check. An end date in the future is
        /// rejected only while no templates show.
        /// </summary>
        private string ValidateToDateRange()
        {
            if (_fromDate.HasValue && _toDate.HasValue && _toDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                return "End Date cannot be before Start Date.";
            }
            else if (_toDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_toDate.Value) < 0)
            {
                return "End Date cannot be after Next visit Date.";
            }
            else if (!IsTemplateListVisible && _toDate.HasValue && _toDate.Value > DateTime.Now)
            {
                return "End Date cannot be in the future.";
            }
            else if (!IsTemplateListVisible && _toDate.HasValue && _fromDate.HasValue && (_toDate.Value - _fromDate.Value) > new TimeSpan(60, 0, 0, 0))
            {
                return "Inspection Date Range is unusally long. Please ensure this is correct.";
            }
            return null;
        }

        /// <summary>
        /// Applies only when the next date is mandatory and editable. A blank next date is allowed
        /// while templates show. The upper bound is the end date plus the interval, so with end
        /// date 15 Jun and interval 12, any due date after 15 Jun of the next year fails.
        /// </summary>
        private string ValidateNextDueDateRange()
        {
            if (IsNextVisitDateMandatory && InspectionType != null && !IsNextVisitDateReadonly)
            {
                if ((_fromDate.HasValue || _toDate.HasValue) && !_nextDueDate.HasValue && !IsTemplateListVisible)
                {
                    return "Next due date cannot be blank.";
                }
                else if (_fromDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_fromDate.Value) < 0)
                {
                    return "Next due date cannot be before Start Date.";
                }
                else if (_toDate.HasValue && _nextDueDate.HasValue && _nextDueDate.Value.CompareTo(_toDate.Value) < 0)
                {
                    return "Next due date cannot be before End Date.";
                }
                else if (InspectionType.DefaultInterval > 0 && _nextDueDate != null && _toDate != null && _nextDueDate > _toDate.Value.AddMonths((int)InspectionType.DefaultInterval))
                {
                    return "Next due date cannot be grater than " + string.Format("{0:dd MMM yyyy}", _toDate.Value.AddMonths((int)InspectionType.DefaultInterval)) + ".";
                }
            }
            return null;
        }

        private string ValidateReportIssueDate()
        {
            // The report-issued date may not be earlier than either the start or the end date, so
            // it must fall on or after the later of the two.
            if (_fromDate.HasValue && _clientReportIssuedDate.HasValue && _clientReportIssuedDate.Value.CompareTo(_fromDate.Value) < 0)
            {
                return "Report issued Date cannot be before Start Date.";
            }
            else if (_toDate.HasValue && _clientReportIssuedDate.HasValue && _clientReportIssuedDate.Value.CompareTo(_toDate.Value) < 0)
            {
                return "Report issued Date cannot be before End Date.";
            }
            return null;
        }

        /// <summary>
        /// Shows the success alert, clears dirty flags on the schedule and reviewer lists, then
        /// calls CloseAfterSave.
        /// </summary>
        private void CloseDialog()
        {
            VMService.DialogService.AlertOnUI(MessageType.Success, "Inspection Saved Successfully");
            if (ScheduleList != null && ScheduleList.Any(x => x.IsDirty))
            {
                ScheduleList.RemoveIsDirty();
            }

            if (OfficeReviewerList != null && OfficeReviewerList.Any(x => x.IsDirty))
            {
                OfficeReviewerList.RemoveIsDirty();
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Unlike the other loaders, this swallows every exception, which leaves CargoTypes null
        /// and lets SetInspectionTypeVisibility try again later.
        /// </summary>
        private async Task GetCargoTypes()
        {
            CancellationToken token = new CancellationToken();
            AddIsBusy();
            try
            {
                CargoTypes = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(new List<InspectionMaintainerAttribute> { InspectionMaintainerAttribute.CargoType }, token);
            }
            catch (Exception)
            {
                // we don't mind!!!
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region "Validation"

        /// <summary>
        /// All rules are always registered. The cargo and status rules apply only while the OMV
        /// section is visible.
        /// </summary>
        private void CreateValidation()
        {
            {
                AddPropertyValidation(() => CargoType, () =>
                {
                    if (IsOMVVisible && CargoType == null)
                    {
                        return "Cargo type cannot be blank.";
                    }
                    return string.Empty;
                });
                AddPropertyValidation(() => InspectionStatus, () =>
                {
                    if (IsOMVVisible && InspectionStatus == null)
                    {
                        return "Inspection status cannot be blank.";
                    }
                    return string.Empty;
                });
            }
            // A template is required only while the template list shows.
            AddPropertyValidation(() => SelectedTemplate, () =>
            {
                if (IsTemplateListVisible && SelectedTemplate == null)
                {
                    return Messages.TemplateNameBlankMessage;
                }
                return string.Empty;
            });
        }
        #endregion

        #region Template/Office Reviewer

        /// <summary>
        /// Office as inspector hides the reviewers and builds or refreshes the schedule with the
        /// current dates. Leaving office disposes the schedule and sets it to null.
        /// </summary>
        private void OnIsOfficeCheckedChange()
        {
            if (IsOfficeChecked)
            {
                IsOfficeReviewerVisible = false;

                if (ScheduleList == null)
                {
                    ScheduleList = new ScheduleDetailsEditableCollection(NavigationContext, _entity.VesselId, _entity.InspectionId);
                }
                ScheduleList.SetInspectionStartAndEndDates(FromDate, ToDate);
                ScheduleList.Refresh();
            }
            else
            {
                if (ScheduleList != null)
                {
                    ScheduleList.Cleanup();
                }
                ScheduleList = null;
            }
        }

        /// <summary>
        /// Loads the templates for a type. A saved record without a template hides the list.
        /// Otherwise the list shows, and a saved template is reselected, locks type selection and
        /// shows reviewers when it needs office approval. With no templates, the list and reviewers
        /// are hidden and the selection is cleared.
        /// </summary>
        private async Task GetTemplateListOnInspectionType(string inspectionTypeId, CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                var request = new InspectionTemplateInputRequest() { InspectionTypeId = inspectionTypeId, VesselId = _entity != null ? _entity.VesselId : null, InspectionId = _entity != null ? _entity.InspectionId : null };
                TemplateList = await VMService.DataService.VesselServiceCoreAPI.GetAvailableInspectionTemplateById(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
            finally
            {
                RemoveIsBusy();
            }

            if (TemplateList != null && TemplateList.Any())
            {
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionId) && string.IsNullOrWhiteSpace(_entity.TplId))
                {
                    IsTemplateListVisible = false;
                }
                else
                {
                    IsTemplateListVisible = true;

                    if (_entity != null && !string.IsNullOrWhiteSpace(_entity.TplId))
                    {
                        // The field is set directly to skip the setter's report-date and reviewer
                        // logic, and the property is raised afterwards.
                        _selectedTemplate = _templateList.FirstOrDefault(template => template.TplId == _entity.TplId);
                        RaisePropertyChanged(() => SelectedTemplate);
                        _isInspectionTypeSelectionEnable = false;
                        RaisePropertyChanged(() => IsInspectionTypeSelectionEnable);

                        if (!IsVesselView && _selectedTemplate != null && _selectedTemplate.IsOfficeApprovalRequired && (IsVesselChecked || IsThirdPartyChecked))
                        {
                            IsOfficeReviewerVisible = true;
                        }
                    }
                }
            }
            else
            {
                IsTemplateListVisible = false;

                IsOfficeReviewerVisible = false;
                SelectedTemplate = null;
            }
            // After the initial load, on a saved record, picking a different type that has
            // templates shows an alert. Closing the alert puts the previous type back, which runs
            // this method again for that type.
            if (!_isOldInspType && TemplateList != null && TemplateList.Any() && _previousInspectiontype != null && InspectionType != null && _previousInspectiontype.InspectiontypeId != InspectionType.InspectiontypeId)
            {
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = string.Format(Messages.InspTemplateNotEmpty, InspectionType.InspectionType),
                    OkButtonContent = "OK",
                    Closed = value =>
                    {
                        InspectionType = _previousInspectiontype;
                    }
                };
                VMService.DialogService.Alert(dialogParameters);
            }
        }

        /// <summary>
        /// Reviewers show outside the vessel view when the selected template needs office approval
        /// and the inspector is ship staff or third party. Ship staff also clears the company.
        /// </summary>
        private void OnShipStaffOrThirdPartyChecked()
        {
            if (!IsVesselView && IsTemplateListVisible && SelectedTemplate != null && SelectedTemplate.IsOfficeApprovalRequired && (IsVesselChecked || IsThirdPartyChecked))
            {
                IsOfficeReviewerVisible = true;
            }
            else
            {
                IsOfficeReviewerVisible = false;
            }
            if (IsVesselChecked && SelectedCompany != null)
            {
                SelectedCompany = null;
            }
        }
        #endregion Template/Office Reviewer

        #region Questions

        /// <summary>
        /// Loads questions when the type maps questions or the record is already saved. Each
        /// question is numbered from 1, given a radio group name and subscribed to, and
        /// IsAnyQuestionMandatory is set when any is required. Otherwise the list is disposed.
        /// </summary>
        private async Task GetQuestionAnswerDetails(CancellationToken cancelToken)
        {
            // visibility of panel
            if (_entity != null && InspectionType != null && (InspectionType.HasMappedQuestions || !string.IsNullOrWhiteSpace(_entity.InspectionId)))
            {
                List<MarineQuestionAnswerDetailResponse> result = null;
                var request = new InspectionQuestionAnswerDetailRequest
                {
                    VesselId = _entity.VesselId,
                    VrpId = InspectionType.InspectiontypeId,
                    VstId = _entity.InspectionId
                };
                try
                {
                    
                    if (request != null)
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetInspectionQuestionAnswerDetails(request, cancelToken);
                    }

                }
                catch (OperationCanceledException)
                {
                   // we don't mind!!!
                }
                if (result != null && result.Any())
                {
                    int count = 0;
                    QuestionsList = new SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel>(NavigationContext,
                        result.Select(question => new MarineQuestionAnswerDetailResponseViewModel(
                            NavigationContext, question, _entity.VesselId, InspectionType.InspectionType, false)
                        {
                            Index = ++count
                        }));
                    QuestionsList.ToList().ForEach(x =>
                    {
                        x.SetRadioButtonGroupName();
                        x.PropertyChanged += Question_PropertyChanged;
                    });

                    IsAnyQuestionMandatory = QuestionsList.Any(x => x.IsRequired);
                }
                else
                {
                    QuestionsList = new SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel>(NavigationContext);
                }
            }
            else
            {
                if (QuestionsList != null)
                {
                    QuestionsList.Cleanup();
                    QuestionsList = null;
                }
            }

            // The panel shows only when at least one question is loaded.
            _isQuestionListVisible = QuestionsList != null && QuestionsList.Any();
            RaisePropertyChanged(() => IsQuestionListVisible);
        }

        /// <summary>
        /// Raised by every question, so an edited answer re-evaluates the command state.
        /// </summary>
        private void Question_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void ReportingSelect()
        {
            IsQuestionsListSelected = false;
        }

        private void ReportingUnSelect()
        {
            IsQuestionsListSelected = true;
        }

        #endregion

        #region Vessel data

        /// <summary>
        /// Loads the vessel header with the current token. A vessel with neither management date,
        /// or with an end date already past, triggers an alert, and OK clears the vessel. An active
        /// vessel rebuilds the office schedule or the reviewer list for it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    _vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_vesselDetail != null)
            {
                if (_vesselDetail.MangagementEnd == null && _vesselDetail.MangagementStart == null || (_vesselDetail.MangagementEnd != null && _vesselDetail.MangagementEnd < DateTime.Now))
                {
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        Content = "To add Inspection report, vessel management should be full management or technical management, and in active state.",
                        OkButtonContent = "OK",
                        Closed = value =>
                        {
                            if (value.HasValue && value.Value)
                            {
                                ClearVesselSelectionAndData();
                            }
                        }
                    };
                    VMService.DialogService.Alert(dialogParameters);
                }
                else
                {
                    if (IsOfficeChecked)
                    {
                        if (ScheduleList != null)
                        {
                            ScheduleList.Cleanup();
                            ScheduleList = null;
                        }
                        if (_entity != null)
                        {
                            ScheduleList = new ScheduleDetailsEditableCollection(NavigationContext, vesselId, _entity.InspectionId);
                            ScheduleList.SetInspectionStartAndEndDates(FromDate, ToDate);
                            ScheduleList.Refresh();
                        }
                    }
                    else
                    {
                        if (OfficeReviewerList != null)
                        {
                            OfficeReviewerList.Cleanup();
                            OfficeReviewerList = null;
                        }
                        if (_entity != null)
                        {
                            OfficeReviewerList = new OfficeReviewerEditableCollectionViewModel(NavigationContext, _entity.InspectionId);
                            OfficeReviewerList.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the vessel lookup's item and disposes the schedule or reviewer list that depends
        /// on the vessel.
        /// </summary>
        private void ClearVesselSelectionAndData()
        {
            if (VesselLookupControl != null && VesselLookupControl.SelectedItem != null && VesselLookupControl.SelectedItem.Entity != null)
            {
                VesselLookupControl.SelectedItem.Entity = null;
                VesselLookupControl.SelectedItem = null;
            }
            if (IsOfficeChecked)
            {
                if (ScheduleList != null)
                {
                    ScheduleList.Cleanup();
                    ScheduleList = null;
                }
            }
            else
            {
                if (OfficeReviewerList != null)
                {
                    OfficeReviewerList.Cleanup();
                    OfficeReviewerList = null;
                }
            }
        }

        #endregion Vessel data

        #region Crew/Inspector

        /// <summary>
        /// Ignored until IsDataLoaded, so restoring a saved crew during set-up does not overwrite
        /// the record. A chosen crew sets the record's crew ids, the name parts and the department
        /// matched by DepId. A cleared selection calls ClearCrew.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (IsDataLoaded)
            {
                if (selectedCrew != null && selectedCrew.Entity != null && _entity != null)
                {
                    _entity.CrwIdInspector = selectedCrew.Entity.CrewId;
                    _entity.CrwIdTpInspector = selectedCrew.Entity.CrewTempId;
                    InspectorSurname = selectedCrew.Entity.LastName;
                    InspectorForename = selectedCrew.Entity.FirstName;
                    InspectorTitle = selectedCrew.Entity.RankShortCode;
                    Department = DepartmentList.Where(x => x.Identifier == selectedCrew.Entity.DepId).FirstOrDefault();
                }
                else
                {
                    ClearCrew();
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs only once data is loaded. It clears the lookup, the record's crew ids and the name
        /// parts.
        /// </summary>
        private void ClearCrew()
        {
            if (_entity != null && IsDataLoaded)
            {
                if (CrewLookup != null)
                {
                    CrewLookup.SelectedItem = null;
                }
                _entity.CrwIdInspector = null;
                _entity.CrwIdTpInspector = null;
                InspectorSurname = null;
                InspectorForename = null;
                InspectorTitle = null;
                RaiseCommandChanges();
            }
        }

        #endregion Crew

        #region User data

        private async Task GetUserDetails()
        {
            try
            {
                _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
        }

        /// <summary>
        /// Copies the user into the inspector fields. The display name is split on spaces, and only
        /// the first two pieces are used; for example, 'Ann Lee' gives forename Ann and surname
        /// Lee. The department is matched in the current list and the company is found by name.
        /// </summary>
        private async void SetCurrentUser()
        {
            if (_currentUser != null)
            {
                _entity.UsrIdInspector = _currentUser.UserId;

                char stringSeparator = ' ';
                string[] inputStringArray = _currentUser.UserDisplayName.Split(stringSeparator);
                InspectorForename = inputStringArray[0];
                InspectorSurname = inputStringArray.Length > 1 ? inputStringArray[1] : null;

                InspectorTitle = _currentUser.PrimaryRole.RoleDescription;
                Department = DepartmentList.Where(x => x.Identifier == _currentUser.DepartmentId).FirstOrDefault();
                await CompanyList.UpdateSelectionFromName(_currentUser.UserCompany);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds _currentUser from the user detail service. The display name, department id and
        /// office name are copied, the office name becoming the company. Nothing changes when the
        /// call returns no user.
        /// </summary>
        private async Task GetUserDetailsById(string usrId)
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();
            UserDetailMain user = null;
            try
            {
                user = await VMService.DataService.SSSharedAPI.GetUserDetailById(usrId, token);
            }
            catch (OperationCanceledException)
            {
                // we don't mind!!!
            }
            finally
            {
                RemoveIsBusy();
            }

            if (user != null)
            {
                _currentUser = new User();
                _currentUser.UserId = usrId;
                _currentUser.UserDisplayName = user.DisplayName; 
                _currentUser.DepartmentId = user.DepId;
                _currentUser.UserCompany = user.OfficeName;
                _currentUser.Roles = new List<Role>();
                foreach (UserRoleDetail roleDetail in user.Roles)
                {
                    Role sec = new Role { IsPrimary = true, RoleDescription = user.Title };
                    _currentUser.Roles.Add(sec);
                }
            }
        }

        /// <summary>
        /// Clears the inspector user id, the name parts, the department and the company selection.
        /// </summary>
        private void ClearCurrentUser()
        {
            _entity.UsrIdInspector = null;
            InspectorForename = null;
            InspectorSurname = null;
            InspectorTitle = null;
            Department = null;
            CompanyList.SelectedItem = null;
            RaiseCommandChanges();
        }
        #endregion User data

        #region Misc

        /// <summary>
        /// Matches enum names exactly, with case. When no name matches it returns default(T), the
        /// value 0.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
                if (item.ToString() == value)
                    return (T)item;

            return default(T);
        }

        /// <summary>
        /// Starts Initialize without awaiting it, then sets the next due message and calls the
        /// base.
        /// </summary>
        protected override void Initialise()
        {
            Task _ = Initialize();
            _nextDueDateMessage = "Please enter Next Due Date";
            RaisePropertyChanged(() => NextDueDateMessage);
            base.Initialise();
        }
        public override string Error
        {
            get
            {
                return base.Error;
            }
        }

        /// <summary>
        /// Date fields use this class's range validators. All other columns fall back to the base
        /// rules.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "FromDate":
                        return ValidateFromDateRange();
                    case "ToDate":
                        return ValidateToDateRange();
                    case "NextDueDate":
                        return ValidateNextDueDateRange();
                    case "ClientReportIssuedDate":
                        return ValidateReportIssueDate();
                    default:
                        return base[columnName];
                }
            }
        }

        /// <summary>
        /// Closing is blocked while any load or save is marked busy.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Clears the dirty flags on this view model, the child lists and both navigation contexts
        /// before closing.
        /// </summary>
        public override void Close()
        {
            ClearIsDirty();
            if (ScheduleList != null && ScheduleList.Any(x => x.IsDirty))
            {
                ScheduleList.ClearIsDirty();
            }

            if (OfficeReviewerList != null && OfficeReviewerList.Any(x => x.IsDirty))
            {
                OfficeReviewerList.ClearIsDirty();
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            base.Close();
        }

        /// <summary>
        /// Detaches the handler first, so the assignments below do not run its cases. Child lookup
        /// and list view models are then disposed, and several backing fields are cleared directly
        /// to skip their setters.
        /// </summary>
        public override void Cleanup()
        {
            this.PropertyChanged -= AddInspectionViewModel_PropertyChanged;

            if (_saveCommand != null) _saveCommand = null;

            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            if (ToPortLookupControl != null)
            {
                ToPortLookupControl.Cleanup();
                ToPortLookupControl = null;
            }

            if (InspectionType != null)
            {
                InspectionType = null;
            }

            if (UserLookupData != null)
            {
                UserLookupData.Cleanup();
                UserLookupData = null;
            }

            if (CompanyList != null)
            {
                CompanyList.Cleanup();
                CompanyList = null;
            }

            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            if (InspectionTypes != null)
            {
                InspectionTypes.Clear();
                InspectionTypes = null;
            }

            if (_rankLookupControl != null)
            {
                _rankLookupControl.Cleanup();
                _rankLookupControl = null;
            }

            if (_selectedRank != null) _selectedRank = null;

            if (_activities != null) _activities = null;

            if (_selectedActivity != null) _selectedActivity = null;

            if (_inspectionStatuses != null) _inspectionStatuses = null;

            if (_inspectionStatus != null) _inspectionStatus = null;

            if (_closeAction != null) _closeAction = null;

            if (_cargoTypes != null)
            {
                _cargoTypes.Clear();
                _cargoTypes = null;
            }

            if (_cargoType != null)
            {
                _cargoType = null;
            }

            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }

            if (_templateList != null)
            {
                _templateList.Clear();
                _templateList = null;
            }

            if (_selectedTemplate != null)
            {
                _selectedTemplate = null;
            }

            if (_officeReviewerList != null)
            {
                _officeReviewerList.Cleanup();
                _officeReviewerList = null;
            }
            if (_inspection != null)
            {
                _inspection.Cleanup();
                _inspection = null;
            }
            if (_questionsList != null)
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            if (_currentUser != null)
            {
                _currentUser = null;
            }

            _reportingSelectCommand = null;
            _reportingUnSelectCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
