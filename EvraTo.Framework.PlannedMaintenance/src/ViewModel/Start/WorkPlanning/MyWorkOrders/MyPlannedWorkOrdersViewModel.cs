/*
 * Runs the "My Tasks" screen: it picks a vessel, shows that vessel's header details and a
 * work-order list narrowed by date range and status from a side filter panel. RefreshAsync builds
 * the side filter once and subscribes OnFilterApplied, which handles later user filtering. Both
 * paths update the shared _vesselId, _startParameters and SelectedVessel, then load through
 * GetViewDataAsync. That method fetches the header only when the vessel changed, creates the list
 * once, and re-queries it using the current filter state. The toolbar menus expose the adhoc-job
 * and refresh commands, whose enabled state is re-checked in RaiseCommandChanges.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MyWorkOrders
{
    public class MyPlannedWorkOrdersViewModel : BaseNavigationViewModel
    {
        #region Private Variable
        private VesselUserMain _user;
        private string _vesselId;
        /// <summary>
        /// Starts true so the first load fetches the header. Afterwards only OnFilterApplied sets
        /// it, by comparing the new vessel id with the old one.
        /// </summary>
        private bool _isSelectedVesselChanged = true;
        /// <summary>
        /// The active filter parameters. They come from the caller, the defaults built in
        /// RefreshAsync, the side filter's Filter, or OnFilterApplied.
        /// </summary>
        private PlannedMaintenanceStartParameter _startParameters;
        private WorkPlanningSideFilterViewModel _workPlanningFilterView;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private MenuItem _actions;
        private MenuItem _otherActions;

        private MyWorkOrdersEntityCollectionViewModel _myWorkOrdersList;

        private RelayCommand _createAdhocJobCommand;
        private RelayCommand _refreshCommand;
        #endregion

        #region Public Properties
        public WorkPlanningSideFilterViewModel WorkPlanningFilterView
        {
            get { return _workPlanningFilterView; }
            set
            {
                Set(() => WorkPlanningFilterView, ref _workPlanningFilterView, value);
            }
        }
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // vessel does not re-raise command state.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// Built once on first access. Cleanup releases only _otherActions.
        /// </summary>
        public MenuItem Actions => _actions ?? (_actions = GetActions());
        public MenuItem OtherActions => _otherActions ?? (_otherActions = GetOtherActions());
        public MyWorkOrdersEntityCollectionViewModel MyWorkOrdersList
        {
            get { return _myWorkOrdersList; }
            set
            {
                Set(() => MyWorkOrdersList, ref _myWorkOrdersList, value);
            }
        }
        public RelayCommand CreateAdhocJobCommand => _createAdhocJobCommand ?? (_createAdhocJobCommand = new RelayCommand(() => CreateAdhocJob(), () => CanCreateAdhocJob()));
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(() => RefreshData(), () => CanRefresh()));
        #endregion

        public MyPlannedWorkOrdersViewModel() : base("My Tasks", "My Tasks", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        /// <summary>
        /// Vessel view forces the vessel from the module service and loads the current user. The
        /// side filter is then created on the first call only; later calls take its current Filter
        /// as the parameters.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            _startParameters = parameter as PlannedMaintenanceStartParameter;

            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    SelectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                }
                await GetCurrentUser();
            }

            if (WorkPlanningFilterView == null)
            {
                if (_startParameters == null)
                {
                    // Default range is the current month. The end date is day 1 at 23:59:59, plus
                    // one month, minus one day, which lands on the month's last day at 23:59:59.
                    // For a 30-day month, day 1 of the next month minus one day gives day 30.
                    _startParameters = new PlannedMaintenanceStartParameter()
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1),
                        MenuItem = SelectedVessel,
                        StatusIds = new List<string> {EnumsHelper.GetKeyValue(WorkPlanningStatus.Pending),
                                                   EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyForExecution),
                                                   EnumsHelper.GetKeyValue(WorkPlanningStatus.Executing),
                                                   EnumsHelper.GetKeyValue(WorkPlanningStatus.Paused),
                                                   EnumsHelper.GetKeyValue(WorkPlanningStatus.Restart),
                                                   EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed),
                                                   EnumsHelper.GetKeyValue(WorkPlanningStatus.Extended),
                                                   EnumsHelper.GetKeyValue(WorkPlanningStatus.Overdue)}
                    };
                }
                else
                {
                    // Keeps the existing _vesselId when the caller's parameter carries no menu
                    // item, but SelectedVessel still takes the null menu item.
                    _vesselId = _startParameters.MenuItem != null ? _startParameters.MenuItem.Identifier : _vesselId;
                    SelectedVessel = _startParameters.MenuItem;
                }

                WorkPlanningFilterView = new WorkPlanningSideFilterViewModel(_startParameters, NavigationContext);
                await WorkPlanningFilterView.InitialiseFilters();
                // Subscribes after the filters are initialised.
                WorkPlanningFilterView.ApplyFilterAction += OnFilterApplied;
            }
            else
            {
                _startParameters = WorkPlanningFilterView.Filter;
            }

            if (SelectedVessel != null)
            {
                await GetViewDataAsync();
            }
            else
            {
                // With no vessel chosen, the vessel selector in the filter is opened unless the
                // screen is tied to a single vessel.
                WorkPlanningFilterView.IsVesselsOpen = !IsVesselView;
            }

            WorkPlanningFilterView.Refresh(_startParameters);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Re-evaluates both commands if they have been created. CanRefresh depends on IsBusy and
        /// SelectedVessel, so it is called after loads and vessel changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }
            if (_createAdhocJobCommand != null)
            {
                _createAdhocJobCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                _user = await VMService.DataService.SSSharedAPI.GetCurrentVeselUser(token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // Operation was cancelled by user.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called when the user applies filters. A null parameter or menu item clears
        /// SelectedVessel without loading, which disables Refresh.
        /// </summary>
        private void OnFilterApplied(PlannedMaintenanceStartParameter parameter)
        {
            _startParameters = parameter;

            if (parameter != null && parameter.MenuItem != null)
            {
                // Recorded before _vesselId is overwritten. Re-applying filters for the same
                // vessel reloads the list but skips the header fetch.
                _isSelectedVesselChanged = _vesselId != parameter.MenuItem.Identifier;
                _vesselId = parameter.MenuItem.Identifier;
                SelectedVessel = parameter.MenuItem;
                // Starts the async load without awaiting it, because this handler is synchronous.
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
            var x = GetViewDataAsync();
        }

        /// <summary>
        /// The busy indicator covers only the header fetch. The list is initialised and re-queried
        /// after it.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && _isSelectedVesselChanged)
                {
                    await GetVesselHeaderDetail(_vesselId).ConfigureAwait(true);
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            InitialiseMyWorkOrdersList();
            GetMyWorkOrdersList();
            RaiseCommandChanges();
        }

        private void InitialiseMyWorkOrdersList()
        {
            if (MyWorkOrdersList == null)
            {
                // Created once with the vessel id current at that time. Later vessel changes reach
                // the list through VesselId in the request from GetSearchParameters.
                MyWorkOrdersList = new MyWorkOrdersEntityCollectionViewModel(NavigationContext, _vesselId);
            }
        }

        private void GetMyWorkOrdersList()
        {
            if (MyWorkOrdersList != null)
            {
                // The request is set before Refresh so the reload uses the latest dates, vessel
                // and statuses.
                MyWorkOrdersList.GetRequest(GetSearchParameters());
                MyWorkOrdersList.Refresh();
                MyWorkOrdersList.InitialiseWorkPlanningTrackerView();
            }
        }

        /// <summary>
        /// Returns null when no side filter exists. Otherwise dates come from the filter and the
        /// vessel from _vesselId.
        /// </summary>
        private WorkPlanningRequest GetSearchParameters()
        {
            WorkPlanningRequest searchData = null;
            if (WorkPlanningFilterView != null)
            {
                searchData = new WorkPlanningRequest()
                {
                    StartDate = WorkPlanningFilterView.Filter.StartDate,
                    EndDate = WorkPlanningFilterView.Filter.EndDate,
                    VesselId = _vesselId,
                    StatusIds = GetSelectedStatusIds()
                };
            }
            return searchData;
        }

        /// <summary>
        /// Returns null, meaning no status restriction, when the status filter is missing or every
        /// status is checked. For example, 8 of 8 checked gives null, and 3 of 8 checked gives
        /// those 3 AttributeIds. If none are checked, the result is an empty list.
        /// </summary>
        private List<string> GetSelectedStatusIds()
        {
            List<string> statusIds = null;
            var statusFilter = WorkPlanningFilterView.FilterList.Where(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.StatusFilterName).FirstOrDefault() as MenuItemMultiSelection;
            if(statusFilter != null)
            {
                if(statusFilter.Items.Count() != statusFilter.Items.Where(x => x.IsChecked).Count())
                {
                    // Assumes each item in the status filter is a checkbox over a maintenance
                    // attribute lookup, and takes its AttributeId.
                    statusIds = statusFilter.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
                }
            }
            return statusIds;
        }

        /// <summary>
        /// Creates the header view model on first use and reuses it, switching only its VesselId
        /// before refreshing.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            await VesselHeaderDetail.RefreshDetail().ConfigureAwait(true);
        }

        #region Commands
        /// <summary>
        /// Disabled while busy or when no vessel with a non-blank identifier is selected.
        /// </summary>
        private bool CanRefresh()
        {
            return !IsBusy && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }
        /// <summary>
        /// Re-queries the list with the current filter state; it does not refetch the header.
        /// </summary>
        private void RefreshData()
        {
            GetMyWorkOrdersList();
        }

        /// <summary>
        /// Needs a vessel id and permission from the PlannedMaintenance security key for adhoc
        /// jobs.
        /// </summary>
        private bool CanCreateAdhocJob()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2B5CD98A-07E8-4039-A16C-C6815AEFA70A").Permission;
        }

        private void CreateAdhocJob()
        {
            PMSNavigationParameter param = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                OnWorkPlanningJobSaved = RefreshMyWorkOrdersList
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, param);
        }
        #endregion

        #region Actions

        /// <summary>
        /// Wraps the adhoc-job entry in an "Add" drop-down, bound to CreateAdhocJobCommand, so the
        /// menu follows that command's enabled state.
        /// </summary>
        private MenuItem GetActions()
        {
            MenuItem actions = new MenuItem();
            MenuItem adHoc = new MenuItem("Adhoc Job", "Adhoc Job", null, CreateAdhocJobCommand);
            MenuItemDropDownButton dropdownItem = new MenuItemDropDownButton("Add", "PlusGeometry", adHoc)
            {
                DisplaySize = DisplaySize.UltraCompact
            };
            actions.Items.Add(dropdownItem);
            return actions;
        }

        /// <summary>
        /// Single compact Refresh button bound to RefreshCommand.
        /// </summary>
        private MenuItem GetOtherActions()
        {
            MenuItem otherActions = new MenuItem();
            otherActions.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand)
            {
                DisplaySize = DisplaySize.UltraCompact
            });
            return otherActions;
        }
        #endregion

        /// <summary>
        /// Reloads only on a true flag, and only if the list has been created.
        /// </summary>
        private void RefreshMyWorkOrdersList(bool isRefresh)
        {
            if (isRefresh)
            {
                GetMyWorkOrdersList();
            }
        }
        /// <summary>
        /// Cleans up the child view models that own resources before nulling them, then calls the
        /// base class cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID, RefreshMyWorkOrdersList);

            if (_workPlanningFilterView != null)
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

            if (_otherActions != null)
            {
                _otherActions.Cleanup();
                _otherActions = null;
            }

            if (_myWorkOrdersList != null)
            {
                _myWorkOrdersList.Cleanup();
                _myWorkOrdersList = null;
            }

            _refreshCommand = null;
           
            _startParameters = null;

            
            base.Cleanup();
        }
    }
}
