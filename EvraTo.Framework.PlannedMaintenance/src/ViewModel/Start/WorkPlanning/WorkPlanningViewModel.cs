/*
 * Hosts the work-planning screen for one vessel: it combines a side filter panel, a vessel header
 * and a planning list, and offers toolbar actions for refresh, authority mapping, adhoc jobs, job
 * history and a daily report. RefreshAsync builds the start parameters and the filter panel, and
 * loads data when a vessel is known. When a filter is applied, OnFilterApplied stores the new
 * parameters and reloads. Loading runs through GetViewDataAsync, which refreshes the header only
 * when the vessel changed and then pushes a status-aware search request into the planning list.
 * Most commands depend on the selected vessel, so vessel changes re-raise their CanExecute state.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class WorkPlanningViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        /// <summary>
        /// Starts as true so the first load fetches the vessel header; GetViewDataAsync skips the
        /// header refresh while it is false.
        /// </summary>
        private bool _isSelectedVesselChanged = true;
        /// <summary>
        /// Shared state for the screen: read by the filter panel, the planning list, the authority
        /// mapping dialog and the URL, and replaced whenever a filter is applied.
        /// </summary>
        private PlannedMaintenanceStartParameter _startParameters;
        private WorkPlanningSideFilterViewModel _workPlanningFilterView;
        public WorkPlanningSideFilterViewModel WorkPlanningFilterView { get => _workPlanningFilterView; set => Set(() => WorkPlanningFilterView, ref _workPlanningFilterView, value); }

        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Re-raises CanExecute on a real change only, because refresh, history, authority mapping
        /// and report availability all test this value.
        /// </summary>
        public UserMenuItem SelectedVessel { get => _selectedVessel; set { if (Set(() => SelectedVessel, ref _selectedVessel, value)) { RaiseCommandChanges(); } } }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }

        private MenuItem _actions;
        /// <summary>
        /// Built on first access and kept until Cleanup clears the field, after which the next
        /// access builds a fresh menu.
        /// </summary>
        public MenuItem Actions { get { return _actions ?? (_actions = GetActions()); } }

        private MenuItem _createAction;
        public MenuItem CreateAction { get { return _createAction ?? (_createAction = GetCreateAction()); } }

        private WorkPlanningDetailViewModel _planningList;
        public WorkPlanningDetailViewModel PlanningList { get => _planningList; set => Set(() => PlanningList, ref _planningList, value); }

        private MenuItem _reportsGroup;
        public MenuItem ReportsGroup { get { return _reportsGroup ?? (_reportsGroup = CreateReportGroup()); } }

        private RelayCommand _refreshCommand;
        /// <summary>
        /// The can-execute check blocks refreshing while busy or when no vessel with an identifier
        /// is selected.
        /// </summary>
        public RelayCommand RefreshCommand { get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData, CanRefresh)); } }

        private RelayCommand _mapAuthoritiesCommand;
        public RelayCommand MapAuthoritiesCommand { get { return _mapAuthoritiesCommand ?? (_mapAuthoritiesCommand = new RelayCommand(MapAuthorities, CanMapAuthorities)); } }

        private RelayCommand _createAdhocJobCommand;
        public RelayCommand CreateAdhocJobCommand { get { return _createAdhocJobCommand ?? (_createAdhocJobCommand = new RelayCommand(CreateAdhocJob, CanCreateAdhocJob)); } }

        private RelayCommand _viewCompletedJobsCommand;
        public RelayCommand ViewCompletedJobsCommand { get { return _viewCompletedJobsCommand ?? (_viewCompletedJobsCommand = new RelayCommand(ViewCompletedJobs, CanViewCompletedJobs)); } }

        private RelayCommand _dailyPlanningReportCommand;
        public RelayCommand DailyPlanningReportCommand { get { return _dailyPlanningReportCommand ?? (_dailyPlanningReportCommand = new RelayCommand(DailyPlanningReport, CanDailyPlanningReport)); } }

        public WorkPlanningViewModel() : base("Control of Work", "Control of Work", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // The designer gets a bare header so bindings have something to show; runtime creation
            // happens in GetVesselHeaderDetail.
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        //Handle Refreshing the Form
        public override async Task RefreshAsync(object parameter)
        {
            // A string parameter is parsed into a start parameter object from its source tags; any
            // other value is taken as-is, so a foreign type or null yields null and the defaults
            // below apply.
            if (parameter != null && parameter is string)
            {
                _startParameters = ContextDataHelper.GetAllSourceParameters(new PlannedMaintenanceStartParameter(), parameter as string) as PlannedMaintenanceStartParameter;
            }
            else
            {
                _startParameters = parameter as PlannedMaintenanceStartParameter;
            }

            // Forces GetViewDataAsync to reload the header on every full refresh, even when the
            // vessel is unchanged.
            _isSelectedVesselChanged = true;

            // In vessel view the vessel comes from the module's current vessel details rather than
            // from the parameters.
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    SelectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                    };
                }
            }

            //Dispose the Previous View
            if(_workPlanningFilterView != null)
            {
                // The old panel is cleaned up and the field cleared, so the block below always
                // builds a new panel with the current parameters.
                _workPlanningFilterView.Cleanup();
                _workPlanningFilterView = null;
            }

            //Get the Filters
            if (WorkPlanningFilterView == null)
            {
                if (_startParameters == null)
                {
                    // Default window is the whole current month: in a 30-day month, the 1st at
                    // 00:00:00 through the 1st at 23:59:59 plus one month minus one day, which is
                    // the 30th at 23:59:59.
                    _startParameters = new PlannedMaintenanceStartParameter()
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1),
                        MenuItem = SelectedVessel,
                        StatusIds = new List<string>()
                        {
                            WorkPlanningStatus.Pending.GetKeyValue(),
                            WorkPlanningStatus.WorkStarted.GetKeyValue(),
                            WorkPlanningStatus.Overdue.GetKeyValue(),
                            WorkPlanningStatus.RiskArea1.GetKeyValue(),
                            WorkPlanningStatus.RiskArea2.GetKeyValue(),
                            WorkPlanningStatus.RiskArea3.GetKeyValue(),
                            WorkPlanningStatus.Assigned.GetKeyValue(),
                            WorkPlanningStatus.DueForScheduling.GetKeyValue()
                        }
                    };
                }
                else
                {
                    // Incoming parameters override any vessel picked in vessel view above.
                    SelectedVessel = _startParameters.MenuItem;
                }

                WorkPlanningFilterView = new WorkPlanningSideFilterViewModel(_startParameters, NavigationContext, true);
                await WorkPlanningFilterView.InitialiseFilters();
                // The handler is attached only after InitialiseFilters completes, so loading the
                // filters cannot trigger OnFilterApplied.
                WorkPlanningFilterView.ApplyFilterAction += OnFilterApplied;
            }

            if (SelectedVessel != null)
            {
                // Keeps _vesselId in step with the selection before the load reads it.
                _vesselId = SelectedVessel?.Identifier;
                //View Data
                await GetViewDataAsync();
            }
            else
            {
                // With no vessel chosen outside vessel view, the vessel picker is opened so the
                // user can choose one.
                WorkPlanningFilterView.IsVesselsOpen = !IsVesselView;//For Marine Only
            }

            // The panel is refreshed with the parameters last, after GetViewDataAsync may have
            // rewritten their StatusIds.
            WorkPlanningFilterView.Refresh(_startParameters);
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // Each command is created lazily, so a null field means nothing is bound to it yet and
            // there is nothing to notify.
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }

            if (_mapAuthoritiesCommand != null)
            {
                _mapAuthoritiesCommand.RaiseCanExecuteChanged();
            }

            if (_createAdhocJobCommand != null)
            {
                _createAdhocJobCommand.RaiseCanExecuteChanged();
            }

            if (_viewCompletedJobsCommand != null)
            {
                _viewCompletedJobsCommand.RaiseCanExecuteChanged();
            }

            if(_dailyPlanningReportCommand != null)
            {
                _dailyPlanningReportCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Raised by the filter panel on apply; a parameter without a vessel clears the selection
        /// and loads nothing.
        /// </summary>
        private void OnFilterApplied(PlannedMaintenanceStartParameter parameter)
        {
            //Close Filters
            if(WorkPlanningFilterView != null)
            {
                WorkPlanningFilterView.IsVesselsOpen = false;
            }

            _startParameters = parameter;
            if (parameter != null && parameter.MenuItem != null)
            {
                // Writes the applied parameters into the page URL as source tags, the same form
                // RefreshAsync parses back when given a string.
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "PlannedMaintenance",
                        ViewName = "WorkPlanningView",
                        Param = parameter
                    }
                });

                // Compared before _vesselId is overwritten: reapplying with the same vessel gives
                // false, so only the list reloads and the header is kept.
                _isSelectedVesselChanged = _vesselId != parameter.MenuItem.Identifier;
                _vesselId = parameter.MenuItem.Identifier;
                SelectedVessel = parameter.MenuItem;
                // Fire-and-forget, unlike RefreshAsync, which awaits the load.
                GetViewData();
            }
            else
            {
                SelectedVessel = null;
            }
            RaiseCommandChanges();
        }

        private void GetViewData()
        {
            // The discarded task means exceptions from the load are not observed by this caller.
            _ = GetViewDataAsync();
        }

        private async Task GetViewDataAsync()
        {
            // The busy count covers only the header fetch; the list steps run after it is
            // released, and an exception from the fetch skips them.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    if(_isSelectedVesselChanged)
                    {
                        await GetVesselHeaderDetail(_vesselId);
                    }
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            // Order matters: status ids are synced into the parameters, the list is created if
            // missing, then loaded with the current request.
            SetAdditionalFilter();
            InitialisePlanningList();
            GetWorkPlanningList();
            RaiseCommandChanges();
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if(VesselHeaderDetail == null)
            {
                // Created once and reused; later calls only change the vessel id and refresh.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext,ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private void SetAdditionalFilter()
        {
            if (_startParameters != null && WorkPlanningFilterView != null && WorkPlanningFilterView.FilterList != null)
            {
                // The status filter is found by its label; without a match the parameters get a
                // null StatusIds.
                var statusMenuItemMultiSelection = (MenuItemMultiSelection)WorkPlanningFilterView.FilterList.Where(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.StatusFilterName).FirstOrDefault();
                List<string> statusIds = null;
                if (statusMenuItemMultiSelection != null)
                {
                    // A status list is written only for a partial selection: with 8 items all
                    // checked the result stays null (no status restriction), with 3 of 8 checked
                    // it holds those 3 ids, and with none checked it is an empty list.
                    if (statusMenuItemMultiSelection.Items.Count() != statusMenuItemMultiSelection.Items.Where(x => x.IsChecked).Count())
                    {
                        statusIds = statusMenuItemMultiSelection.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
                    }
                }

                // Overwrites the defaults set in RefreshAsync, so the stored parameters follow the
                // panel's checkboxes.
                _startParameters.StatusIds = statusIds;
            }
        }

        private void GetWorkPlanningList()
        {
            if (PlanningList != null)
            {
                if (_startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.WorkPlanningJobNumber))
                {
                    // A job number from the parameters is applied once and then cleared, so later
                    // refreshes show the full list again.
                    PlanningList.SetJobNumber(_startParameters.WorkPlanningJobNumber);
                    _startParameters.WorkPlanningJobNumber = null;
                }
                else
                {
                    // Without a pending job number, any previously applied one is reset.
                    PlanningList.SetJobNumber(null);
                }

                if(_startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.WorkOrderId))
                {
                    // The work order id is also consumed once, but unlike the job number it is not
                    // reset when absent.
                    PlanningList.SetWorkOrderId(_startParameters.WorkOrderId);
                    _startParameters.WorkOrderId = null;
                }

                // The request is set before Refresh so the reload uses the current dates, vessel
                // and statuses, and the tracker view is initialised afterwards.
                PlanningList.GetRequest(GetSearchParameters());
                PlanningList.Refresh();
                PlanningList.InitialiseWorkPlanningTrackerView();
            }
        }

        private WorkPlanningRequest GetSearchParameters()
        {
            // Stays null when no filter panel exists.
            WorkPlanningRequest request = null;
            if (WorkPlanningFilterView != null)
            {
                request = new WorkPlanningRequest
                {
                    StartDate = WorkPlanningFilterView.Filter.StartDate,
                    EndDate = WorkPlanningFilterView.Filter.EndDate,
                    VesselId = _vesselId,
                    StatusIds = GetSelectedStatusIds(),
                };
            }
            return request;
        }

        /// <summary>
        /// Applies the same partial-selection rule as SetAdditionalFilter, but returns the ids
        /// instead of storing them; it assumes the panel and its FilterList are present.
        /// </summary>
        private List<string> GetSelectedStatusIds()
        {
            List<string> statusIds = null;
            var statusMenuItemMultiSelection = (MenuItemMultiSelection)WorkPlanningFilterView.FilterList.Where(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.StatusFilterName).FirstOrDefault();

            if (statusMenuItemMultiSelection != null)
            {
                if (statusMenuItemMultiSelection.Items.Count() != statusMenuItemMultiSelection.Items.Where(x => x.IsChecked).Count())
                {
                    statusIds = statusMenuItemMultiSelection.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
                }
            }
            return statusIds;
        }

        private bool CanRefresh()
        {
            return !IsBusy && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void RefreshData()
        {
            GetWorkPlanningList();
        }

        private bool CanMapAuthorities()
        {
            // Needs a selected vessel and the module's permission for the given security key.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "380A3369-3E52-4A27-BCCA-68437E62FC9D").Permission;
        }

        private void MapAuthorities()
        {
            // The dialog receives the shared start parameters, including any status ids synced by
            // SetAdditionalFilter.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapAuthoritiesDialogView(NavigationContext, _startParameters);
        }

        private MenuItem GetActions()
        {
            MenuItem menuItem = new  MenuItem();
            // Each entry is bound to its lazily built command, so reading Actions also creates
            // these commands.
            menuItem.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand) { DisplaySize = DisplaySize.All });
            menuItem.Items.Add(new MenuItem("Assign Authorities", "Assign Authorities", "MapGeometry", MapAuthoritiesCommand) { DisplaySize = DisplaySize.All });

            menuItem.Items.Add(new MenuItem("Job History", "Job History", "PlannedMaintenanceGeometry", ViewCompletedJobsCommand) { DisplaySize = DisplaySize.All });
            return menuItem;
        }

        private MenuItem GetCreateAction()
        {
            var menuItem = new MenuItem();
            var adhocJobMenuItem = new MenuItem("Adhoc Job", "Adhoc Job", null, CreateAdhocJobCommand);
            // The adhoc job entry is nested in an Add drop-down rather than placed directly on the
            // toolbar.
            var addDropDownButton = new MenuItemDropDownButton("Add", "PlusGeometry", adhocJobMenuItem) { DisplaySize = DisplaySize.All };
            menuItem.Items.Add(addDropDownButton);
            return menuItem;
        }

        private bool CanCreateAdhocJob()
        {
            // Checks _vesselId rather than SelectedVessel, so it follows the id the last load
            // used; the permission check uses a different security key from authority mapping.
            return !string.IsNullOrWhiteSpace(_vesselId) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2B5CD98A-07E8-4039-A16C-C6815AEFA70A").Permission;
        }

        private void CreateAdhocJob()
        {
            // RefreshListing is passed as the save callback so the list reloads after the dialog
            // saves a job.
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                OnWorkPlanningJobSaved = RefreshListing
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobNavigationViewDialog(NavigationContext, parameter);
        }

        private void InitialisePlanningList()
        {
            // The vessel id is passed only at first creation; later vessel changes reach the list
            // through the VesselId of each search request.
            if(_planningList == null)
            {
                PlanningList = new WorkPlanningDetailViewModel(NavigationContext, _vesselId);
            }
        }

        private void RefreshListing(bool refresh)
        {
            // Reloads only when the dialog reports true.
            if (refresh)
            {
                RefreshData();
            }
        }

        private bool CanViewCompletedJobs()
        {
            return !IsBusy && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void ViewCompletedJobs()
        {
            // Filter dates are used when set; otherwise the range runs from today to one month
            // ahead minus a day, so starting on the 10th gives the 10th through the 9th of next
            // month.
            var startParam = new PlannedMaintenanceStartParameter()
            {
                StartDate = (WorkPlanningFilterView != null && WorkPlanningFilterView.Filter != null && WorkPlanningFilterView.Filter.StartDate.HasValue) ? WorkPlanningFilterView.Filter.StartDate : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                EndDate = (WorkPlanningFilterView != null && WorkPlanningFilterView.Filter != null && WorkPlanningFilterView.Filter.EndDate.HasValue) ? WorkPlanningFilterView.Filter.EndDate : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(1).AddDays(-1),
                MenuItem = _selectedVessel
            };

            // History opens as a page navigation rather than a dialog, carrying the vessel
            // selection along.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningHistoryView(startParam);
        }

        private MenuItem CreateReportGroup()
        {
            MenuItem menuItem = new MenuItem();
            // The report entry is nested inside a Reports drop-down button.
            MenuItemDropDownButton dropDownButton = new MenuItemDropDownButton("Reports", "PrintGeometry", new MenuItem("Daily Planning Report", "Daily Planning Report", "ArrowRightGeometry", DailyPlanningReportCommand)) { DisplaySize = DisplaySize.All };
            menuItem.Items.Add(dropDownButton);
            return menuItem;
        }

        private bool CanDailyPlanningReport()
        {
            // Unlike the other vessel checks, this ignores busy state and an empty identifier.
            return SelectedVessel != null;
        }

        private void DailyPlanningReport()
        {
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId
            };
            // Only the vessel id is passed, so the report does not inherit the screen's date or
            // status filters.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToDailyPlanningReportDialog(NavigationContext, parameter);
        }

        public override void Cleanup()
        {
            // The filter panel is cleaned up like in RefreshAsync before the reference is dropped.
            if(_workPlanningFilterView != null)
            {
                _workPlanningFilterView.Cleanup();
                _workPlanningFilterView = null;
            }


            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }


            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }


            // The lazy menus are cleaned up and cleared, so any later access to their properties
            // would build new instances.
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


            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }


            // Clearing the command fields means RaiseCommandChanges then skips them, and the
            // getters would create new commands.
            _createAdhocJobCommand = null;
            _mapAuthoritiesCommand = null;
            _refreshCommand = null;
            _viewCompletedJobsCommand = null;
            _startParameters = null;
            _dailyPlanningReportCommand = null;
           // Base cleanup runs last, after this view model's own children are released.
           base.Cleanup();
        }
    }
}
