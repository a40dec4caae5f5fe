/*
 * Runs a control-of-work dashboard. It lists vessels with per-status job counts, opens a detail
 * list under the clicked count, and sends the user on to work planning, HSE assessment, vessel
 * details or position views. Refresh builds a side filter once and hooks its apply action to
 * RefreshDetails. RefreshDetails swaps the cancellation token and starts the vessel listing and
 * the pending office approval count side by side. Each listed row calls back into GetSummaryData,
 * which clears every arrow, picks a list type from the clicked dashboard type and shows it through
 * DashboardDetails. The fields _vesselId, _previousVesId and IsFromOpenJobsSection carry the last
 * click's vessel, open state and section between these methods and the navigation commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Dashboard
{
    /// <summary>
    /// A navigation view model whose title and icon are fixed in its constructor. All setup waits
    /// until Refresh, so the filter, list and detail properties stay null until the first refresh.
    /// </summary>
    public class WorkPlanningDashboardViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Holds the vessel used by the detail requests and the authority lookup. Refresh sets it
        /// from the module service in vessel view, and every count click in GetSummaryData
        /// overwrites it with that row's vessel. Outside vessel view it stays null until the first
        /// click.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Holds the filter parameters handed to the side filter. After the filter exists, each
        /// Refresh replaces this with SideFilter.Filter, so the navigation parameter is only used
        /// on the first refresh.
        /// </summary>
        private PlannedMaintenanceStartParameter _startParameters;
        /// <summary>
        /// Cached result of GetWorkPlanningApprovalDetail. It is handed to the pending JSA and
        /// pending permit collections, which get null if a count is clicked before the lookup has
        /// finished.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Holds the token made by the latest RefreshDetails. GetVesselSentinelValue reads it here
        /// instead of taking it as an argument.
        /// </summary>
        private CancellationToken _refreshToken;

        /// <summary>
        /// Backing field for SelectedVessel. GetSummaryData and Cleanup write it directly, so those
        /// changes raise no property change.
        /// </summary>
        private UserMenuItem _selectedVessel;

        #endregion Private Variables

        #region ObservableProperties

        /// <summary>
        /// RefreshDetails sets this from the filter's menu item, which can be a fleet or
        /// responsibilities entry as well as a vessel. Refresh uses it as the default menu item
        /// when no start parameter was passed.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        private WorkPlanningDashboardVesselFilterViewModel _sideFilter;

        /// <summary>
        /// Owns the date range and menu selection. GetVesselListingAsync, FindSelectedItemType,
        /// GetFleetId and GetVesselId all read SideFilter.Filter, so Refresh must have built this
        /// first.
        /// </summary>
        public WorkPlanningDashboardVesselFilterViewModel SideFilter
        {
            get => _sideFilter;
            set => Set(() => SideFilter, ref _sideFilter, value);
        }

        private SpecialisedObservableCollection<WorkPlanningDashboardResponseViewModel> _dashboardVesselList;

        /// <summary>
        /// Replaced with a new collection on every listing load, empty when nothing comes back. The
        /// old rows and their arrow states are dropped with it.
        /// </summary>
        public SpecialisedObservableCollection<WorkPlanningDashboardResponseViewModel> DashboardVesselList
        {
            get => _dashboardVesselList;
            set => Set(() => DashboardVesselList, ref _dashboardVesselList, value);
        }

        private WorkPlanningDashboardResponseViewModel _selectedDashboardVesselDetail;

        /// <summary>
        /// The highlighted vessel row. SetSelectedDashboardVesselDetail writes the backing field
        /// and raises the change by hand. A collapse in GetSummaryData goes through the setter and
        /// sets it to null.
        /// </summary>
        public WorkPlanningDashboardResponseViewModel SelectedDashboardVesselDetail
        {
            get => _selectedDashboardVesselDetail;
            set => Set(() => SelectedDashboardVesselDetail, ref _selectedDashboardVesselDetail, value);
        }

        private string _selectedValue;

        /// <summary>
        /// Description of the clicked dashboard type, set together with SelectedValueCount from the
        /// clicked cell's ValueData.
        /// </summary>
        public string SelectedValue
        {
            get => _selectedValue;
            set => Set(() => SelectedValue, ref _selectedValue, value);
        }

        private int _selectedValueCount;

        public int SelectedValueCount
        {
            get => _selectedValueCount;
            set => Set(() => SelectedValueCount, ref _selectedValueCount, value);
        }

        /// <summary>
        /// Rebuilt by GetControlOfWorkDetails on each click that goes to the work planning list.
        /// NavigateToHseAssessment passes its ID as the parent when it exists.
        /// </summary>
        private WorkPlanningDetailViewModel _controlOfWorkList;

        public WorkPlanningDetailViewModel ControlOfWorkList
        {
            get => _controlOfWorkList;
            set => Set(() => ControlOfWorkList, ref _controlOfWorkList, value);
        }

        /// <summary>
        /// Built by the pending permit click, with the vessel request and the cached authority
        /// detail.
        /// </summary>
        private COWPendingPermitApprovalDetailCollection _cOWPendingPermitApprovalList;

        public COWPendingPermitApprovalDetailCollection COWPendingPermitApprovalList
        {
            get => _cOWPendingPermitApprovalList;
            set => Set(() => COWPendingPermitApprovalList, ref _cOWPendingPermitApprovalList, value);
        }

        /// <summary>
        /// Built by the pending JSA click, with the vessel request and the cached authority detail.
        /// </summary>
        private COWPendingJSAApprovalDetailCollection _cOWPendingJSAApprovalList;

        public COWPendingJSAApprovalDetailCollection COWPendingJSAApprovalList
        {
            get => _cOWPendingJSAApprovalList;
            set => Set(() => COWPendingJSAApprovalList, ref _cOWPendingJSAApprovalList, value);
        }
        /// <summary>
        /// Rebuilt for both the work stopped and the rejected clicks. A column flag set at
        /// construction marks which of the two it shows.
        /// </summary>
        private COWJobHistoryScrollCollectionViewModel _JobHistoryList;

        public COWJobHistoryScrollCollectionViewModel JobHistoryList
        {
            get => _JobHistoryList;
            set => Set(() => JobHistoryList, ref _JobHistoryList, value);
        }

        private object _dashboardDetails;

        /// <summary>
        /// Typed as object so that one property can hold whichever list the last click built: JSA,
        /// permit, job history or work planning.
        /// </summary>
        public object DashboardDetails
        {
            get => _dashboardDetails;
            set => Set(() => DashboardDetails, ref _dashboardDetails, value);
        }
        private bool _isFromOpenJobsSection;
        /// <summary>
        /// Set by GetControlOfWorkRequest and read later by NavigatefromDashboard when a row of the
        /// shown list is opened. Between the two it records which section the list came from.
        /// </summary>
        public bool IsFromOpenJobsSection
        {
            get { return _isFromOpenJobsSection; }
            set => Set(() => IsFromOpenJobsSection, ref _isFromOpenJobsSection, value);
        }
        private bool _isColumnVisible;

        /// <summary>
        /// Starts false, is set true on every count click and false again by the two approval
        /// branches of GetControlOfWorkRequest.
        /// </summary>
        public bool IsColumnVisible
        {
            get => _isColumnVisible;
            set => Set(() => IsColumnVisible, ref _isColumnVisible, value);
        }

        private int _pendingOfficeApprovalCount;

        /// <summary>
        /// Filled by GetCOWPendingOfficeApprovalCount. A cancelled call leaves the previous count
        /// in place.
        /// </summary>
        public int PendingOfficeApprovalCount
        {
            get { return _pendingOfficeApprovalCount; }
            set => Set(() => PendingOfficeApprovalCount, ref _pendingOfficeApprovalCount, value);
        }


        #endregion ObservableProperties

        #region Commands

        private RelayCommand _pendingOfficeApprovalCommand;
        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings get the same
        /// instance until Cleanup clears the field.
        /// </summary>
        public RelayCommand PendingOfficeApprovalCommand
        {
            get { return _pendingOfficeApprovalCommand ?? (_pendingOfficeApprovalCommand = new RelayCommand(PendingOfficeApproval)); }
        }

        private RelayCommand _refreshCommand;

        /// <summary>
        /// Runs the same reload as applying the side filter, without changing the filter.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData)); }
        }

        private RelayCommand<WorkPlanningDashboardResponseViewModel> _workPlanningCommand;

        /// <summary>
        /// Its CanExecute is CanNavigateWorkPlanning, which depends on the vessel list and the
        /// argument.
        /// </summary>
        public RelayCommand<WorkPlanningDashboardResponseViewModel> WorkPlanningCommand
        {
            get { return _workPlanningCommand ?? (_workPlanningCommand = new RelayCommand<WorkPlanningDashboardResponseViewModel>(NavigateWorkPlanning, CanNavigateWorkPlanning)); }
        }

        private RelayCommand<string> _vesselDetailsCommand;

        /// <summary>
        /// Takes a bare vessel id. NavigateVesselDetails ignores a blank one.
        /// </summary>
        public RelayCommand<string> VesselDetailsCommand
        {
            get { return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<string>(NavigateVesselDetails)); }
        }

        private RelayCommand<WorkPlanningDashboardResponseViewModel> _navigatePositionListCommand;

        /// <summary>
        /// Takes a dashboard row and passes its id and name on. A null row does nothing.
        /// </summary>
        public RelayCommand<WorkPlanningDashboardResponseViewModel> NavigatePositionListCommand
        {
            get { return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<WorkPlanningDashboardResponseViewModel>(NavigatePositionList)); }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _navigateToHseAssessmentCommand;

        /// <summary>
        /// Takes a detail list row. A null row does nothing.
        /// </summary>
        public RelayCommand<WorkPlannedDetailResponseViewModel> NavigateToHseAssessmentCommand
        {
            get { return _navigateToHseAssessmentCommand ?? (_navigateToHseAssessmentCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(NavigateToHseAssessment)); }
        }

        private RelayCommand<WorkPlannedDetailResponseViewModel> _navigateFromDashboardCommand;
        /// <summary>
        /// Its CanExecute always returns true, so it is enabled whatever row is passed.
        /// </summary>
        public RelayCommand<WorkPlannedDetailResponseViewModel> NavigatefromDashboardCommand
        {
            get { return _navigateFromDashboardCommand ?? (_navigateFromDashboardCommand = new RelayCommand<WorkPlannedDetailResponseViewModel>(NavigatefromDashboard, CanNavigatefromDashboard)); }
        }

        private RelayCommand<COWPendingPermitApprovalDetailResponseViewModel> _navigateToCOWPendingPermitLinksCommand;
        /// <summary>
        /// Picks the permit overload of NavigateToCOWPendingPermitLinks because of its parameter
        /// type.
        /// </summary>
        public RelayCommand<COWPendingPermitApprovalDetailResponseViewModel> NavigateToCOWPendingPermitLinksCommand
        {
            get { return _navigateToCOWPendingPermitLinksCommand ?? (_navigateToCOWPendingPermitLinksCommand = new RelayCommand<COWPendingPermitApprovalDetailResponseViewModel>(NavigateToCOWPendingPermitLinks)); }
        }

        private RelayCommand<COWPendingJsaApprovalDetailResponseViewModel> _navigateToCOWPendingJSALinksCommand;
        public RelayCommand<COWPendingJsaApprovalDetailResponseViewModel> NavigateToCOWPendingJSALinksCommand
        {
            // Overload resolution picks the JSA overload of NavigateToCOWPendingPermitLinks from
            // the command's parameter type.
            get { return _navigateToCOWPendingJSALinksCommand ?? (_navigateToCOWPendingJSALinksCommand = new RelayCommand<COWPendingJsaApprovalDetailResponseViewModel>(NavigateToCOWPendingPermitLinks)); }
        }

        #endregion Commands

        /// <summary>
        /// Vessel whose list is open. It is set when a click loads a list, cleared when a click
        /// collapses it, and matched by SetSelectedDashboardVesselDetail to highlight a row.
        /// </summary>
        private string _previousVesId = null;
        /// <summary>
        /// Both title arguments get the same text. No data is loaded here.
        /// </summary>
        public WorkPlanningDashboardViewModel() : base("Control of Work Overview", "Control of Work Overview", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
        }

        #region Overrides

        /// <summary>
        /// Runs on navigation to the view. It builds or reuses the side filter and hands it the
        /// parameters, but does not start the data loads itself. Those run through RefreshDetails,
        /// reached by the filter's apply action or RefreshCommand.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // A parameter that is not a PlannedMaintenanceStartParameter becomes null here, and a
            // default is built below.
            _startParameters = parameter as PlannedMaintenanceStartParameter;

            // In vessel view the vessel from the module service is pinned as the selection before
            // the filter is built.
            if (IsVesselView)
            {
                // A missing module vessel, or a blank id, leaves _vesselId and SelectedVessel as
                // they were.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    SelectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                }
            }

            // The side filter is built only once. Later refreshes reuse its current Filter, so
            // user changes in the filter survive navigation back to this view.
            if (SideFilter == null)
            {
                if (_startParameters == null)
                {
                    // Used only when no vessel was pinned above. Otherwise the pinned vessel
                    // becomes the menu item.
                    var menuItem = new UserMenuItem() { DisplayText = Constant.ResponsibilitiesMenuItem, UserMenuItemType = UserMenuItemType.WorkPlanning };

                    // The default range is today only, from midnight to midnight. The menu item is
                    // the pinned vessel if there is one, otherwise the responsibilities entry.
                    _startParameters = new PlannedMaintenanceStartParameter()
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                        MenuItem = SelectedVessel ?? menuItem
                    };
                }

                // The filter is built from the navigation context and the parameters, either the
                // passed ones or the default.
                SideFilter = new WorkPlanningDashboardVesselFilterViewModel(NavigationContext, _startParameters);
                // Applying the side filter reloads the vessel list and the office approval count.
                SideFilter.ApplyFilterAction += new Action(RefreshDetails);
                // The handler is attached before Initialise, so an apply raised during
                // initialisation is not missed.
                SideFilter.Initialise();

            }
            else
            {
                // The filter's own state wins over the navigation parameter on every refresh after
                // the first.
                _startParameters = SideFilter.Filter;
            }

            // Runs on both paths, so the filter receives the parameters on the first refresh and
            // on every later one.
            SideFilter.Refresh(_startParameters);
        }

        private bool CanNavigatefromDashboard(WorkPlannedDetailResponseViewModel selectedItem)
        {
            return true;
        }

        /// <summary>
        /// Opens the work planning view for one row of the detail list. The row's vessel, job
        /// number, work order and status are read directly, so the row must not be null.
        /// </summary>
        private void NavigatefromDashboard(WorkPlannedDetailResponseViewModel selectedItem)
        {

            // Stays null for rows outside the open-jobs section, where the row's own status is
            // sent instead.
            List<string> ColumnVisibilityIssue = null;
            // Rows opened from an open-jobs list keep the full open-status set and the row's risk
            // factor. Any other row narrows the next view to its own status.
            if (IsFromOpenJobsSection)
            {
                ColumnVisibilityIssue = new List<string>(){
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.Pending),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.Approved),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.Active),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.ExpiredNotClosed),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.HSEPending)
                };
            }

            var start = DateTime.Now;
            // The range is the current calendar month. Any day in a 31-day month gives the 1st to
            // the 31st.
            var startDate = new DateTime(start.Year, start.Month, 1);
            // For a February in a leap year, the 1st plus one month is the 1st of March, and minus
            // one day gives the 29th.
            var endDate = startDate.AddMonths(1).AddDays(-1);

            // Always passes the row's vessel and job number. Risk factors are sent only for
            // open-jobs rows, and the three show flags are always on.
            var messageData = new PlannedMaintenanceStartParameter()
            {
                StartDate = startDate,
                EndDate = endDate,
                MenuItem = new UserMenuItem() { Identifier = selectedItem.VesselId, UserMenuItemType = UserMenuItemType.Vessel },
                StatusIds = IsFromOpenJobsSection ? ColumnVisibilityIssue : new List<string>() { selectedItem.StatusId },
                ShowDue =true ,
                ShowCurrentMonthOverdue = true,
                ShowPreviousMonthsOverdue =true,
                PpwId = selectedItem.PpwId,
                RiskFactorIds = IsFromOpenJobsSection ? new List<string>() { selectedItem.MlaIdRiskFactor } : null,
                WorkPlanningJobNumber = selectedItem.JobNumber,
                WorkOrderId = selectedItem.SourceId,
            };
                       

            // Only the parameter object is sent. Nothing on this view model is changed by the
            // navigation.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningStartView(messageData);
        }

        /// <summary>
        /// Opens work planning for a pending permit row over the current month. Unlike
        /// NavigatefromDashboard, it sends no status, risk factor or work order, only the vessel,
        /// job number and the PpwId value.
        /// </summary>
        private void NavigateToCOWPendingPermitLinks(COWPendingPermitApprovalDetailResponseViewModel selectedItem)
        {
            var start = DateTime.Now;
            var startDate = new DateTime(start.Year, start.Month, 1);
            var endDate = startDate.AddMonths(1).AddDays(-1);

            var messageData = new PlannedMaintenanceStartParameter()
            {
                StartDate = startDate,
                EndDate = endDate,
                MenuItem = new UserMenuItem() { Identifier = selectedItem.VesselId, UserMenuItemType = UserMenuItemType.Vessel },
                ShowDue = true,
                ShowCurrentMonthOverdue = true,
                ShowPreviousMonthsOverdue = true,
                PpwId = selectedItem.PpwId,
                WorkPlanningJobNumber = selectedItem.JobNumber,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningStartView(messageData);
        }

        /// <summary>
        /// The JSA overload builds the same parameter from a JSA row.
        /// NavigateToCOWPendingJSALinksCommand binds to it by parameter type.
        /// </summary>
        private void NavigateToCOWPendingPermitLinks(COWPendingJsaApprovalDetailResponseViewModel selectedItem)
        {
            var start = DateTime.Now;
            var startDate = new DateTime(start.Year, start.Month, 1);
            var endDate = startDate.AddMonths(1).AddDays(-1);

            var messageData = new PlannedMaintenanceStartParameter()
            {
                StartDate = startDate,
                EndDate = endDate,
                MenuItem = new UserMenuItem() { Identifier = selectedItem.VesselId, UserMenuItemType = UserMenuItemType.Vessel },
                ShowDue = true,
                ShowCurrentMonthOverdue = true,
                ShowPreviousMonthsOverdue = true,
                PpwId = selectedItem.PpwId,
                WorkPlanningJobNumber = selectedItem.JobNumber,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningStartView(messageData);
        }

        /// <summary>
        /// Target of RefreshCommand, and the same reload as the filter's apply action.
        /// </summary>
        private void RefreshData()
        {
            RefreshDetails();
        }

        /// <summary>
        /// Loads the current user's work planning authority for _vesselId and caches it on this
        /// instance. GetVesselListingAsync calls it after each non-empty listing.
        /// </summary>
        private async Task GetWorkPlanningApprovalDetail(CancellationToken token)
        {
            // The user's authority detail is fetched once per instance, for whichever vessel id is
            // current at the first successful load. Later vessels reuse it.
            if (_userAuthorityDetail != null)
            {
                return;
            }

            // The busy count is raised here and lowered in finally, so it stays balanced on
            // success, cancellation or any other error.
            AddIsBusy();

            try
            {
                // With no vessel id the detail stays null, so a later call tries again.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                   // A cancelled call leaves the field null, so the next listing load tries again.
                   _userAuthorityDetail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningCurrentUserDetails(_vesselId, token);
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

        /// <summary>
        /// Sends the job's schedule task, component, system area, work order and vessel ids to the
        /// HSE assessment view.
        /// </summary>
        private void NavigateToHseAssessment(WorkPlannedDetailResponseViewModel selectedJob)
        {
            if (selectedJob != null)
            {
                // ParentId uses the work planning list's ID once a list has been built, and this
                // view model's ID before that.
                PMSNavigationParameter navigationItem = new PMSNavigationParameter()
                {
                    ScheduleTaskId = selectedJob.PstId,
                    VesselId = selectedJob.VesselId,
                    ComponentId = selectedJob.PtrId,
                    SystemAreaId = selectedJob.PgrId,
                    WorkOrderId = selectedJob.SourceId,
                    ParentId = ControlOfWorkList != null ? ControlOfWorkList.ID : ID,
                };

                // Unlike the work planning navigations, this one also passes the navigation
                // context.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, navigationItem);
            }
        }

        /// <summary>
        /// Reload entry point for both the filter's apply action and RefreshCommand. It returns at
        /// once and the loads finish later.
        /// </summary>
        private void RefreshDetails()
        {
            if (SideFilter != null)
            {
                // The vessel picker is closed and the selection is copied from the filter before
                // the reload starts.
                SideFilter.IsVesselsOpen = false;

                if (SideFilter.Filter != null)
                {
                    // A null filter leaves SelectedVessel unchanged.
                    SelectedVessel = SideFilter.Filter.MenuItem;
                }
            }

            // Any load still running from an earlier refresh is replaced by a new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The same token is given to both loads and kept for the sentinel call, so one later
            // refresh cancels all three.
            _refreshToken = token;

            // The two loads run side by side. The combined task is not awaited, so errors other
            // than cancellation are not observed here.
            Task task = Task.WhenAll(
                               GetVesselListingAsync(token),
                               GetCOWPendingOfficeApprovalCount(token)
                                );
        }

        /// <summary>
        /// Loads the dashboard rows for the filter's date range and menu selection.
        /// SideFilter.Filter is read without a null check, so RefreshDetails must run only after
        /// Refresh has built the filter.
        /// </summary>
        private async Task GetVesselListingAsync(CancellationToken token)
        {
            // Stays null on cancellation, which leads to the empty-list branch below.
            IList<WorkPlanningDashboardResponse> details = null;

            AddIsBusy();

            try
            {
                // The menu type, fleet id and vessel id all come from the current filter
                // selection, and in vessel view the vessel id comes from the module service.
                var request = new WorkPlanningDashboardRequest()
                {
                    StartDate = SideFilter.Filter.StartDate,
                    EndDate = SideFilter.Filter.EndDate,
                    MenuType = GetVesselMenuType(),
                    Identifier = GetFleetId(),
                    VesselId = GetVesselId(),
                    VesselRatings = GetVesselRatings()
                };

                details = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDashboardDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled result still replaces the list with an empty collection, so
            // stale vessels are never shown.
            if (details != null && details.Any())
            {
                // Every row gets GetSummaryData as its action, so a count clicked on any row comes
                // back to this view model.
                DashboardVesselList = new SpecialisedObservableCollection<WorkPlanningDashboardResponseViewModel>(NavigationContext, details.Select(x => new WorkPlanningDashboardResponseViewModel(x, NavigationContext) { ActionCommandMethod = GetSummaryData }));

                // Sentinel scores are loaded only after the list exists, because the scores are
                // matched onto its rows.
                await GetVesselSentinelValue(DashboardVesselList.Select(x => x.VesselId).ToList());

                // The authority lookup runs after the listing. Outside vessel view, _vesselId is
                // empty until the first click, so the lookup takes effect on the first listing
                // after a click.
                await GetWorkPlanningApprovalDetail(token);
            }
            else
            {
                // The empty collection keeps the list non-null, which HandleVisibility and
                // CanNavigateWorkPlanning rely on.
                DashboardVesselList = new SpecialisedObservableCollection<WorkPlanningDashboardResponseViewModel>(NavigationContext);
            }
        }
      
        /// <summary>
        /// Handles a click on one count cell of a vessel row. details carries the vessel id and
        /// name in ParametersData, the dashboard Type, the shown count in ValueData and the cell's
        /// ArrowFlag.
        /// </summary>
        private void GetSummaryData(LandingPageDetails details)
        {
            // The vessel id is read from details before the null check below, so details and its
            // "VesselId" entry must be present when this callback runs.
            _vesselId = details.ParametersData["VesselId"].ToString();
            // This is reset to true on every click. Only the office and area authority approval
            // branches in GetControlOfWorkRequest turn it off again.
            IsColumnVisible = true;
            if (details != null)
            {
                // This writes the backing field, so no property change is raised and bindings on
                // SelectedVessel are not refreshed by this click.
                _selectedVessel = new UserMenuItem() { DisplayText = Convert.ToString(details.ParametersData["VesselName"]), Identifier = Convert.ToString(details.ParametersData["VesselId"]), UserMenuItemType = UserMenuItemType.Vessel };

                // A second click on a count of the vessel already shown, while its arrow is up,
                // collapses the detail panel instead of reloading it. A click on another vessel,
                // or on a cell whose arrow is down, always loads that cell's list.
                if (_vesselId != _previousVesId || !details.ArrowFlag)
                {
                    // Recorded before loading, so SetSelectedDashboardVesselDetail highlights this
                    // vessel.
                    _previousVesId = _vesselId;
                    // With a null Type the vessel is recorded but nothing loads, and the arrows
                    // stay as they were.
                    if (details.Type != null)
                    {
                        // Pending JSA, pending permit, work stopped and rejected each use their
                        // own list type. Every other dashboard type goes through
                        // GetControlOfWorkDetails.
                        if (details.Type.Equals(ControlOfWorkDashboardType.PendingJsaApproval))
                        {
                            HandleVisibility(null);
                            // The arrow goes up on the clicked cell only after HandleVisibility
                            // has cleared every arrow on every vessel.
                            details.ArrowFlag = true;
                            // The clicked count becomes the detail header, for example a cell
                            // showing 4 gives SelectedValueCount 4.
                            SelectedValue = ControlOfWorkDashboardType.PendingJsaApproval.GetDescription();
                            SelectedValueCount = details.ValueData;

                            // The JSA request carries only the vessel id, with no date range.
                            var request = new COWPendingJsaApprovalDetailRequest()
                            {
                                VesselId = _vesselId,
                            };

                            // The request was just created, so this branch always runs.
                            if (request != null)
                            {
                                // The cached authority detail is passed as it stands and can still
                                // be null here.
                                COWPendingJSAApprovalList = new COWPendingJSAApprovalDetailCollection(NavigationContext, request, _userAuthorityDetail);
                                DashboardDetails = COWPendingJSAApprovalList;
                                SetSelectedDashboardVesselDetail();
                            }
                        }
                        else if (details.Type.Equals(ControlOfWorkDashboardType.PendingEpermitApproval))
                        {
                            // Same steps as the JSA branch, with the permit request and
                            // collection.
                            HandleVisibility(null);
                            details.ArrowFlag = true;
                            SelectedValue = ControlOfWorkDashboardType.PendingEpermitApproval.GetDescription();
                            SelectedValueCount = details.ValueData;

                            var request = new COWPendingPermitApprovalDetailRequest()
                            {
                                VesselId = _vesselId,
                            };

                            if (request != null)
                            {
                                // The permit collection also receives the cached authority detail,
                                // which may be null.
                                COWPendingPermitApprovalList = new COWPendingPermitApprovalDetailCollection(NavigationContext, request, _userAuthorityDetail);
                                DashboardDetails = COWPendingPermitApprovalList;
                                SetSelectedDashboardVesselDetail();
                            }
                        }
                        else if (details.Type.Equals(ControlOfWorkDashboardType.WorkStopped))
                        {
                            // Work stopped and rejected both use the job history list rather than
                            // the work planning list.
                            HandleVisibility(null);
                            details.ArrowFlag = true;
                            SelectedValue = ControlOfWorkDashboardType.WorkStopped.GetDescription();
                            SelectedValueCount = details.ValueData;

                            // The range runs from three months before today at midnight to
                            // 23:59:59 today. On the 31st of a month whose third-previous month
                            // has 30 days, AddMonths clamps the start to the 30th.
                            var request = new COWJobHistoryDetailRequest()
                            {
                                FromDate = DateTime.Today.AddMonths(-3).Date,
                                ToDate = DateTime.Now.AddDays(1).Date.AddSeconds(-1),
                                VesselId = _vesselId,
                                StatusIds = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork)}

                            };

                            if (request != null)
                            {
                                // The column flag is set at construction, before the request and
                                // Refresh, so the first load already shows the work stopped
                                // column.
                                JobHistoryList = new COWJobHistoryScrollCollectionViewModel(NavigationContext, _vesselId)
                                {
                                    IsWorkStoppedColumnVisible = true
                                };
                                // The request must be handed over before Refresh, which loads the
                                // rows.
                                JobHistoryList.GetRequest(request);
                                JobHistoryList.Refresh();
                                DashboardDetails = JobHistoryList;
                                SetSelectedDashboardVesselDetail();
                            }
                        }
                        else if (details.Type.Equals(ControlOfWorkDashboardType.Rejected))
                        {
                            // Same steps as work stopped, with the Rejected status and the
                            // rejected column.
                            HandleVisibility(null);
                            details.ArrowFlag = true;
                            SelectedValue = ControlOfWorkDashboardType.Rejected.GetDescription();
                            SelectedValueCount = details.ValueData;

                            var request = new COWJobHistoryDetailRequest()
                            {
                                FromDate = DateTime.Today.AddMonths(-3).Date,
                                ToDate = DateTime.Now.AddDays(1).Date.AddSeconds(-1),
                                VesselId = _vesselId,
                                StatusIds = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected) }
                            };

                            if (request != null)
                            {
                                // A new history list replaces the one built by an earlier work
                                // stopped or rejected click.
                                JobHistoryList = new COWJobHistoryScrollCollectionViewModel(NavigationContext, _vesselId)
                                {
                                    IsRejectedColumnVisible = true
                                };
                                JobHistoryList.GetRequest(request);
                                JobHistoryList.Refresh();
                                DashboardDetails = JobHistoryList;
                                SetSelectedDashboardVesselDetail();
                            }
                        }
                        else
                        {
                            // Here the arrow and header are set inside GetControlOfWorkRequest
                            // rather than in this method.
                            GetControlOfWorkDetails(details);
                        }                        
                    }
                }
                else
                {
                    // Clearing _previousVesId means the next click on any cell, this vessel
                    // included, loads again.
                    SelectedDashboardVesselDetail = null;                    
                    _previousVesId = null;
                    // Only the clicked cell's arrow is lowered. The detail list objects and
                    // DashboardDetails stay as they were.
                    details.ArrowFlag = false;
                }
            }
        }


        /// <summary>
        /// Handle arrow visibility
        /// </summary>
        private void HandleVisibility(string id)
        {
            // A snapshot is iterated, so a change to the list during the loop cannot break the
            // enumeration. The id argument is not read.
            foreach (var item in DashboardVesselList.ToList())
            {
                // Twelve count cells are cleared on each row, and a null cell is skipped.
                // DashboardVesselList must not be null here, because ToList is called on it.
                if (item.OpenJobsLowRisk != null)
                {
                    item.OpenJobsLowRisk.ArrowFlag = false;
                }

                if (item.OpenJobsMediumRisk != null)
                {
                    item.OpenJobsMediumRisk.ArrowFlag = false;
                }

                if (item.OpenJobsHighRisk != null)
                {
                    item.OpenJobsHighRisk.ArrowFlag = false;
                }

                if (item.PendingAreaAuthorityApproval != null)
                {
                    item.PendingAreaAuthorityApproval.ArrowFlag = false;
                }

                if (item.PendingOfficeApproval != null)
                {
                    item.PendingOfficeApproval.ArrowFlag = false;
                }

                if (item.PendingClosure != null)
                {
                    item.PendingClosure.ArrowFlag = false;
                }

                if (item.PendingEpermitApproval != null)
                {
                    item.PendingEpermitApproval.ArrowFlag = false;
                }

                if (item.ReviewPending != null)
                {
                    item.ReviewPending.ArrowFlag = false;
                }

                if (item.HsePending != null)
                {
                    item.HsePending.ArrowFlag = false;
                }

                if (item.WorkStopped != null)
                {
                    item.WorkStopped.ArrowFlag = false;
                }

                if (item.Rejected != null)
                {
                    item.Rejected.ArrowFlag = false;
                }                

                if (item.PendingToolboxTalk != null)
                {
                    item.PendingToolboxTalk.ArrowFlag = false;
                }
            }
        }

        /// <summary>
        /// Set IsSelected
        /// </summary>
        private void SetSelectedDashboardVesselDetail()
        {
            // Does nothing when the list is null or empty, so the old highlight reference stays.
            if (DashboardVesselList != null && DashboardVesselList.Any())
            {
                // All rows are cleared first so that at most one vessel is highlighted. If
                // _previousVesId is no longer in the list, nothing stays selected and
                // SelectedDashboardVesselDetail keeps its old value.
                DashboardVesselList.ToList().ForEach(x => x.IsSelected = false);

                if (!string.IsNullOrWhiteSpace(_previousVesId))
                {
                    // Takes the first row with a matching vessel id.
                    var vessel = DashboardVesselList.Where(x => x.VesselId == _previousVesId).FirstOrDefault();

                    if (vessel != null)
                    {
                        vessel.IsSelected = true;
                        // The backing field is set and the change is raised by hand. This avoids
                        // Set's equality check, so the view is notified even when the same row is
                        // chosen again.
                        _selectedDashboardVesselDetail = vessel;
                        RaisePropertyChanged(() => SelectedDashboardVesselDetail);
                    }
                }
                else
                {
                    // The change is raised by hand here too, so the view drops the highlight.
                    _selectedDashboardVesselDetail = null;
                    RaisePropertyChanged(() => SelectedDashboardVesselDetail);
                }
            }
        }

        /// <summary>
        /// Builds the work planning list for every dashboard type that has no list of its own in
        /// GetSummaryData.
        /// </summary>
        private void GetControlOfWorkDetails(LandingPageDetails details)
        {
            HandleVisibility(null);

            // A null request, for a type matched by no branch, leaves the previous list and
            // DashboardDetails in place. The arrows have already been cleared.
            var request = GetControlOfWorkRequest(details);

            if (request != null)
            {
                // A new list is built for each click and bound to the vessel id that
                // GetSummaryData has just set.
                ControlOfWorkList = new WorkPlanningDetailViewModel(NavigationContext, _vesselId, false);
                ControlOfWorkList.GetRequest(request);
                // GetRequest must come before Refresh, so the list loads with this click's
                // request.
                ControlOfWorkList.Refresh();
                DashboardDetails = ControlOfWorkList;
                SetSelectedDashboardVesselDetail();
            }
        }

        /// <summary>
        /// Maps a dashboard type to a work planning request over the current month for _vesselId.
        /// As side effects it raises the clicked arrow and sets the header fields. The first
        /// matching branch returns.
        /// </summary>
        private WorkPlanningRequest GetControlOfWorkRequest(LandingPageDetails details)
        {
            // The flag is reset before the type is matched, so only the three open-jobs branches
            // leave it true. NavigatefromDashboard reads it later to rebuild the same filter.
            IsFromOpenJobsSection = false;

            if (details != null && details.Type != null)
            {
                var start = DateTime.Now;
                // The range is the whole current calendar month. For any day in a 30-day month it
                // is the 1st to the 30th, both at midnight.
                var startDate = new DateTime(start.Year, start.Month, 1);
                var endDate = startDate.AddMonths(1).AddDays(-1);

                // valueData is used only by the open-jobs branches and the two approval branches.
                // The single-status branches set their own status list.
                List<string> valueData = null;

                // Type is compared with Equals against each enumeration value, so a type that
                // matches no value falls through to the null return.
                if (details.Type.Equals(ControlOfWorkDashboardType.PendingOfficeApproval))
                {
                    // The office approval count is listed by the Recalled status key. Area
                    // authority approval is listed by the Planned status key.
                    valueData = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.Recalled) };
                }
                else if (details.Type.Equals(ControlOfWorkDashboardType.PendingAreAuthorityApproval))
                {
                    valueData = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned) };
                }
                else
                {
                    // This open-jobs status set must match the one in NavigatefromDashboard.
                    // Otherwise the work planning view opened from a row would show a different
                    // set than the dashboard list.
                    valueData = new List<string>
                    {
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.Pending),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.Approved),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.Active),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.ExpiredNotClosed),
                    EnumsHelper.GetKeyValue(WorkPlanningStatus.HSEPending)
                    };
                }

                // Work in progress and work started both ask for the WorkStarted status key. Every
                // branch passes Criticality -1 and turns on all three show flags.
                if (details.Type.Equals(ControlOfWorkDashboardType.WorkInProgress))
                {
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.WorkInProgress.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted) },
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true
                    };
                }

                // The Pending dashboard type asks for the Active status key, not the Pending one.
                if (details.Type.Equals(ControlOfWorkDashboardType.Pending))
                {
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.Pending.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.Active) },
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true
                    };
                }

                // Same request as work in progress, with its own header text.
                if (details.Type.Equals(ControlOfWorkDashboardType.WorkStarted))
                {
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.WorkStarted.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted) },
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true
                    };
                }

                // Single status: StopWork.
                if (details.Type.Equals(ControlOfWorkDashboardType.WorkStopped))
                {
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.WorkStopped.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork) },
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true
                    };
                }

                // The Incomplete type asks for the ExpiredNotClosed status key.
                if (details.Type.Equals(ControlOfWorkDashboardType.Incomplete))
                {
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.Incomplete.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = new List<string>() { EnumsHelper.GetKeyValue(WorkPlanningStatus.ExpiredNotClosed) },
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true
                    };
                }

                // The three open-jobs branches differ only in risk factor and header. Each sends
                // the shared open-status list and sets IsFromOpenJobsSection.
                if (details.Type.Equals(ControlOfWorkDashboardType.OpenJobsLowRisk))
                {
                    IsFromOpenJobsSection = true;
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.OpenJobsLowRisk.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = valueData,
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true,
                        RiskFactorIds = new List<string>() { EnumsHelper.GetKeyValue(COWRiskFactor.Low) }
                    };
                }

                // Medium risk factor, same open-status list.
                if (details.Type.Equals(ControlOfWorkDashboardType.OpenJobsMediumRisk))
                {
                    IsFromOpenJobsSection = true;
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.OpenJobsMediumRisk.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = valueData,
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true,
                        RiskFactorIds = new List<string>() { EnumsHelper.GetKeyValue(COWRiskFactor.Medium) }
                    };
                }

                // High risk factor, same open-status list.
                if (details.Type.Equals(ControlOfWorkDashboardType.OpenJobsHighRisk))
                {
                    IsFromOpenJobsSection = true;
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.OpenJobsHighRisk.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = valueData,
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true,
                        RiskFactorIds = new List<string>() { EnumsHelper.GetKeyValue(COWRiskFactor.High) }
                    };
                }

                // Office approval sends the Recalled key and no risk factor, and hides the extra
                // column.
                if (details.Type.Equals(ControlOfWorkDashboardType.PendingOfficeApproval))
                {
                    // The approval lists hide a column that every other list shows.
                    IsColumnVisible = false;
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.PendingOfficeApproval.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = valueData,
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true
                    };
                }

                // Area authority approval sends the Planned key and also hides the column.
                if (details.Type.Equals(ControlOfWorkDashboardType.PendingAreAuthorityApproval))
                {
                    IsColumnVisible = false;
                    details.ArrowFlag = true;
                    SelectedValue = ControlOfWorkDashboardType.PendingAreAuthorityApproval.GetDescription();
                    SelectedValueCount = details.ValueData;

                    return new WorkPlanningRequest()
                    {
                        StartDate = startDate,
                        EndDate = endDate,
                        VesselId = _vesselId,
                        StatusIds = valueData,
                        Criticality = -1,
                        ShowDue = true,
                        ShowCurrentMonthOverdue = true,
                        ShowPreviousMonthsOverdue = true
                    };
                }
            }

            // This is reached when details or its Type is null, or the type matches no branch.
            return null;
        }

        /// <summary>
        /// Turns the selected menu level into the string menu type that the listing request, the
        /// approval count request and the office approval navigation all send.
        /// </summary>
        private string GetVesselMenuType()
        {
            var selectedItemType = FindSelectedItemType();
            var result = SharedFunctions.GetSelectedUserMenuType(selectedItemType);

            return result;
        }
        /// <summary>
        /// SideFilter.Filter is read without a null check, so only SideFilter itself may be null
        /// here.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            // The menu type is found in this order: a vessel or work planning menu item directly,
            // then a selected top-level entry, then a top-level entry with a selected child, then
            // one with a selected grandchild. In every case the top-level entry's type is
            // returned.
            if (SideFilter != null && SideFilter.Filter.MenuItem != null)
            {
                if (SideFilter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel || SideFilter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.WorkPlanning)
                {
                    return SideFilter.Filter.MenuItem.UserMenuItemType;
                }
                else if (SideFilter.Vessels.Any(x => x.IsSelected))
                {

                    // When more than one top-level entry is selected, the first in list order
                    // decides.
                    return SideFilter.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
                else
                {
                    // A selected child makes its parent's type the result, and parents are checked
                    // in list order.
                    foreach (var item in SideFilter.Vessels)
                    {
                        if (item.Items.Any(x => x.IsSelected))
                        {
                            return item.Entity.UserMenuItemType;
                        }
                    }

                    // Reached only when no top-level entry and no child is selected. It searches
                    // one level deeper.
                    foreach (var item in SideFilter.Vessels)
                    {
                        foreach (var itemLvl2 in item.Items)
                        {
                            if (itemLvl2.Items.Any(x => x.IsSelected))
                            {
                                return item.Entity.UserMenuItemType;
                            }
                        }                        
                    }
                    
                }
            }

            // Unknown is returned when there is no filter, no menu item, or nothing is selected.
            return UserMenuItemType.Unknown;
        }

        /// <summary>
        /// For example a fleet menu item returns its Identifier here, while GetVesselId returns
        /// null for it outside vessel view.
        /// </summary>
        private string GetFleetId()
        {
            // Any non-vessel menu item is sent as the fleet identifier. A vessel goes through
            // GetVesselId instead, so at most one of the two is set.
            if (SideFilter != null && SideFilter.Filter.MenuItem != null && SideFilter.Filter.MenuItem.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return SideFilter.Filter.MenuItem.Identifier;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Outside vessel view, only a vessel menu item yields an id. Fleet and responsibilities
        /// items give null.
        /// </summary>
        private string GetVesselId()
        {
            if (IsVesselView)
            {
                // In vessel view, VesselDetails is read without a null check.
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else
            {
                if (SideFilter != null && SideFilter.Filter.MenuItem != null && SideFilter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    return SideFilter.Filter.MenuItem.Identifier;
                }
                else
                {
                    return null;
                }
            }
        }
        private List<string> GetVesselRatings()
        {
            // All three ratings are always requested, so the dashboard never filters by rating.
            return new List<string> { EnumsHelper.GetKeyValue(VesselRating.Green), EnumsHelper.GetKeyValue(VesselRating.Yellow), EnumsHelper.GetKeyValue(VesselRating.Red) };
        }

        private bool CanNavigateWorkPlanning(WorkPlanningDashboardResponseViewModel item)
        {
            // The command is enabled whenever the list has rows or an item is passed. It is
            // disabled only when the list is empty or null and no item is given.
            return (!(DashboardVesselList == null || !DashboardVesselList.Any()) || item != null);
        }

        /// <summary>
        /// Opens the work planning view for one dashboard vessel.
        /// </summary>
        private void NavigateWorkPlanning(WorkPlanningDashboardResponseViewModel selectedVessel)
        {
            // A null vessel gives a null MenuItem in the navigation parameter.
            var selectedMenuItem = GetSelectedVesselMenuItem(selectedVessel);

            var start = DateTime.Now;
            // The range is a rolling seven days starting now, with the current time of day kept on
            // both ends.
            var end = start.AddDays(6);

            // Only the dates, the menu item and the three show flags are set. No status, risk, job
            // or work order values are passed.
            var messageData = new PlannedMaintenanceStartParameter()
            {
                StartDate = start,
                EndDate = end,
                MenuItem = selectedMenuItem,
                ShowDue = true,
                ShowPreviousMonthsOverdue = true,
                ShowCurrentMonthOverdue = true,              
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningStartView(messageData);
        }

        /// <summary>
        /// Wraps a dashboard row as a vessel menu item with its name and id.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem(WorkPlanningDashboardResponseViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                return new UserMenuItem() { DisplayText = selectedVessel.VesselName, Identifier = selectedVessel.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            }

            return null;
        }

        /// <summary>
        /// Null, empty or whitespace ids are ignored.
        /// </summary>
        private void NavigateVesselDetails(string vesselId)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId);
            }
        }

        /// <summary>
        /// Passes the row's vessel id and name. A null row does nothing.
        /// </summary>
        private void NavigatePositionList(WorkPlanningDashboardResponseViewModel vesselMaintenance)
        {
            if (vesselMaintenance != null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(vesselMaintenance.VesselId, vesselMaintenance.VesselName);
            }
        }

        /// <summary>
        /// Adds sentinel scores to the rows already listed. GetVesselListingAsync awaits it before
        /// the authority lookup.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            // Sentinel scores are not loaded in single-vessel view.
            if (IsVesselView)
            {
                return;
            }

            AddIsBusy();

            // The sentinel call shares the token created in RefreshDetails.
            var cancellationToken = _refreshToken;

            List<VesselSentinelScoreResponse> vesselSentinelValues = null;

            try
            {
                // With no vessel ids no call is made, and the busy count is still lowered in
                // finally.
                if (vesselIds != null && vesselIds.Any())
                {
                    vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Vessels with no matching score keep whatever value they had.
            if (vesselSentinelValues != null && vesselSentinelValues.Any() && DashboardVesselList != null && DashboardVesselList.Any())
            {
                foreach (var vessel in DashboardVesselList)
                {
                    // When a vessel has several scores, the first one in the response is used.
                    var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);

                    if (vesselSentinelValue != null)
                    {
                        // Each matched row gets a new score view model, replacing any earlier one.
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the pending office approval count for the same menu selection as the listing.
        /// </summary>
        private async Task GetCOWPendingOfficeApprovalCount(CancellationToken token)
        {
            AddIsBusy();

            // A new request is always built, so the null check below never skips the call.
            var request = GetCOWPendingApprovalsRequestParameter();

            try
            {
                if (request != null)
                {
                    // Cancellation skips this assignment, so the count keeps its last value.
                    PendingOfficeApprovalCount = await VMService.DataService.VesselPMSService.GetCOWPendingOfficeApprovalCount(request, token);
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

        /// <summary>
        /// The same three selection values as the listing request, without the dates and ratings.
        /// </summary>
        private COWPendingApprovalsRequest GetCOWPendingApprovalsRequestParameter()
        {
            return new COWPendingApprovalsRequest()
            {
                MenuType = GetVesselMenuType(),
                Identifier = GetFleetId(),
                VesselId = GetVesselId(),              
            };
        }

        /// <summary>
        /// Opens the pending office approval dialog for the current menu selection. The parameter
        /// was just created, so the null check below always passes.
        /// </summary>
        private void PendingOfficeApproval()
        {
            var messageData = new PMSNavigationParameter()
            {
                VesselMenuTypeId = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselId = GetVesselId()
            };

            if (messageData != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOfficeApprovalDialogView(NavigationContext, messageData);
            }
        }

        /// <summary>
        /// Releases the filter and vessel list and drops references. Fields are written directly,
        /// so no property changes are raised.
        /// </summary>
        public override void Cleanup()
        {
            // Children are cleaned before the references are dropped, so their own handlers and
            // collections are released.
            if (_sideFilter != null)
            {
                _sideFilter.Cleanup();
                _sideFilter = null;
            }

            if (_dashboardVesselList != null)
            {
                _dashboardVesselList.Cleanup();
                _dashboardVesselList = null;
            }
            // Cleared through the field, so bindings are not told the vessel went away.
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            _startParameters = null;
            // The commands are cleared so that the getters build new ones if the view model is
            // used again.
            _navigatePositionListCommand = null;
            _vesselDetailsCommand = null;
            _workPlanningCommand = null;
            _pendingOfficeApprovalCommand = null;
            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }

        #endregion Overrides
    }
}
