/*
 * Backs a dialog for adding, copying, viewing or editing a control-of-work job plan as it moves
 * through a series of workflow stages. Most state is kept in private fields. Many stage and
 * section flags are exposed only through getters, while settable properties raise change
 * notification through MvvmLight's Set. RefreshAsync is the entry point: it reads the navigation
 * parameter, loads parent and view data, then builds the bookmarks, attachments and crew lookup.
 * It finishes by setting button and date visibility. Commands are created lazily on first access
 * and cached for later bindings.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add;
using EvraTo.Framework.Resource.Properties;

using Module = EvraTo.Framework.Common.Module;
using Widgets = EvraTo.Framework.Resource.Properties.Widgets;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        #region Private variables

        /// <summary>
        /// Callback that takes a string. It starts as null, so anything that invokes it has to
        /// check that it has been assigned.
        /// </summary>
        private Action<string> OnWorkPlanningJobSaved = null;
        private PMSNavigationParameter _pmsParameters;
        /// <summary>
        /// Identifiers and flags for the job being planned start as null or false. SetTitle reads
        /// _isCopy and _workPlanningId, and RefreshAsync hands _vesselId to the crew lookup, so
        /// these must be filled in before those steps run.
        /// </summary>
        private string _vesselId = null;
        private int _stepCounter;
        private string _workPlanningId = null;
        private string _parentNavigationId = null;
        private string _workPlanningStatusId = null;
        private WorkPlanningCurrentUserDetail _userAuthorityDetail = null;
        private bool _isCopy = false;
        private string _sourceId = null;
        private string _sourceTypeId = null;
        private string _scheduleTaskId = null;
        private string _jobId = null;
        private bool _isIgnoreCrewCertificate = false;
        private string _componentId = null;
        private List<MaintenanceAttributeLookup> _attributeList = null;

        /// <summary>
        /// The previous checklist and task breakdown are plain lists rather than observable
        /// collections, so changing their contents raises no change notification.
        /// </summary>
        private List<WorkPlanningChecklistResponse> _previousCOWChecklist;
        private List<WorkPlanningTaskBreakdownResponse> _previousCOWTaskBreakdownList;

        /// <summary>
        /// Flags and lookups for crew certificates, task breakdown validity, the parent job and
        /// risk factors. All start as false, null or 0 until something assigns them.
        /// </summary>
        private bool _isCrewCertificateRequiredForControlOfWork = false;
        private User _userDetail = null;
        private bool _taskBreakdownSectionIsValid = false;
        private COWNavigationDetail _parentCOWDetails = null;
        private List<WorkPlanningRiskFactorDetails> _riskFactorList = null;
        private int _cowMaxRiskCount = 0;
        private string _mlaIdRiskfactor = null;
        #endregion

        #region Public Properties

        /// <summary>
        /// Has no setter, so a change to _isInViewMode raises no notification here. SetTitle and
        /// the last step of RefreshAsync both branch on it, so it must be set before RefreshAsync
        /// reaches SetTitle.
        /// </summary>
        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
        }

        private string _workPlanningHeaderText;
        public string WorkPlanningHeaderText
        {
            get { return _workPlanningHeaderText; }
            // MvvmLight's Set assigns the field and raises PropertyChanged only when the new value
            // differs from the old one. Every settable property below follows the same pattern.
            set { Set(() => WorkPlanningHeaderText, ref _workPlanningHeaderText, value); }
        }
        private Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;
        public Module.ViewModel.Marine.VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        private SpecialisedObservableCollection<Module.Bookmark.BookmarkItem> _bookmarks;
        public SpecialisedObservableCollection<Module.Bookmark.BookmarkItem> Bookmarks
        {
            get { return _bookmarks; }
            set { Set(() => Bookmarks, ref _bookmarks, value); }
        }
        /// <summary>
        /// Holds the loaded work planning detail. RefreshAsync reads PerformingAuthorityRnkId from
        /// it, and the communication protocol setter writes into it, so it must be assigned before
        /// either of those runs.
        /// </summary>
        private Module.ViewModel.WorkPlanning.WorkPlanningDetailResponseViewModel _sharedObject;
        public Module.ViewModel.WorkPlanning.WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private Module.ViewModelBase.WorkOrderHeaderDetailViewModel _workOrderDetail;
        public Module.ViewModelBase.WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }


        /// <summary>
        /// The initializer makes this true, and there is no setter, so the binding only ever sees
        /// the initial value unless a change is raised by some other route.
        /// </summary>
        public bool IsExpanded { get { return _isExpanded; } }
        private bool _isExpanded = true;

        private JobDescriptionDetail _jobDescriptionDetail;
        public JobDescriptionDetail JobDescriptionDetail
        {
            get { return _jobDescriptionDetail; }
            set
            {
                Set(() => JobDescriptionDetail, ref _jobDescriptionDetail, value);
            }
        }

        private Module.ViewModel.Attachments.DocumentDetailCollectionViewModel _guidanceAttachments;
        public Module.ViewModel.Attachments.DocumentDetailCollectionViewModel GuidanceAttachments
        {
            get { return _guidanceAttachments; }
            set { Set(() => GuidanceAttachments, ref _guidanceAttachments, value); }
        }

        private Module.ViewModel.PlannedMaintenance.SafetyPrecaution.SafetyPrecautionViewModel _safetyPrecaution;
        public Module.ViewModel.PlannedMaintenance.SafetyPrecaution.SafetyPrecautionViewModel SafetyPrecaution
        {
            get { return _safetyPrecaution; }
            set { Set(() => SafetyPrecaution, ref _safetyPrecaution, value); }
        }


        private WorkPlanningIssueAuthorityApprovalViewModel _issueAuthorityApprovalView;
        public WorkPlanningIssueAuthorityApprovalViewModel IssueAuthorityApprovalView
        {
            get { return _issueAuthorityApprovalView; }
            set
            {
                Set(() => IssueAuthorityApprovalView, ref _issueAuthorityApprovalView, value);
            }
        }

        /// <summary>
        /// Like the other get-only Show and Is flags in this region, this is read straight from its
        /// field. Assigning the field alone does not refresh a bound view.
        /// </summary>
        private bool _showIssueAuthorityApproval;
        public bool ShowIssueAuthorityApproval { get { return _showIssueAuthorityApproval; } }

        private bool _showRelatedJobsSection;
        public bool ShowRelatedJobsSection { get { return _showRelatedJobsSection; } }

        private WorkPlanningRelatedJobsViewModel _relatedJobsView;
        public WorkPlanningRelatedJobsViewModel RelatedJobsView
        {
            get { return _relatedJobsView; }
            set
            {
                Set(() => RelatedJobsView, ref _relatedJobsView, value);
            }
        }
        private bool _showChecklistSection;
        public bool ShowChecklistSection { get { return _showChecklistSection; } }

        private SpecialisedObservableCollection<Module.ViewModel.WorkPlanning.WorkPlanningLocationDetailViewModel> _workPlanningLocations;
        public SpecialisedObservableCollection<Module.ViewModel.WorkPlanning.WorkPlanningLocationDetailViewModel> WorkPlanningLocations
        {
            get { return _workPlanningLocations; }
            set
            {
                Set(() => WorkPlanningLocations, ref _workPlanningLocations, value);
            }
        }

        private AdhocJobCheckListViewModel _checklistView;
        public AdhocJobCheckListViewModel ChecklistView
        {
            get { return _checklistView; }
            set
            {
                Set(() => ChecklistView, ref _checklistView, value);
            }
        }

        private AdhocJobLinksViewModel _requirementLinksView;
        public AdhocJobLinksViewModel RequirementLinksView
        {
            get { return _requirementLinksView; }
            set
            {
                Set(() => RequirementLinksView, ref _requirementLinksView, value);
            }
        }

        private AdhocJobTasksBreakdownViewModel _taskBreakdownView;
        public AdhocJobTasksBreakdownViewModel TaskBreakdownView
        {
            get { return _taskBreakdownView; }
            set
            {
                Set(() => TaskBreakdownView, ref _taskBreakdownView, value);
            }
        }

        private bool _showRequirementLinksView;
        public bool ShowRequirementLinksView { get { return _showRequirementLinksView; } }

        private bool _canUpdateJobDetails = false;
        public bool CanUpdateJobDetails { get { return _canUpdateJobDetails; } }

        /// <summary>
        /// These get-only flags each mark one workflow stage, from the initial stage through issue
        /// authority, links, permit, area authority, office approval, toolbox talk and start to
        /// completion.
        /// </summary>
        private bool _isInitialStage;
        public bool IsInitialStage { get { return _isInitialStage; } }

        private bool _isAwaitingForIssueAuthorityApproval;
        public bool IsAwaitingForIssueAuthorityApproval { get { return _isAwaitingForIssueAuthorityApproval; } }

        private bool _isPendingLinksStage;
        public bool IsPendingLinksStage { get { return _isPendingLinksStage; } }

        private bool _isAwaitingPermitApproval;
        public bool IsAwaitingPermitApproval { get { return _isAwaitingPermitApproval; } }

        private bool _isAwaitingAreaAuthorityApproval;
        public bool IsAwaitingAreaAuthorityApproval { get { return _isAwaitingAreaAuthorityApproval; } }

        private bool _showOfficeApprovalView;
        public bool ShowOfficeApprovalView { get { return _showOfficeApprovalView; } }

        private WorkPlanningOfficeApprovalViewModel _officeApprovalView;
        public WorkPlanningOfficeApprovalViewModel OfficeApprovalView
        {
            get { return _officeApprovalView; }
            set
            {
                Set(() => OfficeApprovalView, ref _officeApprovalView, value);
            }
        }
        private bool _isOfficeApproval;
        public bool IsOfficeApproval { get { return _isOfficeApproval; } }

        private bool _isToolboxTalkStage;
        public bool IsToolboxTalkStage { get { return _isToolboxTalkStage; } }

        private bool _isApprovalToStartWorkStage;
        public bool IsApprovalToStartWorkStage { get { return _isApprovalToStartWorkStage; } }

        private bool _isStartWorkStage;
        public bool IsStartWorkStage { get { return _isStartWorkStage; } }

        private bool _isCompleteWorkStage;
        public bool IsCompleteWorkStage { get { return _isCompleteWorkStage; } }

        /// <summary>
        /// Holds the required-flags response for the work order. IsWorkOrderRequirementVisible is
        /// kept as a separate flag, so setting this property does not by itself change that
        /// visibility.
        /// </summary>
        private WorkOrderRequiredFlagsResponse _workOrderRequirements;
        public WorkOrderRequiredFlagsResponse WorkOrderRequirements
        {
            get { return _workOrderRequirements; }
            set
            {   
                Set(() => WorkOrderRequirements, ref _workOrderRequirements, value);
            }
        }

        private bool _isWorkOrderRequirementVisible = false;
        public bool IsWorkOrderRequirementVisible
        {
            get { return _isWorkOrderRequirementVisible; }
            set
            {
                Set(() => IsWorkOrderRequirementVisible, ref _isWorkOrderRequirementVisible, value);
            }
        }

        /// <summary>
        /// Settable with notification. ViewSimOpsCommand is created without a CanExecute predicate,
        /// so this flag does not enable or disable that command.
        /// </summary>
        private bool _hasSimOps = false;
        public bool HasSimOps
        {
            get { return _hasSimOps; }
            set
            {
                Set(() => HasSimOps, ref _hasSimOps, value);
            }
        }
        /// <summary>
        /// RefreshAsync replaces this with a new lookup instance each time it runs, so references
        /// to an earlier instance go stale after a refresh.
        /// </summary>
        private Module.ViewModel.Lookups.OnBoardCrewLookupControlViewModel _crewLookup;
        public Module.ViewModel.Lookups.OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }
        private bool _showPermitApprovalView;
        public bool ShowPermitApprovalView { get { return _showPermitApprovalView; } }

        private WorkPlanningPermitApprovalViewModel _permitApprovalView;
        public WorkPlanningPermitApprovalViewModel PermitApprovalView
        {
            get { return _permitApprovalView; }
            set
            {
                Set(() => PermitApprovalView, ref _permitApprovalView, value);
            }
        }

        private bool _showToolboxTalkView;
        public bool ShowToolboxTalkView { get { return _showToolboxTalkView; } }
        private AdhocJobToolboxTalkViewModel _toolboxTalkView;
        public AdhocJobToolboxTalkViewModel ToolboxTalkView
        {
            get { return _toolboxTalkView; }
            set
            {
                Set(() => ToolboxTalkView, ref _toolboxTalkView, value);
            }
        }

        /// <summary>
        /// Unlike the get-only Show flags, this one has a notifying setter, so a bound view updates
        /// whenever it is assigned.
        /// </summary>
        private bool _showAreaAuthorityApprovalView;
        public bool ShowAreaAuthorityApprovalView
        {
            get { return _showAreaAuthorityApprovalView; }
            set { Set(() => ShowAreaAuthorityApprovalView, ref _showAreaAuthorityApprovalView, value); }
        }

        private WorkPlanningAreaAuthorityApprovalViewModel _areaAuthorityView;
        public WorkPlanningAreaAuthorityApprovalViewModel AreaAuthorityView
        {
            get { return _areaAuthorityView; }
            set
            {
                Set(() => AreaAuthorityView, ref _areaAuthorityView, value);
            }
        }

        private bool _showStartWorkView;
        public bool ShowStartWorkView { get { return _showStartWorkView; } }

        private bool _showStopWorkView;
        public bool ShowStopWorkView { get { return _showStopWorkView; } }

        private WorkPlanningStartWorkViewModel _startWorkView;
        public WorkPlanningStartWorkViewModel StartWorkView
        {
            get { return _startWorkView; }
            set
            {
                Set(() => StartWorkView, ref _startWorkView, value);
            }
        }
        private WorkPlanningStopWorkViewModel _stopWorkView;
        public WorkPlanningStopWorkViewModel StopWorkView
        {
            get { return _stopWorkView; }
            set
            {
                Set(() => StopWorkView, ref _stopWorkView, value);
            }
        }

        private bool _showCancelWorkView;
        public bool ShowCancelWorkView { get { return _showCancelWorkView; } }

        private WorkPlanningCancelWorkViewModel _cancelWorkView;
        public WorkPlanningCancelWorkViewModel CancelWorkView
        {
            get { return _cancelWorkView; }
            set
            {
                Set(() => CancelWorkView, ref _cancelWorkView, value);
            }
        }

        private bool _showCompleteWorkView;
        public bool ShowCompleteWorkView { get { return _showCompleteWorkView; } }

        private WorkPlanningCompleteWorkViewModel _completeWorkView;
        public WorkPlanningCompleteWorkViewModel CompleteWorkView
        {
            get { return _completeWorkView; }
            set
            {
                Set(() => CompleteWorkView, ref _completeWorkView, value);
            }
        }

        /// <summary>
        /// Visibility of the awaiting-approval note. It is settable and raises notification when
        /// assigned.
        /// </summary>
        private bool _isAwaitingApprovalNoteVisible;
        public bool IsAwaitingApprovalNoteVisible
        {
            get { return _isAwaitingApprovalNoteVisible; }
            set { Set(() => IsAwaitingApprovalNoteVisible, ref _isAwaitingApprovalNoteVisible, value); }
        }

        /// <summary>
        /// Progress indicator for the dialog. It is exposed with a notifying setter so it can be
        /// swapped as a whole.
        /// </summary>
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        private WorkPlanningAwaitingClosureViewModel _awaitingClosureView;
        public WorkPlanningAwaitingClosureViewModel AwaitingClosureView
        {
            get { return _awaitingClosureView; }
            set
            {
                Set(() => AwaitingClosureView, ref _awaitingClosureView, value);
            }
        }

        /// <summary>
        /// The awaiting-closure view flag and stage flag both have notifying setters, unlike most
        /// of the other stage flags.
        /// </summary>
        private bool _showAwaitingClosureView;
        public bool ShowAwaitingClosureView
        {
            get { return _showAwaitingClosureView; }
            set { Set(() => ShowAwaitingClosureView, ref _showAwaitingClosureView, value); }
        }

        private bool _isAwaitingClosureStage;
        public bool IsAwaitingClosureStage
        {
            get { return _isAwaitingClosureStage; }
            set { Set(() => IsAwaitingClosureStage, ref _isAwaitingClosureStage, value); }
        }

        private bool _isBookmarkScrollVisible = false;
        public bool IsBookmarkScrollVisible
        {
            get { return _isBookmarkScrollVisible; }
            set { Set(() => IsBookmarkScrollVisible, ref _isBookmarkScrollVisible, value); }
        }

        /// <summary>
        /// Starts at 0 until assigned. It is an int, so any step numbering that builds on it keeps
        /// it in integer range.
        /// </summary>
        private int _safetyPrecautionStepNumber;
        public int SafetyPrecautionStepNumber
        {
            get { return _safetyPrecautionStepNumber; }
            set { Set(() => SafetyPrecautionStepNumber, ref _safetyPrecautionStepNumber, value); }
        }
        private bool _showSafetyPrecautionsSection;
        public bool ShowSafetyPrecautionsSection
        {
            get { return _showSafetyPrecautionsSection; }
            set { Set(() => ShowSafetyPrecautionsSection, ref _showSafetyPrecautionsSection, value); }
        }

        private bool _showTaskBreakdownSection;
        public bool ShowTaskBreakdownSection
        {
            get { return _showTaskBreakdownSection; }
            set { Set(() => ShowTaskBreakdownSection, ref _showTaskBreakdownSection, value); }
        }

        /// <summary>
        /// Get-only, so a bound date editor only reflects changes that are notified by some other
        /// route.
        /// </summary>
        private bool _canUpdateEstCompletionDate;
        public bool CanUpdateEstCompletionDate { get { return _canUpdateEstCompletionDate; } }

        /// <summary>
        /// A second document collection of the same type as GuidanceAttachments, kept in its own
        /// field so that the two sets of attachments stay separate.
        /// </summary>
        private Module.ViewModel.Attachments.DocumentDetailCollectionViewModel _items;

        public Module.ViewModel.Attachments.DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Details of a reopened job and of an earlier stop-work action. Both stay null until
        /// assigned.
        /// </summary>
        private COWJobReopenDetailResponse _reopenedJobDetails;
        public COWJobReopenDetailResponse ReopenedJobDetails
        {
            get { return _reopenedJobDetails; }
            set { Set(() => ReopenedJobDetails, ref _reopenedJobDetails, value); }
        }

        private COWJobStopWorkDetailRes _previousStopWorkDetails;
        public COWJobStopWorkDetailRes PreviousStopWorkDetails
        {
            get { return _previousStopWorkDetails; }
            set { Set(() => PreviousStopWorkDetails, ref _previousStopWorkDetails, value); }
        }


        /// <summary>
        /// Choices for the communication protocol method. Replacing the list raises notification,
        /// but adding to or removing from it does not.
        /// </summary>
        private List<MaintenanceAttributeLookup> _communicationProtocolMethodList;
        public List<MaintenanceAttributeLookup> CommunicationProtocolMethodList
        {
            get { return _communicationProtocolMethodList; }
            set { Set(() => CommunicationProtocolMethodList, ref _communicationProtocolMethodList, value); }
        }
        private MaintenanceAttributeLookup _selectedCommunicationProtocolMethod;
        public MaintenanceAttributeLookup SelectedCommunicationProtocolMethod
        {
            get { return _selectedCommunicationProtocolMethod; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // item does not write to SharedObject again. The write is also skipped while
                // _sharedObject is null, and a selection made before SharedObject is loaded is not
                // copied over later.
                if (Set(() => SelectedCommunicationProtocolMethod, ref _selectedCommunicationProtocolMethod, value)
                    && _sharedObject != null)
                {
                    // For example, selecting an item whose AttributeId is "A1" stores "A1".
                    // Clearing the selection to null stores null through the null-conditional
                    // operator.
                    SharedObject.MlaIdCommunicationProtocol = _selectedCommunicationProtocolMethod?.AttributeId;
                }
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// The ?? operator creates the command on first access and then returns the same cached
        /// instance to every binding.
        /// </summary>
        private RelayCommand _viewJobDescriptionCommand = null;
        public RelayCommand ViewJobDescriptionCommand
        {
            get
            {
                return _viewJobDescriptionCommand ?? (_viewJobDescriptionCommand =
                    new RelayCommand(ViewJobDescription));
            }
        }


        private RelayCommand _viewSparesCommand = null;
        public RelayCommand ViewSparesCommand
        {
            get { return _viewSparesCommand ?? (_viewSparesCommand = new RelayCommand(ViewSpares)); }
        }

        /// <summary>
        /// CanSaveAsDraft acts as the CanExecute predicate, so the save button is disabled whenever
        /// that method returns false.
        /// </summary>
        private RelayCommand _saveAsDraftCommand = null;
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                return _saveAsDraftCommand ??
                    (_saveAsDraftCommand = new RelayCommand(SaveAsDraft, CanSaveAsDraft));
            }
        }

        /// <summary>
        /// Submission is gated in the same way by CanSubmitForApproval.
        /// </summary>
        private RelayCommand _submitForApprovalCommand = null;
        public RelayCommand SubmitForApprovalCommand
        {
            get
            {
                return _submitForApprovalCommand ??
                    (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));
            }
        }

        private RelayCommand _viewSimOpsCommand = null;
        public RelayCommand ViewSimOpsCommand
        {
            get
            {
                return _viewSimOpsCommand ?? (_viewSimOpsCommand = new RelayCommand(ViewSimOps));
            }
        }
        /// <summary>
        /// Printing is gated by CanPrintJobDetailReport. Viewing and navigation commands in this
        /// region have no predicate and can always execute.
        /// </summary>
        private RelayCommand _printJobDetailReportCommand = null;
        public RelayCommand PrintJobDetailReportCommand
        {
            get
            {
                return _printJobDetailReportCommand ??
                    (_printJobDetailReportCommand = new RelayCommand(PrintJobDetailReport, CanPrintJobDetailReport));
            }
        }

        /// <summary>
        /// Cached like the other commands. It always runs NavigateToLinkSection, with no CanExecute
        /// check.
        /// </summary>
        private RelayCommand _navigateToLinkSectionCommand = null;
        public RelayCommand NavigateToLinkSectionCommand
        {
            get
            {
                return _navigateToLinkSectionCommand ??
                    (_navigateToLinkSectionCommand = new RelayCommand(NavigateToLinkSection));
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Passes fixed title strings to the base class. SetTitle later overwrites Title to match
        /// copy, view, edit or add mode.
        /// </summary>
        public PlanCOWDialogViewModel() : base("Edit Plan Control of Work", "Edit Plan Control of Work", null)
        {
        }

        #endregion

        #region Base Implementation

        /// <summary>
        /// The steps run in sequence, and each await finishes before the next step starts. Title,
        /// bookmarks, attachments and the crew lookup therefore all see the state that the earlier
        /// steps have loaded.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Runs first because SetTitle and the later steps read the mode flags and identifiers
            // that this step fills in.
            ExtractParameters(parameter);

            // The parent control-of-work details are awaited before the title is set and before
            // the view data is loaded.
            await GetParentCOWDetailForNavigationAsync();

            SetTitle();
            // SharedObject is dereferenced right after this call when the crew request is built. A
            // null SharedObject at that point throws NullReferenceException.
            await GetViewDataAsync();

            await InitialiseBookmarkList();

            InitialiseFileAttachments();

            // Restricts the crew search to the performing authority rank when one is set. For
            // example, a rank id "R7" gives RankIdList ["R7"], while a blank or whitespace id
            // gives null.
            var request = new OnboardCrewSearchRequest
            {
                IsTempCrewRequired = true,
                RankIdList = string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityRnkId) ? null :
                new List<string> { SharedObject.PerformingAuthorityRnkId }
            };
            // A new lookup is built on every refresh and scoped to _vesselId and the same rank.
            // SelectedCrewChanged is passed in as the callback for crew selection changes.
            CrewLookup = new Module.ViewModel.Lookups.OnBoardCrewLookupControlViewModel(NavigationContext,
                SelectedCrewChanged, request)
            {
                VesselId = _vesselId,
                RankId = SharedObject.PerformingAuthorityRnkId
            };
            // Runs after CrewLookup exists, and the visibility updates come only after all loading
            // has finished.
            SetPerformingAuthorityForWorkOrder();
            SetButtonsVisibilityBasedOnStatus();
            SetEstCompletionDateVisibility();
            // Clearing the dirty state comes last, after every assignment made during loading. A
            // view-only dialog therefore does not start out marked as changed.
            if (IsInViewMode)
            {

                this.ClearAllIsDirty();
            }
        }

        /// <summary>
        /// The copy flag overrides every other mode. Otherwise the title is chosen from view mode
        /// first, then from whether a work planning id exists.
        /// </summary>
        private void SetTitle()
        {
            if (_isCopy)
            {
                Title = "Copy Adhoc Job";
                return;
            }
            // For example, if not in view mode and _workPlanningId is "WP1", Constant.EditPlanCOW
            // is used. If the id is null or whitespace, the title is "Add Adhoc Job".
            Title = IsInViewMode ? Constant.ViewPlanCOW :
                        !string.IsNullOrWhiteSpace(_workPlanningId) ? Constant.EditPlanCOW : "Add Adhoc Job";
        }
        #endregion
    }
}
