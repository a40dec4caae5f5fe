/*
 * Runs the summary tab of an accident report. It loads lookups, the stored accident summary, the
 * current user and the parent report, then maps the stored ids onto selectable items. Later user
 * choices are written back into the AccidentSummaryViewModel held in SummaryDetail. Loading
 * happens in Refresh and GetSummaryDetails: lookups are fetched first so that
 * SetSelectedLookupsData can match ids against filled lists, and the port, voyage, parent and
 * charter controls are built only once the summary exists. Each Selected... setter calls an
 * On...Changed handler that copies the choice into SummaryDetail, while the loader writes backing
 * fields directly so those handlers stay silent. Save validates and then delegates to
 * SummaryDetail, and Cleanup releases every child view model and event subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    /// <summary>
    /// Summary view model for one accident report. Almost all state comes from the
    /// HazOccPreviewResponseViewModel passed to the constructor and from the
    /// AccidentSummaryViewModel loaded for that report's identifier.
    /// </summary>
    public class AccSummaryViewModel : BaseViewModel
    {
        #region Events and Actions

        /// <summary>
        /// Listener told of any change that makes the summary dirty. It is raised for every
        /// property change on SummaryDetail, for linked work order changes and for count updates,
        /// through RaiseOnPropertyChanged.
        /// </summary>
        public Action OnPropertyChanged;

        #endregion

        #region Fields

        /// <summary>
        /// Raised when SummaryDetail reports that a save completed, so an owner can react without
        /// subscribing to SummaryDetail itself.
        /// </summary>
        public Action SaveExecuted;

        /// <summary>
        /// Preview of the report being shown. The identifier, type, vessel, status, reference
        /// number and parent id are copied out of it in the constructor, and later steps read its
        /// IncidentCommon, CategoryId, workflow details and approver list directly.
        /// </summary>
        private HazOccPreviewResponseViewModel _parameter;
        /// <summary>
        /// Ashore and onboard location lookups, kept apart so that SetReportLocations can swap
        /// ReportLocations between them whenever the summary's IsAshore flag changes.
        /// </summary>
        private List<HazOccLookupDetail> _ashoreLocations;
        private List<HazOccLookupDetail> _onBoardLocations;

        private string _reportTypeId;
        private string _incidentId;
        private string _vesselId;
        private string _vesselName;
        private string _reportStatusId;
        /// <summary>
        /// Complete ship location lookup, holding both onboard and ashore entries. ShipsLocation is
        /// only the part of it whose IadAddit matches the summary's current side.
        /// </summary>
        private List<HazOccLookupDetail> _shipLocationDetail;
        private string _referenceNumber;
        private string _type;
        private string _parentId;
        /// <summary>
        /// Required by both approver comment edit commands; when false, neither command can
        /// execute.
        /// </summary>
        private bool _isVesselInManagement;
        /// <summary>
        /// Current user, loaded alongside the summary. Only the primary role is read, and it is
        /// compared with the approver role ids in the CanEdit methods.
        /// </summary>
        private User _user;
        /// <summary>
        /// Records which stored column, MSQ or fleet manager, holds the first approver's comment.
        /// The edit navigation sends that comment back under the matching parameter property.
        /// </summary>
        private bool _isFirstApproverCommentInMsqColumn;
        private bool _isSecondApproverCommentInMsqColumn;

        #endregion

        #region Properties

        private BaseScrollItem<hazOccLookupWrapper> _selectedParent;

        public BaseScrollItem<hazOccLookupWrapper> SelectedParent
        {
            get { return _selectedParent; }
            // Changing the parent writes its ReportID into the summary. GetParentReportDetails
            // sets the backing field instead, so that loading cannot overwrite ParentReportId.
            set { if (Set(() => SelectedParent, ref _selectedParent, value)) OnSelectedParentChanged(); }
        }

        private HazOccControlViewModel _parentLookup;

        public HazOccControlViewModel ParentLookup
        {
            get { return _parentLookup; }
            set { Set(() => ParentLookup, ref _parentLookup, value); }
        }


        private List<HazOccLookupDetail> _shipsLocation;

        public List<HazOccLookupDetail> ShipsLocation
        {
            get { return _shipsLocation; }
            set { Set(() => ShipsLocation, ref _shipsLocation, value); }
        }

        private HazOccLookupDetail _selectedShipLocation;

        public HazOccLookupDetail SelectedShipLocation
        {
            get { return _selectedShipLocation; }
            // Selecting a ship location stores its id in the summary and re-evaluates whether the
            // free-text other-location field is shown.
            set { if (Set(() => SelectedShipLocation, ref _selectedShipLocation, value)) OnSelectedShipLocationChanged(); }
        }

        private List<HazOccLookupDetail> _reportLocations;

        public List<HazOccLookupDetail> ReportLocations
        {
            get { return _reportLocations; }
            set { Set(() => ReportLocations, ref _reportLocations, value); }
        }

        private HazOccLookupDetail _selectedReportLocation;

        public HazOccLookupDetail SelectedReportLocation
        {
            get { return _selectedReportLocation; }
            // A user change here reruns the visibility logic and then clears the summary fields
            // for any section that became hidden (see UpdateLocationFields).
            set { if (Set(() => SelectedReportLocation, ref _selectedReportLocation, value)) OnSelectedReportLocationChanged(); }
        }

        private List<string> _latitudeDirectionList;

        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        private List<string> _longitudeDirectionList;

        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        private List<HazOccLookupDetail> _manoeuvringOptions;

        public List<HazOccLookupDetail> ManoeuvringOptions
        {
            get { return _manoeuvringOptions; }
            set { Set(() => ManoeuvringOptions, ref _manoeuvringOptions, value); }
        }

        private HazOccLookupDetail _selectedManoeuvre;

        public HazOccLookupDetail SelectedManoeuvre
        {
            get { return _selectedManoeuvre; }
            set { if (Set(() => SelectedManoeuvre, ref _selectedManoeuvre, value)) OnSelectedManoeuvreChanged(); }
        }

        private bool _showPort;

        public bool ShowPort
        {
            get { return _showPort; }
            set { Set(() => ShowPort, ref _showPort, value); }
        }

        private bool _showLocationName;

        public bool ShowLocationName
        {
            get { return _showLocationName; }
            set { Set(() => ShowLocationName, ref _showLocationName, value); }
        }

        private bool _showLongLat;

        public bool ShowLongLat
        {
            get { return _showLongLat; }
            set { Set(() => ShowLongLat, ref _showLongLat, value); }
        }

        private bool _showManeuvering;

        public bool ShowManeuvering
        {
            get { return _showManeuvering; }
            set { Set(() => ShowManeuvering, ref _showManeuvering, value); }
        }

        private string _locationLookupLabel;

        public string LocationLookupLabel
        {
            get { return _locationLookupLabel; }
            set
            {
                Set(() => LocationLookupLabel, ref _locationLookupLabel, value);
                // The label doubles as the switch for the free-text location name: any non-null
                // label shows the field, and null hides it. ShowHideLocationFields depends on this
                // when it resets the label to null.
                ShowLocationName = value != null;
            }
        }

        private AccidentSummaryViewModel _summaryDetail;

        public AccidentSummaryViewModel SummaryDetail
        {
            get { return _summaryDetail; }
            set { Set(() => SummaryDetail, ref _summaryDetail, value); }
        }

        private bool _isReadOnlyMode;

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            // Only a change to editable mode, with a summary present, checks that the stored ship
            // location id still exists in the current ShipsLocation list. Refresh switches to
            // read-only, so this check does not run while data reloads.
            set { if (Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value)) if (!IsReadOnlyMode && SummaryDetail != null) CheckShipLocationIdExistsOrNot(); }
        }

        private List<IncidentClassifications> _classificationLookup;

        public List<IncidentClassifications> ClassificationLookup
        {
            get { return _classificationLookup; }
            set { Set(() => ClassificationLookup, ref _classificationLookup, value); }
        }

        private IncidentClassifications _selectedClassification;

        public IncidentClassifications SelectedClassification
        {
            get { return _selectedClassification; }
            set { if (Set(() => SelectedClassification, ref _selectedClassification, value)) OnSelectedClassificationChanged(); }
        }

        private string _classificationDescription;

        public string ClassificationDescription
        {
            get { return _classificationDescription; }
            set { Set(() => ClassificationDescription, ref _classificationDescription, value); }
        }

        private List<Lookup> _actualSeverityLookup;

        public List<Lookup> ActualSeverityLookup
        {
            get { return _actualSeverityLookup; }
            set { Set(() => ActualSeverityLookup, ref _actualSeverityLookup, value); }
        }

        private Lookup _selectedActualSeverity;

        public Lookup SelectedActualSeverity
        {
            get { return _selectedActualSeverity; }
            set { if (Set(() => SelectedActualSeverity, ref _selectedActualSeverity, value)) OnSelectedActualSeverityChanged(); }
        }

        private Lookup _selectedInvestigator;

        public Lookup SelectedInvestigator
        {
            get { return _selectedInvestigator; }
            // Picking a rank from the list stores its id and clears any free-text rank name, so
            // the two ways of naming the investigator never both hold a value.
            set { if (Set(() => SelectedInvestigator, ref _selectedInvestigator, value)) OnSelectedInvestigatorChanged(); }
        }

        private string _crewRank;

        public string CrewRank
        {
            get { return _crewRank; }
            // Typing a free-text rank does the reverse: OnCrewRankChanged clears the rank id and
            // stores the typed text as the name.
            set { if (Set(() => CrewRank, ref _crewRank, value)) OnCrewRankChanged(); }
        }

        private List<Lookup> _crewRanks;

        public List<Lookup> CrewRanks
        {
            get { return _crewRanks; }
            set { Set(() => CrewRanks, ref _crewRanks, value); }
        }

        private List<IncidentPreviewViewModel> _childReports;

        public List<IncidentPreviewViewModel> ChildReports
        {
            get { return _childReports; }
            set { Set(() => ChildReports, ref _childReports, value); }
        }

        private bool _hasChildReports;

        /// <summary>
        /// Read-only. It is raised manually from GetChildReports and is only ever set to true
        /// there.
        /// </summary>
        public bool HasChildReports
        {
            get { return _hasChildReports; }
        }

        private string _parentReport;

        public string ParentReport
        {
            get { return _parentReport; }
            set { Set(() => ParentReport, ref _parentReport, value); }
        }

        private PortLookupControlViewModel _portLookupControl;

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }


        private VoyageLookupControlViewModel _voyageLookupControl;

        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set { Set(() => VoyageLookupControl, ref _voyageLookupControl, value); }
        }

        private CharterLookupViewModel _chartererLookup;

        public CharterLookupViewModel ChartererLookup
        {
            get { return _chartererLookup; }
            set { Set(() => ChartererLookup, ref _chartererLookup, value); }
        }

        private BaseScrollItem<CharterDetailLookupViewModel> _selectedCharterDetail;

        public BaseScrollItem<CharterDetailLookupViewModel> SelectedCharterDetail
        {
            get { return _selectedCharterDetail; }
            set { Set(() => SelectedCharterDetail, ref _selectedCharterDetail, value); }
        }

        private VoyageSearchResponseViewModel _selectedCruiseNo;

        public VoyageSearchResponseViewModel SelectedCruiseNo
        {
            get { return _selectedCruiseNo; }
            set { Set(() => SelectedCruiseNo, ref _selectedCruiseNo, value); }
        }

        private bool _isPassengerAccident;

        public bool IsPassengerAccident
        {
            get { return _isPassengerAccident; }
            set { Set(() => IsPassengerAccident, ref _isPassengerAccident, value); }
        }

        private bool _isHSEQCommentIncomplete;

        public bool IsHSEQCommentIncomplete
        {
            get { return _isHSEQCommentIncomplete; }
            set { Set(() => IsHSEQCommentIncomplete, ref _isHSEQCommentIncomplete, value); }
        }

        private bool _isFleetManagerCommentIncomplete;

        public bool IsFleetManagerCommentIncomplete
        {
            get { return _isFleetManagerCommentIncomplete; }
            set { Set(() => IsFleetManagerCommentIncomplete, ref _isFleetManagerCommentIncomplete, value); }
        }

        private string _shipLocationLabel;

        public string ShipLocationLabel
        {
            get { return _shipLocationLabel; }
            set { Set(() => ShipLocationLabel, ref _shipLocationLabel, value); }
        }

        private List<HazOccLookupDetail> _activityPerformedList;

        public List<HazOccLookupDetail> ActivityPerformedList
        {
            get { return _activityPerformedList; }
            set { Set(() => ActivityPerformedList, ref _activityPerformedList, value); }
        }

        private HazOccLookupDetail _selectedActivityPerformed;

        public HazOccLookupDetail SelectedActivityPerformed
        {
            get { return _selectedActivityPerformed; }
            set { if (Set(() => SelectedActivityPerformed, ref _selectedActivityPerformed, value)) OnSelectedActivityPerformedChanged(); }
        }

        private string _activityPerformedLabel;

        /// <summary>
        /// Fixed in the constructor from the report category; it never changes afterwards.
        /// </summary>
        public string ActivityPerformedLabel
        {
            get { return _activityPerformedLabel; }
        }

        private SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> _closureQuestions;

        public SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> ClosureQuestions
        {
            get { return _closureQuestions; }
            set { Set(() => ClosureQuestions, ref _closureQuestions, value); }
        }

        private bool _showClosureQuestions;

        /// <summary>
        /// Read-only flags set through backing fields in GetSummaryDetails, which raises the change
        /// notifications itself after each value is computed.
        /// </summary>
        public bool ShowClosureQuestions
        {
            get { return _showClosureQuestions; }
        }

        private SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> _linkWorkOrderHistoryList;

        public SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> LinkWorkOrderHistoryList
        {
            get { return _linkWorkOrderHistoryList; }
            set { Set(() => LinkWorkOrderHistoryList, ref _linkWorkOrderHistoryList, value); }
        }

        private int _linkWorkOrderHistoryCount;

        public int LinkWorkOrderHistoryCount
        {
            get { return _linkWorkOrderHistoryCount; }
            set { Set(() => LinkWorkOrderHistoryCount, ref _linkWorkOrderHistoryCount, value); }
        }

        private bool _isSingleApprovalClosureCommentIncomplete;

        public bool IsSingleApprovalClosureCommentIncomplete
        {
            get { return _isSingleApprovalClosureCommentIncomplete; }
            set { Set(() => IsSingleApprovalClosureCommentIncomplete, ref _isSingleApprovalClosureCommentIncomplete, value); }
        }

        private HazoccReportCompletedByUserDetailViewModel _singleApprovalClosureDetail;

        public HazoccReportCompletedByUserDetailViewModel SingleApprovalClosureDetail
        {
            get { return _singleApprovalClosureDetail; }
            set { Set(() => SingleApprovalClosureDetail, ref _singleApprovalClosureDetail, value); }
        }

        private HazoccReportCompletedByUserDetailViewModel _firstApprovalClosureDetail;

        public HazoccReportCompletedByUserDetailViewModel FirstApprovalClosureDetail
        {
            get { return _firstApprovalClosureDetail; }
            set { Set(() => FirstApprovalClosureDetail, ref _firstApprovalClosureDetail, value); }
        }

        private HazoccReportCompletedByUserDetailViewModel _secondApprovalClosureDetail;

        public HazoccReportCompletedByUserDetailViewModel SecondApprovalClosureDetail
        {
            get { return _secondApprovalClosureDetail; }
            set { Set(() => SecondApprovalClosureDetail, ref _secondApprovalClosureDetail, value); }
        }

        private bool _showClosureComments;

        public bool ShowClosureComments
        {
            get { return _showClosureComments; }
        }

        private bool _showAwaitingClosureComments;

        public bool ShowAwaitingClosureComments
        {
            get { return _showAwaitingClosureComments; }
        }

        #endregion

        #region Commands

        private RelayCommand _changeLocationCommand;

        public RelayCommand ChangeLocationCommand
        {
            // Commands are created lazily on first access and nulled in Cleanup. Access after
            // Cleanup would build a fresh command.
            get { return _changeLocationCommand ?? (_changeLocationCommand = new RelayCommand(ChangeLocation)); }
        }

        private RelayCommand<String> _navigateViewDescriptionCommentCommand;

        public RelayCommand<string> NavigateViewDescriptionCommentCommand
        {
            get { return _navigateViewDescriptionCommentCommand ?? (_navigateViewDescriptionCommentCommand = new RelayCommand<string>(NavigateViewDescriptionAndComment)); }
        }

        private RelayCommand _navigateEditFirstApproverCommentCommand;

        public RelayCommand NavigateEditFirstApproverCommentCommand
        {
            // CanEditFirstApproverComments depends on data loaded asynchronously, so
            // RaiseCommandChange re-queries it at the end of GetSummaryDetails.
            get { return _navigateEditFirstApproverCommentCommand ?? (_navigateEditFirstApproverCommentCommand = new RelayCommand(NavigateEditFirstApproverComments, CanEditFirstApproverComments)); }
        }

        private RelayCommand _navigateEditSecondApproverCommentCommand;

        public RelayCommand NavigateEditSecondApproverCommentCommand
        {
            get { return _navigateEditSecondApproverCommentCommand ?? (_navigateEditSecondApproverCommentCommand = new RelayCommand(NavigateEditSecondApproverComments, CanEditSecondApproverComments)); }
        }

        private RelayCommand _linkWorkOrderCommand;

        public RelayCommand LinkWorkOrderCommand
        {
            get { return _linkWorkOrderCommand ?? (_linkWorkOrderCommand = new RelayCommand(LinkedWorkOrder)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The order of steps matters. Validations are registered first, the report ids are copied
        /// out of parameter, and then Refresh starts the asynchronous load. Refresh returns before
        /// loading finishes, so the linked work orders are in place before any loaded data arrives.
        /// </summary>
        public AccSummaryViewModel(INavigationContext navigationContext, HazOccPreviewResponseViewModel parameter, string vesselName, bool isReadOnly, List<WorkOrderHistoryResponse> linkedWorkOrderHistoryList, bool isVesselInManagement)
            : base(navigationContext)
        {
            _vesselName = vesselName;
            CreateValidations();
            _parameter = parameter;
            _isVesselInManagement = isVesselInManagement;
            if (_parameter != null)
            {
                _incidentId = _parameter.Identifier;
                _reportTypeId = _parameter.TypeId;
                _vesselId = _parameter.VesselId;
                _reportStatusId = _parameter.StatusId;
                _referenceNumber = _parameter.ShipReferenceNumber;
                _type = _parameter.Type;
                _parentId = _parameter.ParentId;
                // The label depends on the report category: a category equal to the Other type
                // code gets "Crew Activity Performed", and every other category, including a null
                // parameter, gets "Activity Performed".
                _activityPerformedLabel = _parameter.CategoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.Other) ? "Crew Activity Performed" : "Activity Performed";
            }
            // Refresh, called next, sets read-only mode back to true.
            IsReadOnlyMode = isReadOnly;
            Refresh();
            InitLinkedWorkOrderHistory(linkedWorkOrderHistoryList);
        }

        /// <summary>
        /// Design-time constructor with a design navigation context. It loads nothing and only
        /// forces read-only mode when a designer is running.
        /// </summary>
        public AccSummaryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsReadOnlyMode = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Combines three checks. The first is the summary's own validation. The second requires at
        /// least one non-deleted linked work order when the summary marks the accident as related
        /// to a work order. The third is the base property validation. Without a summary only the
        /// base rules apply.
        /// </summary>
        public override bool Validate()
        {
            var result = true;
            if (_summaryDetail != null)
            {
                result = _summaryDetail.Validate();
                // The work order rule is checked only after the summary's own rules pass, so at
                // most one alert is shown. For example, with IreAccidentRelatedToWorkOrder true
                // and two links both marked IsDeleted, the Any test finds none and validation
                // fails.
                if (result && _summaryDetail.IreAccidentRelatedToWorkOrder.HasValue && _summaryDetail.IreAccidentRelatedToWorkOrder.Value && (LinkWorkOrderHistoryList == null || !LinkWorkOrderHistoryList.Any(x => !x.IsDeleted)))
                {
                    result = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please Link Work order");
                }
            }
            // base.Validate() is on the left of the &&, so it runs even when result is already
            // false. All property errors (charter, activity) are therefore raised together.
            return base.Validate() && result;
        }
       
        /// <summary>
        /// Builds the parent report lookup once. It is scoped to this vessel, starts twelve months
        /// before now and receives the current incident id, and it routes selections back into
        /// SelectedParent.
        /// </summary>
        private void InitialiseParentLookup()
        {
            if (ParentLookup == null)
            {
                ParentLookup = new HazOccControlViewModel(NavigationContext, _vesselId, DateTime.Now.AddMonths(-12), _incidentId, ParentLookup_SelectedItemChanged);
            }
        }

        private void ParentLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            SelectedParent = selectedItem;
        }

        /// <summary>
        /// Registers the property rules that base.Validate evaluates. The charter must be chosen
        /// only for passenger accidents, while an activity must always be chosen.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedCharterDetail, () => GetIsPassengerAccident() && SelectedCharterDetail == null ? "Charter no. cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedActivityPerformed, () => SelectedActivityPerformed == null ? "Crew activity performed cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Handler for the location side toggle. It drops the selected report location, reloads
        /// ReportLocations for the summary's current IsAshore value and clears the port selection,
        /// so no value from the previous side stays selected.
        /// </summary>
        private void ChangeLocation()
        {
            if (_summaryDetail != null)
            {
                SelectedReportLocation = null;
                SetReportLocations();
                PortLookupControl.SelectedItem = null;
            }
        }

        /// <summary>
        /// Reloads everything from scratch. It disposes the current summary and its derived
        /// location lists, then the parent lookup and selection, then starts GetSummaryDetails
        /// without awaiting it.
        /// </summary>
        public void Refresh()
        {
            CleanupSummaryDetails();

            CleanupParentLookup();
            CleanupSelectedParent();
            // Read-only is set before loading; the ship location check in the IsReadOnlyMode
            // setter only fires when switching to editable.
            IsReadOnlyMode = true;
            IsPassengerAccident = GetIsPassengerAccident();
            // The task is stored but never awaited, so Refresh returns immediately. Errors other
            // than cancellation surface on that unobserved task rather than to the caller.
            var update = GetSummaryDetails();

        }

        /// <summary>
        /// Main load sequence. Lookups complete first because SetSelectedLookupsData needs them.
        /// The summary, user and child reports then load together. Approver details and the lookup
        /// controls are built next because they read _summaryDetail. Last come the parent report
        /// and, when enabled, the closure questions. Cancellation stops the sequence early but
        /// still ends busy state, maps any loaded summary and refreshes command states.
        /// </summary>
        private async Task GetSummaryDetails()
        {
            AddIsBusy();
            try
            {
                // Any previous load's token is released before a new one is created, so an earlier
                // overlapping load can be cancelled when Refresh runs again.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                await GetLookups(cancelToken);
                await Task.WhenAll(
                    GetAccidentSummaryDetail(cancelToken),
                    GetCurrentUserAsync(),
                    GetChildReports(cancelToken)
                );
                // Must follow GetAccidentSummaryDetail, because it does nothing without
                // _summaryDetail and it fills the approver details that CanEdit... later compares
                // with _user.
                SetHazoccReportCompletedByUserDetail();
                InitPortLookupControl();
                InitVoyageLookupControl();
                InitialiseParentLookup();
                InitCharterLookupControl();
                // A fresh token is created for the parent report request after the first phase has
                // finished with the earlier one.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(
                    GetParentReportDetails(token)
                );

                // Closure questions are loaded only when the global setting is on and the incident
                // is closed or reopened; in every other case the section is hidden.
                if (VMService.ModuleService.GlobalSettings.VesselHazoccShowClosureQuestion &&
                    _parameter != null && _parameter.IncidentCommon != null &&
                    (_parameter.IncidentCommon.IsClosed || _parameter.IncidentCommon.IsReopened))
                {
                    var reportTypeId = _parameter != null ? _parameter.TypeId : null;
                    await GetClosureQuestionAnswers(reportTypeId);
                    _showClosureQuestions = ClosureQuestions != null && ClosureQuestions.Any();
                }
                else
                {
                    _showClosureQuestions = false;
                }

                RaisePropertyChanged(() => ShowClosureQuestions);

                // Closure comments show for every status except Open.
                _showClosureComments = _reportStatusId != EnumsHelper.GetKeyValue(HazOccReportStatus.Open);

                RaisePropertyChanged(() => ShowClosureComments);

                // For single approval, "awaiting" means no MSQ comment text yet. For two approvals
                // it means neither the MSQ nor the fleet manager comment date is set, so one dated
                // comment is enough to hide the message.
                if (SummaryDetail != null && _showClosureComments)
                {
                    if (SummaryDetail.IsSingleApprovalClosureComment)
                    {
                        _showAwaitingClosureComments = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
                    }
                    else if (SummaryDetail.IsTwoApprovalClosureComment)
                    {
                        _showAwaitingClosureComments = (!SummaryDetail.MsqCommentDate.HasValue && !SummaryDetail.FleetManagerCommentDate.HasValue);
                    }

                    RaisePropertyChanged(() => ShowAwaitingClosureComments);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs outside the try, so ids are still mapped onto whatever lookups loaded even if a
            // later step was cancelled.
            if (SummaryDetail != null)
            {
                SetSelectedLookupsData();
            }

            RaiseCommandChange();
        }

        /// <summary>
        /// Maps the ids stored in SummaryDetail onto the selected items. Classification, severity,
        /// investigator, report location and manoeuvre are written to backing fields with a manual
        /// notification, so their On...Changed handlers do not write back into the summary or clear
        /// InvestigateRankName. Activity is set through its property; its handler only re-stores
        /// the same id.
        /// </summary>
        private void SetSelectedLookupsData()
        {
            // A selection is made only when the stored id exists in the lookup, so an id missing
            // from the list leaves the previous selection and description unchanged instead of
            // clearing them.
            if (ClassificationLookup != null && !string.IsNullOrWhiteSpace(SummaryDetail.ClassificationId) && ClassificationLookup.Any(classification => classification.Identifier == SummaryDetail.ClassificationId))
            {
                _selectedClassification = ClassificationLookup.FirstOrDefault(x => x.Identifier == SummaryDetail.ClassificationId);
                RaisePropertyChanged(() => SelectedClassification);
                if (SelectedClassification != null)
                {
                    ClassificationDescription = SelectedClassification.LongDescription;
                }
            }

            if (ActualSeverityLookup != null && !string.IsNullOrWhiteSpace(SummaryDetail.ActualSeverityId) && ActualSeverityLookup.Any(severity => severity.Identifier == SummaryDetail.ActualSeverityId))
            {
                _selectedActualSeverity = ActualSeverityLookup.FirstOrDefault(severity => severity.Identifier == SummaryDetail.ActualSeverityId);
                RaisePropertyChanged(() => SelectedActualSeverity);
            }

            // If the stored rank id matches a crew rank, that rank's description is shown.
            // Otherwise the free-text InvestigateRankName is shown, so a rank id missing from
            // CrewRanks still displays when the report kept its name.
            if (CrewRanks != null && !string.IsNullOrWhiteSpace(SummaryDetail.InvestigateRank) && CrewRanks.Any(rank => rank.Identifier == SummaryDetail.InvestigateRank))
            {
                _selectedInvestigator = CrewRanks.FirstOrDefault(rank => rank.Identifier == SummaryDetail.InvestigateRank);
                if (_selectedInvestigator != null)
                {
                    _crewRank = _selectedInvestigator.Description;
                    RaisePropertyChanged(() => CrewRank);
                }
            }
            else if (!string.IsNullOrWhiteSpace(SummaryDetail.InvestigateRankName))
            {
                _crewRank = SummaryDetail.InvestigateRankName;
                RaisePropertyChanged(() => CrewRank);
            }
            // Raised in every case, so the view re-reads SelectedInvestigator even when only the
            // free-text rank was set.
            RaisePropertyChanged(() => SelectedInvestigator);

            // Must run before the report location lookup below, since it picks the ashore or
            // onboard list that the stored VesselLocationId is searched in.
            SetReportLocations();

            if (ActivityPerformedList != null && ActivityPerformedList.Any())
            {
                SelectedActivityPerformed = ActivityPerformedList.Find(activity => activity.Identifier == _summaryDetail.ActivityPerformedId);
            }

            if (ReportLocations != null && ReportLocations.Any())
            {
                // Find returns null when the id is not in the current side's list, which clears
                // the selection. ShowHideLocationFields then shows or hides sections without
                // UpdateLocationFields, so loading never erases stored port or position data.
                _selectedReportLocation = ReportLocations.Find(location => location.Identifier == _summaryDetail.VesselLocationId);
                RaisePropertyChanged(() => SelectedReportLocation);
                ShowHideLocationFields();
            }

            if (ManoeuvringOptions != null && ManoeuvringOptions.Any())
            {
                _selectedManoeuvre = ManoeuvringOptions.Find(option => option.Identifier == _summaryDetail.ManoeuvringId);
                RaisePropertyChanged(() => SelectedManoeuvre);
            }

            // Fills ShipsLocation for the current side before the stored ShipLocationId is looked
            // up in it.
            ChangeShipLocation();

            if (_shipLocationDetail != null && _shipLocationDetail.Any())
            {
                _selectedShipLocation = _shipsLocation.Find(location => location.Identifier == _summaryDetail.ShipLocationId);
                RaisePropertyChanged(() => SelectedShipLocation);
            }

            // Runs once after the ship location is restored, so that an "other" location keeps its
            // free-text field visible on load.
            UpdateIsShipLocationOthersVisibility();
        }

        /// <summary>
        /// Builds the port lookup once, after the summary exists. It is seeded with the summary's
        /// port when PortId is not blank, so the stored port shows as selected.
        /// </summary>
        private void InitPortLookupControl()
        {
            if (_portLookupControl == null && _summaryDetail != null)
            {
                PortLookupControl = new PortLookupControlViewModel(
                    NavigationContext,
                    _summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.PortId) ?
                            new PortLookupWrapper(new PortDetail { PortIdentifier = _summaryDetail.PortId, PortName = _summaryDetail.PortName, CountryCode = _summaryDetail.CountryId }) : null,
                    _parameter.VesselId,
                    PortLookupControl_SelectedItemChanged
                );
            }
        }

        /// <summary>
        /// The voyage lookup exists only for passenger accidents. It is scoped to the summary's
        /// vessel and pre-selected from CruiseId when one is stored.
        /// </summary>
        private void InitVoyageLookupControl()
        {
            if (GetIsPassengerAccident() && _voyageLookupControl == null && _summaryDetail != null)
            {
                VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, SelectedCruiseChanged);
                VoyageLookupControl.VesselId = _summaryDetail.VesselId;

                if (!string.IsNullOrWhiteSpace(_summaryDetail.CruiseId))
                {
                    VoyageLookupControl.UpdateSelectionFromId(_summaryDetail.CruiseId);
                }
            }
        }

        /// <summary>
        /// Creates the charter lookup once. It then rebuilds the selected charter item from the
        /// charter fields stored in the summary, so the lookup shows the saved charter without
        /// searching for it.
        /// </summary>
        private void InitCharterLookupControl()
        {
            if (ChartererLookup == null)
            {
                ChartererLookup = new CharterLookupViewModel(NavigationContext, SelectedCharterDetailsChange, _vesselId);
            }
            if (SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.ChtId))
            {
                var selectedCharter = new BaseScrollItem<CharterDetailLookupViewModel>(new CharterDetailLookupViewModel(new CharterDetailLookup()
                {
                    CharterType = SummaryDetail.CharterType,
                    CharterVessel = SummaryDetail.CharterVessel,
                    CharterVoyage = SummaryDetail.CharterVoyage,
                    PassengerCount = Convert.ToInt32(SummaryDetail.PaxNumber),
                    CoyId = SummaryDetail.CoyId,
                    CharterId = SummaryDetail.ChtId,
                    CharterNumber = SummaryDetail.CharterNumber,
                    CharterRefNumber = SummaryDetail.CharterRefNumber
                }, NavigationContext));

                if (selectedCharter != null && selectedCharter.Entity != null)
                {
                    SelectedCharterDetail = selectedCharter;
                    ChartererLookup.SelectedItem = selectedCharter;
                }

                // Seeding the saved charter is not a user edit, so any dirty flag on the summary
                // is cleared after the selection is set.
                if (SummaryDetail.IsDirty)
                {
                    SummaryDetail.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Callback from the charter lookup. It copies all eight charter fields from the chosen
        /// entity, or nulls all eight when the selection or its entity is null, so the summary
        /// never holds a mix of two charters.
        /// </summary>
        private void SelectedCharterDetailsChange(BaseScrollItem<CharterDetailLookupViewModel> charterDetails)
        {
            SelectedCharterDetail = charterDetails;

            if (_summaryDetail != null)
            {
                if (SelectedCharterDetail != null && SelectedCharterDetail.Entity != null)
                {
                    _summaryDetail.ChtId = SelectedCharterDetail.Entity.CharterId;
                    _summaryDetail.CharterNumber = SelectedCharterDetail.Entity.CharterNumber;
                    _summaryDetail.CharterType = SelectedCharterDetail.Entity.CharterType;
                    _summaryDetail.CoyId = SelectedCharterDetail.Entity.CoyId;
                    _summaryDetail.CharterVessel = SelectedCharterDetail.Entity.CharterVessel;
                    _summaryDetail.CharterVoyage = SelectedCharterDetail.Entity.CharterVoyage;
                    _summaryDetail.PaxNumber = SelectedCharterDetail.Entity.PassengerCount;
                    _summaryDetail.CharterRefNumber = SelectedCharterDetail.Entity.CharterRefNumber;
                }
                else
                {
                    _summaryDetail.ChtId = null;
                    _summaryDetail.CharterNumber = null;
                    _summaryDetail.CharterType = null;
                    _summaryDetail.CoyId = null;
                    _summaryDetail.CharterVessel = null;
                    _summaryDetail.CharterVoyage = null;
                    _summaryDetail.PaxNumber = null;
                    _summaryDetail.CharterRefNumber = null;
                }
            }
        }

        /// <summary>
        /// Stores the chosen voyage's id in the summary, or null when the selection or its entity
        /// is cleared.
        /// </summary>
        private void SelectedCruiseChanged(VoyageSearchResponseViewModel selectedCruise)
        {
            SelectedCruiseNo = selectedCruise;
            if (_summaryDetail != null)
            {
                _summaryDetail.CruiseId = selectedCruise != null && selectedCruise.Entity != null ? selectedCruise.Entity.VoyageId : null;
            }
        }

        private void PortLookupControl_SelectedItemChanged(PortLookupWrapper selectedItem)
        {
            // A null selection leaves the stored port untouched. Clearing the port values happens
            // in UpdateLocationFields when the port section is hidden.
            if (selectedItem != null && _summaryDetail != null)
            {
                _summaryDetail.PortId = selectedItem.Entity.PortIdentifier;
                _summaryDetail.PortName = selectedItem.Entity.PortName;
                _summaryDetail.CountryId = selectedItem.Entity.CountryCode;
            }
        }

        /// <summary>
        /// Direction lists are fixed. The other lookups load in parallel and each swallows
        /// cancellation itself, so one failed lookup leaves its list null without stopping the
        /// rest.
        /// </summary>
        private async Task GetLookups(CancellationToken token)
        {
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };

            await Task.WhenAll(
                GetClassificationLookup(token),
                GetActualSeverityLookup(token),
                GetCrewRanks(token),
                GetHazoccLookupDetail(token),
                GetActivityPerformedListAsync(token)
            );
        }

        /// <summary>
        /// Fetches several location and manoeuvre lookups in one request, then splits the result by
        /// LookupCode into the onboard, ashore, ship location and manoeuvring lists. A list with no
        /// matching entries keeps its earlier value.
        /// </summary>
        private async Task GetHazoccLookupDetail(CancellationToken token)
        {
            List<HazOccLookupDetail> hazOccLookupValues = null;
            // Onboard and ashore codes depend on whether this is a passenger accident, but the
            // ship location code depends on whether the vessel is a passenger vessel. A passenger
            // vessel with a crew accident therefore uses cruise ship locations with standard
            // onboard and ashore locations.
            string onBoardCode = GetIsPassengerAccident() ? EnumsHelper.GetKeyValue(HazOccStatCodes.CruiseOnboardAccidentLocation) : EnumsHelper.GetKeyValue(HazOccStatCodes.OnboardLocation);
            string ashoreCode = GetIsPassengerAccident() ? EnumsHelper.GetKeyValue(HazOccStatCodes.CruiseAshoreAccidentLocation) : EnumsHelper.GetKeyValue(HazOccStatCodes.AshoreLocation);
            string shipLocationCode = GetIsPassengerVessel() ? EnumsHelper.GetKeyValue(HazOccStatCodes.CruiseShipLocation) : EnumsHelper.GetKeyValue(HazOccStatCodes.ShipLocation);
            HazOccStatLookupRequest request = new HazOccStatLookupRequest
            {
                HazoccLookupCodeValues = new List<string>
                {
                    onBoardCode,
                    ashoreCode,
                    shipLocationCode,
                    EnumsHelper.GetKeyValue(HazOccStatCodes.ManoeuvringOption)
                }
            };

            try
            {
                hazOccLookupValues = await VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            // On cancellation hazOccLookupValues stays null and nothing is assigned.
            if (hazOccLookupValues != null && hazOccLookupValues.Any())
            {
                if (hazOccLookupValues != null && hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.CrewActivityPerformed)))
                {
                    ActivityPerformedList = hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.CrewActivityPerformed)).ToList();
                }

                if (hazOccLookupValues != null && hazOccLookupValues.Any(x => x.LookupCode == onBoardCode))
                {
                    _onBoardLocations = hazOccLookupValues.Where(x => x.LookupCode == onBoardCode).ToList();
                }

                if (hazOccLookupValues != null && hazOccLookupValues.Any(x => x.LookupCode == ashoreCode))
                {
                    _ashoreLocations = hazOccLookupValues.Where(x => x.LookupCode == ashoreCode).ToList();
                }

                if (hazOccLookupValues != null && hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.ManoeuvringOption)))
                {
                    ManoeuvringOptions = hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.ManoeuvringOption)).ToList();
                }

                if (hazOccLookupValues != null && hazOccLookupValues.Any(x => x.LookupCode == shipLocationCode))
                {
                    _shipLocationDetail = hazOccLookupValues.Where(x => x.LookupCode == (shipLocationCode)).ToList();
                }
            }
        }

        /// <summary>
        /// Loads the activity list for the report's category and sorts it by description. Busy
        /// state is held only for the request itself.
        /// </summary>
        private async Task GetActivityPerformedListAsync(CancellationToken token)
        {
            List<HazOccLookupDetail> stats = null;

            HazOccStatLookupRequest request = new HazOccStatLookupRequest
            {
                HazoccLookupCodeValues = new List<string> { EnumsHelper.GetKeyValue(HazOccStatCodes.CrewActivityPerformed) },
                ReportTypeId = _parameter != null ? _parameter.CategoryId : null
            };

            AddIsBusy();
            try
            {
                stats = await VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (stats != null && stats.Any())
            {
                ActivityPerformedList = stats.OrderBy(x => x.Description).ToList();
            }
        }

        /// <summary>
        /// False whenever the parameter or its IncidentCommon is missing; several lookups and
        /// validations depend on this result.
        /// </summary>
        private bool GetIsPassengerAccident()
        {
            return _parameter != null && _parameter.IncidentCommon != null && _parameter.IncidentCommon.IsPassengerAccident;
        }

        private async Task GetClassificationLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Without a category the request is skipped and ClassificationLookup keeps its
                // current value.
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.CategoryId))
                {
                    HazoccClassificationsRequest request = new HazoccClassificationsRequest
                    {
                        ReportTypeId = _parameter.CategoryId
                    };

                    ClassificationLookup = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetActualSeverityLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The false argument is passed through unchanged to the severity lookup service.
                ActualSeverityLookup = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Crew ranks are scoped to this vessel; the matching in SetSelectedLookupsData uses them
        /// as the investigator list.
        /// </summary>
        private async Task GetCrewRanks(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                CrewRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Looks up the parent report only when the summary names one. The result feeds the display
        /// of SelectedParent.
        /// </summary>
        private async Task GetParentReportDetails(CancellationToken token)
        {
            AddIsBusy();
            IncidentPreview inc = null;
            try
            {
                if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.ParentReportId))
                {
                    inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(_summaryDetail.ParentReportId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (inc != null)
            {
                // Only the reference number and type are copied into a minimal preview for
                // display. The backing field is set so that OnSelectedParentChanged does not
                // replace ParentReportId with this preview's ReportID.
                _selectedParent = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview() { ShipReferenceNumber = inc.ShipReferenceNumber, Type = inc.Type}));
                RaisePropertyChanged(() => SelectedParent);
            }
        }

        /// <summary>
        /// Loads the summary for _incidentId. When there is no id, the request is cancelled or
        /// nothing is returned, an empty AccidentSummaryViewModel is created instead, so later
        /// steps always have a SummaryDetail.
        /// </summary>
        private async Task GetAccidentSummaryDetail(CancellationToken cancelToken)
        {
            AccidentSummary result = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    result = await VMService.DataService.VesselHazoccService.GetAccidentSummary(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                SummaryDetail = new AccidentSummaryViewModel(result, NavigationContext);
            }
            else
            {
                SummaryDetail = new AccidentSummaryViewModel(NavigationContext);
            }

            // The report type and workflow are pushed into the summary before
            // IsClosureCommentVisible is read below, since SetClosureComments runs first.
            SummaryDetail.ParentReportTypeId = _reportTypeId;
            SummaryDetail.SetClosureComments(_parameter != null ? _parameter.ApplicableWorkflowDetail : null);

            // With visible closure comments, only the single MSQ comment is checked. Otherwise
            // HSEQ and fleet manager comments count as incomplete only for a Closed report, only
            // when that comment's date is missing, and only when severity is not NonReportable.
            if (SummaryDetail.IsClosureCommentVisible)
            {
                IsSingleApprovalClosureCommentIncomplete = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
            }
            else
            {
                IsHSEQCommentIncomplete = (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed) && !SummaryDetail.MsqCommentDate.HasValue && SummaryDetail.ActualSeverityId != EnumsHelper.GetKeyValue(HazOccReportSeverity.NonReportable));
                IsFleetManagerCommentIncomplete = (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed) && !SummaryDetail.FleetManagerCommentDate.HasValue && SummaryDetail.ActualSeverityId != EnumsHelper.GetKeyValue(HazOccReportSeverity.NonReportable));
            }

            // Event wiring for the new summary. CleanupSummaryDetails removes the location,
            // property change and save handlers before the summary is disposed.
            SummaryDetail.OnChangeLocation += ChangeShipLocation;
            SummaryDetail.ClearLinkWorkOrderHistoryList += ClearLinkWorkOrderHistoryList;
            SummaryDetail.PropertyChanged += SummaryDetail_PropertyChanged;
            SummaryDetail.SaveExecuted += SummaryDetail_SaveExecuted;
        }

        /// <summary>
        /// Filters the full ship location list to the side the summary is on and sets the matching
        /// label. When the full list is empty, ShipsLocation and the label keep their previous
        /// values. It is also the summary's OnChangeLocation handler.
        /// </summary>
        private void ChangeShipLocation()
        {
            if (SummaryDetail != null)
            {
                if (!SummaryDetail.IsAshore && _shipLocationDetail != null && _shipLocationDetail.Any())
                {
                    // Entries are matched by comparing IadAddit with the ChangeLocationEnum
                    // description text, so the lookup data must carry exactly those descriptions.
                    ShipsLocation = _shipLocationDetail.Where(x => x.IadAddit == EnumsHelper.GetDescription(ChangeLocationEnum.OnBoard)).ToList();
                    ShipLocationLabel = "Location Onboard";
                }
                else if (SummaryDetail.IsAshore && _shipLocationDetail != null && _shipLocationDetail.Any())
                {
                    ShipsLocation = _shipLocationDetail.Where(x => x.IadAddit == EnumsHelper.GetDescription(ChangeLocationEnum.Ashore)).ToList();
                    ShipLocationLabel = "Location Ashore";
                }
            }
        }

        private void SummaryDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            RaiseSaveExecuted();
        }

        /// <summary>
        /// Every property change on the summary is forwarded as a single parameterless
        /// notification; the property name is not passed on.
        /// </summary>
        private void SummaryDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseOnPropertyChanged();
        }

        /// <summary>
        /// When a ship location id stored on the entity is not in the current list, for example
        /// after the side changed, it is cleared directly on the entity.
        /// </summary>
        private void CheckShipLocationIdExistsOrNot()
        {
            if (ShipsLocation != null && SummaryDetail.Entity != null && !ShipsLocation.Any(x => x.Identifier == SummaryDetail.ShipLocationId))
            {
                SummaryDetail.Entity.ShipLocationId = null;
            }
        }

        private async Task GetChildReports(CancellationToken token)
        {
            List<IncidentPreview> children = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (children != null && children.Any())
            {
                ChildReports = children.Select(child => new IncidentPreviewViewModel(child, NavigationContext)).ToList();
                _hasChildReports = true;
                RaisePropertyChanged(() => HasChildReports);
            }
        }

        /// <summary>
        /// Chooses the location list by the summary's side. The returned list is the same instance
        /// as _ashoreLocations or _onBoardLocations.
        /// </summary>
        private void SetReportLocations()
        {
            if (_summaryDetail != null)
            {
                ReportLocations = _summaryDetail.IsAshore ? _ashoreLocations : _onBoardLocations;
            }
        }

        private void RaiseOnPropertyChanged()
        {
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Clearing the classification changes nothing, so a previously stored classification and
        /// description remain.
        /// </summary>
        private void OnSelectedClassificationChanged()
        {
            if (_selectedClassification != null)
            {
                ClassificationDescription = _selectedClassification.LongDescription;
                if (_summaryDetail != null)
                {
                    _summaryDetail.ClassificationId = _selectedClassification.Identifier;
                    _summaryDetail.Classification = _selectedClassification.Description;
                }
            }
        }

        private bool GetIsPassengerVessel()
        {
            return _parameter != null && _parameter.IncidentCommon != null && _parameter.IncidentCommon.IsPassengerVessel;
        }

        /// <summary>
        /// Stores the selected parent's ReportID, or null when the selection or its entity is
        /// cleared.
        /// </summary>
        private void OnSelectedParentChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.ParentReportId = _selectedParent != null && _selectedParent.Entity != null ? _selectedParent.Entity.ReportID : null;
            }
        }

        /// <summary>
        /// Only non-null selections are stored; clearing the activity leaves the previous id in the
        /// summary, while validation still flags the empty selection.
        /// </summary>
        private void OnSelectedActivityPerformedChanged()
        {
            if (_summaryDetail != null && _selectedActivityPerformed != null)
            {
                _summaryDetail.ActivityPerformedId = _selectedActivityPerformed.Identifier;
            }
        }
        /// <summary>
        /// Selecting a listed rank clears the free-text name and updates the displayed text through
        /// the backing field. Going through the CrewRank property would run OnCrewRankChanged and
        /// null the rank id again.
        /// </summary>
        private void OnSelectedInvestigatorChanged()
        {
            if (_summaryDetail != null && _selectedInvestigator != null)
            {
                _summaryDetail.InvestigateRank = _selectedInvestigator.Identifier;
                _summaryDetail.InvestigateRankName = null;
                _crewRank = _selectedInvestigator.Description;
                RaisePropertyChanged(() => CrewRank);
            }
        }

        /// <summary>
        /// Stores the new location id, then recomputes which sections are visible and clears the
        /// data of hidden sections. This order matters, because UpdateLocationFields reads the
        /// flags ShowHideLocationFields sets.
        /// </summary>
        private void OnSelectedReportLocationChanged()
        {
            if (_selectedReportLocation != null && _summaryDetail != null)
            {
                _summaryDetail.VesselLocationId = _selectedReportLocation.Identifier;
            }
            ShowHideLocationFields();
            UpdateLocationFields();
        }

        /// <summary>
        /// Every flag is reset first, so each location id starts from a blank state. A null or
        /// unrecognised id leaves all sections hidden.
        /// </summary>
        private void ShowHideLocationFields()
        {
            ShowPort = false;
            ShowManeuvering = false;
            ShowLocationName = false;
            ShowLongLat = false;
            LocationLookupLabel = null;

            if (_selectedReportLocation == null)
            {
                return;
            }

            string locationId = _selectedReportLocation.Identifier;

            // Each branch turns on only its own sections. For example, River sets ShowLongLat and
            // the label "Rivername"; through the label setter it also shows the location name
            // field, while port and manoeuvring stay hidden.
            if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Port) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruisePort))
            {
                ShowPort = true;
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Yard))
            {
                LocationLookupLabel = "Yard Name";
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Other) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruiseOther))
            {
                LocationLookupLabel = "Specify";
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.AtSea) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruiseAtSea))
            {
                ShowLongLat = true;
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Manoeuvring) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruiseManoeuvring))
            {
                // Manoeuvring is the only case that shows two sections, port and manoeuvre option.
                ShowPort = true;
                ShowManeuvering = true;
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.River) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruiseRiver))
            {
                ShowLongLat = true;
                LocationLookupLabel = "Rivername";
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Canal) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruiseCanal))
            {
                LocationLookupLabel = "Canal Name";
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.DryDock))
            {
                LocationLookupLabel = "Yard Name";
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.OffshoreInstallation))
            {
                LocationLookupLabel = "Installation Name/Ref";
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Anchorage) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruiseAnchorage))
            {
                ShowLongLat = true;
            }
            else if (locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.OtherLocation) || locationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.CruiseOtherLocation))
            {
                LocationLookupLabel = "Specify";
            }
        }

        /// <summary>
        /// Clears the stored values of every section that is now hidden, so a report never saves
        /// data from a location type it no longer uses. For example, switching from At Sea to Port
        /// nulls all six latitude and longitude fields and the location name.
        /// </summary>
        private void UpdateLocationFields()
        {
            // Goes through the backing field so OnSelectedManoeuvreChanged is not triggered; the
            // summary's ManoeuvringId is cleared on the entity below instead.
            if (!ShowManeuvering && SelectedManoeuvre != null)
            {
                _selectedManoeuvre = null;
                RaisePropertyChanged(() => SelectedManoeuvre);
            }
            if (_summaryDetail != null)
            {
                if (!ShowPort)
                {
                    _summaryDetail.Entity.PortId = null;
                    _summaryDetail.Entity.PortName = null;
                    _summaryDetail.Entity.DockName = null;
                }
                if (!ShowLongLat)
                {
                    _summaryDetail.Entity.LatitudeDegrees = null;
                    _summaryDetail.Entity.LatitudeInd = null;
                    _summaryDetail.Entity.LatitudeMin = null;
                    _summaryDetail.Entity.LongDegrees = null;
                    _summaryDetail.Entity.LongMin = null;
                    _summaryDetail.Entity.LongInd = null;
                }
                if (!ShowManeuvering)
                {
                    _summaryDetail.Entity.ManoeuvringId = null;
                }
                // A null label means no location name field is visible.
                if (LocationLookupLabel == null)
                {
                    _summaryDetail.Entity.LocationName = null;
                }
            }
        }

        /// <summary>
        /// Unlike most handlers this one also stores null, so clearing the manoeuvre clears the
        /// summary's ManoeuvringId.
        /// </summary>
        private void OnSelectedManoeuvreChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.ManoeuvringId = _selectedManoeuvre != null ? _selectedManoeuvre.Identifier : null;
            }
        }

        /// <summary>
        /// Clearing the selection keeps the stored id but still hides the other-location field.
        /// </summary>
        private void OnSelectedShipLocationChanged()
        {
            if (_summaryDetail != null && _selectedShipLocation != null)
            {
                _summaryDetail.ShipLocationId = _selectedShipLocation.Identifier;
            }
            UpdateIsShipLocationOthersVisibility();
        }

        private void UpdateIsShipLocationOthersVisibility()
        {
            if (_summaryDetail != null)
            {
                // The free-text field appears only for the "other ship location" code or the
                // cruise deck or other location code.
                _summaryDetail.ShowOtherShipLocation = _selectedShipLocation != null && (_selectedShipLocation.Identifier == EnumsHelper.GetKeyValue(HazOccStatCodes.OtherShipLocation) || _selectedShipLocation.Identifier == EnumsHelper.GetKeyValue(HazOccStatCodes.CruiseDeckOrOtherLocation));
                // Hiding the field also removes its text, so a stale description is not saved with
                // an ordinary location.
                if (!_summaryDetail.ShowOtherShipLocation && !string.IsNullOrWhiteSpace(_summaryDetail.OtherShipLocation))
                {
                    _summaryDetail.OtherShipLocation = null;
                }
            }
        }

        /// <summary>
        /// A typed rank replaces any listed rank: the id is cleared and the text is stored as the
        /// rank name.
        /// </summary>
        private void OnCrewRankChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.InvestigateRank = null;
                _summaryDetail.InvestigateRankName = _crewRank;
            }
        }

        private void OnSelectedActualSeverityChanged()
        {
            if (_summaryDetail != null && _selectedActualSeverity != null)
            {
                _summaryDetail.ActualSeverityId = _selectedActualSeverity.Identifier;
            }
        }

        /// <summary>
        /// Saves only when Validate passes. Completion is reported through SummaryDetail's
        /// SaveExecuted event, which RaiseSaveExecuted forwards.
        /// </summary>
        public async Task Save()
        {
            if (Validate())
            {

                AddIsBusy();
                try
                {
                    await SummaryDetail.Save();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void RaiseSaveExecuted()
        {
            if (SaveExecuted != null)
            {
                SaveExecuted();
            }
        }

        /// <summary>
        /// The command parameter chooses which text opens in the popup: "Description", "Closure
        /// Comment", "FirstApprovalClosureComment" or "SecondApprovalClosureComment". An unknown
        /// key or blank text opens nothing.
        /// </summary>
        private void NavigateViewDescriptionAndComment(string parameter)
        {
            if (!string.IsNullOrWhiteSpace(parameter) && SummaryDetail != null)
            {
                string heading = null;
                string comment = null;

                if (parameter == "Description" && !string.IsNullOrWhiteSpace(SummaryDetail.Description))
                {
                    heading = "Description";
                    comment = SummaryDetail.Description;
                }
                else if (parameter == "Closure Comment" && !string.IsNullOrWhiteSpace(SummaryDetail.ClosureComments))
                {
                    heading = "Closure Comment";
                    comment = SummaryDetail.ClosureComments;
                }
                else if (parameter == "FirstApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment))
                {
                    heading = "Closure Comment";
                    comment = SummaryDetail.FirstApprovalClosureComment;
                }
                else if (parameter == "SecondApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment))
                {
                    heading = "Closure Comment";
                    comment = SummaryDetail.SecondApprovalClosureComment;
                }

                // All three closure keys share the heading "Closure Comment"; only the text
                // differs.
                if (!string.IsNullOrWhiteSpace(heading) && !string.IsNullOrWhiteSpace(comment))
                {
                    VMService.ModuleNavigationService.HazOcs.NavigateViewDescriptionAndCommentView(NavigationContext, new HazOcsParameter() { PopupTitle = heading, Value = comment, VesselId = _vesselId, ReferenceNumber = _referenceNumber, Type = _type, ReportId = SummaryDetail != null ? SummaryDetail.ImrId : null });
                }
            }
        }

        /// <summary>
        /// Loads the user for the role checks in CanEdit...; on cancellation _user stays null and
        /// both edit commands stay disabled.
        /// </summary>
        private async Task GetCurrentUserAsync()
        {
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Wraps the work orders handed to the constructor. The collection is only created when the
        /// input has items, so it stays null for an empty list until LinkWorkOrderList adds one.
        /// </summary>
        private void InitLinkedWorkOrderHistory(List<WorkOrderHistoryResponse> LinkedWorkOrderHistoryList)
        {
            if (LinkedWorkOrderHistoryList != null && LinkedWorkOrderHistoryList.Any())
            {
                LinkWorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel>();

                // Each item calls SetLinkedCount when it changes, so marking one as deleted
                // updates the visible count.
                LinkedWorkOrderHistoryList.ForEach(x => LinkWorkOrderHistoryList.Add(new WorkOrderHistoryResponseViewModel(x, NavigationContext, true, _vesselId, _vesselName) { OnExternalRaiseChange = SetLinkedCount }));

                SetLinkedCount();
            }
        }

        /// <summary>
        /// Editing is allowed only when the vessel is in management, a first approver comment
        /// exists, the current user's primary role matches that approver's role, and the report is
        /// Open or Closed.
        /// </summary>
        private bool CanEditFirstApproverComments()
        {
            return (_isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment) &&
                FirstApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null && FirstApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId &&
                (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open) || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed)));
        }

        /// <summary>
        /// Opens the manager comment editor with the first approver's comment. RefereshSummaryTab
        /// is passed as the callback, so the tab reloads after the edit.
        /// </summary>
        private void NavigateEditFirstApproverComments()
        {
            if (SummaryDetail != null)
            {
                HazOcsParameter hazOcsParameter = new HazOcsParameter()
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = RefereshSummaryTab,
                };

                // The comment goes back under whichever column it was read from, as recorded by
                // SetHazoccReportCompletedByUserDetail.
                if (_isFirstApproverCommentInMsqColumn)
                {
                    hazOcsParameter.HseqManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }
                else
                {
                    hazOcsParameter.FleetManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }

                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, hazOcsParameter);
            }
        }

        /// <summary>
        /// Same rule as the first approver check, applied to the second approver's comment and
        /// role.
        /// </summary>
        private bool CanEditSecondApproverComments()
        {
            return (_isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment) &&
              SecondApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null && SecondApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId &&
              (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open) || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed)));
        }

        private void NavigateEditSecondApproverComments()
        {
            if (SummaryDetail != null)
            {
                HazOcsParameter hazOcsParameter = new HazOcsParameter()
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = RefereshSummaryTab,
                };
                if (_isSecondApproverCommentInMsqColumn)
                {
                    hazOcsParameter.HseqManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }
                else
                {
                    hazOcsParameter.FleetManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }

                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, hazOcsParameter);
            }
        }

        /// <summary>
        /// Asks both edit commands to re-query CanExecute once the user, approver details and
        /// comments have loaded.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (NavigateEditSecondApproverCommentCommand != null)
                NavigateEditSecondApproverCommentCommand.RaiseCanExecuteChanged();

            if (NavigateEditFirstApproverCommentCommand != null)
                NavigateEditFirstApproverCommentCommand.RaiseCanExecuteChanged();
        }

        private void RefereshSummaryTab(object obj)
        {
            Refresh();
        }

        /// <summary>
        /// Loads the closure question answers for this incident and report type. The result becomes
        /// a numbered collection, and each item has its own radio button group.
        /// </summary>
        private async Task GetClosureQuestionAnswers(string reportTypeId)
        {
            AddIsBusy();
            // A new CancellationToken is never cancelled, so this request is not tied to the token
            // released or created in GetSummaryDetails.
            CancellationToken token = new CancellationToken();
            HazoccAttributeDetailRequest request = new HazoccAttributeDetailRequest
            {
                ImrId = _incidentId,
                ReportTypeId = reportTypeId,
                HazoccLookupAttribute = new List<string>
                {
                    EnumsHelper.GetKeyValue(HazOccStatCodes.ClosureQuestion)
                }
            };

            List<HazoccAttributeDetail> attributes = null;
            try
            {
                attributes = await VMService.DataService.VesselHazoccService.GetHazoccAttributeValues(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (attributes != null && attributes.Any())
            {
                // Numbering starts at 1. The counter is incremented inside the Select projection,
                // so three answers get indices 1, 2 and 3 and group names ending in 1, 2 and 3,
                // keeping each question's radio buttons separate.
                var srNo = 0;
                ClosureQuestions = new SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel>(NavigationContext,
                    attributes.Select(x =>
                    {
                        var item = new HazoccClosureQuestionDetailViewModel(x, NavigationContext) { Index = ++srNo };
                        item.RadioButtonGroupName = "AccidentSummaryClosureQuestion" + srNo;
                        return item;
                    })
                );
            }
        }

        /// <summary>
        /// Opens the work order picker with the parameters built below; the chosen item comes back
        /// through LinkWorkOrderList.
        /// </summary>
        private void LinkedWorkOrder()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkWorkOrderHistoryDialog(NavigationContext, GetWorkOrderParameters());
        }

        private CommonViewNavigationParameter GetWorkOrderParameters()
        {
            // Only non-deleted ids are passed as existing links, or null when nothing is linked.
            // Single selection is used, and the dialog does not save on its own.
            return new CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                ExistingIds = _linkWorkOrderHistoryList != null && _linkWorkOrderHistoryList.Any() ? _linkWorkOrderHistoryList.Where(x => !x.IsDeleted).Select(x => x.WorkOrderHistoryId).ToList() : null,
                OnDataSaveAction = LinkWorkOrderList,
                IsMultiSelect = false,
                IsFinalSave = false
            };
        }

        /// <summary>
        /// Callback from the work order picker. Any other object type is ignored. A chosen order is
        /// wrapped and appended, then the collection and this view model are marked dirty, the
        /// count is recomputed and the owner is notified.
        /// </summary>
        private void LinkWorkOrderList(object obj)
        {
            if (obj != null && obj is WorkOrderHistoryResponse)
            {
                var selectedWorkOrderHistory = (WorkOrderHistoryResponse)obj;

                if (selectedWorkOrderHistory != null)
                {
                    if (LinkWorkOrderHistoryList == null)
                    {
                        LinkWorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel>();
                    }

                    var workOrder = new WorkOrderHistoryResponseViewModel(selectedWorkOrderHistory, NavigationContext, true, _vesselId, _vesselName) { OnExternalRaiseChange = SetLinkedCount };

                    LinkWorkOrderHistoryList.Add(workOrder);

                    // Both dirty flags are set so that the change registers at the collection and
                    // at this view model.
                    LinkWorkOrderHistoryList.AddIsDirty();
                    AddIsDirty();
                }

                RaisePropertyChanged(() => LinkWorkOrderHistoryList);

                SetLinkedCount();
                RaiseOnPropertyChanged();
            }
        }

        /// <summary>
        /// Soft delete: items are only marked IsDeleted, so the count, ExistingIds and the Validate
        /// rule treat the list as empty while the entries stay in it.
        /// </summary>
        private void ClearLinkWorkOrderHistoryList()
        {
            if (LinkWorkOrderHistoryList != null && LinkWorkOrderHistoryList.Any())
            {
                LinkWorkOrderHistoryList.ForEach(x => x.IsDeleted = true);
            }
        }

        /// <summary>
        /// Counts only non-deleted links. For example, three linked orders with one marked deleted
        /// give 2, and a null or empty list gives 0.
        /// </summary>
        private void SetLinkedCount()
        {
            LinkWorkOrderHistoryCount = LinkWorkOrderHistoryList != null && LinkWorkOrderHistoryList.Any() ? LinkWorkOrderHistoryList.Count(x => !x.IsDeleted) : 0;
            RaiseOnPropertyChanged();
        }

        /// <summary>
        /// Turns the approver list from the parameter into closure approver details and decides
        /// which stored comment belongs to which approver. Nothing happens without approvers or a
        /// loaded summary.
        /// </summary>
        private void SetHazoccReportCompletedByUserDetail()
        {
            List<HazoccReportCompletedByUserDetail> hazoccReportCompletedByUserDetails = _parameter != null ? _parameter.HazoccReportCompletedByUserDetails : null;
            if (hazoccReportCompletedByUserDetails != null && hazoccReportCompletedByUserDetails.Any() && _summaryDetail != null)
            {
                // For a Completed report the approval mode comes from how many approvers there
                // are; for any other status it comes from the summary's existing
                // IsSingleApprovalClosureComment flag.
                if (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Completed))
                {
                    // One approver means single approval. The first approver comment is taken from
                    // whichever column alone has text. When both or neither have text,
                    // FirstApprovalClosureComment is not set and the column flag keeps its value.
                    if (hazoccReportCompletedByUserDetails.Count == 1)
                    {
                        _summaryDetail.IsSingleApprovalClosureComment = true;
                        _summaryDetail.IsTwoApprovalClosureComment = false;
                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);

                        if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                        {
                            _summaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                            _isFirstApproverCommentInMsqColumn = true;
                        }
                        else  if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                        {
                            _summaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                            _isFirstApproverCommentInMsqColumn = false;
                        }
                    }
                    else if (hazoccReportCompletedByUserDetails.Count > 1)
                    {
                        // With two or more approvers, the first list entry is treated as the
                        // second approver and the last entry as the first approver.
                        _summaryDetail.IsSingleApprovalClosureComment = false;
                        _summaryDetail.IsTwoApprovalClosureComment = true;
                        SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                        FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.LastOrDefault(), NavigationContext);

                        _summaryDetail.IsFirstApproverCommentsAvailable = true;
                        _summaryDetail.IsSecondApproverCommentsAvailable = true;
                        if (FirstApprovalClosureDetail != null)
                        {
                            // Comments are assigned by date. When both dates exist and the MSQ
                            // comment is later, for example MSQ on day 10 and fleet manager on day
                            // 5, the fleet manager comment is the first and the MSQ comment the
                            // second. In every other case, including a missing date, MSQ is first
                            // and fleet manager second.
                            if (_summaryDetail.MsqCommentDate.HasValue && _summaryDetail.FleetManagerCommentDate.HasValue && _summaryDetail.MsqCommentDate.Value > _summaryDetail.FleetManagerCommentDate.Value)
                            {
                                _summaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isFirstApproverCommentInMsqColumn = false;
                            }
                            else
                            {
                                _summaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                _isFirstApproverCommentInMsqColumn = true;
                            }
                        }
                        if (SecondApprovalClosureDetail != null)
                        {
                            if (_summaryDetail.MsqCommentDate.HasValue && _summaryDetail.FleetManagerCommentDate.HasValue && _summaryDetail.MsqCommentDate.Value > _summaryDetail.FleetManagerCommentDate.Value)
                            {
                                _summaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                                _isSecondApproverCommentInMsqColumn = true;
                            }
                            else
                            {
                                _summaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isSecondApproverCommentInMsqColumn = false;
                            }
                        }
                    }
                }
                else
                {
                    // Outside Completed, single approval uses only the first approver entry and
                    // assigns no comment here.
                    if (_summaryDetail.IsSingleApprovalClosureComment)
                    {
                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                    }
                    else
                    {
                        // With exactly one approver in two-approval mode, only the first approver
                        // is filled. The column rule is the same as above.
                        if (hazoccReportCompletedByUserDetails.Count == 1)
                        {
                            _summaryDetail.IsFirstApproverCommentsAvailable = true;
                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                            if (FirstApprovalClosureDetail != null)
                            {
                                if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                                {
                                    _summaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isFirstApproverCommentInMsqColumn = true;
                                }
                                else if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                                {
                                    _summaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                    _isFirstApproverCommentInMsqColumn = false;
                                }
                                // The first approver's role name is removed from
                                // ActionedByRoleNames, so that role is no longer listed with the
                                // roles that acted.
                                if (_summaryDetail.ActionedByRoleNames != null && _summaryDetail.ActionedByRoleNames.Any(x => x == FirstApprovalClosureDetail.RoleName))
                                {
                                    _summaryDetail.ActionedByRoleNames.RemoveAll(x => x == FirstApprovalClosureDetail.RoleName);
                                }
                            }
                        }
                        else
                        {
                            // Two or more approvers outside Completed follow the same
                            // first-and-last and date rules as the Completed branch.
                            SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.LastOrDefault(), NavigationContext);

                            _summaryDetail.IsFirstApproverCommentsAvailable = true;
                            _summaryDetail.IsSecondApproverCommentsAvailable = true;
                            if (FirstApprovalClosureDetail != null)
                            {
                                if (_summaryDetail.MsqCommentDate.HasValue && SummaryDetail.FleetManagerCommentDate.HasValue && _summaryDetail.MsqCommentDate.Value > _summaryDetail.FleetManagerCommentDate.Value)
                                {
                                    _summaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                    _isFirstApproverCommentInMsqColumn = false;
                                }
                                else
                                {
                                    _summaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isFirstApproverCommentInMsqColumn = true;
                                }
                            }
                            if (SecondApprovalClosureDetail != null)
                            {
                                if (_summaryDetail.MsqCommentDate.HasValue && _summaryDetail.FleetManagerCommentDate.HasValue && _summaryDetail.MsqCommentDate.Value > _summaryDetail.FleetManagerCommentDate.Value)
                                {
                                    _summaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isSecondApproverCommentInMsqColumn = true;
                                }
                                else
                                {
                                    _summaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                    _isSecondApproverCommentInMsqColumn = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Disposes the summary first, detaching its handlers, then the linked work orders, the
        /// parent lookup and selection, every lookup list, child report and lookup control, the
        /// approver details, the selections and the commands. base.Cleanup runs last, after
        /// everything this class owns is released.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the summary's handlers before disposing it, so a late event from the old
            // summary cannot reach this view model.
            CleanupSummaryDetails();

            if (_linkWorkOrderHistoryList != null)
            {
                _linkWorkOrderHistoryList.Cleanup();
                _linkWorkOrderHistoryList = null;
            }

            CleanupParentLookup();
            CleanupSelectedParent();

            if (_classificationLookup != null)
            {
                _classificationLookup.Clear();
                _classificationLookup = null;
            }

            if (_actualSeverityLookup != null)
            {
                _actualSeverityLookup.Clear();
                _actualSeverityLookup = null;
            }

            if (_crewRanks != null)
            {
                _crewRanks.Clear();
                _crewRanks = null;
            }

            if (_childReports != null)
            {
                if (_childReports.Any())
                {
                    _childReports.ForEach(child => child.Cleanup());
                }
                _childReports.Clear();
                _childReports = null;
            }

            if (OnPropertyChanged != null)
            {
                OnPropertyChanged = null;
            }

            if (_ashoreLocations != null)
            {
                _ashoreLocations.Clear();
                _ashoreLocations = null;
            }

            if (_onBoardLocations != null)
            {
                _onBoardLocations.Clear();
                _onBoardLocations = null;
            }

            if (_reportLocations != null)
            {
                _reportLocations.Clear();
                _reportLocations = null;
            }

            if (_shipsLocation != null)
            {
                _shipsLocation.Clear();
                _shipsLocation = null;
            }

            if (_latitudeDirectionList != null)
            {
                _latitudeDirectionList.Clear();
                _latitudeDirectionList = null;
            }

            if (_longitudeDirectionList != null)
            {
                _longitudeDirectionList.Clear();
                _longitudeDirectionList = null;
            }

            if (_manoeuvringOptions != null)
            {
                _manoeuvringOptions.Clear();
                _manoeuvringOptions = null;
            }

            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            if (_voyageLookupControl != null)
            {
                _voyageLookupControl.Cleanup();
                _voyageLookupControl = null;
            }

            if (_selectedCruiseNo != null)
            {
                _selectedCruiseNo.Cleanup();
                _selectedCruiseNo = null;
            }

            if (_shipLocationDetail != null)
            {
                _shipLocationDetail.Clear();
                _shipLocationDetail = null;
            }

            if (_activityPerformedList != null)
            {
                _activityPerformedList.Clear();
                _activityPerformedList = null;
            }

            if (_closureQuestions != null)
            {
                _closureQuestions.Cleanup();
                _closureQuestions = null;
            }

            if (_singleApprovalClosureDetail != null)
            {
                _singleApprovalClosureDetail.Cleanup();
                _singleApprovalClosureDetail = null;
            }

            if (_firstApprovalClosureDetail != null)
            {
                _firstApprovalClosureDetail.Cleanup();
                _firstApprovalClosureDetail = null;
            }

            if (_secondApprovalClosureDetail != null)
            {
                _secondApprovalClosureDetail.Cleanup();
                _secondApprovalClosureDetail = null;
            }

            _selectedClassification = null;
            _selectedManoeuvre = null;
            _selectedShipLocation = null;
            _selectedReportLocation = null;
            _selectedInvestigator = null;
            _selectedActualSeverity = null;
            _selectedClassification = null;
            _selectedActivityPerformed = null;

            _changeLocationCommand = null;
            _navigateViewDescriptionCommentCommand = null;
            _navigateEditFirstApproverCommentCommand = null;
            _navigateEditSecondApproverCommentCommand = null;

            if (_linkWorkOrderCommand != null)
            {
                _linkWorkOrderCommand = null;
            }

            SaveExecuted = null;

            base.Cleanup();
        }

        /// <summary>
        /// Releases the summary and the two lists derived from its ashore flag. Refresh calls it
        /// too, so a reload never maps ids against lists from the previous summary.
        /// </summary>
        private void CleanupSummaryDetails()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.OnChangeLocation -= ChangeShipLocation;
                _summaryDetail.PropertyChanged -= SummaryDetail_PropertyChanged;
                _summaryDetail.SaveExecuted -= SummaryDetail_SaveExecuted;
                _summaryDetail.Cleanup();
                _summaryDetail = null;
            }

            // ReportLocations is one of the cached ashore or onboard lists, so clearing it here
            // also empties that cached list.
            if (_reportLocations != null)
            {
                _reportLocations.Clear();
                _reportLocations = null;
            }

            if (_shipsLocation != null)
            {
                _shipsLocation.Clear();
                _shipsLocation = null;
            }

        }

        /// <summary>
        /// Disposes the selected parent item and drops it; the parent report id stored in the
        /// summary is not touched.
        /// </summary>
        private void CleanupSelectedParent()
        {
            if (_selectedParent != null)
            {
                _selectedParent.Cleanup();
                _selectedParent = null;
            }
        }

        /// <summary>
        /// Disposes the parent lookup so InitialiseParentLookup builds a new one on the next load.
        /// </summary>
        private void CleanupParentLookup()
        {
            if (_parentLookup != null)
            {
                _parentLookup.Cleanup();
                _parentLookup = null;
            }
        }
        #endregion
    }
}
