/*
 * Holds the state of the details tab for adding an inspection: dates, location, inspector,
 * company, vessel, rank, rating, status and related lookups, most of them exposed as notifying
 * properties for binding. Choosing an inspection type drives most of the tab. Its setter reads the
 * type's flags and JSON attributes to decide which fields are mandatory, visible or read-only. It
 * also builds the inspector header and note, and starts the template, question, maintainer and
 * user loads under a fresh cancellation token. Date setters re-notify each other, push start and
 * end dates into the schedule list and crew lookup, and recompute the next due date, while edits
 * to dates and comments are reported through the _externalChanges callback.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public partial class AddInspectionDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Callback run, when assigned, after FromDate, NextDueDate, ToDate or Comments is set, so
        /// an owner can react to edits; these setters ignore the result of Set, so it fires even
        /// when the same value is assigned again.
        /// </summary>
        private Action _externalChanges;

        /// <summary>
        /// Public delegate field invoked from the InspectionType setter with the chosen type's
        /// HasOverallSummary flag; a listener assigns it directly, and the setter skips the call
        /// while it is null.
        /// </summary>
        public Action<bool> OverallSummaryRequired;

        /// <summary>
        /// Caption for the company field; the InspectionType setter switches it to "Oil Major
        /// Company" when an oil major screening type is chosen.
        /// </summary>
        public string CompanyLabel
        {
            get
            {
                return _companyLabel;
            }
            set
            {
                Set(() => CompanyLabel, ref _companyLabel, value);
            }
        }

        private VesselPreview _vesselDetail = null;

        private User _currentUser;

        /// <summary>
        /// True when the selected type allows at least two of ship staff, office and third party;
        /// it sends the InspectionType setter to the combined note and the plain "Inspector
        /// Details" header.
        /// </summary>
        private bool _multipleConductingType;
        public bool MultipleConductingType
        {
            get
            {
                return _multipleConductingType;
            }
            set
            {
                Set(() => MultipleConductingType, ref _multipleConductingType, value);
            }
        }

        private string _inspectorDetailsHeader;
        public string InspectorDetailsHeader
        {
            get
            {
                return _inspectorDetailsHeader;
            }
            set
            {
                Set(() => InspectorDetailsHeader, ref _inspectorDetailsHeader, value);
            }
        }

        /// <summary>
        /// Stays null when the type is single-party but no party flag came out checked, so a
        /// binding on it has nothing to show.
        /// </summary>
        private string _inspectorDetailsNote;
        public string InspectorDetailsNote
        {
            get
            {
                return _inspectorDetailsNote;
            }
            set
            {
                Set(() => InspectorDetailsNote, ref _inspectorDetailsNote, value);
            }
        }

        private InspectionTypeDetailResponse _previousInspectiontype = null;

        /// <summary>
        /// Source for the loads started by the latest InspectionType change; it is canceled and
        /// replaced on each new type, so loads still running for an earlier type receive a canceled
        /// token.
        /// </summary>
        private CancellationTokenSource _inspectionTypeLoadsSource = null;

        private bool _isValidated = false;

        private bool _blockPropertyChanged = false;

        /// <summary>
        /// Inspection record being edited; when its InspectionTypeId differs from a newly chosen
        /// type, the InspectionType setter clears its VesselRating together with RatingValue and
        /// RatingLabel.
        /// </summary>
        private EvraTo.Contracts.DtoClasses.Inspection _entity = null;

        public InspectionOmvScreeningLite _screening = null;

        private List<KeyValuePair<int, string>> _ratings = new List<KeyValuePair<int, string>>();

        private List<Lookup> _onboardDepartments = new List<Lookup>();

        private List<Lookup> _officeDepartments = new List<Lookup>();

        private InspectionTypeMaintainerDetail _inspectionTypeMaintainerDetail = null;

        private bool _vesselMappingEnabled;

        /// <summary>
        /// Pairs of caption and boolean for yes/no choices; _vesselDetained holds a pair of the
        /// same type.
        /// </summary>
        private List<KeyValuePair<string, bool>> _yesNoOptions;
        public List<KeyValuePair<string, bool>> YesNoOptions
        {
            get
            {
                return _yesNoOptions;
            }
            set
            {
                Set(() => YesNoOptions, ref _yesNoOptions, value);
            }
        }

        private bool _isWhereTextVisible;
        public bool IsWhereTextVisible
        {
            get
            {
                return _isWhereTextVisible;
            }
            set
            {
                Set(() => IsWhereTextVisible, ref _isWhereTextVisible, value);
            }
        }

        public bool IsInspectionVisible
        {
            get
            {
                return _isInspectionVisible;
            }
            set
            {
                Set(() => IsInspectionVisible, ref _isInspectionVisible, value);
            }
        }

        private bool _isPSCVisible;
        public bool IsPSCVisible
        {
            get
            {
                return _isPSCVisible;
            }
            set
            {
                Set(() => IsPSCVisible, ref _isPSCVisible, value);
            }
        }

        private bool _isOMVVisible;
        public bool IsOMVVisible
        {
            get
            {
                return _isOMVVisible;
            }
            set
            {
                Set(() => IsOMVVisible, ref _isOMVVisible, value);
            }
        }

        private bool _isInspectorNameVisible;
        public bool IsInspectorNameVisible
        {
            get
            {
                return _isInspectorNameVisible;
            }
            set
            {
                Set(() => IsInspectorNameVisible, ref _isInspectorNameVisible, value);
            }
        }

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // The steps below run whatever Set returns, so assigning the same date again still
                // pushes it to schedules and the crew lookup.
                Set(() => FromDate, ref _fromDate, value);
                // Re-notifying the end date and client report date refreshes their bindings
                // whenever the start date moves.
                RaisePropertyChanged("ToDate");
                RaisePropertyChanged("ClientReportIssuedDate");
                // Schedules receive the start date only when the list exists and has at least one
                // entry; clearing the date to null leaves schedules and the crew lookup untouched.
                if(FromDate.HasValue && ScheduleList != null && ScheduleList.Any())
                {
                    ScheduleList.SetInspectionStartDate(FromDate.Value);
                }
                if(FromDate.HasValue && CrewLookup != null)
                {
                    // Keeps the crew lookup's transaction date equal to the inspection start date.
                    CrewLookup.SelectedTransactionDate = FromDate.Value;
                }
                if (_externalChanges != null) _externalChanges();
            }
        }

        private DateTime? _nextDueDate;
        public DateTime? NextDueDate
        {
            get
            {
                return _nextDueDate;
            }
            set
            {
                Set(() => NextDueDate, ref _nextDueDate, value);
                // A new next due date re-notifies both ends of the inspection period so their
                // bindings refresh.
                RaisePropertyChanged("FromDate");
                RaisePropertyChanged("ToDate");
                if (_externalChanges != null) _externalChanges();
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
                // Re-notifies the start date because its binding can depend on the end date as
                // well.
                RaisePropertyChanged("FromDate");
                // A cleared end date skips the schedule update and the client report default, but
                // it still refreshes the client report binding and recomputes the next due date.
                if (ToDate.HasValue)
                {
                    if (ScheduleList != null && ScheduleList.Any())
                    {
                        ScheduleList.SetInspectionEndDate(ToDate.Value);
                    }
                    // Defaults the client report issued date to the end date only when that date
                    // is still empty and the selected template applies risk rating; an existing
                    // client report date is left as it is.
                    if (!ClientReportIssuedDate.HasValue && SelectedTemplate != null && SelectedTemplate.IsTemplateRiskRatingApplicable)
                    {
                        ClientReportIssuedDate = ToDate;
                    }
                }
                RaisePropertyChanged("ClientReportIssuedDate");
                // Runs on every end-date assignment, so the next due date is recomputed from the
                // current end date, including when it becomes null.
                UpdateNextDue();
                if (_externalChanges != null) _externalChanges();
            }
        }

        private DateTime? _clientReportIssuedDate;
        public DateTime? ClientReportIssuedDate
        {
            get
            {
                return _clientReportIssuedDate;
            }
            set
            {
                Set(() => ClientReportIssuedDate, ref _clientReportIssuedDate, value);
            }
        }

        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        private Lookup _department;
        public Lookup Department
        {
            get
            {
                return _department;
            }
            set
            {
                Set(() => Department, ref _department, value);
            }
        }

        private string _inspectorName;
        public string InspectorName
        {
            get
            {
                return _inspectorName;
            }
            set
            {
                Set(() => InspectorName, ref _inspectorName, value);
            }
        }

        private string _inspectorTitle;
        public string InspectorTitle
        {
            get
            {
                return _inspectorTitle;
            }
            set
            {
                Set(() => InspectorTitle, ref _inspectorTitle, value);
            }
        }

        private string _inspectorForename;
        public string InspectorForename
        {
            get
            {
                return _inspectorForename;
            }
            set
            {
                Set(() => InspectorForename, ref _inspectorForename, value);
            }
        }

        private string _inspectorSurname;
        public string InspectorSurname
        {
            get
            {
                return _inspectorSurname;
            }
            set
            {
                Set(() => InspectorSurname, ref _inspectorSurname, value);
            }
        }

        private PortLookupControlViewModel _portLookupControl;
        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return _portLookupControl;
            }
            set
            {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }

        private PortDetail _selectedPort;
        public PortDetail SelectedPort
        {
            get
            {
                return _selectedPort;
            }
            set
            {
                Set(() => SelectedPort, ref _selectedPort, value);
            }
        }

        private string _where;
        public string Where
        {
            get
            {
                return _where;
            }
            set
            {
                Set(() => Where, ref _where, value);
            }
        }

        private PortLookupControlViewModel _toPortLookupControl;
        public PortLookupControlViewModel ToPortLookupControl
        {
            get
            {
                return _toPortLookupControl;
            }
            set
            {
                Set(() => ToPortLookupControl, ref _toPortLookupControl, value);
            }
        }

        private PortDetail _selectedToPort;
        public PortDetail SelectedToPort
        {
            get
            {
                return _selectedToPort;
            }
            set
            {
                Set(() => SelectedToPort, ref _selectedToPort, value);
            }
        }

        private List<InspectionTypeDetailResponse> _allInspectionTypes;
        public List<InspectionTypeDetailResponse> AllInspectionTypes
        {
            get
            {
                return _allInspectionTypes;
            }
            set
            {
                Set(() => AllInspectionTypes, ref _allInspectionTypes, value);
            }
        }

        private List<InspectionTypeDetailResponse> _inspectionTypes;
        public List<InspectionTypeDetailResponse> InspectionTypes
        {
            get
            {
                return _inspectionTypes;
            }
            set
            {
                Set(() => InspectionTypes, ref _inspectionTypes, value);
            }
        }

        private InspectionTypeDetailResponse _inspectiontype;
        public InspectionTypeDetailResponse InspectionType
        {
            get
            {
                return _inspectiontype;
            }
            set
            {
                // Everything below runs only when Set reports a changed value, so reassigning the
                // same type repeats no loads and no resets.
                if (Set(() => InspectionType, ref _inspectiontype, value))
                {
                    // The end date counts as mandatory by default, which covers a null type and a
                    // type without attributes.
                    IsEndDateMandatory = true;
                    if (InspectionType != null)
                    {
                        if (InspectionType != null && !String.IsNullOrWhiteSpace(InspectionType.VstAttributes))
                        {
                            // VstAttributes holds JSON for the type; attributes with
                            // EndDateNonMandatory true give IsEndDateMandatory false, and JSON
                            // that deserializes to null also leaves it false.
                            var typeAttributes = JsonConvert.DeserializeObject<InspectionTypeAttributes>(InspectionType.VstAttributes);
                            IsEndDateMandatory = typeAttributes != null && !typeAttributes.EndDateNonMandatory;
                        }

                        // The previous source is canceled before it is replaced, so the token
                        // handed to the new loads belongs only to this type.
                        ReleaseCurrentCancelationToken();
                        if (_inspectionTypeLoadsSource != null) _inspectionTypeLoadsSource.Cancel();
                        _inspectionTypeLoadsSource = new CancellationTokenSource();
                        var cancellationToken = _inspectionTypeLoadsSource.Token;
                        // The four loads start together and the combined task is not awaited, so
                        // the setter carries on at once and their data arrives later;
                        // GetUserDetails takes no token, so a later type change does not cancel
                        // it.
                        Task.WhenAll(GetTemplateListOnInspectionType(cancellationToken),
                        GetQuestionAnswerDetails(cancellationToken),
                        GetInspectionTypeMaintainerDetailsById(InspectionType.InspectiontypeId, cancellationToken),
                        GetUserDetails());
                        
                        #region Vessel Rating
                        if (InspectionType != null)
                        {
                            // The vessel rating section shows only when VrpOther1 equals 1;
                            // backing fields are assigned directly here and each is followed by an
                            // explicit change notification.
                            _isVesselRatingVisible = InspectionType.VrpOther1 == 1;
                            RaisePropertyChanged(() => IsVesselRatingVisible);
                            #region Due interval
                            _isNextVisitDateMandatory = InspectionType.IsRequiredNextDueDate;
                            RaisePropertyChanged(() => IsNextVisitDateMandatory);
                            _isNextVisitDateReadonly = !InspectionType.IsNextDueDateEditable;
                            RaisePropertyChanged(() => IsNextVisitDateReadonly);
                            // Example: IsRequiredNextDueDate true with DefaultInterval 12 shows
                            // the interval and hides the message; with DefaultInterval 0 or null,
                            // the interval is hidden and the message is shown; when the date is
                            // not required, both are hidden.
                            _isDueIntervalVisible = InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval != 0 && IsNextVisitDateMandatory;
                            RaisePropertyChanged(() => IsDueIntervalVisible);
                            _isNextDueDateMessageVisible = IsNextVisitDateMandatory && (!InspectionType.DefaultInterval.HasValue || InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval == 0);
                            RaisePropertyChanged(() => IsNextDueDateMessageVisible);
                            // Without a default interval the label is built from "0" and no
                            // interval unit.
                            if(InspectionType.DefaultInterval.HasValue)
                            {
                                NextVisitDateLabel = SetMonthLabel(InspectionType.DefaultInterval.Value.ToString(), InspectionType.IalIdDefInterval);
                            }
                            else
                            {
                                NextVisitDateLabel = SetMonthLabel("0", null);
                            }
                            // Fills the next due date only when it is required, still empty and an
                            // end date already exists, so a date the user entered is kept.
                            if (IsNextVisitDateMandatory && !NextDueDate.HasValue && ToDate.HasValue)
                            {
                                UpdateNextDue();
                            }
                            #endregion
                            // Changing the type away from the one saved on the record discards its
                            // rating, because ratings belong to the type they were given under.
                            if (_entity != null && _entity.InspectionTypeId != InspectionType.InspectiontypeId)
                            {
                                RatingValue = null;
                                RatingLabel = null;
                                _entity.VesselRating = null;
                            }
                            if (OverallSummaryRequired != null) OverallSummaryRequired(InspectionType.HasOverallSummary);
                        }
                        #endregion
                    }

                    #region Setting Inspector Type

                    // Exactly one flag is checked only when the type allows a single conducting
                    // party; e.g., ApplicableForThirdParty alone sets IsThirdPartyChecked, while
                    // third party plus office leaves all three false.
                    IsThirdPartyChecked = InspectionType != null && InspectionType.ApplicableForThirdParty && !InspectionType.ApplicableForOffice && !InspectionType.ApplicableForShipStaff;
                    IsOfficeChecked = InspectionType != null && InspectionType.ApplicableForOffice && !InspectionType.ApplicableForThirdParty && !InspectionType.ApplicableForShipStaff;
                    // Ship staff is checked only if the internal inspection option is also
                    // checked; otherwise a ship-staff-only type leaves every flag false.
                    IsVesselChecked = InspectionType != null && InspectionType.ApplicableForShipStaff && IsInternalInspectionChecked && !InspectionType.ApplicableForOffice && !InspectionType.ApplicableForThirdParty;
                    // True when any two of the three applicability flags are set, including all
                    // three; a null type gives false.
                    MultipleConductingType = InspectionType != null && ((InspectionType.ApplicableForShipStaff && InspectionType.ApplicableForOffice) || (InspectionType.ApplicableForOffice && InspectionType.ApplicableForThirdParty) || (InspectionType.ApplicableForThirdParty && InspectionType.ApplicableForShipStaff));
                    if (!MultipleConductingType)
                    {
                        // Example: a third-party-only type gives "Third Party Inspector Details"
                        // and the note "This inspection can be conducted by Third Party."; with no
                        // flag checked the header is " Inspector Details" with a leading space and
                        // the note is null.
                        InspectorDetailsHeader = (IsThirdPartyChecked ? "Third Party" : IsOfficeChecked ? "Office" : IsVesselChecked ? "Ship Staff" : "") + " Inspector Details";
                        InspectorDetailsNote = (IsThirdPartyChecked || IsOfficeChecked || IsVesselChecked) ? "This inspection can be conducted by " + (IsThirdPartyChecked ? "Third Party." : IsOfficeChecked ? "Office." : IsVesselChecked ? "Ship Staff." : "") : null;
                    }
                    else
                    {
                        // Example: office and third party without ship staff gives "This
                        // inspection can be conducted by Office or Third Party."; all three flags
                        // give "Ship Staff, Office or Third Party."
                        InspectorDetailsNote = InspectionType != null ? "This inspection can be conducted by " + (
                            InspectionType.ApplicableForShipStaff && InspectionType.ApplicableForOffice && !InspectionType.ApplicableForThirdParty ? "Ship Staff or Office." :
                            InspectionType.ApplicableForOffice && InspectionType.ApplicableForThirdParty && !InspectionType.ApplicableForShipStaff ? "Office or Third Party." :
                            !InspectionType.ApplicableForOffice && InspectionType.ApplicableForThirdParty && InspectionType.ApplicableForShipStaff ? "Ship Staff or Third Party." :
                            (InspectionType.ApplicableForOffice && InspectionType.ApplicableForThirdParty && InspectionType.ApplicableForShipStaff) ? "Ship Staff, Office or Third Party." : ""
                            ) : null;
                        InspectorDetailsHeader = "Inspector Details";
                    }
                    // A null IsLocationRequired counts as false, the same as a null type.
                    IsLocationRequired = (InspectionType != null && InspectionType.IsLocationRequired.HasValue && InspectionType.IsLocationRequired.Value) ? true : false;
                    // The type name is lowercased before comparing, so any capitalisation of "oil
                    // major screening" matches, but only when the type does not require a
                    // location.
                    if (!IsLocationRequired && InspectionType != null && !String.IsNullOrWhiteSpace(InspectionType.InspectionType) && InspectionType.InspectionType.ToLower() == "oil major screening")
                    {
                        IsPortChecked = false;
                        // Overrides the mandatory flag taken from IsRequiredNextDueDate earlier in
                        // this setter, so for this type the next visit date is not required once
                        // the setter finishes.
                        _isNextVisitDateMandatory = false;
                        RaisePropertyChanged(() => IsNextVisitDateMandatory);
                        CompanyLabel = "Oil Major Company";
                        if (CompanyList != null && CompanyList.CompanySearchParameters != null)
                        {
                            // Restricts company search to oil majors when the company lookup and
                            // its search parameters exist.
                            CompanyList.CompanySearchParameters.CompanyType = CompanyTypeEnum.OilMajor;
                        }
                    }
                    else
                    {
                        if (CompanyList != null && CompanyList.CompanySearchParameters != null)
                        {
                            // Any other type clears the company type filter, undoing an oil major
                            // restriction set by an earlier selection.
                            CompanyList.CompanySearchParameters.CompanyType = null;
                        }
                    }

                    #endregion
                }
            }
        }

        private string _nextVisitDateLabel;
        public string NextVisitDateLabel
        {
            get
            {
                return _nextVisitDateLabel;
            }
            set
            {
                Set(() => NextVisitDateLabel, ref _nextVisitDateLabel, value);
            }
        }

        private string _comments;
        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                Set(() => Comments, ref _comments, value);
                if(_externalChanges != null) _externalChanges();
            }
        }

        private UserLookupControlViewModel _userLookupData = null;
        public UserLookupControlViewModel UserLookupData
        {
            get
            {
                return _userLookupData;
            }
            set
            {
                Set(() => UserLookupData, ref _userLookupData, value);
            }
        }

        private UserSearchResponse _selectedUser = null;
        public UserSearchResponse SelectedUser
        {
            get
            {
                return _selectedUser;
            }
            set
            {
                Set(() => SelectedUser, ref _selectedUser, value);
            }
        }
        
        private CompanyLookupControlViewModel _companyList;
        public CompanyLookupControlViewModel CompanyList
        {
            get
            {
                return _companyList;
            }
            set
            {
                Set(() => CompanyList, ref _companyList, value);
            }
        }

        private CompanySearchResponse _selectedCompany;
        public CompanySearchResponse SelectedCompany
        {
            get
            {
                return _selectedCompany;
            }
            set
            {
                Set(() => SelectedCompany, ref _selectedCompany, value);
            }
        }

        private CommonVesselLookupControlViewModel _vesselLookupControl;

        public CommonVesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return _vesselLookupControl;
            }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }
        
        private VesselLookupWrapper _selectedVessel;
        public VesselLookupWrapper SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        private SearchCrewRankResponse _selectedRank;
        public SearchCrewRankResponse SelectedRank
        {
            get
            {
                return _selectedRank;
            }
            set
            {
                Set(() => SelectedRank, ref _selectedRank, value);
            }
        }

        private RankLookupControlViewModel _rankLookupControl = null;
        public RankLookupControlViewModel RankLookupControl
        {
            get
            {
                return _rankLookupControl;
            }
            set
            {
                Set(() => RankLookupControl, ref _rankLookupControl, value);
            }
        }

        private bool _isPortChecked;

        private bool _isAtSeaChecked;

        /// <summary>
        /// Pairs of boolean and caption; _selectedOperation holds the chosen pair.
        /// </summary>
        private List<KeyValuePair<bool, string>> _operations;

        private KeyValuePair<bool, string> _selectedOperation;

        private bool _isInOperation;

        private List<PosActivityType> _activities;

        private PosActivityType _selectedActivity;

        private int? _ratingValue;

        private bool _isRatingRequired;

        private string _ratingLabel;

        private string _ratingPopupLabel;

        /// <summary>
        /// This flag and the two that follow are set by the InspectionType setter only when the
        /// type allows a single conducting party.
        /// </summary>
        private bool _isVesselChecked;

        private bool _isOfficeChecked;

        private bool _isThirdPartyChecked;

        private bool _isDepartMentMemberEnabled;

        private bool _isDepartMentEnabled;

        private bool _isExternalInspectionChecked;

        private bool _isCompanyEnabled;

        /// <summary>
        /// Set from the type's VrpOther1 in the InspectionType setter.
        /// </summary>
        private bool _isVesselRatingVisible;

        /// <summary>
        /// Taken from the type's IsRequiredNextDueDate and forced to false for an oil major
        /// screening type.
        /// </summary>
        private bool _isNextVisitDateMandatory;

        /// <summary>
        /// The inverse of the type's IsNextDueDateEditable.
        /// </summary>
        private bool _isNextVisitDateReadonly;

        /// <summary>
        /// True only when the next visit date is mandatory and the type has a non-zero default
        /// interval.
        /// </summary>
        private bool _isDueIntervalVisible;

        /// <summary>
        /// True when the next visit date is mandatory but the type has no default interval or an
        /// interval of zero, the opposite case to _isDueIntervalVisible.
        /// </summary>
        private bool _isNextDueDateMessageVisible;

        private string _nextDueDateMessage;

        private bool _isInitialInspection;

        private bool _isDetailedInspection;

        private bool _isExpandedInspection;

        private bool _isConcentratedInspectionCampaign;

        private bool _isRefusalofAccessIssued;

        /// <summary>
        /// Same pair type as the YesNoOptions entries.
        /// </summary>
        private KeyValuePair<string, bool> _vesselDetained;

        private int? _daysDetained;

        private bool _isDaysDetainedEnabled;

        private List<InspectionMaintainerAttributeDetail> _detentionStatusList;

        private InspectionMaintainerAttributeDetail _selectedDetentionStatus;

        private List<Lookup> _inspectionStatuses;

        private Lookup _inspectionStatus;

        private List<InspectionMaintainerAttributeDetail> _cargoTypes;

        private InspectionMaintainerAttributeDetail _cargoType;

        /// <summary>
        /// Receives the start and end dates from the FromDate and ToDate setters once it holds at
        /// least one entry.
        /// </summary>
        private ScheduleDetailsEditableCollection _scheduleList;

        private List<InspectionTemplateResponse> _templateList;

        /// <summary>
        /// Its IsTemplateRiskRatingApplicable flag decides whether ToDate fills an empty client
        /// report issued date.
        /// </summary>
        private InspectionTemplateResponse _selectedTemplate;

        private bool _isTemplateListVisible;

        /// <summary>
        /// Reset to true on each type change and cleared when the type's attributes mark the end
        /// date as non-mandatory.
        /// </summary>
        private bool _isEndDateMandatory;

        private bool _isTemplateListEnabled;

        private OfficeReviewerEditableCollectionViewModel _officeReviewerList;

        private bool _isOfficeReviewerVisible;

        private InspectionLiteViewModel _inspection;

        private SpecialisedObservableCollection<MarineQuestionAnswerDetailResponseViewModel> _questionsList;

        private bool _isAnyQuestionMandatory;

        private bool _isQuestionListVisible;

        private bool _isCrewDetailEnabled;

        private bool _crewNotFound = false;

        /// <summary>
        /// Its SelectedTransactionDate follows FromDate whenever a start date is set.
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// Keyed by string; it stays null until assigned.
        /// </summary>
        private Dictionary<string, InspectionRequiredDateTypeAttributes> _inspectionRequiredDateTypeAttributeList = null;

        private InspectionRequiredDateTypeAttributes _inspectionRequiredDateTypeAttribute;

        private bool _isInEditMode = false;

        private RelayCommand _reportingSelectCommand;

        private RelayCommand _reportingUnSelectCommand;
    }
}
