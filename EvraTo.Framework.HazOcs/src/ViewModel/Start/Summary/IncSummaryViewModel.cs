/*
 * Shows and edits the summary of one hazardous-occurrence report. The constructor copies
 * identifiers from the preview parameter. Refresh then resets the equipment explorer and parent
 * lookup, forces read-only mode and starts GetSummaryDetails without awaiting it. That load
 * fetches the summary, child reports and current user in parallel, then the parent report, crew
 * ranks, activity list and report types that depend on the summary, and finally works out the
 * approver closure comments and which closure sections are visible. Selections are written back
 * into the inner summary, Save merges equipment components into its entity before delegating, and
 * Cleanup detaches and releases every child view model.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{

public class IncSummaryViewModel : BaseViewModel
{
    #region Event handlers

    /// <summary>
    /// Public delegate field invoked through RaiseSaveExecuted whenever the inner summary raises
    /// its own SaveExecuted event; Cleanup sets it to null.
    /// </summary>
    public Action SaveExecuted;

    #endregion Event handlers

    /// <summary>
    /// Host callback invoked by the parameterless RaisePropertyChanged, which runs on every inner
    /// summary property change and on every hierarchy explorer component change.
    /// </summary>
    public Action OnPropertyChanged;

    #region Private members

    /// <summary>
    /// Report identifier taken from the constructor parameter; when it is null or blank the summary
    /// is never requested, so SummaryDetail stays null and most later steps skip their work.
    /// </summary>
    private string _incidentId;

    /// <summary>
    /// Passed to the hierarchy explorer, the parent lookup, the crew-rank query and every
    /// navigation parameter built here.
    /// </summary>
    private string _vesselId;

    private bool _isPassengerVessel;

    private string _vesselName;

    /// <summary>
    /// Status key compared with HazOccReportStatus values to decide closure comment visibility, the
    /// incomplete-comment flags, the approver layout and whether the edit commands can run.
    /// </summary>
    private string _reportStatusId;

    private string _referenceNumber;

    private string _type;

    /// <summary>
    /// Preview the view model was opened with; besides the copied identifiers, its IncidentCommon,
    /// CategoryId, ApplicableWorkflowDetail and HazoccReportCompletedByUserDetails are read during
    /// loading, each guarded for a null parameter.
    /// </summary>
    private HazOccPreviewResponseViewModel _parameter;

    /// <summary>
    /// Sent as ParentReportId in the parameters of both approver comment edit navigations.
    /// </summary>
    private string _reportTypeId;

    private string _parentId;

    /// <summary>
    /// Must be true for either approver comment edit command to be enabled.
    /// </summary>
    private bool _isVesselInManagement;

    /// <summary>
    /// Filled by GetCurrentUserAsync; its primary role id is matched against an approver's role id,
    /// so both edit commands stay disabled until it loads.
    /// </summary>
    private User _user;

    /// <summary>
    /// True when the first approver comment was taken from MsqComments, false when from
    /// FleetManagerComments, so the edit navigation returns the text in the matching field.
    /// </summary>
    private bool _isFirstApproverCommentInMsqColumn;

    /// <summary>
    /// Same rule as the first approver flag, applied to the second approver comment.
    /// </summary>
    private bool _isSecondApproverCommentInMsqColumn;

    private HazOccIncidentSummaryViewModel _summaryDetail;

    /// <summary>
    /// GetParentReportDetails writes this field directly to display the saved parent without
    /// rewriting ParentReportId; only changes made through the property setter update the summary.
    /// </summary>
    private BaseScrollItem<hazOccLookupWrapper> _selectedParent;

    private HazOccControlViewModel _parentLookup;

    private bool _isReadOnlyMode;

    private List<IncidentPreviewViewModel> _childReports;

    private bool _hasChildReports;

    private List<string> _latitudeDirectionList;

    private List<string> _longitudeDirectionList;

    private bool _isHSEQCommentIncomplete;

    private bool _isFleetManagerCommentIncomplete;

    private HierarchyExplorerControlViewModel _hierarchyExplorer;

    private Lookup _selectedInvestigator;

    private string _crewRank;

    private List<Lookup> _crewRanks;

    private List<HazOccLookupDetail> _activityPerformedList;

    private HazOccLookupDetail _selectedActivityPerformed;

    /// <summary>
    /// Replaced only when a closure-question request returns at least one answer.
    /// </summary>
    private SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> _closureQuestions;

    /// <summary>
    /// Set only at the end of GetSummaryDetails; true when closure questions are enabled, the
    /// report is closed or reopened, and at least one question was loaded.
    /// </summary>
    private bool _showClosureQuestions;

    private bool _isSingleApprovalClosureCommentIncomplete;

    private HazoccReportCompletedByUserDetailViewModel _singleApprovalClosureDetail;

    private HazoccReportCompletedByUserDetailViewModel _firstApprovalClosureDetail;

    private HazoccReportCompletedByUserDetailViewModel _secondApprovalClosureDetail;

    /// <summary>
    /// True for every report status other than Open.
    /// </summary>
    private bool _showClosureComments;

    /// <summary>
    /// Recalculated only when the summary is loaded and closure comments are shown; otherwise the
    /// previous value is kept.
    /// </summary>
    private bool _showAwaitingClosureComments;

    #endregion Private members

    #region Properties

    public HazOccIncidentSummaryViewModel SummaryDetail
    {
        get { return _summaryDetail; }
        set
        {
            Set(() => SummaryDetail, ref _summaryDetail, value);
        }
    }

    public BaseScrollItem<hazOccLookupWrapper> SelectedParent
    {
        get { return _selectedParent; }
        set
        {
            // Set returns true only when the value really changes, so reselecting the same item
            // does not rewrite ParentReportId.
            if (Set(() => SelectedParent, ref _selectedParent, value))
            {
                OnSelectedParentChanged();
            }
        }
    }

    public HazOccControlViewModel ParentLookup
    {
        get { return _parentLookup; }
        set
        {
            Set(() => ParentLookup, ref _parentLookup, value);
        }
    }

    public bool IsReadOnlyMode
    {
        get { return _isReadOnlyMode; }
        set
        {
            // Leaving read-only mode with a summary loaded clears a ship location id that is not
            // among ShipsLocation, so the editor never holds a location it cannot show.
            if (Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value))
            {
                if (!IsReadOnlyMode && SummaryDetail != null)
                {
                    CheckShipLocationIdExistsOrNot();
                }
             }
        }
    }

    public List<IncidentPreviewViewModel> ChildReports
    {
        get { return _childReports; }
        // Filled only when a non-empty list of child previews is obtained; otherwise the earlier
        // list is kept.
        set { Set(() => ChildReports, ref _childReports, value); }
    }

    /// <summary>
    /// Read-only flag set to true by GetChildReports together with ChildReports and never set back
    /// to false within this class.
    /// </summary>
    public bool HasChildReports
    {
        get { return _hasChildReports; }
    }

    public List<string> LatitudeDirectionList
    {
        get { return _latitudeDirectionList; }
        set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
    }

    public List<string> LongitudeDirectionList
    {
        get { return _longitudeDirectionList; }
        set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
    }

    public bool IsHSEQCommentIncomplete
    {
        get { return _isHSEQCommentIncomplete; }
        // True when the report is Closed, has no MSQ comment date and its actual severity is not
        // Minor; set by GetIncidentSummaryDetail.
        set { Set(() => IsHSEQCommentIncomplete, ref _isHSEQCommentIncomplete, value); }
    }

    public bool IsFleetManagerCommentIncomplete
    {
        get { return _isFleetManagerCommentIncomplete; }
        // Same test as the HSEQ flag but on the fleet manager comment date.
        set { Set(() => IsFleetManagerCommentIncomplete, ref _isFleetManagerCommentIncomplete, value); }
    }

    public HierarchyExplorerControlViewModel HierarchyExplorer
    {
        get { return _hierarchyExplorer; }
        set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
    }

    public Lookup SelectedInvestigator
    {
        get { return _selectedInvestigator; }
        set
        {
            // Picking a crew rank stores its identifier in the summary and clears any free-text
            // rank name.
            if (Set(() => SelectedInvestigator, ref _selectedInvestigator, value))
            {
                OnSelectedInvestigatorChanged();
            }
        }
    }

    public string CrewRank
    {
        get { return _crewRank; }
        set
        {
            // Typing a rank name clears the stored rank identifier, so the free text replaces any
            // earlier pick from the list.
            if (Set(() => CrewRank, ref _crewRank, value))
            {
                OnCrewRankChanged();
            }
        }
    }

    public List<Lookup> CrewRanks
    {
        get { return _crewRanks; }
        set
        {
            Set(() => CrewRanks, ref _crewRanks, value);
        }
    }

    public List<HazOccLookupDetail> ActivityPerformedList
    {
        get { return _activityPerformedList; }
        set
        {
            Set(() => ActivityPerformedList, ref _activityPerformedList, value);
        }
    }

    public HazOccLookupDetail SelectedActivityPerformed
    {
        get { return _selectedActivityPerformed; }
        set
        {
            // A non-null pick is copied into the summary's ActivityPerformedId; a null value is
            // caught by the validation rule from CreateValidations.
            if (Set(() => SelectedActivityPerformed, ref _selectedActivityPerformed, value))
            {
                OnSelectedActivityPerformedChanged();
            }
        }
    }

    public SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> ClosureQuestions
    {
        get { return _closureQuestions; }
        set { Set(() => ClosureQuestions, ref _closureQuestions, value); }
    }

    public bool ShowClosureQuestions
    {
        get { return _showClosureQuestions; }
    }

    public bool IsSingleApprovalClosureCommentIncomplete
    {
        get { return _isSingleApprovalClosureCommentIncomplete; }
        set { Set(() => IsSingleApprovalClosureCommentIncomplete, ref _isSingleApprovalClosureCommentIncomplete, value); }
    }

    public HazoccReportCompletedByUserDetailViewModel SingleApprovalClosureDetail
    {
        get { return _singleApprovalClosureDetail; }
        set { Set(() => SingleApprovalClosureDetail, ref _singleApprovalClosureDetail, value); }
    }

    public HazoccReportCompletedByUserDetailViewModel FirstApprovalClosureDetail
    {
        get { return _firstApprovalClosureDetail; }
        set { Set(() => FirstApprovalClosureDetail, ref _firstApprovalClosureDetail, value); }
    }

    public HazoccReportCompletedByUserDetailViewModel SecondApprovalClosureDetail
    {
        get { return _secondApprovalClosureDetail; }
        set { Set(() => SecondApprovalClosureDetail, ref _secondApprovalClosureDetail, value); }
    }

    public bool ShowClosureComments
    {
        get { return _showClosureComments; }
    }

    public bool ShowAwaitingClosureComments
    {
        get { return _showAwaitingClosureComments; }
    }

    #endregion Properties

    #region Commands

    private RelayCommand<string> _navigateViewDescriptionCommentCommand;
    public RelayCommand<string> NavigateViewDescriptionCommentCommand
    {
        get
        {
            // Created lazily on first access; the string argument selects which text
            // NavigateViewDescriptionAndComment shows.
            return _navigateViewDescriptionCommentCommand ?? (_navigateViewDescriptionCommentCommand = new RelayCommand<string>(NavigateViewDescriptionAndComment));
        }
    }

    private RelayCommand _navigateEditFirstApproverCommentCommand;
    public RelayCommand NavigateEditFirstApproverCommentCommand
    {
        get
        {
            // Can-execute is checked again by RaiseCommandChange once loading has filled the user,
            // status and approver details.
            return _navigateEditFirstApproverCommentCommand ?? (_navigateEditFirstApproverCommentCommand = new RelayCommand(NavigateEditFirstApproverComments, CanEditFirstApproverComments));
        }
    }

    private RelayCommand _navigateEditSecondApproverCommentCommand;
    public RelayCommand NavigateEditSecondApproverCommentCommand
    {
        get
        {
            return _navigateEditSecondApproverCommentCommand ?? (_navigateEditSecondApproverCommentCommand = new RelayCommand(NavigateEditSecondApproverComments, CanEditSecondApproverComments));
        }
    }
    #endregion Commands

    #region Constructors

    public IncSummaryViewModel(INavigationContext navigationContext, HazOccPreviewResponseViewModel parameter, bool isReadOnly, bool isVesselInManagement)
        : base(navigationContext)
    {
        _parameter = parameter;
        _isVesselInManagement = isVesselInManagement;
        // Registers the activity validation rule before any data arrives, so Validate always
        // includes it.
        CreateValidations();

        if (_parameter != null)
        {
            _incidentId = _parameter.Identifier;
            _vesselId = _parameter.VesselId;
            _vesselName = _parameter.VesselName;
            // Set while _summaryDetail is still null, so the ship location check in the setter
            // does not run here.
            IsReadOnlyMode = isReadOnly;
            // Passenger-vessel flag defaults to false when the preview carries no IncidentCommon;
            // it is later passed to the summary view model.
            _isPassengerVessel = _parameter.IncidentCommon != null ? _parameter.IncidentCommon.IsPassengerVessel : false;
            _reportStatusId = _parameter.StatusId;
            _referenceNumber = _parameter.ShipReferenceNumber;
            _type = _parameter.Type;
            _parentId = _parameter.ParentId;
            _reportTypeId = _parameter.TypeId;
        }

        // Refresh sets IsReadOnlyMode back to true, so the isReadOnly argument is replaced before
        // the summary loads.
        Refresh();
    }

    /// <summary>
    /// Parameterless constructor used at design time; it only forces read-only mode when
    /// IsInDesignMode is true and loads no data.
    /// </summary>
    public IncSummaryViewModel()
        : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
    {
        if (IsInDesignMode)
        {
            IsReadOnlyMode = true;
        }
    }

    #endregion

    #region CommonMethods

    /// <summary>
    /// Returns false when the summary's own rules fail, when equipment failure is Yes with no
    /// active component, or when the base rules fail. Example: equipment failure Yes and both
    /// listed components flagged deleted gives an error alert and false, even if all other fields
    /// are valid.
    /// </summary>
    public override bool Validate()
    {
        var result = true;


        if (_summaryDetail != null)
        {
            result = _summaryDetail.Validate();
        }

        var hasAnyEquipment = true;
        // Only components not flagged IsDeleted count; a null explorer or list counts as no
        // equipment.
        hasAnyEquipment = HierarchyExplorer != null && HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any(x => !x.IsDeleted);
        if (_summaryDetail != null && _summaryDetail.IsEquipmentFailureYes && !hasAnyEquipment)
        {
            result = false;
            VMService.DialogService.AlertOnUI(MessageType.Error, "Map atleast one equipment.");
        }

        // base.Validate runs first; result already holds the summary and equipment outcome, so
        // both must pass.
        return base.Validate() && result;
    }

    /// <summary>
    /// Relays the inner summary's save to whatever the host attached to SaveExecuted; nothing
    /// happens when no handler is set.
    /// </summary>
    private void RaiseSaveExecuted()
    {
        if (SaveExecuted != null)
        {
            SaveExecuted();
        }
    }

    /// <summary>
    /// Creates the lookup only once; later Refresh calls reuse it. It searches the vessel's reports
    /// from twelve months before now and receives the current incident id plus the selection
    /// callback.
    /// </summary>
    private void InitialiseParentLookup()
    {
        if (ParentLookup == null)
        {
            ParentLookup = new HazOccControlViewModel(NavigationContext, _vesselId, DateTime.Now.AddMonths(-12), _incidentId, ParentLookup_SelectedItemChanged);
        }
    }

    private void CreateValidations()
    {
        // Validation rule for the activity picker: a null selection yields the message, any value
        // yields an empty string.
        AddPropertyValidation(() => SelectedActivityPerformed,
                              () => SelectedActivityPerformed == null ? "Crew activity performed cannot be blank." : string.Empty);
    }

    /// <summary>
    /// Callback handed to the parent lookup; it goes through the SelectedParent setter so the
    /// summary's ParentReportId follows the pick.
    /// </summary>
    private void ParentLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
    {
        SelectedParent = selectedItem;
    }

    public void Refresh()
    {
        // Clears dirty tracking on this view model and on the navigation context before reloading,
        // so freshly loaded values do not count as user edits.
        ClearIsDirty();
        if (NavigationContext != null)
        {
            NavigationContext.ClearIsDirty();
        }
        // Both initialisers run before the load because GetSummaryDetails and its callers use the
        // explorer and the lookup.
        InitialiseHierarchyExplorer();
        InitialiseParentLookup();
        // Each refresh returns the screen to read-only mode.
        IsReadOnlyMode = true;
        LatitudeDirectionList = new List<string> { "N", "S" };
        LongitudeDirectionList = new List<string> { "E", "W" };
        // Not awaited: Refresh returns at once while the load runs, and the busy counter shows the
        // loading state.
        Task refreshTask = GetSummaryDetails();
    }

    /// <summary>
    /// Replaces the equipment explorer with a new one scoped to this vessel and incident for single
    /// selection.
    /// </summary>
    private void InitialiseHierarchyExplorer()
    {
        if (HierarchyExplorer != null)
        {
            if (HierarchyExplorer.ComponentList != null)
            {
                // Components of the old explorer are cleaned up and removed, and its counters
                // reset, before the new explorer takes its place.
                HierarchyExplorer.ComponentList.CleanupItems();
                HierarchyExplorer.ComponentList.Clear();
            }
            HierarchyExplorer.ComponentCount = 0;
            HierarchyExplorer.IsMultipleComponents = false;
        }

        // Single selection matters later, since SetHierarchyExplorer only merges components from a
        // single-selection explorer.
        HierarchyExplorerParameter parameter = new HierarchyExplorerParameter(_vesselId, _vesselName, base.ID, HierarchySelection.Single)
        {
            SourceId = _incidentId,
            SourceReferenceId = HierarchyExplorerMappingSource.HazardousOccurrencesOSRA.GetKeyValue(),
            PopupOriginModule = VesselModules.HazOps.GetKeyValue()
        };
        HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, parameter)
        {
            IsButtonEnabled = false,
            OnComponentChanged = RaisePropertyChanged
        };
    }

    /// <summary>
    /// Runs in the second load phase because it needs ParentReportId from the summary loaded in the
    /// first phase.
    /// </summary>
    private async Task GetParentReportDetails(CancellationToken token)
    {
        AddIsBusy();
        IncidentPreview inc = null;
        try
        {
            if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.ParentReportId))
            {
                // A cancelled request leaves inc null, so nothing is displayed.
                inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(_summaryDetail.ParentReportId, token);
            }
        }
        catch (OperationCanceledException)
        {

        }
        finally
        {
            RemoveIsBusy();
        }

        if (inc != null)
        {
            // Written to the field rather than the property so OnSelectedParentChanged does not
            // run; only the reference number and type are copied into the displayed item.
            _selectedParent = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview
            {
                ShipReferenceNumber = inc.ShipReferenceNumber,
                Type = inc.Type
            }));

            RaisePropertyChanged(() => SelectedParent);
        }
    }

    /// <summary>
    /// Loads everything the summary tab shows in two parallel phases followed by the closure and
    /// approver setup. Cancellations inside the fetch methods are swallowed there; any other
    /// exception ends this task before RaiseCommandChange runs.
    /// </summary>
    private async Task GetSummaryDetails()
    {
        AddIsBusy();
        // Replaces the token of any earlier load with a new one shared by every fetch in this
        // load.
        ReleaseCurrentCancelationToken();
        var cancelToken = CreateCurrentCancelationToken();
        try
        {
            // First phase: the summary, child reports and current user do not depend on one
            // another.
            await Task.WhenAll(GetIncidentSummaryDetail(cancelToken), GetChildReports(cancelToken), GetCurrentUserAsync());

            // Second phase needs SummaryDetail from the first phase, for example its
            // ParentReportId, InvestigateRank and ActivityPerformedId.
            await Task.WhenAll(GetParentReportDetails(cancelToken), GetCrewRanks(cancelToken), GetActivityPerformedListAsync(cancelToken), GetReportTypes(cancelToken));

            // Needs both the loaded summary and the current status, so it runs only after both
            // phases.
            SetHazoccReportCompletedByUserDetail();

            //Mapping for Closure questions
            if (VMService.ModuleService.GlobalSettings.VesselHazoccShowClosureQuestion && _parameter != null && _parameter.IncidentCommon != null && (_parameter.IncidentCommon.IsClosed || _parameter.IncidentCommon.IsReopened))
            {
                var reportTypeId = _parameter != null ? _parameter.TypeId : null;
                // The report type id is the preview's TypeId; the question list becomes visible
                // only if at least one answer returns.
                await GetClosureQuestionAnswers(reportTypeId);
                _showClosureQuestions = ClosureQuestions != null && ClosureQuestions.Any();
            }
            else
            {
                _showClosureQuestions = false;
            }

            RaisePropertyChanged(() => ShowClosureQuestions);
            // Example: a status equal to the Open key hides the closure comments; Closed,
            // Completed or any other key shows them.
            _showClosureComments = _reportStatusId != HazOccReportStatus.Open.GetKeyValue();
            RaisePropertyChanged(() => ShowClosureComments);

            if (SummaryDetail != null && _showClosureComments)
            {
                if (SummaryDetail.IsSingleApprovalClosureComment)
                {
                    // With a single approver the closure comment is awaited while MsqComments is
                    // blank; with two approvers, while neither the MSQ nor the fleet manager date
                    // is set.
                    _showAwaitingClosureComments = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
                }
                else if (SummaryDetail.IsTwoApprovalClosureComment)
                {
                    _showAwaitingClosureComments = !SummaryDetail.MsqCommentDate.HasValue && !SummaryDetail.FleetManagerCommentDate.HasValue;
                }

                RaisePropertyChanged(() => ShowAwaitingClosureComments);
            }
        }
        finally
        {
            RemoveIsBusy();
        }

        // Runs after loading so the edit commands see the loaded user, status and approver
        // details.
        RaiseCommandChange();
    }

    /// <summary>
    /// Copies the selected report's ID into the summary; a cleared selection or one without an
    /// entity sets ParentReportId to null.
    /// </summary>
    private void OnSelectedParentChanged()
    {
        if (_summaryDetail != null)
        {
            _summaryDetail.ParentReportId = (_selectedParent != null && _selectedParent.Entity != null) ? _selectedParent.Entity.ReportID : null;
        }
    }

    /// <summary>
    /// Fetches the summary for _incidentId and wraps it in a new HazOccIncidentSummaryViewModel; a
    /// cancelled or skipped request leaves the current SummaryDetail in place.
    /// </summary>
    private async Task GetIncidentSummaryDetail(CancellationToken cancelToken)
    {
        HazOccIncidentSummary result = null;
        AddIsBusy();
        try
        {
            if (!string.IsNullOrWhiteSpace(_incidentId))
            {
                result = await VMService.DataService.VesselHazoccService.GetIncidentSummary(_incidentId, cancelToken);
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
            SummaryDetail = new HazOccIncidentSummaryViewModel(result, NavigationContext, _vesselId, _isPassengerVessel);
            // Closure comments come from the preview's workflow detail, or null when no preview
            // was given.
            SummaryDetail.SetClosureComments(_parameter != null ? _parameter.ApplicableWorkflowDetail : null);
            
            // Attaching the event handlers.
            SummaryDetail.PropertyChanged += SummaryDetail_PropertyChanged;
            
            SummaryDetail.SaveExecuted += SummaryDetail_SaveExecuted;

            // Setting Readonly.
            SummaryDetail.SetViewMode(IsReadOnlyMode);
            
            if(SummaryDetail.IsClosureCommentVisible)
            {
                // Updated only when the closure comment section is visible; otherwise the earlier
                // value stays.
                IsSingleApprovalClosureCommentIncomplete = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
            }

            // Example: status Closed, no MSQ comment date and severity other than Minor make the
            // HSEQ flag true; a Minor severity or a recorded date makes it false.
            IsHSEQCommentIncomplete = (_reportStatusId == HazOccReportStatus.Closed.GetKeyValue()) && !SummaryDetail.MsqCommentDate.HasValue && SummaryDetail.ActualSeverityId != HazOccReportSeverity.Minor.GetKeyValue();
            IsFleetManagerCommentIncomplete = (_reportStatusId == HazOccReportStatus.Closed.GetKeyValue()) && !SummaryDetail.FleetManagerCommentDate.HasValue && SummaryDetail.ActualSeverityId != HazOccReportSeverity.Minor.GetKeyValue();
        }
    }

    /// <summary>
    /// Converts any child previews into view models and sets HasChildReports; with no children
    /// obtained, both keep their earlier values.
    /// </summary>
    private async Task GetChildReports(CancellationToken token)
    {
        var children = default(List<IncidentPreview>);
        try
        {
            if (!string.IsNullOrWhiteSpace(_incidentId))
            {
            }
        }
        catch (OperationCanceledException)
        {

        }

        if (children != null && children.Any())
        {
            ChildReports = children.Select(child => new IncidentPreviewViewModel(child, NavigationContext)).ToList();
            _hasChildReports = true;
            RaisePropertyChanged(() => HasChildReports);
        }
    }

    /// <summary>
    /// Handler for the summary's save event; the event argument is not used.
    /// </summary>
    private void SummaryDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
    {
        RaiseSaveExecuted();
    }

    /// <summary>
    /// On any summary property change, an equipment-failure answer of explicit No (not unanswered)
    /// flags every component deleted and clears the explorer's content and count, then notifies the
    /// host.
    /// </summary>
    private void SummaryDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (SummaryDetail != null && SummaryDetail.IsEquipmentFailure.HasValue && !SummaryDetail.IsEquipmentFailure.Value)
        {
            if (HierarchyExplorer != null && HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
            {
                // All the Equipment components have been deleted.
                HierarchyExplorer.ComponentList.ToList().ForEach(x => x.IsDeleted = true);
                HierarchyExplorer.HierarchyExplorerContent = null;
                HierarchyExplorer.ComponentCount = 0;
                
            }
        }
        RaisePropertyChanged();
    }

    /// <summary>
    /// Expects SummaryDetail to be loaded, since SetHierarchyExplorer reads its Entity directly; a
    /// cancelled save is swallowed.
    /// </summary>
    public async Task Save()
    {
        // Equipment edits must be merged into the entity before the summary saves it.
        SetHierarchyExplorer();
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

    /// <summary>
    /// Merges explorer components into the saved mappings by PtrId. Example: saved mappings A and
    /// B, explorer holds A flagged deleted and new C; A gets IsDeleted true, B is untouched, and
    /// C's entity is appended.
    /// </summary>
    private void SetHierarchyExplorer()
    {
        if (SummaryDetail.Entity.HierarchyExplorerMapping == null)
        {
            SummaryDetail.Entity.HierarchyExplorerMapping = new List<HierarchyExplorerMappingDetail>();
        }
        if (HierarchyExplorer != null && HierarchyExplorer.Parameter.SelectType == HierarchySelection.Single)
        {
            // A copy of the mappings as they were before this merge; its items are the same
            // objects, so setting IsDeleted here changes the entity's list.
            var removeEquipment = SummaryDetail.Entity.HierarchyExplorerMapping.ToList();

            if (HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
            {
                foreach (var component in HierarchyExplorer.ComponentList)
                {
                    if (removeEquipment.Any(savedComponent => savedComponent.PtrId == component.PtrId))
                    {
                        var removableItem = removeEquipment.Where(savedComponent => savedComponent.PtrId == component.PtrId).Select(savedComponent => savedComponent).FirstOrDefault();
                        // The component's deleted flag is copied to the matching saved mapping,
                        // whether true or false.
                        removableItem.IsDeleted = component.IsDeleted;
                    }
                    else
                    {
                        SummaryDetail.Entity.HierarchyExplorerMapping.Add(component.Entity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the entity's ShipLocationId when no entry in ShipsLocation has that identifier;
    /// ShipsLocation is expected to be non-null.
    /// </summary>
    private void CheckShipLocationIdExistsOrNot()
    {
        if (SummaryDetail.Entity != null && !SummaryDetail.ShipsLocation.Any(x => x.Identifier == SummaryDetail.ShipLocationId))
        {
            SummaryDetail.Entity.ShipLocationId = null;
        }
    }

    /// <summary>
    /// Parameterless overload separate from the base expression overloads; it only invokes the
    /// host's OnPropertyChanged callback.
    /// </summary>
    private void RaisePropertyChanged()
    {
        if (OnPropertyChanged != null)
        {
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Opens a read-only popup for one text of the summary, chosen by the command parameter; an
    /// unknown key or blank text opens nothing.
    /// </summary>
    private void NavigateViewDescriptionAndComment(string parameter)
    {
        if (!string.IsNullOrWhiteSpace(parameter) && SummaryDetail != null)
        {
            string popUpTitle = null;
            string popUpValue = null;
            // All three closure comment keys open a popup titled "Closure Comment"; only
            // "Description" uses its own title.
            if (parameter == "Description" && !string.IsNullOrWhiteSpace(SummaryDetail.Description))
            {
                popUpTitle = "Description";
                popUpValue = SummaryDetail.Description;
            }
            else if (parameter == "Closure Comment" && !string.IsNullOrWhiteSpace(SummaryDetail.ClosureComments))
            {
                popUpTitle = "Closure Comment";
                popUpValue = SummaryDetail.ClosureComments;
            }
            else if(parameter == "FirstApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment))
            {
                popUpTitle = "Closure Comment";
                popUpValue = SummaryDetail.FirstApprovalClosureComment;
            }
            else if (parameter == "SecondApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment))
            {
                popUpTitle = "Closure Comment";
                popUpValue = SummaryDetail.SecondApprovalClosureComment;
            }

            if (!string.IsNullOrWhiteSpace(popUpTitle) && !string.IsNullOrWhiteSpace(popUpValue))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateViewDescriptionAndCommentView(NavigationContext,
                    new HazOcsParameter
                    {
                        PopupTitle = popUpTitle,
                        Value = popUpValue,
                        VesselId = _vesselId,
                        ReferenceNumber = _referenceNumber,
                        Type = _type,
                        ReportId = SummaryDetail != null ? SummaryDetail.ImrId : null
                    });
            }
        }
    }

    /// <summary>
    /// Stores the picked rank's identifier and shows its description as the rank name.
    /// </summary>
    private void OnSelectedInvestigatorChanged()
    {
        if (_summaryDetail != null && _selectedInvestigator != null)
        {
            _summaryDetail.InvestigateRank = _selectedInvestigator.Identifier;
            _summaryDetail.InvestigateRankName = null;
            // Writes the field and raises the change itself, so OnCrewRankChanged does not run and
            // clear the identifier just stored.
            _crewRank = _selectedInvestigator.Description;
            this.RaisePropertyChanged(() => CrewRank);
        }
    }

    /// <summary>
    /// Free-text rank takes over: the identifier is cleared and the typed name stored.
    /// </summary>
    private void OnCrewRankChanged()
    {
        if (_summaryDetail != null)
        {
            _summaryDetail.InvestigateRank = null;
            _summaryDetail.InvestigateRankName = _crewRank;
        }
    }

    /// <summary>
    /// Loads the vessel's crew ranks and restores the saved investigator without writing back to
    /// the summary.
    /// </summary>
    private async Task GetCrewRanks(CancellationToken token)
    {
        AddIsBusy();

        try
        {
            CrewRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(_vesselId,
                token);
        }
        catch (OperationCanceledException)
        {
        }

        finally
        {
            RemoveIsBusy();
        }

        // If the saved InvestigateRank matches a loaded rank, that rank is selected and its
        // description shown; otherwise any saved free-text name is shown.
        if (CrewRanks != null && _summaryDetail != null && CrewRanks.Any(rank => rank.Identifier == _summaryDetail.InvestigateRank))
        {
            // Fields are written directly so the setters do not clear InvestigateRank or
            // InvestigateRankName while restoring.
            _selectedInvestigator = CrewRanks.FirstOrDefault(rank => rank.Identifier == _summaryDetail.InvestigateRank);
            if (_selectedInvestigator != null)
            {
                _crewRank = _selectedInvestigator.Description;
                RaisePropertyChanged(() => CrewRank);
            }
        }
        else if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.InvestigateRankName))
        {
            _crewRank = _summaryDetail.InvestigateRankName;
            RaisePropertyChanged(() => CrewRank);
        }

        // Raised every time so the view reads the restored selection, even when it stays null.
        RaisePropertyChanged(() => SelectedInvestigator);
    }

    /// <summary>
    /// Loads the crew activity list for the report's category and restores the saved activity.
    /// </summary>
    private async Task GetActivityPerformedListAsync(CancellationToken token)
    {
        List<HazOccLookupDetail> stats = null;
        var request = new HazOccStatLookupRequest
        {
            HazoccLookupCodeValues = new List<string>
                                      {
                                          HazOccStatCodes.CREWACTIVITYPERFORMED.GetKeyValue(),
                                      },
            ReportTypeId = _parameter != null ? _parameter.CategoryId : null
        };

        AddIsBusy();
        try
        {
            stats =
                await
                VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
        }
        catch (OperationCanceledException)
        {

        }
        finally
        {
            RemoveIsBusy();
        }

        if (stats != null && stats.Any())
        {
            // Sorted by description; an empty or cancelled result keeps the earlier list.
            ActivityPerformedList = stats.OrderBy(x => x.Description).ToList();
        }

        if (_activityPerformedList != null && _summaryDetail != null && _activityPerformedList.Any(activity => activity.Identifier == _summaryDetail.ActivityPerformedId))
        {
            // Goes through the setter, so the same id is written back to the summary and the
            // validation rule sees a value.
            SelectedActivityPerformed = _activityPerformedList.FirstOrDefault(activity => activity.Identifier == _summaryDetail.ActivityPerformedId);
        }
    }

    private void OnSelectedActivityPerformedChanged()
    {
        if (_summaryDetail != null && _selectedActivityPerformed != null)
        {
            _summaryDetail.ActivityPerformedId = _selectedActivityPerformed.Identifier;
        }
    }

    /// <summary>
    /// Loads the session user used by the edit commands; no token is passed, so a new load does not
    /// cancel it.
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
    /// Asks the view to query both edit commands again; the getters create the commands on first
    /// access.
    /// </summary>
    private void RaiseCommandChange()
    {
        if(NavigateEditFirstApproverCommentCommand != null)
        {
            NavigateEditFirstApproverCommentCommand.RaiseCanExecuteChanged();
        }

        if (NavigateEditSecondApproverCommentCommand != null)
        {
            NavigateEditSecondApproverCommentCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Enabled only when the vessel is in management, the first approver comment is present, the
    /// user's primary role id equals the first approver's role id and the status is Open or Closed.
    /// </summary>
    private bool CanEditFirstApproverComments()
    {
        return _isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment) && FirstApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null && FirstApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId && (_reportStatusId == HazOccReportStatus.Open.GetKeyValue() || _reportStatusId == HazOccReportStatus.Closed.GetKeyValue());
    }

    /// <summary>
    /// Opens the manager comment editor with the first approver's comment in the HSEQ or fleet
    /// manager field, chosen by _isFirstApproverCommentInMsqColumn.
    /// </summary>
    private void NavigateEditFirstApproverComments()
    {
        if (SummaryDetail != null)
        {
            var parameter = new HazOcsParameter
            {
                PopupTitle = "Closure Comment",
                VesselId = _vesselId,
                Type = _type,
                ReportId = SummaryDetail.ImrId,
                ParentReportId = _reportTypeId,
                ExecuteMethod = RefereshSummaryTab
            };

            if (_isFirstApproverCommentInMsqColumn)
            {
                parameter.HseqManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
            }
            else
            {
                parameter.FleetManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
            }

            VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(
                    NavigationContext, parameter);
        }
    }

    /// <summary>
    /// Same rule as the first approver check, applied to the second approver's comment and role.
    /// </summary>
    private bool CanEditSecondApproverComments()
    {
        return _isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment) && SecondApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null && SecondApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId && (_reportStatusId == HazOccReportStatus.Open.GetKeyValue() || _reportStatusId == HazOccReportStatus.Closed.GetKeyValue());
    }

    /// <summary>
    /// Same as the first approver navigation, with the second approver's comment and column flag.
    /// </summary>
    private void NavigateEditSecondApproverComments()
    {
        if (SummaryDetail != null)
        {
            var parameter = new HazOcsParameter
            {
                PopupTitle = "Closure Comment",
                VesselId = _vesselId,
                Type = _type,
                ReportId = SummaryDetail.ImrId,
                ParentReportId = _reportTypeId,
                ExecuteMethod = RefereshSummaryTab
            };

            if (_isSecondApproverCommentInMsqColumn)
            {
                parameter.HseqManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
            }
            else
            {
                parameter.FleetManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
            }
            VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(
                    NavigationContext, parameter);
        }
    }

    /// <summary>
    /// Callback from the manager comment editor; the argument is ignored and the whole tab reloads.
    /// </summary>
    private void RefereshSummaryTab(object obj)
    {
        Refresh();
    }

    /// <summary>
    /// Loads closure question answers for this incident and numbers them from one.
    /// </summary>
    private async Task GetClosureQuestionAnswers(string reportTypeId)
    {
        AddIsBusy();
        // A default token cannot be cancelled, so a later Refresh does not cancel this request.
        var token = new CancellationToken();
        var request = new HazoccAttributeDetailRequest
        {
            ImrId = _incidentId,
            ReportTypeId = reportTypeId,
            HazoccLookupAttribute = new List<string> { HazOccStatCodes.BCQN.GetKeyValue() }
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
            // srNo increases inside the projection: the first answer gets Index 1 and group
            // "IncidentSummaryClosureQuestion1", the second gets 2, so each question's radio
            // buttons form their own group.
            var srNo = 0;
            ClosureQuestions = new SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel>(NavigationContext, attributes.Select(x =>
                {
                    return new HazoccClosureQuestionDetailViewModel(x, NavigationContext)
                        {
                            Index = ++srNo,
                            RadioButtonGroupName = "IncidentSummaryClosureQuestion" + srNo.ToString()
                        };
                }));
        }
    }

    /// <summary>
    /// Loads report types filtered by the preview's TypeId and copies four display flags onto the
    /// summary.
    /// </summary>
    private async Task GetReportTypes(CancellationToken token)
    {
        AddIsBusy();

        var reportTypes = default(List<IncidentType>);
        try
        {
            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.TypeId))
            {
                reportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered(_parameter.TypeId ?? "INCMAN000028", token);
            }
        }
        catch (OperationCanceledException)
        {
        }

        finally
        {
            RemoveIsBusy();
        }
        if (reportTypes != null && reportTypes.Any() && _parameter != null && SummaryDetail != null)
        {
            // The type whose ImdId equals the preview's CategoryId supplies the flags; without a
            // match or without attributes, the summary flags are left as they are.
            var selectedReportedType = reportTypes.FirstOrDefault(x => x.ImdId == _parameter.CategoryId);
            if (selectedReportedType != null && selectedReportedType.Attributes != null)
            {
                SummaryDetail.ShowCargoRelatedFlag = selectedReportedType.Attributes.ShowCargoRelatedFlag;
                SummaryDetail.ShowBlackoutOccurenceFlag = selectedReportedType.Attributes.ShowBlackoutOccurenceFlag;
                SummaryDetail.ShowLossOfPropulsionFlag = selectedReportedType.Attributes.ShowLossOfPropulsionFlag;
                SummaryDetail.ShowLossOfManoeuvrabilityFlag = selectedReportedType.Attributes.ShowLossOfManoeuvrabilityFlag;
            }
        }
    }

    /// <summary>
    /// Works out which approver comments and user details the summary shows, from the completed-by
    /// list in the preview, the report status and the MSQ and fleet manager comments.
    /// </summary>
    private void SetHazoccReportCompletedByUserDetail()
    {
        var userDetails = _parameter != null ? _parameter.HazoccReportCompletedByUserDetails : null;

        if (userDetails != null && userDetails.Any() && SummaryDetail != null)
        {
            // For a Completed report the approval layout comes from the list length: one entry
            // means single approval, more than one means two approvals.
            if (_reportStatusId == HazOccReportStatus.Completed.GetKeyValue())
            {
                if (userDetails.Count == 1)
                {
                    SummaryDetail.IsSingleApprovalClosureComment = true;
                    SummaryDetail.IsTwoApprovalClosureComment = false;
                    SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);

                    // Only when exactly one of the two comments is filled does it become the first
                    // approver comment; with both or neither filled it is left unchanged.
                    if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                    {
                        SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                        _isFirstApproverCommentInMsqColumn = true;
                    }
                    else if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                    {
                        SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                        _isFirstApproverCommentInMsqColumn = false;
                    }
                }
                else if (userDetails.Count > 1)
                {
                    SummaryDetail.IsSingleApprovalClosureComment = false;
                    SummaryDetail.IsTwoApprovalClosureComment = true;
                    // The first list entry is treated as the second approver and the last entry as
                    // the first approver.
                    SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                    FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.LastOrDefault(), NavigationContext);
                    SummaryDetail.IsFirstApproverCommentsAvailable = true;
                    SummaryDetail.IsSecondApproverCommentsAvailable = true;

                    if (FirstApprovalClosureDetail != null)
                    {
                        // If the MSQ comment is dated later, the fleet manager wrote first.
                        // Example: MSQ dated the 10th and fleet manager the 5th gives first =
                        // fleet manager and second = MSQ. With either date missing the lifted
                        // comparison is false, so first = MSQ and second = fleet manager.
                        if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                            _isFirstApproverCommentInMsqColumn = false;
                        }
                        else
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                            _isFirstApproverCommentInMsqColumn = true;
                        }
                    }

                    if (SecondApprovalClosureDetail != null)
                    {
                        if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                        {
                            SummaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                            _isSecondApproverCommentInMsqColumn = true;
                        }
                        else
                        {
                            SummaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                            _isSecondApproverCommentInMsqColumn = false;
                        }
                    }
                }
            }
            else
            {
                // For other statuses the approval layout is not recalculated; the summary's
                // existing IsSingleApprovalClosureComment decides it.
                if (_summaryDetail.IsSingleApprovalClosureComment)
                {
                    SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                }
                else
                {
                    // Under two-approval with one completed user, only the first approver is known
                    // and shown.
                    if (userDetails.Count == 1)
                    {
                        SummaryDetail.IsFirstApproverCommentsAvailable = true;
                        FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);

                        if (FirstApprovalClosureDetail != null)
                        {
                            if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                _isFirstApproverCommentInMsqColumn = true;
                            }
                            else if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isFirstApproverCommentInMsqColumn = false;
                            }

                            // The first approver's role name is removed from ActionedByRoleNames,
                            // so that role is no longer listed there.
                            if (SummaryDetail.ActionedByRoleNames != null && SummaryDetail.ActionedByRoleNames.Any(x => x == FirstApprovalClosureDetail.RoleName))
                            {
                                SummaryDetail.ActionedByRoleNames.RemoveAll(x => x == FirstApprovalClosureDetail.RoleName);
                            }
                        }
                    }
                    else
                    {
                        // Two or more users: same first/last ordering and date comparison as in
                        // the Completed branch.
                        SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                        FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.LastOrDefault(), NavigationContext);
                        SummaryDetail.IsFirstApproverCommentsAvailable = true;
                        SummaryDetail.IsSecondApproverCommentsAvailable = true;

                        if (FirstApprovalClosureDetail != null)
                        {
                            if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isFirstApproverCommentInMsqColumn = false;
                            }
                            else
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                _isFirstApproverCommentInMsqColumn = true;
                            }
                        }

                        if (SecondApprovalClosureDetail != null)
                        {
                            if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                            {
                                SummaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                                _isSecondApproverCommentInMsqColumn = true;
                            }
                            else
                            {
                                SummaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isSecondApproverCommentInMsqColumn = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Releases everything the view model created, in an order that keeps callbacks from firing
    /// during teardown.
    /// </summary>
    public override void Cleanup()
    {
        SaveExecuted = null;
        if (_summaryDetail != null)
        {
            // Handlers are detached before the summary's own Cleanup, so its teardown cannot call
            // back into this view model.
            _summaryDetail.PropertyChanged -= SummaryDetail_PropertyChanged;
            _summaryDetail.SaveExecuted -= SummaryDetail_SaveExecuted;
            _summaryDetail.Cleanup();
            _summaryDetail = null;
        }

        if (_childReports != null)
        {
            _childReports.Clear();
            _childReports = null;
        }

        if (_parentLookup != null)
        {
            _parentLookup.Cleanup();
            _parentLookup = null;
        }
        if (_selectedParent != null)
        {
            // Fields are cleared directly rather than through properties, so no change
            // notifications or selection handlers fire during teardown.
            _selectedParent.Cleanup();
            _selectedParent = null;
        }

        if (OnPropertyChanged != null)
        {
            OnPropertyChanged = null;
        }

        if (_hierarchyExplorer != null)
        {
            _hierarchyExplorer.Cleanup();
            _hierarchyExplorer = null;
        }

        if (_crewRanks != null)
        {
            _crewRanks.Clear();
            _crewRanks = null;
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

        // Dropping the cached commands means the getters would create new ones if accessed after
        // cleanup.
        _navigateViewDescriptionCommentCommand = null;
        _selectedInvestigator = null;
        _selectedActivityPerformed = null;
        _navigateEditFirstApproverCommentCommand = null;
        _navigateEditSecondApproverCommentCommand = null;
        // Base cleanup runs last, after every child has been released.
        base.Cleanup();
    }
    #endregion CommonMethod
}
}
