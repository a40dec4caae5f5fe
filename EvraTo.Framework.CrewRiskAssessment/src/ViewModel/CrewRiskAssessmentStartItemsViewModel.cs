/*
 * Keeps a paged side list of office safety analysis jobs for one vessel and the commands that move
 * a selected job through its statuses. Refresh takes the vessel from a
 * CrewRiskAssessmentStartParameter, loads the login user and builds the side filter once; later
 * vessel or filter changes arrive through ApplyFilterAction. GetItems reads the vessel, search
 * text, system area, status and risk type filters to page jobs from the crewing data service.
 * After a reload, OnRefreshComplete reselects the job id stored in _startParameter.SelectedJobId.
 * Selection changes, save callbacks and messenger messages all update that id and re-run
 * RefreshCommand, so the user stays on the same job after an action.
 */
#region [Directives]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Extensions;
using ListDetailView = EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
#endregion

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel
{
    /// <summary>
    /// Provides the list of office safety analyses of a vessel.
    /// Several commands are used to create, submit, approve, reject, reopen, cancel, close and delete them.
    /// </summary>
    public class CrewRiskAssessmentStartItemsViewModel : ListDetailView.SideListViewModel<TorvalixJobDetailResponseViewModel>
    {

        /// <summary>
        /// Holds list of Job Types like Maintenance, Jump Drill, Safety Procedure 
        /// </summary>
        private List<string> _jobTypeList;

        /// <summary>
        /// Holds list of Job Status like Not Started (task not started), Draft (task started ), On Going (submitted) 
        /// </summary>
        private List<string> _jobStatusList;

        /// <summary>
        /// Gets or sets filter parameter for showing Vessel or Job Details
        /// </summary>
        private CrewRiskAssessmentStartParameter _startParameter;

        /// <summary>
        /// Holds the currently selected Vessel Id or JobId.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Get or set the collection of available action rights
        /// </summary>
        private List<string> _availableActionRights;

        /// <summary>
        /// Details of Current Login User
        /// </summary>
        private User _loginUserDetail;

        /// <summary>
        /// Backing field for VesselName. Refresh also writes it directly, and the create and edit
        /// wizards are opened with this value.
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Gets or sets the vessel name.
        /// </summary>
        /// <value>The name of the vessel.</value>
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

        /// <summary>
        /// Side Filter
        /// </summary>
        private CrewRiskAssessmentSideViewModel _sideFilter;

        /// <summary>
        /// Created once in InitialiseFilters and set to null in Cleanup. Its filter items feed
        /// SetUpJobTypeAndStatusFilter, and GetItems reads its SearchText and RiskAssesmentType on
        /// every page request.
        /// </summary>
        public CrewRiskAssessmentSideViewModel SideFilter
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



        /// <summary>
        /// Get side menu is open or not
        /// </summary>
        private bool _isVesselClicked;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is vessel clicked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is vessel clicked; otherwise, <c>false</c>.
        /// </value>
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
        /// Reports
        /// </summary>
        private MenuItem _reports;

        /// <summary>
        /// Gets the reports menu.
        /// </summary>
        /// <value>The reports menu.</value>
        public MenuItem Reports
        {
            get
            {
                // The menu is built on the first read and cached, so both entries stay bound to
                // the same two report command instances.
                return _reports ?? (_reports = GetReports());
            }

        }
        /// <summary>
        /// Holds Progress defined in ProgressIndicator.
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// Gets or sets Measures data for progress.
        /// </summary>
        /// <value>The progress.</value>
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

        /// <summary>
        /// Property for the New command.
        /// </summary>
        private RelayCommand _createTORVALIXCommand;

        /// <summary>
        /// Gets the command that provides the New action.
        /// When invoked create a new measure.
        /// </summary>
        /// <value>The new command.</value>
        public RelayCommand CreateTORVALIXCommand
        {
            get
            {
                // Like the other commands here, it is created on first access. RaiseCommandChange
                // only notifies commands that already exist, so a command created later has not
                // missed any state change.
                return _createTORVALIXCommand ?? (_createTORVALIXCommand = new RelayCommand(CreateTORVALIX, CanCreateTORVALIX));
            }
        }


        /// <summary>
        /// Property for the Copy command.
        /// </summary>
        private RelayCommand _copyTORVALIXCommand;

        /// <summary>
        /// Gets the command that provides the Copy action
        /// </summary>
        /// <value>The copy command.</value>
        public RelayCommand CopyTORVALIXCommand
        {
            get
            {
                return _copyTORVALIXCommand ?? (_copyTORVALIXCommand = new RelayCommand(CopyTORVALIX, CanCopyTORVALIX));
            }
        }

        /// <summary>
        /// Property for the Open Search add on command.
        /// </summary>
        private RelayCommand _openSearchTORVALIXCommand;

        /// <summary>
        /// Gets the command that provides the Open Search add on action.
        /// </summary>
        /// <value>The new command.</value>
        public RelayCommand OpenSearchTORVALIXCommand
        {
            get
            {
                return _openSearchTORVALIXCommand ??
                       (_openSearchTORVALIXCommand = new RelayCommand(SearchTORVALIX));
            }
        }



        /// <summary>
        /// Holds Cancel Job Command.
        /// </summary>
        private RelayCommand _cancelJobCommand;
        /// <summary>
        /// Gets the CancelJobCommand.
        /// </summary>
        public RelayCommand CancelJobCommand
        {
            get
            {
                return _cancelJobCommand ??
                       (_cancelJobCommand = new RelayCommand(CancelTorvalix, CanCancelTorvalix));
            }
        }

        /// <summary>
        /// The delete command runs through a confirmation dialog before anything is sent to the
        /// data service.
        /// </summary>
        private RelayCommand _deleteJobCommand;
        /// <summary>
        /// Gets the DeleteJobCommand.
        /// </summary>
        public RelayCommand DeleteJobCommand
        {
            get
            {
                return _deleteJobCommand ??
                       (_deleteJobCommand = new RelayCommand(DeleteTorvalixWithConfirmation, CanDeleteTorvalix));
            }
        }




        /// <summary>
        /// Holds Reject Job Command.
        /// </summary>
        private RelayCommand _rejectJobCommand;
        /// <summary>
        /// Gets the RejectJobCommand.
        /// </summary>
        public RelayCommand RejectJobCommand
        {
            get
            {
                return _rejectJobCommand ??
                       (_rejectJobCommand = new RelayCommand(RejectTorvalix, CanRejectTorvalix));
            }
        }


        /// <summary>
        /// Holds Reopen Job Command.
        /// </summary>
        private RelayCommand _reopenJobCommand;
        /// <summary>
        /// Gets the ReopenJobCommand.
        /// </summary>
        public RelayCommand ReopenJobCommand
        {
            get
            {
                return _reopenJobCommand ??
                       (_reopenJobCommand = new RelayCommand(ReopenTorvalix, CanReopenTorvalix));
            }
        }

        /// <summary>
        /// Holds Submit Job Command.
        /// </summary>
        private RelayCommand _submitCommand;
        /// <summary>
        /// Gets the SubmitCommand.
        /// </summary>
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand ??
                       (_submitCommand = new RelayCommand(SubmitJob, CanSubmitJob));
            }
        }

        /// <summary>
        /// Holds Approve Job Command.
        /// </summary>
        private RelayCommand _approveCommand;
        /// <summary>
        /// Gets the ApproveCommand.
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ??
                       (_approveCommand = new RelayCommand(ApproveJob, CanApproveTorvalix));
            }
        }

        /// <summary>
        /// Holds Edit Job Command.
        /// </summary>
        private RelayCommand _editCommand;
        /// <summary>
        /// Gets the EditCommand.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ??
                       (_editCommand = new RelayCommand(EditSummary, CanEditSummary));
            }
        }


        /// <summary>
        /// Holds Refresh Command.
        /// </summary>
        private RelayCommand refreshCommand;

        /// <summary>
        /// `new` hides the base member, so bindings and the callbacks in this class use this
        /// version. Each run passes cancelPreviousRefreshTasks: true, which stops a reload still in
        /// progress before the next one starts.
        /// </summary>
        public new RelayCommand RefreshCommand
        {
            get
            {
                return refreshCommand ??
                       (refreshCommand = new RelayCommand(async () =>
                           await RefreshItemsAsync(null, cancelPreviousRefreshTasks: true)));
            }
        }


        /// <summary>
        /// Holds Summary Report Job Command for show Job Safety Analysis Reports options.
        /// </summary>
        private RelayCommand _jobSafetyAnalysisReportCommand;
        /// <summary>
        /// Gets the JobSafetyAnalysisReportCommand.
        /// </summary>
        public RelayCommand JobSafetyAnalysisReportCommand
        {
            get
            {
                return _jobSafetyAnalysisReportCommand ?? (_jobSafetyAnalysisReportCommand = new RelayCommand(JobSafetyAnalysisReport, CanJobSafetyAnalysisReport));
            }
        }

        /// <summary>
        /// Holds Summary Report Job Command for show Job Safety Analysis Reports options.
        /// </summary>
        private RelayCommand _printJobSafetyAnalysisOverviewReportCommand;
        /// <summary>
        /// Gets the PrintJobSafetyAnalysisOverviewReportCommand.
        /// </summary>
        public RelayCommand PrintJobSafetyAnalysisOverviewReportCommand
        {
            get
            {
                return _printJobSafetyAnalysisOverviewReportCommand ?? (_printJobSafetyAnalysisOverviewReportCommand = new RelayCommand(PrintJobSafetyAnalysisOverviewReport, CanPrintJobSafetyAnalysisOverviewReport));
            }
        }

        private RelayCommand _editApproversCommand;
        /// <summary>
        /// Gets the EditApproversCommand.
        /// </summary>
        public RelayCommand EditApproversCommand
        {
            get
            {
                return _editApproversCommand ??
                       (_editApproversCommand = new RelayCommand(EditApprovers, CanEditApprovers));
            }
        }


        /// <summary>
        /// Holds Close Job Command.
        /// </summary>
        private RelayCommand _closeJobCommand;
        /// <summary>
        /// Gets the CloseJobCommand.
        /// </summary>
        public RelayCommand CloseJobCommand
        {
            get
            {
                return _closeJobCommand ??
                       (_closeJobCommand = new RelayCommand(CloseJob, CanCloseJob));
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="CrewRiskAssessmentStartItemsViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext"></param>
        public CrewRiskAssessmentStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Office Safety Analysis Detail")
        {
            // The string payload is a job id. The token strings must match what the senders use,
            // and Cleanup unregisters the same token and handler pairs so the messenger does not
            // keep calling a disposed instance.
            Messenger.Default.Register<string>(this, "TORVALIX_CreateJobView", OnTorvalixDetailsCreated);
            Messenger.Default.Register<string>(this, "TORVALIX_RiskAssessmentTabDetailsSaved", OnTorvalixRiskAssessmentTabDetailsSaved);

            // After each reload, this selects the remembered job if it is in the new page.
            // Otherwise it falls back to the first row. Example: SelectedJobId "J7" with rows J3
            // and J7 selects J7; if J7 was deleted, J3 is selected. With no remembered id, the
            // first row is selected, or null when the list is empty.
            OnRefreshComplete = async () =>
            {
                // Awaiting Task.Delay makes the rest of this handler run as a later continuation,
                // not synchronously inside the code that invoked OnRefreshComplete.
                await Task.Delay(1);
                if (Items != null && _startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.SelectedJobId))
                {
                    if (Items.Any(x => x.JobId == _startParameter.SelectedJobId))
                    {
                        SelectedItem = Items.FirstOrDefault(x => x.JobId == _startParameter.SelectedJobId);
                    }
                    else
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }

                }
                else
                {
                    if (Items != null)
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
            };
            // The create, edit, submit, approver, delete, cancel, close, reopen, reject and
            // approve checks all require a non-dirty context. Each dirty-state change must
            // therefore re-query those commands. Cleanup removes this handler.
            if (navigationContext != null)
                navigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;

        }

        /// <summary>
        /// Parameterless constructor used at design time. Only in design mode does it fill in a
        /// demo vessel and an empty side filter.
        /// </summary>
        public CrewRiskAssessmentStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Job Safety Analysis Detail")
        {
            if (IsInDesignMode)
            {
                IsVesselClicked = true;
                SideFilter = new CrewRiskAssessmentSideViewModel();
                Refresh(new CrewRiskAssessmentStartParameter { SelectedVessel = new UserMenuItem { DisplayText = "DEMO VESSEL" } });
            }
        }

        /// <summary>
        /// To Refresh Item Lists
        /// </summary>
        public async override void Refresh(object parameter)
        {
            //Set Parameter - to be used for Result Refresh
            _startParameter = parameter as CrewRiskAssessmentStartParameter;
            // _startParameter has already been replaced by the cast above. A null parameter, or
            // one of another type, leaves it null, and GetItems then returns an empty result.
            if (parameter != null)
            {
                if (_startParameter != null && _startParameter.SelectedVessel != null)
                {
                    VesselName = _startParameter.SelectedVessel.DisplayText;
                    _vesselId = _startParameter.SelectedVessel.Identifier;
                    _vesselName = _startParameter.SelectedVessel.DisplayText;
                    // Awaited before RaiseCommandChange so the login user is loaded.
                    // GetTorvalixJobApproverDetails needs that user, so approve and reject would
                    // otherwise stay disabled.
                    await InitialiseFilters(_startParameter);
                    RaiseCommandChange();
                }
            }

            // Points the side filter's vessel lookup at the current vessel. On the first call, the
            // SideFilter this relies on has just been created inside InitialiseFilters.
            if (SideFilter != null && SideFilter.UserVesselLookup != null && _startParameter != null && _startParameter.SelectedVessel != null)
            {
                SideFilter.UserVesselLookup.SelectedItem = new BaseScrollItem<VesselDetails>(new VesselDetails() { VesselId = _vesselId, VesselName = _vesselName });
            }

        }

        /// <summary>
        /// Fetch the job list from the server
        /// </summary>
        /// <param name="request"></param>
        /// <param name="parameter"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<TorvalixJobDetailResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Builds the server request from the start parameter and the side filter. A page the
            // server returns with no rows ends as EmptyResult, just like a missing vessel.
            TorvalixJobDetailRequest req = new TorvalixJobDetailRequest();
            PagedResponse<List<TorvalixJobDetailResponse>> response = null;

            // Without a vessel identifier, no service call is made at all.
            if (_startParameter != null && _startParameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_startParameter.SelectedVessel.Identifier))
            {
                req.VesselId = _startParameter.SelectedVessel.Identifier;
                if (SideFilter != null)
                {
                    if (!string.IsNullOrWhiteSpace(SideFilter.SearchText))
                    {
                        req.JobName = SideFilter.SearchText;
                    }
                    // Null or empty lists send no filter at all. SetUpJobTypeAndStatusFilter
                    // clears a list when every box is checked, so "all" and "none selected" both
                    // reach the server as no restriction.
                    if (_jobTypeList != null && _jobTypeList.Any())
                    {
                        req.JobTypeIdList = _jobTypeList;
                    }
                    if (_jobStatusList != null && _jobStatusList.Any())
                    {
                        req.StatusIdList = _jobStatusList;
                    }
                    // RiskAssessment.None means no risk type filter, so null is sent instead of
                    // the enum value.
                    req.RiskType = (SideFilter.RiskAssesmentType == RiskAssessment.None) ? null : SideFilter.RiskAssesmentType;
                }
                // A cancelled request is swallowed. response stays null, and the method falls
                // through to the empty result.
                try
                {
                    response = await VMService.DataService.CrewingDataserviceAPI.GetTorvalixJobDetailPaged(new CorePagedRequest<TorvalixJobDetailRequest>(request, req), token);
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Result != null && response.Result.Any())
                {
                    var data = response.Result.Select(x => new TorvalixJobDetailResponseViewModel(x, NavigationContext)).ToList();
                    // Each row gets the list's vessel, which is shown with the row and used when a
                    // row is opened.
                    data.ForEach(x => x.SelectedVessel = _startParameter.SelectedVessel);
                    return new ScrollResult<List<TorvalixJobDetailResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }
            return ScrollResult<List<TorvalixJobDetailResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Fire event IsDirtyChanged to Update Navigation Context.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            // Re-evaluates every created command, because most of their checks read
            // NavigationContext.IsDirty.
            RaiseCommandChange();
        }

        /// <summary>
        /// Get the current login user
        /// </summary>
        /// <returns></returns>
        private async Task GetCurrentUser(CancellationToken cancellationToken)
        {
            _loginUserDetail = null;
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count is balanced
            // even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                _loginUserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

        }

        private MenuItem GetReports()
        {


            MenuItem TorvalixMenu = new MenuItem();
            // The dropdown holds two entries: one opens the details report and the other the
            // overview report, through the two report commands.
            MenuItemDropDownButton TorvalixGlyphMenu = new MenuItemDropDownButton("Office Safety Analysis ", "PrintGeometry", new MenuItem[]{
                                    new MenuItem("Office Details", "Office Details", null,JobSafetyAnalysisReportCommand, null),
                                    new MenuItem("Office Overview", "Office Overview", null,PrintJobSafetyAnalysisOverviewReportCommand, null),
                       })
            {
                DisplaySize = DisplaySize.Auto,
                EllipseSize = 18
            };
            TorvalixMenu.Items.Add(TorvalixGlyphMenu);
            return TorvalixMenu;
        }

        /// <summary>
        /// Refresh Job DetailList
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshJob(bool obj)
        {
            if (obj)
            {
            }
        }

        /// <summary>
        /// Raise All the commands againts change
        /// </summary>
        private void RaiseCommandChange()
        {
            // A null field means the command has not been requested yet. No control is bound to
            // it, so it is skipped.
            if (_openSearchTORVALIXCommand != null) _openSearchTORVALIXCommand.RaiseCanExecuteChanged();
            if (_createTORVALIXCommand != null) _createTORVALIXCommand.RaiseCanExecuteChanged();
            if (_copyTORVALIXCommand != null) _copyTORVALIXCommand.RaiseCanExecuteChanged();

            if (_cancelJobCommand != null) _cancelJobCommand.RaiseCanExecuteChanged();
            if (_deleteJobCommand != null) _deleteJobCommand.RaiseCanExecuteChanged();
            if (_submitCommand != null) _submitCommand.RaiseCanExecuteChanged();
            if (_reopenJobCommand != null) _reopenJobCommand.RaiseCanExecuteChanged();
            if (_rejectJobCommand != null) _rejectJobCommand.RaiseCanExecuteChanged();
            if (_approveCommand != null) _approveCommand.RaiseCanExecuteChanged();
            if (_editCommand != null) _editCommand.RaiseCanExecuteChanged();


            if (_jobSafetyAnalysisReportCommand != null) _jobSafetyAnalysisReportCommand.RaiseCanExecuteChanged();
            if (_printJobSafetyAnalysisOverviewReportCommand != null) _printJobSafetyAnalysisOverviewReportCommand.RaiseCanExecuteChanged();
            if (_editApproversCommand != null) _editApproversCommand.RaiseCanExecuteChanged();
            if (_closeJobCommand != null) _closeJobCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Handle Event Handler to Job Detail Inserted Event
        /// </summary>
        /// <param name="message"></param>
        private void OnJobDetailChangeRefreshCollection(JobCreationChangeMessage message)
        {
            if (message.EntityChangeType == ChangeTypes.Added)
            {
                _startParameter.SelectedJobId = message.JobId;
                ClearIsDirty();
                Refresh();
            }
            else if (message.EntityChangeType == ChangeTypes.Removed)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
            }
        }

        /// <summary>
        /// To Initialise Filter Details
        /// </summary>
        /// <param name="startParameter"></param>
        /// <returns></returns>
        private async Task InitialiseFilters(CrewRiskAssessmentStartParameter startParameter)
        {
            // Replaces the current cancellation token before loading the user. The side filter is
            // built only when none exists, so repeated Refresh calls reload the user but keep the
            // user's filter choices.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            //Getting Login User 
            await GetCurrentUser(cancellationToken);

            if (SideFilter == null)
            {
                SideFilter = new CrewRiskAssessmentSideViewModel(NavigationContext, _vesselId, startParameter, ApplyFilterAction);
                await SideFilter.InitialiseAsync();
                // Runs after InitialiseAsync so the filter groups exist, letting the first
                // GetItems use the default checked boxes.
                SetUpJobTypeAndStatusFilter();
            }

        }


        /// <summary>
        /// To Apply Filter after user select from menu
        /// </summary>
        private void ApplyFilterAction()
        {
            // Callback that SideFilter invokes when the user picks a vessel or changes filters. It
            // builds a start parameter if none exists, resolves the vessel, rebuilds the type and
            // status lists, then reloads.
            if (SideFilter != null)
            {
                if (_startParameter == null)
                {
                    _startParameter = new CrewRiskAssessmentStartParameter();
                }

                // The vessel branch is taken only when the selected user menu entry is not an
                // office menu, plain menu, cluster office or office hierarchy entry. Those entries
                // fall through to SelectedMenuItem below.
                if (SideFilter.UserVessel != null && SideFilter.UserVessel.SelectedItem != null && SideFilter.UserVessel.SelectedItem.Entity != null && !SideFilter.UserVessel.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.OfficeMenu) &&
                                !SideFilter.UserVessel.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Menu) && !SideFilter.UserVessel.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.ClusterOffice) &&
                                !SideFilter.UserVessel.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.OfficeHierarchy))
                {
                    SideFilter.IsVesselsOpen = false;
                    if (SideFilter.UserVesselLookup.SelectedItem != null && SideFilter.UserVesselLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SideFilter.UserVesselLookup.SelectedItem.Entity.VesselId))
                    {
                        // A lookup hit wins, and its display text joins vessel name and accounting
                        // company. Example: name "Aurora" with company "100" becomes "Aurora -
                        // 100".
                        _startParameter.SelectedVessel = new UserMenuItem()
                        {
                            DisplayText = SideFilter.UserVesselLookup.SelectedItem.Entity.VesselName + " - " + SideFilter.UserVesselLookup.SelectedItem.Entity.AccountingCompanyId,
                            Identifier = SideFilter.UserVesselLookup.SelectedItem.Entity.VesselId,
                            UserMenuItemType = UserMenuItemType.Vessel,
                        };

                        _vesselId = SideFilter.UserVesselLookup.SelectedItem.Entity.VesselId;
                    }
                    else
                    {
                        // Without a lookup vessel, the menu entry itself is used, but only if it
                        // is of type Vessel and has an identifier. Otherwise the previous vessel
                        // is kept.
                        if (SideFilter.UserVessel.SelectedItem.Entity != null && SideFilter.UserVessel.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                        {
                            if (!string.IsNullOrWhiteSpace(SideFilter.UserVessel.SelectedItem.Entity.Identifier))
                            {
                                _startParameter.SelectedVessel = SideFilter.UserVessel.SelectedItem.Entity;
                                _vesselId = _startParameter.SelectedVessel.Identifier;
                            }
                        }
                    }
                    VesselName = _startParameter.SelectedVessel.DisplayText;
                }
                else
                {
                    // A menu item whose identifier equals the current vessel id leaves the vessel
                    // and name unchanged. A blank identifier keeps the previous vessel, but the
                    // name is still refreshed from it.
                    if (SideFilter.SelectedMenuItem != null)
                    {
                        SideFilter.IsVesselsOpen = false;
                        if (SideFilter.SelectedMenuItem.Identifier != _vesselId)
                        {
                            if (!string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier))
                            {
                                _startParameter.SelectedVessel = SideFilter.SelectedMenuItem;
                                _vesselId = _startParameter.SelectedVessel.Identifier;
                            }
                            VesselName = _startParameter.SelectedVessel.DisplayText;
                        }
                    }
                }
                // The filter lists must be rebuilt before the reload, because GetItems reads
                // _jobTypeList and _jobStatusList when it pages.
                SetUpJobTypeAndStatusFilter();
                Refresh();
                RaiseCommandChange();
            }
        }

        /// <summary>
        /// Set up filter list for Job Type and Job status
        /// </summary>
        private void SetUpJobTypeAndStatusFilter()
        {
            // Finds the system area and "Status" groups by label. A partial selection becomes a
            // list of identifiers; a full selection clears the list. Example: 5 types with 2
            // checked sends those 2 ids; 5 of 5 checked sends none; 0 checked yields an empty
            // list, which GetItems also skips. A missing group keeps the earlier list.
            if (SideFilter.Filter != null && SideFilter.Filter.Items != null)
            {
                var jobTypeId = SideFilter.Filter.Items.Where(x => x != null).Any(x => x.Label.Equals(Constant.SystemArea))
                ? SideFilter.Filter.Items.Where(x => x != null && x.Label.Equals(Constant.SystemArea)).FirstOrDefault()
                : null;

                if (jobTypeId != null && jobTypeId.Items != null && jobTypeId.Items.Any())
                {
                    if (jobTypeId.Items.Count() != jobTypeId.Items.Where(x => x.IsChecked).Count())
                    {
                        // Every checked item must be a MenuItemCheckbox<Lookup>. Any other item
                        // type makes this cast throw InvalidCastException.
                        _jobTypeList = jobTypeId.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                    }
                    else
                    {
                        if (_jobTypeList != null)
                        {
                            _jobTypeList.Clear();
                        }
                    }
                }

                // The status group follows the same all-or-partial rule as the system area group
                // above.
                var jobStatus = SideFilter.Filter.Items.Where(x => x != null).Any(x => x.Label.Equals("Status"))
                ? SideFilter.Filter.Items.Where(x => x != null && x.Label.Equals("Status")).FirstOrDefault()
                : null;

                if (jobStatus != null && jobStatus.Items != null && jobStatus.Items.Any())
                {
                    if (jobStatus.Items.Count() != jobStatus.Items.Where(x => x.IsChecked).Count())
                    {
                        _jobStatusList = jobStatus.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                    }
                    else
                    {
                        if (_jobStatusList != null)
                        {
                            _jobStatusList.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On selected item changed event 
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // Remembering the job id lets the next reload, through OnRefreshComplete, land on the
            // same job. A null selection keeps the old id.
            if (SelectedItem != null)
            {
                if (_startParameter != null)
                {
                    _startParameter.SelectedJobId = SelectedItem.JobId;
                }
            }
            RaiseCommandChange();
            // Commands are raised before the base handler runs, because nearly every check depends
            // on SelectedItem.
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Create Crew Risk Assessment under respective context
        /// </summary>
        private bool CanCreateTORVALIX()
        {
            // Needs a vessel, because the wizard is opened for _vesselId, and an unchanged
            // navigation context.
            return !string.IsNullOrEmpty(_vesselId) && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Create Crew Risk Assessment under respective context
        /// </summary>
        private void CreateTORVALIX()
        {
            // IsInEditMode false with no JobId tells the wizard to start a new job for the current
            // vessel.
            TorvalixNavigationParameter navigationParameter = new TorvalixNavigationParameter { IsInEditMode = false, VesselId = this._vesselId, VesselName = this._vesselName };
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateCreateTORVALIXWizardView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Check whether Edit summary is possible
        /// </summary>
        /// <returns></returns>
        private bool CanEditSummary()
        {
            // Editing is allowed only before submission (NotStarted or Draft) or after rejection.
            // It also requires the edit security key permission and a non-dirty context.
            return SelectedItem != null && (SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.NotStarted)
                || SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Draft)
                || SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Rejected))
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "BDC24FAC-DE21-4676-9CE5-06D1A52C8RENTEVIA").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Edit Hazard Identification
        /// </summary>
        private void EditSummary()
        {
            // Re-checked on execute, because the selection or status may have changed since the
            // button was last enabled.
            if (CanEditSummary())
            {
                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateCreateTORVALIXWizardView(NavigationContext,
                   new TorvalixNavigationParameter
                   {
                       IsInEditMode = true,
                       JobId = SelectedItem.JobId,
                       PopupOrigin = NavigationContext.ID,
                       VesselId = this._vesselId,
                       VesselName = this._vesselName
                   });
            }
        }

        /// <summary>
        /// Check if Crew Risk Assessment can be submitted for approval
        /// </summary>
        /// <returns></returns>
        private bool CanSubmitJob()
        {
            // Same status window as editing, but gated by the submit security key.
            return SelectedItem != null && (SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.NotStarted)
                || SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Draft)
                || SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Rejected))
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "99EE10C0-A3EC-4022-82D6-298865A003D3").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Opens approvers select pop up
        /// </summary>
        private void SubmitJob()
        {

            // A risk factor of 3 or more asks for confirmation first. Example: risk factor 2 skips
            // the dialog and goes straight to choosing approvers; risk factor 4 shows Yes/No.
            if (SelectedItem.RiskFactor >= 3)
            {
                DialogParameters param = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "There are one or more hazards with risk factor 3 and above.\n" +
                    "Reducing the risk factor is recommended.\n" +
                    "Click \"Yes\" if you still want to submit TORVALIX for approval or Click \"No\".",
                    Closed = SubmitConfirmationAction
                };

                VMService.DialogService.Confirm(param);
            }
            else
            {
                SubmitConfirmationAction(true);
            }
        }

        /// <summary>
        /// confirm pop up action
        /// </summary>
        /// <param name="canProcced"></param>
        private void SubmitConfirmationAction(bool? canProcced)
        {

            // Only an explicit true continues; No or a dismissed dialog (false or null) stops
            // here. The approvers view calls OnApproveRejectSaveExecuted after it saves.
            if (canProcced == true)
            {
                VMService.ModuleNavigationService.Common.NavigateToAddEditTorvalixJobApproversView(NavigationContext,
                    new TorvalixNavigationParameter
                    {
                        JobId = SelectedItem.JobId,
                        VesselId = SelectedItem.VesselId,
                        SaveExecuted = this.OnApproveRejectSaveExecuted
                    });
            }
        }

        /// <summary>
        /// Check if approvers can be edited
        /// </summary>
        /// <returns></returns>
        private bool CanEditApprovers()
        {
            // Approvers can be changed only while the job awaits approval (Submitted or ReOpened).
            // This uses the same security key as submitting.
            return SelectedItem != null && (SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Submitted)
                || SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.ReOpened))
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "99EE10C0-A3EC-4022-82D6-298865A003D3").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Opens edit approvers page
        /// </summary>
        private void EditApprovers()
        {
            // IsInEditMode true opens the approvers view for the existing approver set of the
            // selected job.
            VMService.ModuleNavigationService.Common.NavigateToAddEditTorvalixJobApproversView(NavigationContext,
                    new TorvalixNavigationParameter
                    {
                        JobId = SelectedItem.JobId,
                        VesselId = SelectedItem.VesselId,
                        IsInEditMode = true,
                        SaveExecuted = this.OnApproveRejectSaveExecuted
                    });
        }

        /// <summary>
        /// Can we delete the TORVALIX
        /// </summary>
        /// <returns></returns>
        private bool CanDeleteTorvalix()
        {
            // Deletion is blocked only for Approved and Closed jobs, so a Cancelled job can still
            // be deleted.
            return SelectedItem != null && SelectedItem.StatusId != EnumsHelper.GetKeyValue(TorvalixJobStatus.Approved)
                && SelectedItem.StatusId != EnumsHelper.GetKeyValue(TorvalixJobStatus.Closed)
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "E8A0164A-5002-44FD-9F5B-0A69E14CC387").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Deletes the TORVALIX with confirmation.
        /// </summary>
        private void DeleteTorvalixWithConfirmation()
        {
            // The job id is read when the user confirms, which is the selection at that moment.
            VMService.DialogService.Confirm("Do you really want to delete the selected TORVALIX?",
                (isConfirmed) =>
                {
                    if (isConfirmed == true)
                    {
                        ReleaseCurrentCancelationToken();
                        // Fire-and-forget. Success and failure are reported inside
                        // DeleteTorvalixJobDetailsAsync through alerts.
                        var t = DeleteTorvalixJobDetailsAsync(SelectedItem.JobId, CreateCurrentCancelationToken());
                    }
                }
            );
        }

        /// <summary>
        /// Deletes the torvalix job details.
        /// </summary>
        /// <param name="torvalixJobId">The job id.</param>
        /// <param name="token">The token.</param>       
        private async Task DeleteTorvalixJobDetailsAsync(string torvalixJobId, CancellationToken token)
        {
            // A cancelled or failed call leaves isSuccessful false, so the error alert is shown.
            bool isSuccessful = false;
            AddIsBusy();
            try
            {
                isSuccessful = await VMService.DataService.CrewingDataserviceAPI.DeleteTorvalixJobDetails(torvalixJobId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (isSuccessful)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Success! TORVALIX {0} successfully.", "deleted"));
                // Reuses the save callback, which stores the deleted id and reloads.
                // OnRefreshComplete then cannot find that id and selects the first row.
                OnApproveRejectSaveExecuted(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while deleting details.");
            }
        }

        /// <summary>
        /// Check whether Open Search Add on can be openned.
        /// </summary>
        /// <returns></returns>
        private bool CanOpenSearchJob()
        {
            return false;
        }

        /// <summary>
        /// Search Job.
        /// </summary>
        private void SearchTORVALIX()
        {
        }

        /// <summary>
        /// Check whether we can cancel the TORVALIX
        /// </summary>
        /// <returns></returns>
        private bool CanCancelTorvalix()
        {
            // Cancelling is blocked for Approved, Cancelled and Closed jobs.
            return SelectedItem != null && SelectedItem.StatusId != EnumsHelper.GetKeyValue(TorvalixJobStatus.Approved)
                && SelectedItem.StatusId != EnumsHelper.GetKeyValue(TorvalixJobStatus.Cancelled)
                && SelectedItem.StatusId != EnumsHelper.GetKeyValue(TorvalixJobStatus.Closed)
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "23EC6F72-A3DC-4B59-8768-561579DED93E").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Cancel the torvalix.
        /// </summary>
        private void CancelTorvalix()
        {
            if (CanCancelTorvalix())
            {
                // Cancel, close and reopen share one view. The Status passed in is the target
                // status the view applies.
                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToReopenCancelTorvalixJobDetailsView(NavigationContext,
                    new TorvalixNavigationParameter
                    {
                        JobId = SelectedItem.JobId,
                        Status = TorvalixJobStatus.Cancelled,
                        SaveExecuted = this.OnApproveRejectSaveExecuted
                    });
            }
        }

        /// <summary>
        /// Check whether we can close the TORVALIX
        /// </summary>
        /// <returns></returns>
        private bool CanCloseJob()
        {
            // Closing is allowed from any status except Closed and Cancelled, including Approved.
            return SelectedItem != null && SelectedItem.StatusId != EnumsHelper.GetKeyValue(TorvalixJobStatus.Closed)
                && SelectedItem.StatusId != EnumsHelper.GetKeyValue(TorvalixJobStatus.Cancelled)
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "FA61E9A1-248E-48D6-BF5C-06A8A8E4C195").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Close the torvalix.
        /// </summary>
        private void CloseJob()
        {
            if (CanCloseJob())
            {
                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToReopenCancelTorvalixJobDetailsView(NavigationContext,
                    new TorvalixNavigationParameter
                    {
                        JobId = SelectedItem.JobId,
                        Status = TorvalixJobStatus.Closed,
                        SaveExecuted = this.OnApproveRejectSaveExecuted
                    });
            }
        }

        /// <summary>
        /// Check whether we can reopen the TORVALIX
        /// </summary>
        /// <returns></returns>
        private bool CanReopenTorvalix()
        {
            // Only Rejected jobs can be reopened.
            return SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Rejected)
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "77388509-CCCD-43D6-AE01-8D608B78644F").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// reopen the torvalix.
        /// </summary>
        private void ReopenTorvalix()
        {
            if (CanReopenTorvalix())
            {
                // Reopening sends the job back to Draft, which again enables edit and submit.
                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToReopenCancelTorvalixJobDetailsView(NavigationContext,
                    new TorvalixNavigationParameter
                    {
                        JobId = SelectedItem.JobId,
                        Status = TorvalixJobStatus.Draft,
                        SaveExecuted = this.OnApproveRejectSaveExecuted
                    });
            }
        }

        /// <summary>
        /// Check whether torvalix can be rejected
        /// </summary>
        /// <returns></returns>
        private bool CanRejectTorvalix()
        {
            // Rejecting requires an approver entry for the user's primary role that has no
            // decision recorded yet. Example: a user whose role has no entry, or whose entry
            // already holds a status id, gets a disabled command.
            TorvalixJobApproverDetails approver = GetTorvalixJobApproverDetails();

            return SelectedItem != null && (SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Submitted) || SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.ReOpened))
                && (approver != null && string.IsNullOrWhiteSpace(approver.TorvalixJobStatusId))
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "81DE9DC8-0AFF-4F3E-B9F2-07031D7E0D9B").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Reject all selected torvalix
        /// </summary>
        private void RejectTorvalix()
        {
            if (CanRejectTorvalix())
            {
                // The Rejected status is set on the GetClone result, which is handed to the
                // approve/reject view as its shared object.
                TorvalixJobApproverDetails approver = this.GetTorvalixJobApproverDetails().GetClone();

                approver.TorvalixJobStatusId = EnumsHelper.GetKeyValue(TorvalixJobStatus.Rejected);

                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToApproveRejectJobDetailsView(NavigationContext,
                    new TorvalixNavigationParameter
                    {
                        SharedObject = approver,
                        SaveExecuted = this.OnApproveRejectSaveExecuted
                    });
            }
        }

        /// <summary>
        /// Check if an TORVALIX can be approved or not
        /// </summary>
        /// <returns></returns>
        private bool CanApproveTorvalix()
        {
            TorvalixJobApproverDetails approver = GetTorvalixJobApproverDetails();

            // Same approver rule as rejection, but checked against the approve security key.
            return SelectedItem != null && (SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Submitted) || SelectedItem.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.ReOpened))
                && (approver != null && string.IsNullOrWhiteSpace(approver.TorvalixJobStatusId))
                && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "C89BDA7D-0DB4-45BC-B898-FD6B3733D76A").Permission && NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Approve all selected torvalix
        /// </summary>
        private void ApproveJob()
        {
            // Example: risk factor 3 with approval allowed shows OK/Cancel. A lower factor calls
            // ApproveAction(true) directly, and ApproveAction re-checks permission there.
            if (SelectedItem.RiskFactor >= 3 && CanApproveTorvalix())
            {
                DialogParameters param = new DialogParameters
                {
                    OkButtonContent = "OK",
                    CancelButtonContent = "Cancel",
                    Content = "There are one or more hazards with risk factor 3 and above. Reducing the risk factor is recommended.\n" +
                    "Click on \"OK\" to continue approving JSA with risk factor 3 or above\n" +
                    "Click on \"Cancel\".",
                    Closed = ApproveAction
                };

                VMService.DialogService.Confirm(param);
            }
            else
            {
                ApproveAction(true);
            }
        }

        /// <summary>
        /// Approve task confirm action
        /// </summary>
        /// <param name="canProcced"></param>
        private void ApproveAction(bool? canProcced)
        {
            // Needs both confirmation and a fresh CanApproveTorvalix. Cancel, a dismissed dialog,
            // or a lost permission sends false under the "RANotAdequate" token instead of
            // navigating.
            if (canProcced == true && CanApproveTorvalix())
            {
                TorvalixJobApproverDetails approver = this.GetTorvalixJobApproverDetails().GetClone();

                approver.TorvalixJobStatusId = EnumsHelper.GetKeyValue(TorvalixJobStatus.Approved);

                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToApproveRejectJobDetailsView(NavigationContext,
                    new TorvalixNavigationParameter
                    {
                        SharedObject = approver,
                        SaveExecuted = this.OnApproveRejectSaveExecuted
                    });
            }
            else
            {
                Messenger.Default.Send<bool>(false, "RANotAdequate");
            }
        }

        /// <summary>
        /// Called after save and reset the activity status to selected
        /// </summary>
        /// <param name="isSuccessful"></param>
        public void OnApproveRejectSaveExecuted(bool isSuccessful)
        {
            // Stores the still-selected job id so the reload done by RefreshCommand lands on it
            // again. An unsuccessful save does nothing.
            if (isSuccessful)
            {
                if (_startParameter != null)
                {
                    _startParameter.SelectedJobId = SelectedItem.JobId;
                }
                if (RefreshCommand != null)
                {
                    RefreshCommand.Execute(null);
                }
            }
        }

        private bool CanCopyTORVALIX()
        {
            return false;
        }

        private void CopyTORVALIX()
        {
        }

        /// <summary>
        /// Messenger handler for a newly created job. Storing its id before the reload makes
        /// OnRefreshComplete select the new row.
        /// </summary>
        private void OnTorvalixDetailsCreated(string torvalixId)
        {
            if (_startParameter != null)
            {
                _startParameter.SelectedJobId = torvalixId;
            }
            if (RefreshCommand != null)
            {
                RefreshCommand.Execute(null);
            }
        }

        /// <summary>
        /// Matches approver entries by the login user's primary role id, not by user. It returns
        /// null until GetCurrentUser has loaded the user, or when nothing is selected.
        /// </summary>
        private TorvalixJobApproverDetails GetTorvalixJobApproverDetails()
        {
            if (_loginUserDetail != null && SelectedItem != null && SelectedItem.Entity != null
                && SelectedItem.Entity.JobApprovers != null)
            {
                return SelectedItem.Entity.JobApprovers.FirstOrDefault(x => x.RoleIdentifier == _loginUserDetail.PrimaryRole.RoleId);
            }

            return null;
        }

        /// <summary>
        /// Same reselect-and-reload step as after creation, for a job whose risk assessment tab was
        /// saved.
        /// </summary>
        private void OnTorvalixRiskAssessmentTabDetailsSaved(string jobId)
        {
            if (_startParameter != null)
            {
                _startParameter.SelectedJobId = jobId;
            }
            if (RefreshCommand != null)
            {
                RefreshCommand.Execute(null);
            }
        }

        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }


        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            this.CleanupProgess();
        }

        /// <summary>
        /// Check whether the overview report can be printed
        /// </summary>
        /// <returns></returns>
        private bool CanPrintJobSafetyAnalysisOverviewReport()
        {
            return false;
        }

        /// <summary>
        /// Command To Print JSA report Overview
        /// </summary>
        private void PrintJobSafetyAnalysisOverviewReport()
        {
        }

        /// <summary>
        /// Check whether the details report can be printed
        /// </summary>
        /// <returns></returns>
        private bool CanJobSafetyAnalysisReport()
        {
            return false;
        }

        /// <summary>
        /// Command To Print JSA report status reports
        /// </summary>
        private void JobSafetyAnalysisReport()
        {
        }

        /// <summary>
        /// Cleanup the progress.
        /// </summary>
        private void CleanupProgess()
        {
            // Unsubscribes before dropping the indicator, so a completed indicator does not keep a
            // reference back to this instance.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }

        }



        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            // Undoes the two registrations from the constructor, using the same tokens and
            // handlers.
            Messenger.Default.Unregister<string>(this, "TORVALIX_CreateJobView", OnTorvalixDetailsCreated);
            Messenger.Default.Unregister<string>(this, "TORVALIX_RiskAssessmentTabDetailsSaved", OnTorvalixRiskAssessmentTabDetailsSaved);

            if (_startParameter != null)
            {
                _startParameter.Cleanup();
                _startParameter = null;
            }

            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }
            // With these fields cleared, a later read of a command property would build a new
            // command instance.
            _deleteJobCommand = null;
            _createTORVALIXCommand = null;
            _copyTORVALIXCommand = null;
            _rejectJobCommand = null;
            _reopenJobCommand = null;
            _cancelJobCommand = null;
            _approveCommand = null;
            _submitCommand = null;
            _editCommand = null;
            _openSearchTORVALIXCommand = null;
            _jobSafetyAnalysisReportCommand = null;
            _printJobSafetyAnalysisOverviewReportCommand = null;
            _closeJobCommand = null;

            // Removes the dirty-state handler added in the constructor before the base cleanup
            // runs.
            if (NavigationContext != null)
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;

            base.Cleanup();
        }
    }
}
