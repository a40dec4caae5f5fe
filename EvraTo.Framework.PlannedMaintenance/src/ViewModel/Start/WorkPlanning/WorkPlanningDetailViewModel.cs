/*
 * View model for a scrolling, paged list of planned work jobs for one vessel. The main constructor
 * stores the vessel ID, subscribes to four messenger tokens that all lead to RefreshListing, and
 * turns on automatic paging. The view binds to lazily created relay commands; about half take the
 * job as their command parameter, and the rest take no argument. Changing SelectedJob broadcasts a
 * selection message, asks the commands to re-check whether they can run, and then calls an
 * optional host callback. RefreshList starts a reload through GetViewDataAsync without waiting for
 * it to finish.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        /// <summary>
        /// These are public Action fields, not events, so each holds one delegate that a host
        /// assigns directly. A new assignment replaces the old one instead of adding to it.
        /// </summary>
        public Action SortCOWList;
        public Action OnSelectionChange;
        /// <summary>
        /// Runs after the selected job changes, once commands have been re-evaluated. It may be
        /// left null, because the setter checks for that.
        /// </summary>
        public Action WorkOrderListCommandChanges;
        public Action FilterAwaitingAreaAuthority;
        private string _vesselId;
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        private WorkPlanningRequest _request;
        private string _selectedJobId;
        private string _workOrderId;
        private CultureInfo _cultureToRestore = null;

        /// <summary>
        /// This is a plain public field, not a notifying property. Assigning a new header here
        /// raises no PropertyChanged, so bound views keep showing the old object.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail;
        private bool _enableHseAndSafetyPrecautionsInSWO;
        private bool _isComponentCounterUpdated = true;
        private bool _isCrewCertificateRequiredForControlOfWork;

        private WorkPlannedDetailResponseViewModel _selectedJobToComplete;
        private List<string> _availableActionRights;
        private bool _refreshViewOnCancellingRescheduleRequestInOffice;

        private WorkPlannedDetailResponseViewModel _selectedJob;
        public WorkPlannedDetailResponseViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                // MVVM Light's Set returns true only when the stored value actually changes.
                // Selecting the job that is already selected therefore sends no message and
                // refreshes no commands.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    // Receivers never get a null selection. Clearing SelectedJob sends a new,
                    // empty job built with this navigation context instead. The token is the
                    // context ID, or an empty string when there is no context.
                    Messenger.Default.Send(new SelectionMessage<WorkPlannedDetailResponseViewModel>(SelectedJob ?? new WorkPlannedDetailResponseViewModel(this.NavigationContext), this.NavigationContext != null ? this.NavigationContext.ID : "", null));
                    // Re-checks can-execute so that buttons depending on the current selection
                    // enable or disable straight away. The host callback below runs only after
                    // this step.
                    this.RaiseCommandChanges();
                    if (WorkOrderListCommandChanges != null)
                    {
                        WorkOrderListCommandChanges.Invoke();
                    }
                }
            }
        }

        private WorkPlanningTrackerViewModel _workPlanningTrackerView;

        public WorkPlanningTrackerViewModel WorkPlanningTrackerView
        {
            get { return _workPlanningTrackerView; }
            set { Set(() => WorkPlanningTrackerView, ref _workPlanningTrackerView, value); }
        }

        private bool _isDetailsToggleEnabled;
        /// <summary>
        /// This property has no setter and raises no change notification. Its value can only come
        /// from writing the backing field inside the class.
        /// </summary>
        public bool IsDetailsToggleEnabled { get { return _isDetailsToggleEnabled; } }

        private string _jobNumber;
        public string JobNumber
        {
            get { return _jobNumber; }
            set
            {
                // A real change to the job number triggers a command refresh. That way, any
                // can-execute check that reads JobNumber sees the new text.
                if (Set(() => JobNumber, ref _jobNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private int _pendingToInformDutyOfficerCount;
        public int PendingToInformDutyOfficerCount
        {
            get { return _pendingToInformDutyOfficerCount; }
            set { Set(() => PendingToInformDutyOfficerCount, ref _pendingToInformDutyOfficerCount, value); }
        }

        private int _awaitingAreaAuthorityApprovalCount;
        public int AwaitingAreaAuthorityApprovalCount
        {
            get { return _awaitingAreaAuthorityApprovalCount; }
            set { Set(() => AwaitingAreaAuthorityApprovalCount, ref _awaitingAreaAuthorityApprovalCount, value); }
        }

        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Most callers use this constructor. The second base argument is fixed to false, and
        /// paging is switched on below. The three-argument overload runs this first and then
        /// overrides AutoPage.
        /// </summary>
        public WorkPlanningDetailViewModel(
            INavigationContext context,
            string vesselId)
            : base(context, false)
        {
            // Only this constructor sets the vessel ID. The design-time constructor leaves it
            // null.
            _vesselId = vesselId;

            // Four tokens lead to the same refresh: this instance's own ID, a shared name that
            // every work planning list listens on, this ID plus a suffix sent once safety
            // precautions are saved, and the one sent when a JSA is mapped to or unmapped from a
            // work order (the jobs show the mapped JSA). Changing a token string breaks whichever
            // sender uses it.
            Messenger.Default.Register<bool>(this, this.ID, this.RefreshListing);
            // Each registration uses this instance as the recipient and accepts only bool
            // messages. The bool that was sent is passed on to RefreshListing unchanged.
            Messenger.Default.Register<bool>(this, "RefreshWorkPlanningList", this.RefreshListing);
            Messenger.Default.Register<bool>(this, this.ID + "SafetyPrecautionsSaved", this.RefreshListing);
            Messenger.Default.Register<bool>(this, "JSAMappedToken", this.RefreshListing);

            // On by default. The overload that takes autoPage resets it straight after this
            // constructor finishes.
            AutoPage = true;
        }

        /// <summary>
        /// Design-time constructor. It uses the framework's design navigation context, registers
        /// for no messages, and leaves the vessel ID null. Any refresh messages sent at design time
        /// therefore reach no instance built this way.
        /// </summary>
        public WorkPlanningDetailViewModel()
          : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            { }
        }

        /// <summary>
        /// Constructor chaining runs the main constructor first. Its AutoPage = true is then
        /// replaced by the caller's value, so both the message subscriptions and the vessel ID are
        /// still set up.
        /// </summary>
        public WorkPlanningDetailViewModel(INavigationContext context, string vesselId, bool autoPage)
                    : this(context, vesselId)
        {
            AutoPage = autoPage;
        }

        #region Commands

        /// <summary>
        /// Every command property below uses the same pattern. The command is built on first access
        /// and cached, so later reads return the same instance. Bindings and CanExecuteChanged
        /// subscriptions therefore stay attached to one object, and RaiseCommandChanges can refresh
        /// them.
        /// </summary>
        private RelayCommand _updateJobStatusCommand;
        public RelayCommand UpdateJobStatusCommand
        {
            get
            {
                return _updateJobStatusCommand ?? (_updateJobStatusCommand = new RelayCommand(
                    new Action(this.UpdateJobStatus), new Func<bool>(this.CanUpdateJobStatus)));
            }
        }

        /// <summary>
        /// Generic commands like this one receive the job as their CommandParameter. The job passed
        /// from the view can differ from SelectedJob, for example a job row other than the selected
        /// one.
        /// </summary>
        private RelayCommand<WorkPlannedDetailResponseViewModel> _startWorkPlanCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> StartWorkPlanCommand
        {
            get
            {
                return _startWorkPlanCommand ?? (_startWorkPlanCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.StartWorkPlan), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanStartWorkPlan)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _completeWorkPlanCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> CompleteWorkPlanCommand
        {
            get
            {
                return _completeWorkPlanCommand ?? (_completeWorkPlanCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.CompleteWorkPlan), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanCompleteWorkPlan)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _closeCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.Close), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanClose)));
            }
        }
        private RelayCommand<WorkPlannedDetailResponseViewModel> _unlinkRelatedJobsCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> UnlinkRelatedJobsCommand
        {
            get
            {
                return _unlinkRelatedJobsCommand ?? (_unlinkRelatedJobsCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.UnlinkRelatedJobs), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanUnlinkRelatedJobs)));
            }
        }
        private RelayCommand<WorkPlannedDetailResponseViewModel> _stopWorkPlanCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> StopWorkPlanCommand
        {
            get
            {
                return _stopWorkPlanCommand ?? (_stopWorkPlanCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.StopWorkPlan), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanStopWorkPlan)));
            }
        }
        private RelayCommand<WorkPlannedDetailResponseViewModel> _cancelCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.Cancel), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanCancel)));
            }
        }
        /// <summary>
        /// Parameterless commands like this one get no argument from the view. Their Execute and
        /// CanExecute methods must read whatever job they need from instance state.
        /// </summary>
        private RelayCommand _viewJobCommand;
        public RelayCommand ViewJobCommand
        {
            get
            {
                return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(
                    new Action(this.ViewJob), new Func<bool>(this.CanViewJob)));
            }
        }


        private RelayCommand _copyJobCommand;
        public RelayCommand CopyJobCommand
        {
            get
            {
                return _copyJobCommand ?? (_copyJobCommand = new RelayCommand(
                    new Action(this.CopyJob), new Func<bool>(this.CanCopyJob)));
            }
        }

        /// <summary>
        /// The property is named ViewWorkOrderCommand, but it is wired to NavigateViewWorkOrder and
        /// CanNavigateViewWorkOrder. Look up the handler under that name, not the property name.
        /// </summary>
        private RelayCommand<WorkPlannedDetailResponseViewModel> _viewWorkOrderCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> ViewWorkOrderCommand
        {
            get
            {
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.NavigateViewWorkOrder), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanNavigateViewWorkOrder)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _approveCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.Approve), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanApprove)));
            }
        }

        /// <summary>
        /// The property is named SearchCommand, but it runs SearchJob and CanSearchJob.
        /// </summary>
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(
                    new Action(this.SearchJob), new Func<bool>(this.CanSearchJob)));
            }
        }

        /// <summary>
        /// The property is named ClearCommand, but it runs ClearFilter and CanClearFilter.
        /// </summary>
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(
                    new Action(this.ClearFilter), new Func<bool>(this.CanClearFilter)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _changePerformingAuthorityCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> ChangePerformingAuthorityCommand
        {
            get
            {
                return _changePerformingAuthorityCommand ?? (_changePerformingAuthorityCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.ChangePerformingAuthority), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanChangePerformingAuthority)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _addHseSafetyPrecautionsCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> AddHseSafetyPrecautionsCommand
        {
            get
            {
                return _addHseSafetyPrecautionsCommand ?? (_addHseSafetyPrecautionsCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.AddHseSafetyPrecautions), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanAddHseSafetyPrecautions)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _toolboxTalkCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> ToolboxTalkCommand
        {
            get
            {
                return _toolboxTalkCommand ?? (_toolboxTalkCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.ToolboxTalk), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanToolboxTalk)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _areaAuthorityApproveCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> AreaAuthorityApproveCommand
        {
            get
            {
                return _areaAuthorityApproveCommand ?? (_areaAuthorityApproveCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.AreaAuthorityApprove), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanAreaAuthorityApprove)));
            }
        }

        /// <summary>
        /// The property is named OfficeApprovalCommand, but it runs OfficeApprove and
        /// CanOfficeApprove. Note the verb form differs from the property name.
        /// </summary>
        private RelayCommand<WorkPlannedDetailResponseViewModel> _officeApprovalCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> OfficeApprovalCommand
        {
            get
            {
                return _officeApprovalCommand ?? (_officeApprovalCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.OfficeApprove), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanOfficeApprove)));
            }
        }

        /// <summary>
        /// The parameter is the grid control itself, not a job, so the view must pass the grid to
        /// export as the CommandParameter. Both the execute and can-execute handlers receive that
        /// same grid.
        /// </summary>
        private RelayCommand<VGridView> _exportToExcelCommand;
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(
                    new Action<VGridView>(this.ExportToExcel), new Func<VGridView, bool>(this.CanExportToExcel)));
            }
        }

        /// <summary>
        /// Also takes a grid parameter, like the command above, but is wired to the job-history
        /// export handlers instead.
        /// </summary>
        private RelayCommand<VGridView> _exportJobHistoryToExcelCommand;
        public RelayCommand<VGridView> ExportJobHistoryToExcelCommand
        {
            get
            {
                return _exportJobHistoryToExcelCommand ?? (_exportJobHistoryToExcelCommand = new RelayCommand<VGridView>(
                    new Action<VGridView>(this.ExportJobHistoryToExcel), new Func<VGridView, bool>(this.CanExportJobHistoryToExcel)));
            }

        }


        /// <summary>
        /// Wired to UpdateCOW and CanUpdateCOW, with the job passed as the command parameter.
        /// </summary>
        private RelayCommand<WorkPlannedDetailResponseViewModel> _updateCOWCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> UpdateCOWCommand
        {
            get
            {
                return _updateCOWCommand ?? (_updateCOWCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.UpdateCOW), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanUpdateCOW)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _updateReviewCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> UpdateReviewCommand
        {
            get
            {
                return _updateReviewCommand ?? (_updateReviewCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.UpdateReview), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanUpdateReview)));
            }
        }


        /// <summary>
        /// Parameterless like the other filter-style commands. Its handlers get nothing from the
        /// view.
        /// </summary>
        private RelayCommand _awaitingAreaAuthorityApprovalCommand;
        public RelayCommand AwaitingAreaAuthorityApprovalCommand
        {
            get
            {
                return _awaitingAreaAuthorityApprovalCommand ?? (_awaitingAreaAuthorityApprovalCommand = new RelayCommand(
                    new Action(this.AwaitingAreaAuthorityApproval), new Func<bool>(this.CanAwaitingAreaAuthorityApproval)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _printJobDetailReportCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> PrintJobDetailReportCommand
        {
            get
            {
                return _printJobDetailReportCommand ?? (_printJobDetailReportCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.PrintJobDetailReport), new Func<WorkPlannedDetailResponseViewModel, bool>(this.CanPrintJobDetailReport)));
            }
        }

        /// <summary>
        /// Wired to NavigateWorkOrderHistory and CanNavigateWorkOrderHistory. It takes no
        /// parameter, so those methods decide which job's history to open.
        /// </summary>
        private RelayCommand _navigateWorkOrderHistoryCommand;

        public RelayCommand NavigateWorkOrderHistoryCommand
        {
            get
            {
                return _navigateWorkOrderHistoryCommand ?? (_navigateWorkOrderHistoryCommand = new RelayCommand(
                    new Action(this.NavigateWorkOrderHistory), new Func<bool>(this.CanNavigateWorkOrderHistory)));
            }
        }

        /// <summary>
        /// This parameterless command and the generic NavigateToManageAttachmentsCommand below are
        /// two separate entry points. Each is wired to its own handler.
        /// </summary>
        private RelayCommand _manageAttachmentsCommand;
        public RelayCommand ManageAttachmentsCommand
        {
            get
            {
                return _manageAttachmentsCommand ?? (_manageAttachmentsCommand = new RelayCommand(
                    new Action(this.ManageAttachments), new Func<bool>(this.CanManageAttachments)));
            }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _navigateToManageAttachmentsCommand;
        public RelayCommand<WorkPlannedDetailResponseViewModel> NavigateToManageAttachmentsCommand
        {
            get
            {
                // This is the only command here built without a can-execute delegate. MVVM Light's
                // RelayCommand treats a missing delegate as always executable, so
                // RaiseCommandChanges never disables it.
                return _navigateToManageAttachmentsCommand ?? (_navigateToManageAttachmentsCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(
                    new Action<WorkPlannedDetailResponseViewModel>(this.NavigateToManageAttachments)));
            }
        }

        #endregion Commands

        /// <summary>
        /// Public entry point for reloading the list without sending a messenger message. It starts
        /// the same data load that paging uses.
        /// </summary>
        public void RefreshList()
        {
           // The task is stored in a local and never awaited. RefreshList returns as soon as
           // loading begins, so callers cannot wait for the data to arrive or catch errors from
           // the load here.
           Task a= this.GetViewDataAsync();
        }
    }
}
