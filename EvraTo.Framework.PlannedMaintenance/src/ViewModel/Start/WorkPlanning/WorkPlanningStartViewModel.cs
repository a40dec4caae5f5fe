/*
 * Drives a work-planning page. A start parameter or a user filter becomes a selected vessel. The
 * page then loads that vessel's configuration and header and, when the configuration grants
 * access, builds a job list view model and has it fetch jobs for the current filter. RefreshAsync
 * and the filter's ApplyFilterAction event both run the same sequence: set _vesselId, refetch
 * configuration and header if the vessel changed, then either load the list or drop it and show an
 * alert. _startParameters is shared state whose one-shot fields are consumed and nulled after
 * first use. Menu groups and commands are built lazily, and RaiseCommandChanges re-evaluates their
 * can-execute state. Cleanup tears down child view models and removes the messenger registration.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    /// <summary>
    /// ViewModel that represents a <see cref="EvraTo.Framework.PlannedMaintenance.Views.Start.View.WorkPlanningStartView"/>.
    /// </summary>
    public class WorkPlanningStartViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Vessel identifier used by every request. It is set from SelectedVessel or from the
        /// applied filter. OnFilterAppliedAsync compares it with the filter's vessel to decide
        /// whether configuration and header must be fetched again.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Current start parameter. Besides dates and the vessel, it can carry a job number, PpwId,
        /// WorkOrderId, StatusIds and RiskFactorIds. Each of those is applied to the list or filter
        /// once and then set to null, so later refreshes follow the filter panel instead.
        /// </summary>
        private PlannedMaintenanceStartParameter _startParameters;
        /// <summary>
        /// Last configuration returned by the vessel service. It is kept when a fetch is skipped or
        /// cancelled, so the two flags derived from it are then recomputed from the earlier value.
        /// </summary>
        private VesselConfigurationDetails _vesselConfiguration;
        private WorkPlanningSideFilterViewModel _workPlanningFilterView;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Cached result of GetActions, built on the first read of Actions. Cleanup cleans it up
        /// and sets it to null, so a later read builds a fresh group.
        /// </summary>
        private MenuItem _actions;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Cached result of GetCreateAction, built on the first read of CreateAction. It is reset
        /// to null in Cleanup in the same way as _actions.
        /// </summary>
        private MenuItem _createAction;
        private WorkPlanningDetailViewModel _workOrderList;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// Starts true so the first load fetches configuration and header.
        /// GetVesselConfiguartionAndHeaderDetails skips both fetches while it is false.
        /// RefreshAsync sets it back to true, while applying a filter sets it only when the vessel
        /// id actually differs.
        /// </summary>
        private bool _isSelectedVesselChanged = true;
        /// <summary>
        /// Cached report group. The permission check inside CreateReportGroup runs only when this
        /// is first built, so the group keeps its contents until Cleanup resets the field.
        /// </summary>
        private MenuItem _reportsGroup;
        /// <summary>
        /// Read directly after configuration loads, to choose between loading the job list and
        /// showing the not-enabled alert.
        /// </summary>
        private bool _hasWorkPlanningAccess;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets ViewModel that represents a current filter on Work Planning page.
        /// </summary>
        /// <value>
        /// The work planning filter view.
        /// </value>
        public WorkPlanningSideFilterViewModel WorkPlanningFilterView
        {
            get => _workPlanningFilterView;
            set => Set(() => WorkPlanningFilterView, ref _workPlanningFilterView, value);
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Gets actions.
        /// </summary>
        /// <value>
        /// The actions.
        /// </value>
        public MenuItem Actions => _actions ?? (_actions = GetActions());

        /// <summary>
        /// Gets or sets the selected vessel.
        /// </summary>
        /// <value>
        /// The selected vessel.
        /// </value>
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set
            {
                // Set returns true only when the reference actually changes. Command states are
                // therefore re-evaluated once per real change, not on every assignment of the same
                // item.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets the create action.
        /// </summary>
        /// <value>
        /// The create action.
        /// </value>
        public MenuItem CreateAction => _createAction ?? (_createAction = GetCreateAction());

        /// <summary>
        /// Gets or sets the work orders.
        /// </summary>
        /// <value>
        /// The work orders.
        /// </value>
        public WorkPlanningDetailViewModel WorkOrderList
        {
            get => _workOrderList;
            // Replaced with a new instance on every list load and set to null by the not-enabled
            // alert. Any member that reads it, such as the print command checks, must allow for
            // null.
            set => Set(() => WorkOrderList, ref _workOrderList, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PMS work orders can use risk assessment].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [PMS work orders can use risk assessment]; otherwise, <c>false</c>.
        /// </value>
        public bool PmsWorkOrdersCanUseRiskAssessment
        {
            get => _pmsWorkOrdersCanUseRiskAssessment;
            set => Set(() => PmsWorkOrdersCanUseRiskAssessment, ref _pmsWorkOrdersCanUseRiskAssessment, value);
        }

        /// <summary>
        /// Gets the reports group.
        /// </summary>
        /// <value>
        /// The reports group.
        /// </value>
        public MenuItem ReportsGroup => _reportsGroup ?? (_reportsGroup = CreateReportGroup());

        /// <summary>
        /// Gets or sets a value indicating whether this instance has work planning access.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has work planning access; otherwise, <c>false</c>.
        /// </value>
        public bool HasWorkPlanningAccess
        {
            get => _hasWorkPlanningAccess;
            set => Set(() => HasWorkPlanningAccess, ref _hasWorkPlanningAccess, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the map authorities command.
        /// </summary>
        /// <value>
        /// The map authorities command.
        /// </value>
        public RelayCommand MapAuthoritiesCommand =>
            _mapAuthoritiesCommand ?? (_mapAuthoritiesCommand =
                new RelayCommand(MapAuthorities, CanMapAuthorities));

        /// <summary>
        /// Created on the first read of MapAuthoritiesCommand. RaiseCommandChanges skips it while
        /// it is still null, and Cleanup sets it back to null.
        /// </summary>
        private RelayCommand _mapAuthoritiesCommand;

        /// <summary>
        /// Gets the create adhoc job command.
        /// </summary>
        /// <value>
        /// The create adhoc job command.
        /// </value>
        public RelayCommand CreateAdhocJobCommand =>
            _createAdhocJobCommand ?? (_createAdhocJobCommand =
                new RelayCommand(CreateAdhocJob, CanCreateAdhocJob));

        /// <summary>
        /// Created lazily like the other commands. Its can-execute depends on _vesselId, so it is
        /// refreshed whenever RaiseCommandChanges runs after a vessel load.
        /// </summary>
        private RelayCommand _createAdhocJobCommand;

        /// <summary>
        ///  Gets the refresh command.
        /// </summary>
        public RelayCommand RefreshCommand =>
            _refreshCommand ?? (_refreshCommand =
                new RelayCommand(RefreshData));

        /// <summary>
        /// Refresh has no can-execute check, so RaiseCommandChanges never needs to notify it.
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        ///  Gets the view completed jobs command.
        /// </summary>
        public RelayCommand ViewCompletedJobsCommand =>
            _viewCompletedJobsCommand ?? (_viewCompletedJobsCommand =
                new RelayCommand(ViewCompletedJobs, CanViewCompletedJobs));

        private RelayCommand _viewCompletedJobsCommand;

        /// <summary>
        /// Gets  the navigate to HSE assessment command.
        /// </summary>
        public RelayCommand<WorkPlannedDetailResponseViewModel> NavigateToHseAssessmentCommand =>
            _navigateToHseAssessmentCommand ?? (_navigateToHseAssessmentCommand =
                new RelayCommand<WorkPlannedDetailResponseViewModel>(NavigateToHseAssessment));

        private RelayCommand<WorkPlannedDetailResponseViewModel> _navigateToHseAssessmentCommand;
        private RelayCommand _dailyPlanningReportCommand;
        private RelayCommand _copyJobCommand;
        /// <summary>
        /// RaiseCommandChanges notifies the report and copy commands only after their properties
        /// have been read, which happens when the menus holding them are built.
        /// </summary>
        private RelayCommand _printJobDetailReportCommand;

        /// <summary>
        /// Gets  the daily planning report command.
        /// </summary>
        public RelayCommand DailyPlanningReportCommand =>
            _dailyPlanningReportCommand ?? (_dailyPlanningReportCommand =
                new RelayCommand(DailyPlanningReport, CanDailyPlanningReport));

        /// <summary>
        /// Gets the copy job command.
        /// </summary>
        /// <value>
        /// The copy job command.
        /// </value>
        public RelayCommand CopyJobCommand =>
            _copyJobCommand ?? (_copyJobCommand =
                new RelayCommand(CopyJob, CanCopyJob));


        /// <summary>
        /// Gets the print job detail report command.
        /// </summary>
        /// <value>
        /// The print job detail report command.
        /// </value>
        public RelayCommand PrintJobDetailReportCommand =>
            _printJobDetailReportCommand ?? (_printJobDetailReportCommand =
                new RelayCommand(PrintJobDetailReport, CanPrintJobDetailReport));

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkPlanningStartViewModel"/> class.
        /// </summary>
        public WorkPlanningStartViewModel() : base("Control Of Work", "Control Of Work",
            new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // Registers for bool messages sent with this instance's ID as the token; a true
            // message reloads the job list through RefreshListing. Cleanup removes exactly this
            // registration with the same token and handler.
            Messenger.Default.Register<bool>(this, ID, RefreshListing);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Refresh data using PlannedMaintenanceStartParameter parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // A string parameter is parsed by ContextDataHelper into the fields of a new
            // PlannedMaintenanceStartParameter. Any other type is cast instead, which yields null
            // when it is not a PlannedMaintenanceStartParameter.
            if (parameter != null && parameter is string)
            {
                _startParameters = ContextDataHelper.GetAllSourceParameters(new PlannedMaintenanceStartParameter(),
                    parameter as string) as PlannedMaintenanceStartParameter;
            }
            else
            {
                _startParameters = parameter as PlannedMaintenanceStartParameter;
            }

            // A full refresh always refetches configuration and header, even when the vessel has
            // not changed since the last load.
            _isSelectedVesselChanged = true;
            // In the vessel view, the module's current vessel becomes the selection. When a start
            // parameter exists, its MenuItem replaces that selection further down, even if the
            // MenuItem is null.
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null &&
                    !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    SelectedVessel = new UserMenuItem
                        {Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel};
                }
            }

            // The previous filter view is cleaned up and discarded here. The null check below
            // therefore always passes, and a new filter view is built and initialised on every
            // refresh.
            if (_workPlanningFilterView != null)
            {
                _workPlanningFilterView.Cleanup();
                _workPlanningFilterView = null;
            }

            if (WorkPlanningFilterView == null)
            {
                if (_startParameters == null)
                {
                    // Set the current start and end dates
                    DateTime startOfWeek = DateTime.Now;
                    // With no start parameter, the default window is seven days from the current
                    // moment, time of day included. For example, when called on Monday at 10:00,
                    // it runs to the following Sunday at 10:00, with due and both overdue flags
                    // on.
                    DateTime endOfWeek = startOfWeek.AddDays(6);

                    _startParameters = new PlannedMaintenanceStartParameter
                    {
                        StartDate = startOfWeek, EndDate = endOfWeek, MenuItem = SelectedVessel, ShowDue = true,
                        ShowPreviousMonthsOverdue = true, ShowCurrentMonthOverdue = true
                    };
                }
                else
                {
                    SelectedVessel = _startParameters.MenuItem;
                }

                // InitialiseFilters is awaited before the handler is attached and before the list
                // load below reads WorkPlanningFilters through the Get*Ids helpers. Later filter
                // changes by the user then reach OnFilterApplied.
                WorkPlanningFilterView = new WorkPlanningSideFilterViewModel(_startParameters, NavigationContext, true);
                await WorkPlanningFilterView.InitialiseFilters();
                WorkPlanningFilterView.ApplyFilterAction += OnFilterApplied;
            }


            if (SelectedVessel != null)
            {
                _vesselId = SelectedVessel != null ? SelectedVessel.Identifier : null;

                // Access is known only after this await. The list is loaded only when the
                // configuration grants access; otherwise any existing list is removed and an alert
                // is shown.
                await GetVesselConfiguartionAndHeaderDetails();

                if (_hasWorkPlanningAccess)
                {
                    await GetViewDataAsync();
                }
                else
                {
                    ShowCOWNotEnabledAlert();
                }
            }
            else
            {
                // With no vessel selected, the filter's vessel panel is opened so one can be
                // chosen, except in the vessel view, where it stays closed.
                WorkPlanningFilterView.IsVesselsOpen = !IsVesselView;
            }

            // Pushes the final start parameter back into the filter view, including a default
            // window created above.
            WorkPlanningFilterView.Refresh(_startParameters);

            RaiseCommandChanges();
        }


        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Each command field stays null until its property is first read, so only commands
            // that exist are notified. The base class then raises its own command changes.
            if (_mapAuthoritiesCommand != null)
            {
                _mapAuthoritiesCommand.RaiseCanExecuteChanged();
            }

            if (_viewCompletedJobsCommand != null)
            {
                _viewCompletedJobsCommand.RaiseCanExecuteChanged();
            }

            if (_createAdhocJobCommand != null)
            {
                _createAdhocJobCommand.RaiseCanExecuteChanged();
            }

            if (_dailyPlanningReportCommand != null)
            {
                _dailyPlanningReportCommand.RaiseCanExecuteChanged();
            }

            if (_copyJobCommand != null)
            {
                _copyJobCommand.RaiseCanExecuteChanged();
            }

            if (_printJobDetailReportCommand != null)
            {
                _printJobDetailReportCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sorts the cow list.
        /// </summary>
        private void SortCOWList()
        {
            // First move the selected jobs to the top in the order they were selected
            var sortedWorkOrders = WorkOrderList.OrderBy(wo => !wo.IsSelected).ToList();
            
            // OrderBy on a bool key puts false first, so selected jobs (key false) lead. The sort
            // is stable, so each group keeps its current list order: [A, B*, C, D*] becomes [B, D,
            // A, C]. Both the sorted result and the removal set are copied with ToList, so the
            // deferred query is fully read before the list is emptied.
            WorkOrderList.RemoveRange(WorkOrderList.ToList());
            WorkOrderList.AddRange(sortedWorkOrders);
        }

        private async Task GetVesselConfigurationDetails(string vesId, CancellationToken cancellationToken)
        {
            // Only the fetch sits inside the busy scope; the two flags below are set after
            // RemoveIsBusy has run.
            AddIsBusy();
            try
            {
                // A blank vessel id skips the fetch and leaves the previous configuration in
                // place.
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    // Cancellation through the caller's token is caught and ignored, leaving the
                    // previous configuration. Any other exception propagates after the finally
                    // block has removed the busy state.
                    _vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Operation cancelled;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Both flags are false when no configuration has ever been loaded. Otherwise they
            // mirror the last configuration held, which can belong to an earlier vessel if this
            // fetch was skipped or cancelled.
            PmsWorkOrdersCanUseRiskAssessment = _vesselConfiguration != null && _vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
            HasWorkPlanningAccess = _vesselConfiguration != null && _vesselConfiguration.HasAccessToWorkPlanningMenu;
        }

        private async Task OnFilterAppliedAsync(PlannedMaintenanceStartParameter parameter)
        {
            if (WorkPlanningFilterView != null)
            {
                // Applying a filter closes the vessel panel before anything loads.
                WorkPlanningFilterView.IsVesselsOpen = false;
            }

            _startParameters = parameter;
            if (parameter != null && parameter.MenuItem != null)
            {
                // VesselId is copied from the chosen menu item, so the parameter, the URL tags and
                // _vesselId all carry the same vessel.
                _startParameters.VesselId = parameter.MenuItem.Identifier;

                // Builds page source tags from the applied parameter and passes them, with this
                // module and view as the navigation target, to SetURL.
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "PlannedMaintenance", ViewName = "WorkPlanningStartView",
                        Param = parameter
                    }
                });

                // Compared before _vesselId is overwritten. Applying a filter for the same vessel
                // leaves the flag false, so configuration and header are not refetched, and the
                // access flag from the earlier load decides the branch below.
                _isSelectedVesselChanged = _vesselId != _startParameters.VesselId;
                _vesselId = _startParameters.VesselId;
                SelectedVessel = parameter.MenuItem;

                await GetVesselConfiguartionAndHeaderDetails();

                if (_hasWorkPlanningAccess)
                {
                    // This call does not wait for the list load, so RaiseCommandChanges below runs
                    // before the jobs arrive. GetViewDataAsync raises the command changes again
                    // when it finishes.
                    GetViewData();
                }
                else
                {
                    ShowCOWNotEnabledAlert();
                }
            }
            else
            {
                // A filter without a vessel clears the selection. The setter then re-evaluates the
                // vessel-dependent commands, which report false.
                SelectedVessel = null;
            }

            RaiseCommandChanges();
        }

        private void OnFilterApplied(PlannedMaintenanceStartParameter parameter)
        {
            // Adapts the synchronous ApplyFilterAction event to the async handler. The returned
            // task is discarded, so its completion or exceptions are not observed here.
            _ = OnFilterAppliedAsync(parameter);
        }

        private void ShowCOWNotEnabledAlert()
        {
            // The existing list is cleaned up and removed, so CanPrintJobDetailReport reports
            // false until a list is built again.
            if (WorkOrderList != null)
            {
                WorkOrderList.Cleanup();
                WorkOrderList = null;
            }

            VMService.DialogService.Alert("Control Of Work is not enabled for this Vessel.");
        }

        private void GetViewData()
        {
            // Starts the list load without waiting, so the caller continues immediately.
            _ = GetViewDataAsync();
        }

        private async Task GetVesselConfiguartionAndHeaderDetails()
        {
            AddIsBusy();
            // The token is passed only to the configuration fetch; the header refresh runs without
            // it.
            CancellationToken cancelToken = GetCurrentCancellationToken();
            try
            {
                // Both loads run only for a non-blank vessel id when the vessel changed or a full
                // refresh requested it. The two run concurrently, and this awaits both before
                // returning.
                if (!string.IsNullOrWhiteSpace(_vesselId) && _isSelectedVesselChanged)
                {
                    await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                        GetVesselConfigurationDetails(_vesselId, cancelToken));
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetViewDataAsync()
        {
            // A new list view model is created on every load and then filled. Command states are
            // raised once the fetch completes, so the print check sees the new list.
            InitialisePlanningList();
            await GetWorkPlanningList();

            RaiseCommandChanges();
        }

        private void InitialisePlanningList()
        {
            // The list shares this page's header view model and receives three callbacks into this
            // class: refreshing command states, re-sorting with selected jobs first, and filtering
            // to awaiting area authority approval.
            WorkOrderList = new WorkPlanningDetailViewModel(NavigationContext, _vesselId)
            {
                VesselHeaderDetail = VesselHeaderDetail,
                WorkOrderListCommandChanges = RaiseCommandChanges,
                SortCOWList = SortCOWList,
                FilterAwaitingAreaAuthority = FilterAwaitingAreaAuthority
            };
        }

        /// <summary>
        /// Filters the Awaiting Area Authority Approval.
        /// </summary>
        private void FilterAwaitingAreaAuthority()
        {
            // The status filter is found by its label. When it is absent, no checks change and the
            // list is simply reloaded with the current filter.
            MenuItemMultiSelection awaitingAreaAuthorityStatuses = (MenuItemMultiSelection) WorkPlanningFilterView.WorkPlanningFilters
                .Where(x => x is MenuItemMultiSelection 
                            && ((MenuItemMultiSelection) x).Label == Constant.PlanningStatusFilterName)
                .FirstOrDefault();

            if (awaitingAreaAuthorityStatuses != null)
            {
                // Uncheck all statuses except Awaiting Area Authority Approval
                // Cant set the multiselect booleans to false as they are used in filtering the rad grid view
                // so this will break the filtering
                if (awaitingAreaAuthorityStatuses.Items.Any())
                {
                    // Only the item labelled for awaiting area authority approval stays checked.
                    // GetSelectedStatusIds, reached through GetSearchParameters below, then
                    // returns just that status id, unless start parameter StatusIds are still
                    // pending.
                    awaitingAreaAuthorityStatuses.Items.ForEach(x =>
                    {
                        if (x.Label == "Awaiting Area Authority Approval")
                        {
                            x.IsChecked = true;
                        }
                        else
                        {
                            x.IsChecked = false;
                        }
                    });
                }

                // Need to set the booleans to False as the multiselect item list
                // contains A statuses that shouldn't be set to True when polling for
                // Awaiting Area Authoritu Approval
                if (awaitingAreaAuthorityStatuses.MultiSelectItems.Any())
                {
                    awaitingAreaAuthorityStatuses.MultiSelectItems.ForEach(x => x.IsChecked = false);
                }
            }

            // The request is rebuilt from the edited filter, and the tracker view and data are
            // reloaded. GetViewDataAsync is started here without being awaited.
            WorkOrderList.GetRequest(GetSearchParameters());
            WorkOrderList.InitialiseWorkPlanningTrackerView();
            WorkOrderList.GetViewDataAsync();
        }

        private async Task GetWorkPlanningList()
        {
            AddIsBusy();
            try
            {
                // No list exists after the not-enabled alert, so in that case this method only
                // toggles the busy state.
                if (WorkOrderList != null)
                {
                    // The job number from the start parameter is passed once and then cleared.
                    // Without one, null is passed, which replaces any job number set on the list
                    // earlier.
                    if (_startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.WorkPlanningJobNumber))
                    {
                        WorkOrderList.SetJobNumber(_startParameters.WorkPlanningJobNumber);
                        _startParameters.WorkPlanningJobNumber = null;
                    }
                    else
                    {
                        WorkOrderList.SetJobNumber(null);
                    }

                    // PpwId and WorkOrderId are passed only when present and then cleared. Unlike
                    // the job number, they are not reset otherwise, so a selection set earlier,
                    // for example by RefreshAfterSave, is left to the list.
                    if (_startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.PpwId))
                    {
                        WorkOrderList.SetSelectedJobId(_startParameters.PpwId);
                        _startParameters.PpwId = null;
                    }

                    if (_startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.WorkOrderId))
                    {
                        WorkOrderList.SetWorkOrderId(_startParameters.WorkOrderId);
                        _startParameters.WorkOrderId = null;
                    }

                    // The request is built after the one-shot values are set, so the list has all
                    // of them before it loads.
                    WorkOrderList.GetRequest(GetSearchParameters());
                    WorkOrderList.InitialiseWorkPlanningTrackerView();
                    await WorkOrderList.GetViewDataAsync();
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the search parameters.
        /// </summary>
        /// <returns>Returns search parameters.</returns>
        private WorkPlanningRequest GetSearchParameters()
        {
            // Returns null when there is no filter view, and callers pass that on unchanged.
            // ResponsibilityIds is sent only when the department tree has at least one item whose
            // IsChecked is false or null. For example, five items all checked give null, while one
            // unchecked item sends ResponsibilityIdList.
            WorkPlanningRequest parameters = null;

            if (WorkPlanningFilterView != null)
            {
                parameters = new WorkPlanningRequest
                {
                    StartDate = WorkPlanningFilterView.Filter.StartDate,
                    EndDate = WorkPlanningFilterView.Filter.EndDate,
                    VesselId = _vesselId,
                    StatusIds = GetSelectedStatusIds(),
                    ResponsibilityIds = WorkPlanningFilterView.DepartmentResponsibilityTree?.FilterItemsSource != null && 
                    WorkPlanningFilterView.DepartmentResponsibilityTree.FilterItemsSource.Any(x => !(x.IsChecked ?? false)) ? WorkPlanningFilterView.ResponsibilityIdList : null,
                    JobTypeIds = GetSelectedJobTypeIds(),
                    Criticality = GetSelectedPriority(),
                    ShowDue = WorkPlanningFilterView.Filter.ShowDue,
                    ShowCurrentMonthOverdue = WorkPlanningFilterView.Filter.ShowCurrentMonthOverdue,
                    ShowPreviousMonthsOverdue = WorkPlanningFilterView.Filter.ShowPreviousMonthsOverdue,
                    RiskFactorIds = GetSelectedRiskFactorIds()
                };
            }

            return parameters;
        }

        private List<string> GetSelectedStatusIds()
        {
            List<string> selectedIds = null;

            // The status filter is found by its label. Every item in it must be a
            // MenuItemCheckbox<MaintenanceAttributeLookup>, or the casts below throw
            // InvalidCastException.
            MenuItemMultiSelection statusMenuItem = (MenuItemMultiSelection) WorkPlanningFilterView.WorkPlanningFilters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection) x).Label == Constant.PlanningStatusFilterName).FirstOrDefault();

            // When the start parameter still holds status ids, those are applied to the panel
            // first. Otherwise the panel's current checks are read.
            if (_startParameters != null && _startParameters.StatusIds != null &&_startParameters.StatusIds.Any())
            {
                // We have navigated from outside of the filter so pre-populate the filter
                if (statusMenuItem != null && statusMenuItem.Items != null)
                {
                    // Matching items are only checked, never unchecked, so ids are added to
                    // whatever was already checked. For example, a panel with A checked and
                    // StatusIds [B] returns [A, B].
                    statusMenuItem.Items.ForEach(x =>
                    {
                        if (_startParameters.StatusIds.Any(y =>
                            y == ((MenuItemCheckbox<MaintenanceAttributeLookup>) x).Entity.AttributeId))
                        {
                            x.IsChecked = true;
                        }
                    });

                    selectedIds = statusMenuItem.Items.Where(x => x.IsChecked)
                        .Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>) y).Entity.AttributeId).ToList();
                }

                // Cleared even when the status filter was not found, so the next call always reads
                // the panel.
                _startParameters.StatusIds = null;
            }
            // We're trying to refresh the search
            else if ( statusMenuItem != null && statusMenuItem.Items != null && statusMenuItem.Items.Any(x=>x.IsChecked))
            {
                // Returns null rather than an empty list when nothing is checked.
                selectedIds = statusMenuItem.Items.Where(x => x.IsChecked)
                    .Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>) y).Entity.AttributeId).ToList();
            }

            return selectedIds;
        }

        private List<string> GetSelectedRiskFactorIds()
        {
            List<string> selectedIds = null;

            // Same one-shot pattern as GetSelectedStatusIds, applied to the risk factor filter
            // found by its own label.
            MenuItemMultiSelection statusMenuItem = (MenuItemMultiSelection) WorkPlanningFilterView.WorkPlanningFilters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection) x).Label == Constant.COWRiskFactorFilterName).FirstOrDefault();

            if (_startParameters != null && _startParameters.RiskFactorIds != null &&_startParameters.RiskFactorIds.Any())
            {
                // We have navigated from outside of the filter so pre-populate the filter
                if (statusMenuItem != null && statusMenuItem.Items != null)
                {
                    statusMenuItem.Items.ForEach(x =>
                    {
                        if (_startParameters.RiskFactorIds.Any(y =>
                            y == ((MenuItemCheckbox<MaintenanceAttributeLookup>) x).Entity.AttributeId))
                        {
                            x.IsChecked = true;
                        }
                    });

                    selectedIds = statusMenuItem.Items.Where(x => x.IsChecked)
                        .Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>) y).Entity.AttributeId).ToList();
                }

                // Cleared after the first use, so later refreshes read only the panel's checks.
                _startParameters.RiskFactorIds = null;
            }
            // We're trying to refresh the search
            else if ( statusMenuItem != null && statusMenuItem.Items != null && statusMenuItem.Items.Any(x=>x.IsChecked))
            {
                selectedIds = statusMenuItem.Items.Where(x => x.IsChecked)
                    .Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>) y).Entity.AttributeId).ToList();
            }

            // Clear list if three risk levels are selected so all of them are returned
            if (selectedIds != null && selectedIds.Count == 3)
            {
                // For example, three checked ids give null, while two checked ids give a list of
                // those two.
                selectedIds = null;
            }

            return selectedIds;
        }

        private int GetSelectedPriority()
        {
            bool isCritialAchecked = false;
            bool isNonCritialAchecked = false;
            // Starts at 0, which is also the result when neither priority is checked.
            int selectedPriority = 0;

            MenuItemMultiSelection priority = (MenuItemMultiSelection) WorkPlanningFilterView.WorkPlanningFilters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection) x).Label == Constant.PriorityFilterName).FirstOrDefault();

            if (priority != null && priority.Items != null && priority.Items.Any())
            {
                // Items of other types are skipped by the as cast. If two items carry the same
                // priority, the later one's check state wins.
                foreach (MenuItem selectedItem in priority.Items)
                {
                    MenuItemCheckbox<WorkBasketPriority> workItem =
                        selectedItem as MenuItemCheckbox<WorkBasketPriority>;
                    if (workItem != null)
                    {
                        if (workItem.Entity == WorkBasketPriority.Critical)
                        {
                            isCritialAchecked = selectedItem.IsChecked;
                        }
                        else if (workItem.Entity == WorkBasketPriority.NonCritical)
                        {
                            isNonCritialAchecked = selectedItem.IsChecked;
                        }
                    }
                }
            }

            // Both are checked so they are all required
            if (isCritialAchecked && isNonCritialAchecked)
            {
                // Trace of the result: both checked gives -1, critical only gives 1, and
                // non-critical only or neither gives 0.
                selectedPriority = -1;
            }
            // Just critical  required
            else if (isCritialAchecked)
            {
                selectedPriority = 1;
            }
            // Just noncritical  required
            else if (isNonCritialAchecked)
            {
                selectedPriority = 0;
            }

            return selectedPriority;
        }

        private List<string> GetSelectedJobTypeIds()
        {
            List<string> selectedIds = null;

            MenuItemMultiSelection type = (MenuItemMultiSelection) WorkPlanningFilterView.WorkPlanningFilters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection) x).Label == Constant.TypeFilterName).FirstOrDefault();

            // No type filter gives null.
            if (type != null)
            {
                // All jobs are selected so pass nothing back
                if (type.Items.Count() != type.Items.Where(x => x.IsChecked).Count())
                {
                    // For example, four types with two checked give two ids, and all four checked
                    // give null. None checked gives an empty list, not null, because 0 differs
                    // from 4. Items must be MenuItemCheckbox<Lookup> for the cast.
                    selectedIds = type.Items.Where(x => x.IsChecked)
                        .Select(y => ((MenuItemCheckbox<Lookup>) y).Entity.Identifier).ToList();
                }
            }

            return selectedIds;
        }

        /// <summary>
        /// Refreshes the listing.
        /// </summary>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        private void RefreshListing(bool refresh)
        {
            // A false message is ignored.
            if (refresh)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Selects work plan after save and refreshes.
        /// </summary>
        /// <param name="ppwId">The PPW identifier.</param>
        private void RefreshAfterSave(string ppwId)
        {
            // The saved job is marked as selected before the reload starts. Without a list, the
            // selection is skipped, and the reload then does nothing but toggle busy.
            WorkOrderList?.SetSelectedJobId(ppwId);
            RefreshData();
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        private void RefreshData()
        {
            // Reloads with the existing list view model and filter, without refetching
            // configuration or header. The task is not awaited.
            _ = GetWorkPlanningList();
        }

        #region Commands

        /// <summary>
        /// Determines whether this instance [can view completed jobs].
        /// </summary>
        /// <returns></returns>
        private bool CanViewCompletedJobs()
        {
            // Also false while busy. Its state is re-evaluated only when RaiseCommandChanges or
            // the SelectedVessel setter runs.
            return !IsBusy
                   && SelectedVessel != null
                   && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        /// <summary>
        /// Views the completed jobs.
        /// </summary>
        private void ViewCompletedJobs()
        {
            // Each date falls back on its own when the filter has none: the start becomes today at
            // midnight, and the end becomes one month later minus one day. For example, 15 March
            // gives 15 March to 14 April.
            var parameters = new PlannedMaintenanceStartParameter
            {
                StartDate = WorkPlanningFilterView == null ||
                            WorkPlanningFilterView.Filter == null ||
                            !WorkPlanningFilterView.Filter.StartDate.HasValue
                    ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)
                    : WorkPlanningFilterView.Filter.StartDate,
                EndDate = WorkPlanningFilterView == null ||
                          WorkPlanningFilterView.Filter == null ||
                          !WorkPlanningFilterView.Filter.EndDate.HasValue
                    ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(1).AddDays(-1)
                    : WorkPlanningFilterView.Filter.EndDate,
                MenuItem = _selectedVessel
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningHistoryView(parameters);
        }

        #endregion

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and then reused; later calls only change
            // VesselId and reload it. InitialisePlanningList hands the same instance to the list.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <returns>Returns a menu item containing actions.</returns>
        private MenuItem GetActions()
        {
            // Reading RefreshCommand and ViewCompletedJobsCommand here creates those commands, so
            // RaiseCommandChanges can notify the history command afterwards.
            MenuItem result = new MenuItem();

            result.Items.Add(new MenuItem("Refresh",
                "Refresh",
                "RefreshGeometry",
                RefreshCommand,
                null) {DisplaySize = DisplaySize.Small});

            result.Items.Add(new MenuItem("Job History",
                "Job History",
                "PlannedMaintenanceGeometry",
                ViewCompletedJobsCommand,
                null) {DisplaySize = DisplaySize.Small});

            return result;
        }

        /// <summary>
        /// Determines whether this instance [can map authorities].
        /// </summary>
        /// <returns></returns>
        private bool CanMapAuthorities()
        {
            // Needs a selected vessel with a non-blank id and the Permission flag of a module
            // security key. Both are evaluated on every CanExecute query.
            return SelectedVessel != null
                   && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) &&
                   VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "380A3369-3E52-4A27-BCCA-68437E62FC9D").Permission;
        }

        /// <summary>
        /// Maps the authorities.
        /// </summary>
        private void MapAuthorities()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapAuthoritiesDialogView(NavigationContext, _startParameters);
        }

        /// <summary>
        /// Gets the create action.
        /// </summary>
        /// <returns></returns>
        private MenuItem GetCreateAction()
        {
            // Builds an Add drop-down holding the Adhoc Job entry, plus a separate Copy Adhoc Job
            // button. Reading the commands here creates them.
            MenuItem result = new MenuItem();

            MenuItem adhocJob = new MenuItem("Adhoc Job",
                "Adhoc Job",
                null,
                CreateAdhocJobCommand);

            MenuItemDropDownButton add = new MenuItemDropDownButton("Add",
                "PlusGeometry",
                adhocJob) {DisplaySize = DisplaySize.Small};

            result.Items.Add(add);

            MenuItem copyAdhocJob = new MenuItem("Copy Adhoc Job",
                "Copy Adhoc Job",
                "CopyGeometry",
                CopyJobCommand) {DisplaySize = DisplaySize.Small};

            result.Items.Add(copyAdhocJob);

            return result;
        }


        /// <summary>
        /// Determines whether this instance [can create adhoc job].
        /// </summary>
        /// <returns></returns>
        private bool CanCreateAdhocJob()
        {
            // Depends on _vesselId rather than SelectedVessel, so it follows the vessel id last
            // set by a refresh or an applied filter.
            return !string.IsNullOrWhiteSpace(_vesselId) &&
                   VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2B5CD98A-07E8-4039-A16C-C6815AEFA70A").Permission;
        }

        /// <summary>
        /// Creates the adhoc job.
        /// </summary>
        private void CreateAdhocJob()
        {
            // RefreshAfterSave is handed over as the saved callback, so the new job is selected
            // and the list reloads after the job is saved.
            PMSNavigationParameter parameters = new PMSNavigationParameter
            {
                VesselId = _vesselId, ParentId = ID, OnWorkPlanningDetailsSaved = RefreshAfterSave
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, parameters);
        }

        /// <summary>
        /// Navigates to HSE assessment.
        /// </summary>
        /// <param name="selectedJob">The selected job.</param>
        private void NavigateToHseAssessment(WorkPlannedDetailResponseViewModel selectedJob)
        {
            // A null job is ignored. For a non-null job, WorkOrderList must exist, because its ID
            // is used as the parent.
            if (selectedJob != null)
            {
                PMSNavigationParameter parameters = new PMSNavigationParameter
                {
                    ScheduleTaskId = selectedJob.PstId,
                    VesselId = selectedJob.VesselId,
                    ComponentId = selectedJob.PtrId,
                    SystemAreaId = selectedJob.PgrId,
                    WorkOrderId = selectedJob.SourceId,
                    ParentId = WorkOrderList.ID
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, parameters);
            }
        }

        #region Report Group methods

        /// <summary>
        /// Creates the report group.
        /// </summary>
        /// <returns>Returns report group which include the daily planning and job detail reports if user has permission to use them.</returns>
        private MenuItem CreateReportGroup()
        {
            MenuItem result = new MenuItem();
            MenuItemDropDownButton reportButton = null;

            // The Reports drop-down is added only with the permission. Without it, the group is
            // empty and stays empty until Cleanup resets the cached field.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "B522168D-67E4-4D6B-BFB3-CD8BE9BAA493").Permission)
            {
                reportButton = new MenuItemDropDownButton("Reports", "PrintGeometry",
                    new MenuItem("Daily Planning Report", "Daily Planning Report",
                        "ArrowRightGeometry", DailyPlanningReportCommand),
                    new MenuItem("Job Detail Report", "Job Detail Report",
                        "ArrowRightGeometry", PrintJobDetailReportCommand)
                ) {DisplaySize = DisplaySize.Small};

                result.Items.Add(reportButton);
            }

            return result;
        }

        /// <summary>
        /// Can PrintJobDetailReport method be executed.
        /// </summary>
        /// <returns><c>true</c> is condition is true, <c>false</c> otherwise.</returns>
        private bool CanPrintJobDetailReport()
        {
            // True only when a list exists and its selected job has a non-blank PpwId.
            return WorkOrderList != null && WorkOrderList.SelectedJob != null &&
                   !string.IsNullOrWhiteSpace(WorkOrderList.SelectedJob.PpwId);
        }

        /// <summary>
        /// Opens printed job detail report.
        /// </summary>
        private void PrintJobDetailReport()
        {
            // The parent id takes precedence. For example, ParentPpwId P1 with PpwId C1 prints P1,
            // and a blank parent prints C1. The report task is discarded without being awaited.
            _ = WorkOrderList.PrintJobDetailReportAsync(!string.IsNullOrWhiteSpace(WorkOrderList.SelectedJob.ParentPpwId) ? WorkOrderList.SelectedJob.ParentPpwId : WorkOrderList.SelectedJob.PpwId);
        }

        /// <summary>
        /// Can DailyPlanningReport method be executed.
        /// </summary>
        /// <returns><c>true</c> is condition is true, <c>false</c> otherwise.</returns>
        private bool CanDailyPlanningReport()
        {
            // Needs only a selected vessel, not a loaded list.
            return SelectedVessel != null;
        }
        
        /// <summary>
        /// Shows the daily planning report dialog window.
        /// </summary>
        private void DailyPlanningReport()
        {
            PMSNavigationParameter parameters = new PMSNavigationParameter
            {
                SharedObject = GetReportParameters()
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToDailyPlanningReportDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Gets the report parameters.
        /// </summary>
        /// <returns><see cref="WorkPlanningRequest"/> containing the report parameters.</returns>
        private WorkPlanningRequest GetReportParameters()
        {
            WorkPlanningRequest parameters = null;

            if (WorkPlanningFilterView != null)
            {
                // The report ignores most filter choices. It uses every status, criticality -1
                // (both priorities, as in GetSelectedPriority), no job type restriction and all
                // three due flags. Only the dates, the vessel and the responsibility ranks come
                // from the filter.
                parameters = new WorkPlanningRequest
                {
                    StartDate = WorkPlanningFilterView.Filter.StartDate,
                    EndDate = WorkPlanningFilterView.Filter.EndDate,
                    VesselId = _vesselId,
                    StatusIds = GetAllStatusIds(),
                    ResponsibilityIds = WorkPlanningFilterView.GetResponsibilityRanks(),
                    JobTypeIds = null,
                    Criticality = -1,
                    ShowDue = true,
                    ShowCurrentMonthOverdue = true,
                    ShowPreviousMonthsOverdue = true
                };
            }

            return parameters;
        }

        /// <summary>
        /// Gets all the status ids
        /// </summary>
        /// <returns>List of status ids</returns>
        private List<string> GetAllStatusIds()
        {
            List<string> selectedIds = null;

            MenuItemMultiSelection statusMenuItem = (MenuItemMultiSelection) WorkPlanningFilterView.WorkPlanningFilters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection) x).Label == Constant.PlanningStatusFilterName).FirstOrDefault();

            if (statusMenuItem != null && statusMenuItem.Items != null && statusMenuItem.Items.Any())
            {
                // Collects every status item, checked or not. The result is null when the status
                // filter is missing or empty.
                selectedIds = statusMenuItem.Items
                    .Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
            }

            return selectedIds;
        }

        #endregion

        /// <summary>
        /// Determines whether this instance [can copy job].
        /// </summary>
        /// <returns></returns>
        private bool CanCopyJob()
        {
            // Depends only on the permission flag, not on a selected vessel.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C96C4BAD-974D-4428-AFB3-0B63BCE79285").Permission;
        }

        /// <summary>
        /// Copies the job.
        /// </summary>
        private void CopyJob()
        {
            // Uses the same RefreshAfterSave callback as CreateAdhocJob, so the copied job is
            // selected after the reload.
            PMSNavigationParameter parameters = new PMSNavigationParameter
            {
                VesselId = _vesselId, ParentId = ID, OnWorkPlanningDetailsSaved = RefreshAfterSave
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAdhocjobsForCopyDialogView(NavigationContext, parameters);
        }
       

        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up.
        /// </summary>
        public override void Cleanup()
        {
            // Removes the registration made in the constructor, with the same token and handler,
            // so messages no longer reach this instance.
            Messenger.Default.Unregister<bool>(this, ID, RefreshListing);

            if (_workPlanningFilterView != null)
            {
                _workPlanningFilterView.Cleanup();
                _workPlanningFilterView = null;
            }

            if (_selectedVessel != null)
            {
                // Only the reference is dropped. The setter is bypassed, so no command
                // notifications fire during cleanup.
                _selectedVessel = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            if (_createAction != null)
            {
                _createAction.Cleanup();
                _createAction = null;
            }

            if (_workOrderList != null)
            {
                _workOrderList.Cleanup();
                _workOrderList = null;
            }

            // Command fields are set to null, so a later read of their properties would create new
            // commands.
            _mapAuthoritiesCommand = null;

            _createAdhocJobCommand = null;

            _startParameters = null;

            _viewCompletedJobsCommand = null;
            _refreshCommand = null;

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            if (_dailyPlanningReportCommand != null)
            {
                _dailyPlanningReportCommand = null;
            }
            // The base cleanup runs last, after every child view model here has been cleaned up.
            base.Cleanup();
        }
        #endregion
    }
}
