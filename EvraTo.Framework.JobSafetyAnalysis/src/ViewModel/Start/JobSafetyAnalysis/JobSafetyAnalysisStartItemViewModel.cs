/*
 * Presents one job safety analysis job as a detail view with a header and two tabs. Refresh takes
 * a JsaJobDetailResponseViewModel, keeps it in _parameter and fills the header properties such as
 * JobNumber, IsCritical and MaxRisk. SetJobDetails then starts five independent loads at once,
 * which fill the vessel position, the vessel header detail, the system area path, the simultaneous
 * jobs list and the task completion flag. InitialiseItems builds the summary and logs tabs and
 * gives the summary tab a callback that recomputes the pending-approval header texts. A
 * "RANotAdequate" message switches the selected tab, and Cleanup unregisters that message and
 * releases the loaded child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using static EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    /// <summary>
    /// Job Saftey Analysis General Information
    /// </summary>
    public class JobSafetyAnalysisStartItemViewModel : DetailViewModel<JsaJobDetailResponseViewModel>
    {
        #region Fields
        // Vessel Id.
        private string _vesselId;
        // Simultaneous Jobs
        private List<JsaJobDetailResponse> _simultaneousJobs;
        // JSA Summary Tab
        private JSASummaryTabViewModel _jsaSummaryTab;
        // Task completion mandatory.
        private bool _isTaskCompletionMandatory = false;
        // Is Simultaneous job Visible
        private bool _isSimopsVisible;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gates the simultaneous jobs load. Refresh sets it from the parameter before
        /// SetJobDetails runs, and GetSimultaneousJobs reads the backing field and returns at once
        /// when it is false.
        /// </summary>
        public bool IsSimopsVisible
        {
            get
            {
                return _isSimopsVisible;
            }
            set
            {
                Set(() => IsSimopsVisible, ref _isSimopsVisible, value);
            }
        }
        /// <summary>
        /// Ordered path of system areas for the job's PgrId, filled by GetSystemAreaPath. It is
        /// null when the job has no PgrId or the lookup returned nothing.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }


        /// <summary>
        /// Holds the same object as _parameter once SetJobDetails runs; Cleanup calls its Cleanup
        /// before clearing it.
        /// </summary>
        private JsaJobDetailResponseViewModel _status;
        public JsaJobDetailResponseViewModel Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        /// <summary>
        /// Replaced on every load by GetVesselPosition, which first cleans up and drops the old
        /// instance.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }

        /// <summary>
        /// Set by Refresh from the parameter's vessel; its Identifier is the vessel key used by the
        /// position and header loads.
        /// </summary>
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {

                }
            }
        }

        private string _jobName;
        public string JobName
        {
            get
            {
                return _jobName;
            }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        private bool _isCritical;
        public bool IsCritical
        {
            get
            {
                return _isCritical;
            }
            set
            {
                Set(() => IsCritical, ref _isCritical, value);
            }
        }

        /// <summary>
        /// After SetJobDetails this holds "number - name" rather than the bare number.
        /// </summary>
        private string _jobNumber;
        public string JobNumber
        {
            get
            {
                return _jobNumber;
            }
            set
            {
                Set(() => JobNumber, ref _jobNumber, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Model Vessel Detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Built anew from the parameter's risk factor, description and color each time
        /// SetJobDetails runs.
        /// </summary>
        private ResidualRiskViewModel _maxRisk;
        public ResidualRiskViewModel MaxRisk
        {
            get
            {
                return _maxRisk;
            }
            set
            {
                Set(() => MaxRisk, ref _maxRisk, value);
            }
        }
        /// <summary>
        /// RefreshPendingApprovalHeader writes this and the five header texts and flags below
        /// through their backing fields, bypassing the setters. It then raises all six change
        /// notifications itself.
        /// </summary>
        private string _toolboxTalkPending;
        /// <summary>
        /// Toolbox Talk Pending
        /// </summary>
        public string ToolboxTalkPending {
            get {
                return _toolboxTalkPending;
            }
            set {
                Set(() => ToolboxTalkPending, ref _toolboxTalkPending, value);
            }
        }

        private bool _toolboxTalkTextVisible;
        /// <summary>
        /// Determines if the Toolbox Talk Text is visible
        /// </summary>
        public bool ToolboxTalkTextVisible {
            get {
                return _toolboxTalkTextVisible;
            }
            set {
                Set(() => ToolboxTalkTextVisible, ref _toolboxTalkTextVisible, value);
            }
        }

        private string _outstandingTasksPending;
        /// <summary>
        /// Oustanding Task Count
        /// </summary>
        public string OutstandingTasksPending {
            get {
                return _outstandingTasksPending;
            }
            set {
                Set(() => OutstandingTasksPending, ref _outstandingTasksPending, value);
            }
        }

        private bool _outstandingTaskTextVisible;
        /// <summary>
        /// Determines if the Outstanding Task Text is visible
        /// </summary>
        public bool OutstandingTaskTextVisible {
            get {
                return _outstandingTaskTextVisible;
            }
            set {
                Set(() => OutstandingTaskTextVisible, ref _outstandingTaskTextVisible, value);
            }
        }

        private string _overdueForClosure;
        /// <summary>
        /// Overdue For Closure Task Count text
        /// </summary>
        public string OverdueForClosure {
            get {
                return _overdueForClosure;
            }
            set {
                Set(() => OverdueForClosure, ref _overdueForClosure, value);
            }
        }

        private bool _overdueForClosureTextVisible;
        /// <summary>
        /// Determines if the Overdue for closure Text is visible
        /// </summary>
        public bool OverdueForClosureTextVisible {
            get {
                return _overdueForClosureTextVisible;
            }
            set {
                Set(() => OverdueForClosureTextVisible, ref _overdueForClosureTextVisible, value);
            }
        }

        private RelayCommand _simultaneousJobsCommand;
        /// <summary>
        /// Created lazily on first read. Cleanup sets the field to null, so a later read builds a
        /// new command. CanSimultaneousJobs decides whether it is enabled, and RaiseCommandChanges
        /// re-queries that after each load.
        /// </summary>
        public RelayCommand SimultaneousJobsCommand
        {
            get
            {
                return _simultaneousJobsCommand ??
                    (_simultaneousJobsCommand = new RelayCommand(SimultaneousJobs, CanSimultaneousJobs));
            }
        }
        #endregion Properties

        private JsaJobDetailResponseViewModel _parameter = null;
        private bool IsRiskAdequate = false;

        #region Constructors
        /// <summary>
        /// Registers SelectRATab for bool messages sent with the "RANotAdequate" token. Cleanup
        /// unregisters with the same token and handler, so the two calls must change together.
        /// </summary>
        public JobSafetyAnalysisStartItemViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            Messenger.Default.Register<bool>(this, "RANotAdequate", SelectRATab);
        }

        /// <summary>
        /// Design-time constructor that fills sample header values so a designer has content to
        /// show. The vessel, position, area list and the Initialise call run only when
        /// IsInDesignMode is true.
        /// </summary>
        public JobSafetyAnalysisStartItemViewModel()
            : base(NavigationContext.DesignContext())
        {
            JobNumber = @"V\3";
            JobName = "Replace fall cable on davit-fall lifeboat no. 1.";
            MaxRisk = new ResidualRiskViewModel()
            {
                RiskFactor = 5,
                RiskDescription = "Significant Risk",
                RiskFactorColor = KPI.Critical
            };

            if (IsInDesignMode)
            {
                SelectedVessel = new UserMenuItem();
                SelectedVessel.DisplayText = "HORIZON APHRODITE";
                VesselNextPosition = new VesselPostionViewModel(new DataServices.Shared.Contracts.Vessel.VesselPosition(), NavigationContext);
                VesselNextPosition.Entity = new DataServices.Shared.Contracts.Vessel.VesselPosition();
                VesselNextPosition.Entity.FromPort = "Singapore OPL";
                VesselNextPosition.Entity.CountryName = "Singapore";
                VesselNextPosition.Entity.DateOfArrival = DateTime.Today.AddDays(6);
                VesselNextPosition.Entity.Status = "ACT";
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponse>();
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse() { SystemArea = "Main Engine" });
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse() { SystemArea = "Cylinder Units" });
                MaxRisk = new ResidualRiskViewModel() { RiskFactor = 5, RiskDescription = "Significant Risk" };
                Initialise();
            }
        }
        #endregion Constructors

        #region Methods

        #region Private Methods

        /// <summary>
        /// True only for a loaded list with at least one job. A null list (nothing loaded yet, or
        /// the request was skipped) and an empty list both disable the command.
        /// </summary>
        private bool CanSimultaneousJobs()
        {
            return _simultaneousJobs != null && _simultaneousJobs.Any();
        }

        /// <summary>
        /// Opens the dialog with the vessel, parent ID, parameter and loaded lists that
        /// GetSimultaneousJobsParameters bundles together.
        /// </summary>
        private void SimultaneousJobs()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateSimultaneousJobsDialog(NavigationContext, GetSimultaneousJobsParameters());
        }

        /// <summary>
        /// The keys are plain strings, so any reader must use exactly these spellings, including
        /// ParamterDetails. The lists are passed by reference, so clearing them in Cleanup also
        /// empties the objects held in this dictionary.
        /// </summary>
        private Dictionary<string, object> GetSimultaneousJobsParameters()
        {
            return new Dictionary<string, object> {
                { "VesselId", _vesselId },
                { "ParentId" , ID},
                { "ParamterDetails", _parameter },
                { "SimultaneousJobsList", _simultaneousJobs },
                {"SystemAreaKey", _systemAreaHierarchyList }
            };
        }

        /// <summary>
        /// Set the JSA details
        /// </summary>
        private void SetJobDetails()
        {
            // Example: number V\3 and name "Replace fall cable..." give "V\3 - Replace fall
            // cable...".
            JobNumber = _parameter.JobNumber + " - " + _parameter.JobName;
            JobName = _parameter.JobName;
            // A null IsCriticalOperation counts as not critical.
            IsCritical = _parameter.IsCriticalOperation.HasValue && _parameter.IsCriticalOperation.Value == true;
            MaxRisk = new ResidualRiskViewModel()
            {
                RiskFactor = _parameter.RiskFactor,
                RiskDescription = _parameter.RiskFactorDescription,
                RiskFactorColor = _parameter.RiskColor
            };
            Status = _parameter;

            //Call API's in parallel as these API's are independent.
            ReleaseCurrentCancelationToken();
            // A fresh token is made once the previous one is released, so the calls of this load
            // share one token that the next Refresh replaces.
            var cancelationToken = CreateCurrentCancelationToken();
            // The combined task is not awaited, so SetJobDetails returns while the loads still
            // run, and each load sets its own property when it completes. GetVesselDetail is the
            // only load that is given no token.
            var task = Task.WhenAll(GetVesselPosition(cancelationToken), GetVesselDetail(SelectedVessel), GetSystemAreaPath(cancelationToken), GetSimultaneousJobs(cancelationToken), CheckTaskCompletionRequired(cancelationToken));

            // The summary tab exists only after InitialiseItems has run; until then the parameter
            // is held in _parameter alone.
            if(_jsaSummaryTab != null)
            {
                _jsaSummaryTab.JsaParameter = _parameter;
            }
        }

        /// <summary>
        /// Requests jobs for this vessel and job using the estimated start and end dates. A
        /// cancellation is swallowed, so _simultaneousJobs keeps its earlier value. The finally
        /// block pairs RemoveIsBusy with AddIsBusy even if the call throws. Any other exception
        /// leaves the method before RaiseCommandChanges runs.
        /// </summary>
        private async Task GetSimultaneousJobs(CancellationToken token)
        {
            if (!_isSimopsVisible) { return; }
            AddIsBusy();
            var request = GetSimultaneousJobRequest();
            try
            {
                // In case the parameters are not available simply skip the search
                if (request != null)
                {
                    _simultaneousJobs = await VMService.DataService.VesselJSAService.GetJsaSimultaneousJobs(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Re-evaluates CanSimultaneousJobs so the command reflects the list just loaded.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns null when there is no parameter or no vessel id, and GetSimultaneousJobs then
        /// skips the service call.
        /// </summary>
        private JSASimultaneousJobRequest GetSimultaneousJobRequest()
        {
            if (_parameter != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new JSASimultaneousJobRequest
                {
                    VesselId = _vesselId,
                    JobId = _parameter.JobId,
                    StartDate = _parameter.EstimatedStartDate,
                    EndDate = _parameter.EstimatedEndDate
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Reads _parameter.PgrId without a null check. It is called only from SetJobDetails, which
        /// runs with _parameter set.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_parameter.PgrId))
            {
                AddIsBusy();
                var areaPathList = new List<SystemAreaHierarchyResponse>();
                try
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_parameter.PgrId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // If the call is cancelled, areaPathList keeps its empty starting list, so the
                // property becomes null. Results are sorted by Index, highest first: indexes 0, 1,
                // 2 are stored as 2, 1, 0.
                if (areaPathList != null && areaPathList.Any())
                {
                    SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
                }
                else
                {
                    SystemAreaHierarchyList = null;
                }
            }
            else
            {
                // With no PgrId, the list is replaced with null so the view is notified.
                SystemAreaHierarchyList = null;
            }
        }
       
        /// <summary>
        /// Uses a null-conditional call because the command exists only after
        /// SimultaneousJobsCommand has been read.
        /// </summary>
        private void RaiseCommandChanges()
        {
            _simultaneousJobsCommand?.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Load the position of the selected vessel.
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            // Stays null when no vessel identifier is set or the call is cancelled, and a null
            // here selects the fallback view model below.
            var position = (DataServices.Shared.Contracts.Vessel.VesselPosition)null;

            // The old instance is cleaned up and cleared before the call, so no position is shown
            // while the new one loads.
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    // Of the returned positions, the one with the earliest DateOfArrival is kept;
                    // an empty result gives null.
                    position = (await VMService.DataService.VesselServiceCoreAPI
                          .GetVesselCurrentPositions(new[] { SelectedVessel.Identifier }, cancelToken))
                         .OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
            }
            catch (OperationCanceledException) { }

            // Without a position, the fallback view model is built from the vessel identifier and
            // display text. This dereferences SelectedVessel, which SetJobDetails reaches only
            // after Refresh has set it from a non-null parameter vessel.
            VesselNextPosition = position != null ?
                new VesselPostionViewModel(position, NavigationContext) :
                new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }

        /// <summary>
        /// The header view model is created once with this view's ID and then reused; later calls
        /// only change VesselId and refresh it. A null vessel gives a null VesselId.
        /// </summary>
        private async Task GetVesselDetail(UserMenuItem selectedVessel)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = selectedVessel?.Identifier;
            AddIsBusy();
            if (VesselHeaderDetail != null)
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// Check if the task completion is required or not.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task CheckTaskCompletionRequired(CancellationToken token)
        {
            // Reset first, so that a cancelled lookup, a missing reply or a missing attribute all
            // leave the flag false.
            _isTaskCompletionMandatory = false;
            List<VesselAttributeSpecificValue> attributes = null;
            var vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string>()
                    {
                    EnumsHelper.GetKeyValue(VesSpecificAttributeType.JSATaskBreakdownMandatory)
                    }
            };
            try
            {
                attributes = await VMService.DataService.SSMarineAPI
                    .GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException) { }
            if (attributes != null)
            {
                // Matches the reply entry by the same attribute key that was requested.
                var taskCompletionRequired = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesSpecificAttributeType.JSATaskBreakdownMandatory));
                if (taskCompletionRequired != null)
                {
                    // A set BitValue takes precedence; otherwise GlobalValue is parsed as a
                    // boolean. For example, "True" gives true, while unparsable text such as "yes"
                    // leaves false, because TryParse writes false on failure.
                    if (taskCompletionRequired.BitValue.HasValue)
                    {
                        _isTaskCompletionMandatory = taskCompletionRequired.BitValue.Value;
                    }
                    else
                    {
                        bool.TryParse(taskCompletionRequired.GlobalValue, out _isTaskCompletionMandatory);
                    }
                }
            }
            // Pushes the flag into the summary tab only if that tab has already been created.
            if(_jsaSummaryTab != null)
            {
                _jsaSummaryTab.IsTaskCompletionMandatory = _isTaskCompletionMandatory;
            }
        }
        #endregion Private Methods

        #region Override Methods

        /// <summary>
        /// Accepts only a JsaJobDetailResponseViewModel. Any other object, or null, makes
        /// _parameter null, which hides simultaneous jobs and skips the loads and chat setup;
        /// base.Refresh is still called.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _parameter = parameter as JsaJobDetailResponseViewModel;
            // Must be set before SetJobDetails, because GetSimultaneousJobs checks it as soon as
            // it starts.
            IsSimopsVisible = _parameter != null ? _parameter.IsSimultaneousJobVisible : false;
            if (_parameter != null && _parameter.SelectedVessel != null)
            {
                // Must be set before SetJobDetails, since the simultaneous jobs request and the
                // vessel attribute request both read it.
                _vesselId = _parameter.SelectedVessel.Identifier;
                SelectedVessel = _parameter.SelectedVessel;
                SetJobDetails();
            }

            // Chat setup is skipped in vessel view.
            if (_parameter != null && !IsVesselView)
            {
                InitializeChatDetails(MessageCategoryEnum.JSA, _parameter.JobId, NavigationContext);

                // Record-level features are requested with the job ID and two labels: the
                // reference number and the job name.
                if (ChatDetails != null)
                    ChatDetails.GetRecordLevelFeatures(_parameter.VesselId, _parameter.SelectedVessel?.DisplayText, new[] { _parameter.JobId }, new[] { _parameter.RefNumber.ToString(), _parameter.Entity.JobName }, _parameter.JobId, false);
            }

            // Runs last, after this class has taken what it needs from the parameter.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Prefers the selected vessel's identifier over any earlier _vesselId, so the summary tab
        /// is built for the current vessel. The tab is also kept in _jsaSummaryTab so that later
        /// loads can push the parameter and the task completion flag into it.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                _vesselId = SelectedVessel.Identifier;
            }
            _jsaSummaryTab = new JSASummaryTabViewModel(NavigationContext, _vesselId)
            {
                RefreshPendingApprovalHeader = RefreshPendingApprovalHeader
            };
            // The collection holds the summary tab and the logs tab, in that order.
            var tabs = new TabCollectionViewModel(NavigationContext, true,
               _jsaSummaryTab,
            new JobSafetyAnalysisLogsTabViewModel(NavigationContext));
             
            return tabs;
        }

        // Refresh the approval header for the tabs
        private void RefreshPendingApprovalHeader() {
            // Set initial values
            _outstandingTasksPending = _toolboxTalkPending = _overdueForClosure = null;
            // Every text is reset to null and every flag to false, so a condition that no longer
            // holds clears its header text.
            _outstandingTaskTextVisible = _toolboxTalkTextVisible = _overdueForClosureTextVisible = false;
            // Determine if the task breakdown/crew list has outstanding tasks to do
            if (_jsaSummaryTab != null && _jsaSummaryTab.DetailSectionList != null && _jsaSummaryTab.DetailSectionList.Any()) {
                // Each section is compared with two section keys, and only a section with a
                // pending message sets a text.
                _jsaSummaryTab.DetailSectionList.ForEach(x => {
                    // A pending crew list section shows the toolbox talk text. A pending task
                    // breakdown section shows the count of tasks without an ActualCompletionDate:
                    // 5 tasks with 2 completed give "Outstanding Tasks (3)".
                    if (x.Identifier == EnumsHelper.GetKeyValue(JsaSummaryDetailsSection.CrewList) && x.IsPendingMessageAvailable) {
                        // Set the display text for crew list
                        _toolboxTalkPending = "Toolbox Talk Pending";
                        _toolboxTalkTextVisible = true;;
                    } else if (x.Identifier == EnumsHelper.GetKeyValue(JsaSummaryDetailsSection.TasksBreakdown) && x.IsPendingMessageAvailable) {
                        // Set display Text for Oustanding Tasks
                        _outstandingTasksPending = "Outstanding Tasks (" +
                                _jsaSummaryTab.SelectedJSADetails.TaskBreakdownList.Where(t => !t.ActualCompletionDate.HasValue).Count() + ")";
                        _outstandingTaskTextVisible = true;
                    }
                });
            }

            // Determine if the Task is Overdure for Closure
            if (_jsaSummaryTab != null && _jsaSummaryTab.SelectedJSADetails != null && 
                    _jsaSummaryTab.SelectedJSADetails.Status == EnumsHelper.GetDescription(JSAStatus.Approved) &&
                    _jsaSummaryTab.SelectedJSADetails.EstimatedEndDate is DateTime estimatedEndDate && estimatedEndDate < DateTime.Now.Date) {
                // Reached only for an approved JSA whose estimated end date falls before today's
                // midnight. An end date of yesterday 23:00 counts as overdue, today 00:00 does
                // not, and a null date never does.
                _overdueForClosure = "Overdue for Closure";
                _overdueForClosureTextVisible = true;
            }

            // Raised explicitly because the backing fields were written directly. All six
            // notifications fire on every call, whether or not the values changed.
            RaisePropertyChanged(() => ToolboxTalkPending);
            RaisePropertyChanged(() => OutstandingTasksPending);
            RaisePropertyChanged(() => OverdueForClosure);
            RaisePropertyChanged(() => ToolboxTalkTextVisible);
            RaisePropertyChanged(() => OutstandingTaskTextVisible);
            RaisePropertyChanged(() => OverdueForClosureTextVisible);

        }

        /// <summary>
        /// The message value picks the tab: false selects the risk assessment tab, true selects the
        /// summary tab. Tabs are matched by their runtime type name as a string, so renaming either
        /// class stops the match. Every item in Items must be a TabItemViewModel, or the loop's
        /// cast throws.
        /// </summary>
        private void SelectRATab(bool obj)
        {
            if(!obj)
            {
                foreach (TabItemViewModel item in Items)
                {
                    if(item.GetType().Name == "JobSafetyAnalysisRiskAssessmentTabViewModel")
                    {
                        item.IsSelected = true;
                    }
                }
            }
            else
            {
                foreach (TabItemViewModel item in Items)
                {
                    if(item.GetType().Name == "JSASummaryTabViewModel")
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// when wrapped model is disposed, call clean up to dereference object
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters first, using the same token and handler as the constructor.
            Messenger.Default.Unregister<bool>(this, "RANotAdequate", SelectRATab);
            if (Status != null)
            {
                // Child view models get Cleanup before their references are cleared, while
                // SelectedVessel and _parameter are only set to null.
                Status.Cleanup();
                Status = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (MaxRisk != null)
            {
                MaxRisk.Cleanup();
                MaxRisk = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference,
                // such as a dictionary built by GetSimultaneousJobsParameters, also sees it empty.
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            if (_parameter != null)
            {
                _parameter = null;
            }
            if (_simultaneousJobs != null)
            {
                _simultaneousJobs.Clear();
                _simultaneousJobs = null;
            }
            // Dropping the command means a later read of SimultaneousJobsCommand creates a new
            // one.
            _simultaneousJobsCommand = null;
            // Runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion Override Methods

        #endregion Methods
    }

}
