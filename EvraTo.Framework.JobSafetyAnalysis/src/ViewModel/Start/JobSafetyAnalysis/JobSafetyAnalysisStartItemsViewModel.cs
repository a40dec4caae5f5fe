/*
 * Backs the side list of job safety analysis jobs for one vessel. Refresh stores a start
 * parameter, remembers the vessel, fills in a default date window and starts filter setup; the
 * base list then calls GetItems, which turns that parameter and the side filter into a paged
 * service request, maps the results to row view models and picks the selected row. Workflow,
 * report and library commands are created lazily and gated by Can* predicates, some of which read
 * the cached user and action rights. Messenger registrations in the constructor let other screens
 * trigger refreshes. The send-to-office, refresh-details and edit paths read SelectedItem.JobId.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using NavigationContextDefault = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public partial class JobSafetyAnalysisStartItemsViewModel : SideListViewModel<JsaJobDetailResponseViewModel>
    {
        /// <summary>
        /// Set to true each time the refresh command runs.
        /// </summary>
        private bool _checkOverdueClosure;
        /// <summary>
        /// Job type identifiers to filter by; GetItems only sends the list when it is non-null and
        /// has at least one entry, so an empty list adds no type filter.
        /// </summary>
        private List<string> _jobTypeList;
        /// <summary>
        /// Status identifiers, sent by GetItems under the same non-null, non-empty rule as the job
        /// type list.
        /// </summary>
        private List<string> _jobStatusList;
        /// <summary>
        /// Risk filter keys; GetItems reduces them to a single risk type on the request.
        /// </summary>
        private List<string> _selectedRiskFilter;
        /// <summary>
        /// Last parameter given to Refresh, or null if that parameter was of another type; with
        /// null, GetItems sends nothing and returns an empty result.
        /// </summary>
        private JobSafetyAnalysisStartParameter _startParameter;
        /// <summary>
        /// Identifier of the vessel being shown; Refresh compares it with the incoming vessel to
        /// detect a change before overwriting it.
        /// </summary>
        private string _vesselId;
        private List<string> _availableActionRights;
        /// <summary>
        /// Filled by GetCurrentUser; CanEditSummary compares its primary role with the job
        /// creator's role.
        /// </summary>
        private User _loginUserDetail;
        /// <summary>
        /// Raised by Refresh when no vessel was stored yet or the vessel identifier changes.
        /// </summary>
        private bool _isRefreshJSADetail;
        /// <summary>
        /// Copied onto every row view model that GetItems builds.
        /// </summary>
        private bool _crewToolboxTalkAcknowledgementWithPINPassword;
        private VesselConfigurationDetails _vesselConfigurationDetails;
        private string _vesselName;
        private JobSafetyAnalysisSideViewModel _sideFilter;
        private bool _isVesselClicked;
        private MenuItem _reports;
        private ProgressIndicator _progress;
        private MenuItem _createJsaAction;
        private RelayCommand _openSearchJobCommand;  
        private RelayCommand _createJobCommand;
        private RelayCommand _copyJobCommand;
        private RelayCommand _closeJobCommand;
        private RelayCommand _cancelJobCommand;
        private RelayCommand _deleteJobCommand;
        private RelayCommand _rejectJobCommand;
        private RelayCommand _reopenJobCommand;
        private RelayCommand _submitCommand;
        private RelayCommand _sentOfficeCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _editCommand;
        private RelayCommand refreshCommand;
        private RelayCommand _jobSafetyAnalysisReportCommand;
        private RelayCommand _printJobSafetyAnalysisOverviewReportCommand;
        private RelayCommand _marineToolboxJobSafetyAnalysisReportCommand;
        private RelayCommand _clearFilterCommand;
        private RelayCommand _createJsaFromLibraryCommand;
        private RelayCommand _viewLibraryCommand;
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public JobSafetyAnalysisSideViewModel SideFilter
        {
            get
            {
                return _sideFilter;
            }
            set
            {
                Set(() => SideFilter, ref _sideFilter, value);
            }
        }

        public bool IsVesselClicked
        {
            get
            {
                return _isVesselClicked;
            }
            set
            {
                Set(() => IsVesselClicked, ref _isVesselClicked, value);
            }
        }
        /// <summary>
        /// Built once on first read; the drop-down it holds binds to the three report commands.
        /// </summary>
        public MenuItem Reports => _reports ?? (_reports = GetReports());

        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public MenuItem CreateJsaAction => _createJsaAction ?? (_createJsaAction = GetCreateJsaAction());

        /// <summary>
        /// Each command is created on first access and then reused, so bindings keep one instance
        /// whose enabled state its Can* method decides.
        /// </summary>
        public RelayCommand OpenSearchJobCommand => _openSearchJobCommand ?? (_openSearchJobCommand = new RelayCommand(OpenSearchJob, CanOpenSearchJob));


        public RelayCommand CreateJobCommand => _createJobCommand ?? (_createJobCommand = new RelayCommand(CreateJob, CanCreateJob));

        public RelayCommand CopyJobCommand => _copyJobCommand ?? (_copyJobCommand = new RelayCommand(CopyJob, CanCopyJob));

        public RelayCommand CloseJobCommand => _closeJobCommand ?? (_closeJobCommand = new RelayCommand(CloseJobSafetyAnalysis, CanCloseJobSafetyAnalysis));

        public RelayCommand CancelJobCommand => _cancelJobCommand ?? (_cancelJobCommand = new RelayCommand(CancelJobSafetyAnalysis, CanCancelJobSafetyAnalysis));

        public RelayCommand DeleteJobCommand => _deleteJobCommand ?? (_deleteJobCommand = new RelayCommand(DeleteJSAConfirm, CanDeleteJSA));

        public RelayCommand RejectJobCommand => _rejectJobCommand ?? (_rejectJobCommand = new RelayCommand(RejectJobSafetyAnalysis, CanRejectJobSafetyAnalysis));

        public RelayCommand ReopenJobCommand => _reopenJobCommand ?? (_reopenJobCommand = new RelayCommand(ReopenJobSafetyAnalysis, CanReopenJobSafetyAnalysis));

        public RelayCommand SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand(SubmitJob, CanSubmitJob));

        public RelayCommand SentOfficeCommand => _sentOfficeCommand ?? (_sentOfficeCommand = new RelayCommand(SentToOffice, CanSendToOfficeJob));

        public RelayCommand ApproveCommand => _approveCommand ?? (_approveCommand = new RelayCommand(ApproveJob, CanApproveJob));

        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(EditSummary, CanEditSummary));

        /// <summary>
        /// Created without a CanExecute predicate, so refresh is always enabled; the clear filter
        /// command below is built the same way.
        /// </summary>
        public RelayCommand RefreshCommand => refreshCommand ?? (refreshCommand = new RelayCommand(RefreshPage));

        public RelayCommand JobSafetyAnalysisReportCommand => _jobSafetyAnalysisReportCommand ?? (_jobSafetyAnalysisReportCommand = new RelayCommand(JobSafetyAnalysisReport, CanJobSafetyAnalysisReport));

        public RelayCommand PrintJobSafetyAnalysisOverviewReportCommand => _printJobSafetyAnalysisOverviewReportCommand ?? (_printJobSafetyAnalysisOverviewReportCommand = new RelayCommand(PrintJobSafetyAnalysisOverviewReport, CanPrintJobSafetyAnalysisOverviewReport));

        public RelayCommand MarineToolboxJobSafetyAnalysisReportCommand => _marineToolboxJobSafetyAnalysisReportCommand ?? (_marineToolboxJobSafetyAnalysisReportCommand = new RelayCommand(MarineToolboxJobSafetyAnalysisReport, CanMarineToolboxJobSafetyAnalysisReport));

        public RelayCommand ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand(ResetFilter));

        public RelayCommand CreateJsaFromLibraryCommand => _createJsaFromLibraryCommand ?? (_createJsaFromLibraryCommand = new RelayCommand(CreateJsaFromLibrary, CanCreateJsaFromLibrary));

        public RelayCommand ViewLibraryCommand => _viewLibraryCommand ?? (_viewLibraryCommand = new RelayCommand(ViewLibrary, CanViewLibrary));

        /// <summary>
        /// Registers this instance for three messages; the "JobApproved" and "RefreshDetails"
        /// tokens mean only messages sent with those tokens reach the string and bool handlers.
        /// </summary>
        public JobSafetyAnalysisStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Job Safety Analysis Detail")
        {
            Messenger.Default.Register<JobCreationChangeMessage>(this, OnJobDetailChangeRefreshCollection);
            Messenger.Default.Register<string>(this, "JobApproved", JobApproved);
            Messenger.Default.Register<bool>(this, "RefreshDetails", RefreshJob);
        }

        /// <summary>
        /// Parameterless constructor for the designer: only in design mode does it build a side
        /// filter and push a vessel named SAMPLE VESSEL through Refresh to show sample content.
        /// </summary>
        public JobSafetyAnalysisStartItemsViewModel()
            : base(NavigationContextDefault.DesignContext(), "Job Safety Analysis Detail")
        {
            if (IsInDesignMode)
            {
                IsVesselClicked = true;
                SideFilter = new JobSafetyAnalysisSideViewModel(NavigationContext);
                Refresh(new JobSafetyAnalysisStartParameter() { SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { DisplayText = "SAMPLE VESSEL" } });
            }
        }

        public override void Refresh(object parameter)
        {
            // A parameter of another type leaves _startParameter null yet passes the null check
            // below; the vessel block then skips it, so nothing else changes.
            _startParameter = parameter as JobSafetyAnalysisStartParameter;
            if (parameter == null)
            {
                return;
            }

            if (_startParameter != null && _startParameter.SelectedVessel != null)
            {
                VesselName = _startParameter.SelectedVessel.DisplayText;
                // Flags a vessel change when no identifier is stored yet, or the stored one is
                // non-blank and differs; a stored blank identifier never sets the flag.
                if (_vesselId == null || (!string.IsNullOrWhiteSpace(_vesselId) && !_vesselId.Equals(_startParameter.SelectedVessel.Identifier)))
                {
                    _isRefreshJSADetail = true;
                }

                _vesselId = _startParameter.SelectedVessel.Identifier;
                _vesselName = _startParameter.SelectedVessel.DisplayText;
                // The default window runs from six months before now to one month after; dates
                // already on the parameter are kept, so refreshing again with the same parameter
                // does not shift them.
                var toDate = DateTime.Now.AddMonths(1);
                var fromDate = DateTime.Now.AddMonths(-6);
                _startParameter.FromDate = !_startParameter.FromDate.HasValue ? fromDate : _startParameter.FromDate;
                _startParameter.ToDate = !_startParameter.ToDate.HasValue ? toDate : _startParameter.ToDate;
                // Not awaited: filter setup continues while command states are re-evaluated on the
                // next line.
                Task task1 = InitialiseFilters(_startParameter);
                RaiseCommandChange();
            }
        }

        protected override async Task<ScrollResult<List<JsaJobDetailResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            JsaJobDetailRequest req = new JsaJobDetailRequest();
            EvraTo.DataServices.Shared.PagedResponse<List<JsaJobDetailResponse>> response = null;
            // Without a start parameter no request is sent and the empty result is returned.
            if (_startParameter != null)
            {
                req.VesselId = _startParameter.SelectedVessel.Identifier;
                req.IsOverdueForClosure = _startParameter.IsClosureClicked;
                req.IsFromOverviewCompletedJobs = _startParameter.IsFromOverviewCompletedJobs;
                req.IsReducedRisk = _startParameter.IsRiskReducedClicked;
                // Search text, lists, risk type and dates only go into the request when the side
                // filter exists; otherwise just the vessel and the three overview flags are sent.
                if (SideFilter != null)
                {
                    if (!string.IsNullOrWhiteSpace(SideFilter.SearchText))
                    {
                        req.JobName = SideFilter.SearchText;
                    }

                    if (_jobTypeList != null && _jobTypeList.Any())
                    {
                        req.JobTypeIdList = _jobTypeList;
                    }

                    if (_jobStatusList != null && _jobStatusList.Any())
                    {
                        req.StatusIdList = _jobStatusList;
                    }

                    if (_selectedRiskFilter != null && _selectedRiskFilter.Any())
                    {
                        // Maps keys to one risk type: [BeforeMigration] gives OLD,
                        // [AfterMigration] gives NEW, and both keys together, or a non-empty list
                        // with neither, leaves it null.
                        bool beforeMigration = _selectedRiskFilter.Any(x => x == JSARiskFilter.BeforeMigration.GetKeyValue());
                        bool afterMigration = _selectedRiskFilter.Any(x => x == JSARiskFilter.AfterMigration.GetKeyValue());
                        if (beforeMigration && !afterMigration)
                        {
                            req.riskType = RiskAssessment.OLD;
                        }
                        else if (afterMigration && !beforeMigration)
                        {
                            req.riskType = RiskAssessment.NEW;
                        }
                        else
                        {
                            req.riskType = null;
                        }
                    }

                    // Dates come from the side filter, not from the defaults Refresh wrote onto
                    // _startParameter.
                    req.FromDate = SideFilter.FromDate;
                    req.ToDate = SideFilter.ToDate;
                }

                // A cancelled request leaves response null, which falls through to the empty
                // result.
                try
                {
                    CorePagedRequest<JsaJobDetailRequest> corePagedRequest = new CorePagedRequest<JsaJobDetailRequest>(request, req);
                    response = await VMService.DataService.VesselJSAService.GetJsaJobDetailPaged(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                // A response with no rows also ends in the empty result, and the current selection
                // is left unchanged.
                if (response != null && response.Result != null && response.Result.Any())
                {
                    // Every row receives the PIN acknowledgement setting and the open-task flag,
                    // then the selected vessel from the start parameter.
                    var data = response.Result.Select(x => new JsaJobDetailResponseViewModel(x, NavigationContext)
                    {
                        CrewToolboxTalkAcknowledgementWithPINPassword = _crewToolboxTalkAcknowledgementWithPINPassword,
                        IsFromOpenTaskCount = _startParameter.IsFromOpenTaskCount,
                    }).ToList();
                    data.ToList().ForEach(x => x.SelectedVessel = _startParameter.SelectedVessel);
                    if (data != null)
                    {
                        // Selects the job named by SelectedJobId when it is on this page,
                        // otherwise the first row; a SelectedJobId missing from the fetched page
                        // also selects row one.
                        if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.SelectedJobId))
                        {
                            if (data.Any(x => x.JobId == _startParameter.SelectedJobId))
                            {
                                SelectedItem = data.Where(x => x.JobId == _startParameter.SelectedJobId).FirstOrDefault();
                            }
                            else
                            {
                                SelectedItem = data.FirstOrDefault();
                            }
                        }
                        else
                        {
                            SelectedItem = data.FirstOrDefault();
                        }
                    }

                    // Paging figures are passed through unchanged from the service response.
                    return new ScrollResult<List<JsaJobDetailResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<JsaJobDetailResponseViewModel>>.EmptyResult();
        }

        private void RefreshPage()
        {
            // The flag is set before RefreshData starts, and the reload is not awaited.
            _checkOverdueClosure = true;
            Task task1 = RefreshData();
        }

        private async Task GetCurrentUser(CancellationToken cancellationToken)
        {
            // Cleared first so a cancelled load leaves no previous user behind; CanEditSummary
            // then relies on action rights alone.
            _loginUserDetail = null;
            // Busy state is added before the call and removed in finally, so it is released even
            // when the call throws.
            AddIsBusy();
            try
            {
                _loginUserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private MenuItem GetReports()
        {
            MenuItem item = new MenuItem();
            // A small drop-down labelled with a print icon whose three entries run the detail,
            // overview and toolbox talk report commands.
            MenuItemDropDownButton dropDown = new MenuItemDropDownButton("JSA ", "PrintGeometry", new[]
            {
                new MenuItem("JSA Details", "JSA Details", null, JobSafetyAnalysisReportCommand),
                new MenuItem("JSA Overview", "JSA Overview", null, PrintJobSafetyAnalysisOverviewReportCommand),
                new MenuItem("ToolBox Talk", "Toolbox Talk", null, MarineToolboxJobSafetyAnalysisReportCommand),
            })
            { DisplaySize = DisplaySize.Small, EllipseSize = 18 };
            item.Items.Add(dropDown);

            return item;
        }

        private void SentToOffice()
        {
            // Only an explicit Yes continues; No or a dismissed dialog (null) does nothing.
            VMService.DialogService.Confirm("Please note , you cannot edit job once sent to office for approval. \nSelect Yes to send to office.", (obj) =>
            {
                if (obj.HasValue && obj.Value)
                {
                    Task task1 = SentToOfficeApproval();
                }
            });
        }

        private async Task SentToOfficeApproval()
        {
            AddIsBusy();
            UpdateResponse<bool> response = null;
            // Releases any earlier token and takes a fresh one, which serves both the send and the
            // follow-up refresh.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                response = await VMService.DataService.VesselJSAService.SendJSAToOffice(SelectedItem.JobId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or failed send shows nothing; on success the job refresh is not awaited,
            // so the alert appears while details reload.
            if (response != null && response.Result)
            {
                var res = RefreshUpdatedJobDetailsAsync(SelectedItem.JobId, token);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Job sent to office successfully");
            }
        }

        /// <summary>
        /// Handler for "RefreshDetails": false is ignored, true reloads the selected job with a
        /// newly created token.
        /// </summary>
        private void RefreshJob(bool obj)
        {
            if (obj)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var res = RefreshUpdatedJobDetailsAsync(SelectedItem.JobId, token);
            }
        }

        private bool CanEditSummary()
        {
            bool canEdit = false;
            if (SelectedItem != null)
            {
                // Editable when the status description is In Progress or Rejected and either the
                // rights list holds either edit key or the user's primary role matches the
                // creator's role. Either key serves both statuses, so a Rejected job with only the
                // EditInProgress key passes. With no rights and no cached user the result is
                // false.
                if ((SelectedItem.Status == JSAStatus.InProgress.GetDescription() || SelectedItem.Status == JSAStatus.Rejected.GetDescription()) && ((_availableActionRights != null && (_availableActionRights.Any(x => x == JSAStatus.EditInProgress.GetKeyValue()) || _availableActionRights.Any(x => x == JSAStatus.EditRejected.GetKeyValue()))) || (_loginUserDetail != null && _loginUserDetail.PrimaryRole != null && SelectedItem.CreatorRoleIdentifier == _loginUserDetail.PrimaryRole.RoleId)))
                {
                    canEdit = true;
                }
            }

            return canEdit;
        }

        private void EditSummary()
        {
            // Opens the job wizard in edit mode for the selected job, passing the vessel id and
            // name stored by Refresh.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter { vesselId = _vesselId, JobId = SelectedItem.JobId, vesselName = _vesselName, IsInEditMode = true });
        }
    }
}
