/*
 * Drives the screen for adding or editing an ad hoc work planning job. It keeps one shared detail
 * object, a set of stage flags, and one child view model for each approval or work stage.
 * RefreshAsync rebuilds the screen in a fixed order: it reads the navigation parameter, sets the
 * title, loads data, bookmarks and attachments, then builds the crew lookup and sets button and
 * field visibility. Most bindable properties go through the base Set, which raises change
 * notification only when the value differs. Some selection setters also copy the chosen id into
 * SharedObject, so the shared object carries the user's picks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Bookmark;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.JSA;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecaution;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Private members
        /// <summary>
        /// Private callback that takes a string. Since it is private, it can only be assigned and
        /// invoked from within this partial class.
        /// </summary>
        private Action<string> OnWorkPlanningJobSaved;
        private PMSNavigationParameter _pmsParameters;
        private string _vesselId;
        private string _workPlanningId;
        private string _parentNavigationId;
        private string _workPlanningStatusId;
        private int _stepCounter;
        /// <summary>
        /// Starts as true. IsExpanded has only a getter, so it reports true until the class itself
        /// assigns this field.
        /// </summary>
        private bool _isExpanded = true;
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Starts as false and is only read through this partial class, so nothing outside can
        /// switch the view model into copy mode directly.
        /// </summary>
        private bool _isCopy = false;
        private string _sourceId;
        private string _sourceTypeId;
        private string _scheduleTaskId;
        private string _jobId;
        private bool _isIgnoreCrewCertificate;
        private List<MaintenanceAttributeLookup> _attributeList;
        private bool _isCrewCertificateRequiredForControlOfWork;
        private User _userDetails;
        private bool _taskBreakdownSectionIsValid;
        private List<JsaAttributeLookupDetailResponse> _jsaAttributeDetails;
        private int _cowMaxRiskCount;
        /// <summary>
        /// Backs the read-only IsInViewMode. RefreshAsync checks it as its last step to decide
        /// whether to clear dirty state.
        /// </summary>
        private bool _isInViewMode;
        private string _mlaIdRiskfactor;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Shared detail object that several setters write into. Both selection setters skip the
        /// write when it is null, so a selection made before it is loaded stays local.
        /// </summary>
        private WorkPlanningDetailResponseViewModel _sharedObject;
        private bool _isOtherSafetyPrecautionEnabled;
        private string _otherSafetyPrecaution;
        private SpecialisedObservableCollection<BookmarkItem> _bookmarks;
        private SpecialisedObservableCollection<SafetyPrecautionWrapper> _safetyPrecautionList;
        private SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel> _workPlanningLocations;
        private bool _canUpdateJobDetails;
        private bool _showIssueAuthorityApproval;
        private AdhocJobCheckListViewModel _checklistView;
        private AdhocJobTasksBreakdownViewModel _taskBreakdownView;
        private bool _isInitialStage;
        private bool _showRequirementLinksView;
        private AdhocJobLinksViewModel _requirementLinksView;
        private bool _isPendingLinksStage;
        private bool _showPermitApprovalView;
        private WorkPlanningPermitApprovalViewModel _permitApprovalView;
        private bool _isAwaitingPermitApproval;
        private bool _isAwaitingAreaAuthorityApproval;
        private bool _showOfficeApprovalView;
        private WorkPlanningOfficeApprovalViewModel _officeApprovalView;
        private bool _isOfficeApproval;
        private bool _showToolboxTalkView;
        private AdhocJobToolboxTalkViewModel _toolboxTalkView;
        private bool _showAreaAuthorityApprovalView;
        private WorkPlanningAreaAuthorityApprovalViewModel _areaAuthorityView;
        private bool _isToolboxTalkStage;
        private bool _showApprovalToStartWorkView;
        private WorkPlanningApprovalToStartWorkViewModel _approvalToStartWorkView;
        private bool _isApprovalToStartWorkStage;
        private bool _showStopWorkView;
        private bool _showCancelWorkView;
        private bool _showStartWorkView;
        private WorkPlanningStartWorkViewModel _startWorkView;
        private WorkPlanningStopWorkViewModel _stopWorkView;
        private WorkPlanningCancelWorkViewModel _cancelWorkView;
        private bool _isStartWorkStage;
        private bool _showCompleteWorkView;
        private WorkPlanningCompleteWorkViewModel _completeWorkView;
        private bool _isCompleteWorkStage;
        private JobDescriptionDetail _jobDescriptionDetail;
        private string _workPlanningHeaderText;
        private WorkOrderHeaderDetailViewModel _workOrderDetail;
        private List<string> _workOrderRequirements;
        private SafetyPrecautionViewModel _safetyPrecaution;
        private bool _showChecklistSection;
        private SpecialisedObservableCollection<WorkPlanningRiskFactorDetails> _riskFactorList;
        private WorkPlanningRiskFactorDetails _selectedRiskfactor;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private bool _hasSimOps;
        private string _statusColor;
        private bool _isAwaitingApprovalNoteVisible;
        private ProgressIndicator _progress;
        private bool _showAwaitingClosureView;
        private bool _isAwaitingClosureStage;
        private bool _showSafetyPrecautionsSection;
        private bool _showTaskBreakdownSection;
        private bool _canUpdateEstCompletionDate;
        private DocumentDetailCollectionViewModel _items;
        private COWJobReopenDetailResponse _reopenedJobDetails;
        private List<MaintenanceAttributeLookup> _communicationProtocolMethodList;
        private MaintenanceAttributeLookup _selectedCommunicationProtocolMethod;
        #endregion

        #region public members

        /// <summary>
        /// Getter-only flags like this one can only change from inside the class, which must raise
        /// change notification itself for bindings to see a new value.
        /// </summary>
        public bool IsInViewMode { get { return _isInViewMode; } }
        public VesselHeaderDetailViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }

        public WorkPlanningDetailResponseViewModel SharedObject { get { return _sharedObject; } set { Set(() => SharedObject, ref _sharedObject, value); } }
        public bool IsOtherSafetyPrecautionEnabled { get { return _isOtherSafetyPrecautionEnabled; } }
        public string OtherSafetyPrecaution
        {
            get { return _otherSafetyPrecaution; }
            set
            {
                // Set returns true only when the text actually changed, so assigning the same
                // value again does not call OnOtherSafetyPrecautionChanged.
                if (Set(() => OtherSafetyPrecaution, ref _otherSafetyPrecaution, value))
                    OnOtherSafetyPrecautionChanged();
            }
        }
        public SpecialisedObservableCollection<BookmarkItem> Bookmarks { get { return _bookmarks; } set { Set(() => Bookmarks, ref _bookmarks, value); } }
        public SpecialisedObservableCollection<SafetyPrecautionWrapper> SafetyPrecautionList { get { return _safetyPrecautionList; } set { Set(() => SafetyPrecautionList, ref _safetyPrecautionList, value); } }
        public bool IsExpanded
        {
            get { return _isExpanded; }
        }
        public SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel> WorkPlanningLocations { get { return _workPlanningLocations; } set { Set(() => WorkPlanningLocations, ref _workPlanningLocations, value); } }
        public bool CanUpdateJobDetails { get { return _canUpdateJobDetails; } }
        public bool ShowIssueAuthorityApproval { get { return _showIssueAuthorityApproval; } }
        /// <summary>
        /// Backing field for IssueAuthorityApprovalView, declared here rather than with the other
        /// private fields.
        /// </summary>
        private WorkPlanningIssueAuthorityApprovalViewModel _issueAuthorityApprovalView;
        public AdhocJobCheckListViewModel ChecklistView
        {
            get { return _checklistView; }
            set
            {
                Set(() => ChecklistView, ref _checklistView, value);
            }
        }
        public AdhocJobTasksBreakdownViewModel TaskBreakdownView
        {
            get { return _taskBreakdownView; }
            set { Set(() => TaskBreakdownView, ref _taskBreakdownView, value); }
        }

        /// <summary>
        /// The Is*Stage flags here and below are getter-only, so the stage state is decided inside
        /// this class and cannot be pushed in through binding.
        /// </summary>
        public bool IsInitialStage { get { return _isInitialStage; } }
        public bool ShowRequirementLinksView { get { return _showRequirementLinksView; } }
        public AdhocJobLinksViewModel RequirementLinksView
        {
            get { return _requirementLinksView; }
            set { Set(() => RequirementLinksView, ref _requirementLinksView, value); }
        }
        public bool IsPendingLinksStage { get { return _isPendingLinksStage; } }

        public bool ShowPermitApprovalView { get { return _showPermitApprovalView; } }
        public WorkPlanningPermitApprovalViewModel PermitApprovalView
        {
            get { return _permitApprovalView; }
            set { Set(() => PermitApprovalView, ref _permitApprovalView, value); }
        }

        public bool IsAwaitingPermitApproval { get { return _isAwaitingPermitApproval; } }
        public bool IsAwaitingAreaAuthorityApproval { get { return _isAwaitingAreaAuthorityApproval; } }

        public bool ShowOfficeApprovalView { get { return _showOfficeApprovalView; } }
        public WorkPlanningOfficeApprovalViewModel OfficeApprovalView
        {
            get { return _officeApprovalView; }
            set { Set(() => OfficeApprovalView, ref _officeApprovalView, value); }
        }
        public bool IsOfficeApproval { get { return _isOfficeApproval; } }
        public bool ShowToolboxTalkView { get { return _showToolboxTalkView; } }
        public AdhocJobToolboxTalkViewModel ToolboxTalkView
        {
            get { return _toolboxTalkView; }
            set { Set(() => ToolboxTalkView, ref _toolboxTalkView, value); }
        }
        /// <summary>
        /// Unlike most Show flags in this class, this one has a public setter with change
        /// notification. The same holds for ShowAwaitingClosureView, ShowSafetyPrecautionsSection,
        /// ShowTaskBreakdownSection and IsAwaitingClosureStage.
        /// </summary>
        public bool ShowAreaAuthorityApprovalView { get { return _showAreaAuthorityApprovalView; } set { Set(() => ShowAreaAuthorityApprovalView, ref _showAreaAuthorityApprovalView, value); } }
        public WorkPlanningAreaAuthorityApprovalViewModel AreaAuthorityView
        {
            get { return _areaAuthorityView; }
            set { Set(() => AreaAuthorityView, ref _areaAuthorityView, value); }
        }
        public bool IsToolboxTalkStage { get { return _isToolboxTalkStage; } }
        public bool ShowApprovalToStartWorkView { get { return _showApprovalToStartWorkView; } }
        public WorkPlanningApprovalToStartWorkViewModel ApprovalToStartWorkView
        {
            get { return _approvalToStartWorkView; }
            set { Set(() => ApprovalToStartWorkView, ref _approvalToStartWorkView, value); }
        }
        public bool IsApprovalToStartWorkStage { get { return _isApprovalToStartWorkStage; } }
        public bool ShowStopWorkView { get { return _showStopWorkView; } }
        public bool ShowCancelWorkView { get { return _showCancelWorkView; } }
        public bool ShowStartWorkView { get { return _showStartWorkView; } }

        public WorkPlanningStartWorkViewModel StartWorkView
        {
            get { return _startWorkView; }
            set { Set(() => StartWorkView, ref _startWorkView, value); }
        }

        public WorkPlanningStopWorkViewModel StopWorkView
        {
            get { return _stopWorkView; }
            set { Set(() => StopWorkView, ref _stopWorkView, value); }
        }

        public WorkPlanningCancelWorkViewModel CancelWorkView
        {
            get { return _cancelWorkView; }
            set { Set(() => CancelWorkView, ref _cancelWorkView, value); }
        }
        public bool IsStartWorkStage { get { return _isStartWorkStage; } }

        public bool ShowCompleteWorkView { get { return _showCompleteWorkView; } }
        public WorkPlanningCompleteWorkViewModel CompleteWorkView
        {
            get { return _completeWorkView; }
            set { Set(() => CompleteWorkView, ref _completeWorkView, value); }
        }
        public bool IsCompleteWorkStage { get { return _isCompleteWorkStage; } }
        public JobDescriptionDetail JobDescriptionDetail
        {
            get { return _jobDescriptionDetail; }
            set { Set(() => JobDescriptionDetail, ref _jobDescriptionDetail, value); }
        }

        public string WorkPlanningHeaderText
        {
            get { return _workPlanningHeaderText; }
            set { Set(() => WorkPlanningHeaderText, ref _workPlanningHeaderText, value); }
        }
        public WorkOrderHeaderDetailViewModel WorkOrderDetail { get { return _workOrderDetail; } set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); } }
        public List<string> WorkOrderRequirements
        {
            get { return _workOrderRequirements; }
            set
            {
                Set(() => WorkOrderRequirements, ref _workOrderRequirements, value);
            }
        }
        public SafetyPrecautionViewModel SafetyPrecaution { get { return _safetyPrecaution; } set { Set(() => SafetyPrecaution, ref _safetyPrecaution, value); } }
        public bool ShowChecklistSection { get { return _showChecklistSection; } }
        public WorkPlanningIssueAuthorityApprovalViewModel IssueAuthorityApprovalView { get { return _issueAuthorityApprovalView; } set { Set(() => IssueAuthorityApprovalView, ref _issueAuthorityApprovalView, value); } }

        public SpecialisedObservableCollection<WorkPlanningRiskFactorDetails> RiskFactorList { get { return _riskFactorList; } set { Set(() => RiskFactorList, ref _riskFactorList, value); } }
        public WorkPlanningRiskFactorDetails SelectedRiskFactor
        {
            get
            {
                return _selectedRiskfactor;
            }

            set
            {
                // On a real change, copies the risk factor id into SharedObject. A null selection
                // writes null. If SharedObject is null, nothing is copied, and this setter will
                // not copy it later.
                if (Set(() => SelectedRiskFactor, ref _selectedRiskfactor, value))
                    if (SharedObject != null)
                        SharedObject.MlaIdRiskFactor = _selectedRiskfactor?.MlaIdRiskFactor;
            }
        }
        public OnBoardCrewLookupControlViewModel CrewLookup { get { return _crewLookup; } set { Set(() => CrewLookup, ref _crewLookup, value); } }
        /// <summary>
        /// Get/Set SimOps 
        /// </summary>
        public bool HasSimOps { get { return _hasSimOps; } set { Set(() => HasSimOps, ref _hasSimOps, value); } }

        /// <summary>
        /// Gets/Sets the color of status at right header
        /// </summary>
        public string StatusColor { get { return _statusColor; } set { Set(() => StatusColor, ref _statusColor, value); } }

        /// <summary>
        /// Holds the awaiting approval note visiility flag
        /// </summary>
        public bool IsAwaitingApprovalNoteVisible { get { return _isAwaitingApprovalNoteVisible; } set { Set(() => IsAwaitingApprovalNoteVisible, ref _isAwaitingApprovalNoteVisible, value); } }
        /// <summary>
        /// Progress bar item
        /// </summary>
        public ProgressIndicator Progress { get { return _progress; } set { Set(() => Progress, ref _progress, value); } }
        public WorkPlanningAwaitingClosureViewModel AwaitingClosureView { get { return _awaitingClosureView; } set { Set(() => AwaitingClosureView, ref _awaitingClosureView, value); } }
        /// <summary>
        /// Backing field for AwaitingClosureView, placed after its property.
        /// </summary>
        private WorkPlanningAwaitingClosureViewModel _awaitingClosureView;

        public bool ShowAwaitingClosureView { get { return _showAwaitingClosureView; } set { Set(() => ShowAwaitingClosureView, ref _showAwaitingClosureView, value); } }
        public bool IsAwaitingClosureStage { get { return _isAwaitingClosureStage; } set { Set(() => IsAwaitingClosureStage, ref _isAwaitingClosureStage, value); } }
        /// <summary>
        /// Has a public setter with notification. The bookmark scroll visibility can therefore be
        /// changed from outside this class as well as within it.
        /// </summary>
        public bool IsBookmarkScrollVisible { get { return _isBookmarkScrollVisible; } set { Set(() => IsBookmarkScrollVisible, ref _isBookmarkScrollVisible, value); } }
        private bool _isBookmarkScrollVisible;
        private int _safetyPrecautionStepNumber;
        public int SafetyPrecautionStepNumber { get { return _safetyPrecautionStepNumber; } set { Set(() => SafetyPrecautionStepNumber, ref _safetyPrecautionStepNumber, value); } }

        public bool ShowSafetyPrecautionsSection { get { return _showSafetyPrecautionsSection; } set { Set(() => ShowSafetyPrecautionsSection, ref _showSafetyPrecautionsSection, value); } }
        public bool ShowTaskBreakdownSection { get { return _showTaskBreakdownSection; } set { Set(() => ShowTaskBreakdownSection, ref _showTaskBreakdownSection, value); } }
        /// <summary>
        /// Getter-only. Whether the estimated completion date is editable is set inside the class,
        /// after SetEstCompletionDateVisibility runs during refresh.
        /// </summary>
        public bool CanUpdateEstCompletionDate { get { return _canUpdateEstCompletionDate; } }

        public DocumentDetailCollectionViewModel Items { get { return _items; } set { Set(() => Items, ref _items, value); } }

        public COWJobReopenDetailResponse ReopenedJobDetails
        {
            get { return _reopenedJobDetails; }
            set { Set(() => ReopenedJobDetails, ref _reopenedJobDetails, value); }
        }
        #endregion
        #region communication tab

        public List<MaintenanceAttributeLookup> CommunicationProtocolMethodList
        {
            get { return _communicationProtocolMethodList; }
            set { Set(() => CommunicationProtocolMethodList, ref _communicationProtocolMethodList, value); }
        }

        public MaintenanceAttributeLookup SelectedCommunicationProtocolMethod
        {
            get
            {
                return _selectedCommunicationProtocolMethod;
            }

            set
            {
                // Only a real change updates SharedObject. It gets the attribute id of the chosen
                // method, or null when the selection is cleared.
                if (Set(() => SelectedCommunicationProtocolMethod, ref _selectedCommunicationProtocolMethod, value))
                {
                    // Checks the backing field but writes through the property. Both refer to the
                    // same object, so the null check protects the write.
                    if (_sharedObject != null)
                        SharedObject.MlaIdCommunicationProtocol = _selectedCommunicationProtocolMethod == null
                            ? null
                            : _selectedCommunicationProtocolMethod.AttributeId;
                }
            }
        }
        #endregion
        #region commands
        private RelayCommand _saveAsDraftCommand;
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance. CanSaveAsDraft acts as its CanExecute predicate.
                return _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft, CanSaveAsDraft));
            }
        }
        private RelayCommand _submitForApprovalCommand;
        public RelayCommand SubmitForApprovalCommand
        {
            get
            {
                // Lazily created and cached like the other commands. CanSubmitForApproval decides
                // whether the command can run.
                return _submitForApprovalCommand ?? (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));
            }
        }
        private RelayCommand _manageHSECommand;
        public RelayCommand ManageHSECommand
        {
            get
            {
                // Lazily created and cached. CanManageHSE gates execution.
                return _manageHSECommand ?? (_manageHSECommand = new RelayCommand(ManageHSE, CanManageHSE));
            }
        }

        private RelayCommand _viewSimOpsCommand;
        public RelayCommand ViewSimOpsCommand
        {
            get
            {
                // No CanExecute predicate is given, so this command is always executable.
                return _viewSimOpsCommand ?? (_viewSimOpsCommand = new RelayCommand(ViewSimOps));
            }
        }
        private RelayCommand _printJobDetailReportCommand;
        public RelayCommand PrintJobDetailReportCommand
        {
            // Gated by CanPrintJobDetailReport and cached after first creation.
            get { return _printJobDetailReportCommand ?? (_printJobDetailReportCommand = new RelayCommand(PrintJobDetailReport, CanPrintJobDetailReport)); }
        }

        private RelayCommand _navigateToLinkSectionCommand;
        public RelayCommand NavigateToLinkSectionCommand
        {
            get
            {
                // Built without a predicate, so it is always executable once bound.
                return _navigateToLinkSectionCommand ?? (_navigateToLinkSectionCommand = new RelayCommand(NavigateToLinkSection));
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Passes the same text for both base string arguments. The null icon is cast to
        /// BaseIconViewModel so the compiler picks the base constructor overload that takes that
        /// type.
        /// </summary>
        public AddEditAdhocJobViewModel() : base("Add Adhoc Job",
                                                 "Add Adhoc Job",
                                                 (BaseIconViewModel)null)
        { }
        #endregion

        #region Public Methods
        /// <summary>
        /// The order of steps matters. Later steps read fields and SharedObject, so they run only
        /// after ExtractParameters and GetViewDataAsync have finished with the parameter and the
        /// loaded data.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Runs first, so every later step sees the values taken from the navigation parameter.
            ExtractParameters(parameter);

            SetTitle();
            // Awaited before anything reads SharedObject. The crew lookup below dereferences
            // SharedObject without a null check, so it must be set by this point.
            await GetViewDataAsync();
            // Awaited so the bookmark list is in place before attachments and the crew lookup are
            // set up.
            await InitialiseBookmarkList();
            InitialiseFileAttachments();
            // Filters the crew search by rank only when the performing authority rank id has text.
            // If the id is null, empty or whitespace, RankIdList is null. If it is "R1", the list
            // holds just "R1". IsTempCrewRequired is always true here. SelectedCrewChanged is
            // passed in as the callback the lookup invokes on a selection.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged,
                                                               new OnboardCrewSearchRequest
                                                               {
                                                                   IsTempCrewRequired = true,
                                                                   RankIdList = string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityRnkId) ? null : new List<string> { SharedObject.PerformingAuthorityRnkId },
                                                               })
            {
                // Uses _vesselId and sets RankId to the raw rank id, even when that id is blank
                // and the search list above was left null.
                VesselId = _vesselId,
                RankId = SharedObject.PerformingAuthorityRnkId
            };
            // Runs after the crew lookup exists, so anything it sets on CrewLookup affects the new
            // instance rather than an earlier one.
            SetPerformingAuthorityForWorkOrder();
            // Sets button visibility only after the data load and crew setup, so the state it
            // reads is current for this refresh.
            SetButtonsVisibilityBasedOnStatus();
            SetEstCompletionDateVisibility();
            // Runs last, only in view mode. Dirty state left by the loading steps above is
            // cleared, so a view-only screen starts unchanged.
            if (IsInViewMode)
            {
                ClearAllIsDirty();
            }
        }



        #endregion
    }
}
