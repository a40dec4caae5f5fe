/*
 * Drives a job history screen for one vessel. RefreshAsync builds a side filter from the start
 * parameters, or from defaults when there are none. Whenever a vessel is set, either at start or
 * through the filter's apply action, it reloads the vessel header and rebuilds the history list.
 * The list request is built from the filter's date range, the current vessel id and the status
 * entries ticked in the filter menu. The Refresh action, a messenger message and filter changes
 * all reach the list through GetCOWHistoryList, and Cleanup releases the child view models and
 * drops the messenger registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using InvalidOperationException = System.InvalidOperationException;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.History
{
    public class WorkPlanningHistoryViewModel : BaseNavigationViewModel
    {
        #region Fields

        string _vesselId;
        PlannedMaintenanceStartParameter _startParameters;

        WorkPlanningSideFilterViewModel _workPlanningFilterView;
        UserMenuItem _selectedVessel;

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        VesselSentinelValueViewModel _vesselSentinelValue;


        MenuItem _actions;

        WorkPlanningDetailViewModel _planningList;
        COWJobHistoryScrollCollectionViewModel _JobHistoryList;
        /// <summary>
        /// Set to true by every RefreshAsync. OnFilterApplied sets it to false when the same vessel
        /// is applied again, which lets GetViewDataAsync skip reloading the header.
        /// </summary>
        bool _isSelectedVesselChanged = true;
        RelayCommand _refreshCommand;
        #endregion

        #region Properties

        public WorkPlanningSideFilterViewModel WorkPlanningFilterView
        {
            get => _workPlanningFilterView;
            set { Set(() => WorkPlanningFilterView, ref _workPlanningFilterView, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set
            {
                // Set returns true only when the value actually changes, so the Refresh command's
                // enabled state is re-evaluated only for a new vessel.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public VesselSentinelValueViewModel VesselSentinelValue
        {
            get => _vesselSentinelValue;
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }


        public MenuItem Actions => _actions ?? (_actions = GetActions());


        public WorkPlanningDetailViewModel PlanningList
        {
            get => _planningList;
            set { Set(() => PlanningList, ref _planningList, value); }
        }
        public COWJobHistoryScrollCollectionViewModel JobHistoryList
        {
            get => _JobHistoryList;
            set { Set(() => JobHistoryList, ref _JobHistoryList, value); }
        }
        public RelayCommand RefreshCommand
        {
            // Created lazily, so RaiseCommandChanges only notifies it once something has read this
            // property.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData, CanRefresh)); }
        }
        #endregion

        #region Constructors and Destructors

        public WorkPlanningHistoryViewModel()
            : base("Job History", "Job History", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
            // Any bool sent with this token reloads the history list, and the value itself is
            // ignored.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, "RefreshWorkPlanningHistoryList", RefreshListing);
        }

        #endregion



        #region Methods (Protected)
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter or one of another type leaves _startParameters null, and the
            // default branch below fills it in.
            _startParameters = parameter as PlannedMaintenanceStartParameter;
            // A full refresh always treats the vessel as new, so the header is fetched again.
            _isSelectedVesselChanged = true;

            if (IsVesselView)
            {
                // In vessel view the vessel comes from the module's current vessel details, and
                // only when they carry a non-blank id.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    SelectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                }
            }
            // The filter is torn down on every refresh, so the null check below always passes and
            // a new filter is built with the current parameters.
            if (_workPlanningFilterView != null)
            {
                _workPlanningFilterView.Cleanup();
                _workPlanningFilterView = null;
            }
            if (WorkPlanningFilterView is null)
            {
                if (_startParameters is null)
                {
                    // With no start parameters, history defaults to the completed, cancelled and
                    // due-to-expire statuses for whatever vessel is selected so far, which may be
                    // none.
                    _startParameters = new PlannedMaintenanceStartParameter
                    {
                        MenuItem = SelectedVessel,
                        StatusIds = new List<string> { EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed), EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled), EnumsHelper.GetKeyValue(WorkPlanningStatus.DueToExpire) }
                    };
                }
                else
                {
                    // Parameters supplied by the caller decide the vessel and override the one
                    // taken in vessel view.
                    SelectedVessel = _startParameters.MenuItem;
                }


                // The window runs from midnight 30 days ago to the last second of tomorrow. On day
                // D it is D−30 00:00:00 to D+1 23:59:59, because midnight of D+2 minus one second
                // falls on D+1. Any dates the caller passed are replaced.
                _startParameters.StartDate = DateTime.Now.AddDays(-30).Date;
                _startParameters.EndDate = DateTime.Now.AddDays(2).Date.AddSeconds(-1);
                WorkPlanningFilterView = new WorkPlanningSideFilterViewModel(_startParameters, NavigationContext, true);
                await WorkPlanningFilterView.InitialiseFilters();

                // Later filter changes reach OnFilterApplied, which reloads the data without going
                // through RefreshAsync.
                WorkPlanningFilterView.ApplyFilterAction += OnFilterApplied;
            }

            if (SelectedVessel != null)
            {
                _vesselId = SelectedVessel?.Identifier;

                await GetViewDataAsync();
            }
            else
            {
                // With no vessel, the vessel selector is opened for the user to pick one, except
                // in vessel view.
                WorkPlanningFilterView.IsVesselsOpen = !IsVesselView;
            }
            WorkPlanningFilterView.Refresh(_startParameters);
            
            RaiseCommandChanges();
        }



        /// <summary>
        /// Adds the Refresh command to the base notification, because CanRefresh depends on IsBusy
        /// and SelectedVessel.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods (Private)

        private void OnFilterApplied(PlannedMaintenanceStartParameter parameter)
        {
            // The applied parameters replace the stored ones even when they carry no vessel.
            _startParameters = parameter;
            if (parameter != null && parameter.MenuItem != null)
            {
                // This is compared before _vesselId is overwritten. For example, applying the same
                // vessel with new dates gives false, so only the list is reloaded and the header
                // is kept.
                _isSelectedVesselChanged = _vesselId != parameter.MenuItem.Identifier;
                _vesselId = parameter.MenuItem.Identifier;
                SelectedVessel = parameter.MenuItem;
                GetViewData();
            }
            else
            {
                // Without a vessel nothing is loaded, and the Refresh command becomes disabled.
                SelectedVessel = null;
            }
           
            RaiseCommandChanges();

        }

        private void GetViewData()
        {
            // Starts the load without awaiting it, so OnFilterApplied returns at once.
            Task task = GetViewDataAsync();
        }

        private async Task GetViewDataAsync()
        {
            // Marks the view busy and swaps any earlier cancellation token for a fresh one before
            // loading.
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {              
                // The header is reloaded only for a non-blank vessel that changed, and the busy
                // marker covers only this step.
                if (!string.IsNullOrWhiteSpace(_vesselId) && _isSelectedVesselChanged)
                {
                    await GetVesselHeaderDetail(_vesselId);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
            // A new history collection is created on each load and then given the request, so it
            // is bound to the latest vessel id.
            InitialiseJobHistoryList();
            GetCOWHistoryList();
            RaiseCommandChanges();
            ClearIsDirty();
            RemoveIsDirty();
        }

        private void GetCOWHistoryList()
        {
            if (JobHistoryList != null)
            {
                JobHistoryList.GetRequest(GetCOWRequestParameters());
                JobHistoryList.VesselHeaderDetail =  VesselHeaderDetail != null ? VesselHeaderDetail : null;
                JobHistoryList.Refresh();
                JobHistoryList.InitialiseWorkPlanningTrackerView();
            }
        }

        /// <summary>
        /// Returns null when there is no filter view, and GetRequest then receives null. Otherwise
        /// the dates come from the filter's current StartDate and EndDate, not from
        /// _startParameters.
        /// </summary>
        private COWJobHistoryDetailRequest GetCOWRequestParameters()
        {
            COWJobHistoryDetailRequest request = null;
            if (WorkPlanningFilterView != null)
            {
                request = new COWJobHistoryDetailRequest
                {                   
                    FromDate = WorkPlanningFilterView.Filter.StartDate,
                    ToDate = WorkPlanningFilterView.Filter.EndDate,
                    VesselId = _vesselId,
                    StatusIds = GetSelectedStatusIds()
                };
            }
            return request;
        }

        /// <summary>
        /// Takes the first multi-selection menu whose label matches the status filter name and
        /// returns the AttributeId of each checked item. It returns null, not an empty list, when
        /// the menu is missing or nothing is ticked.
        /// </summary>
        private List<string> GetSelectedStatusIds()
        {
            List<string> statusList = null;
            var statusMenu = (MenuItemMultiSelection)WorkPlanningFilterView.WorkPlanningHistoryFilters.Where(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.HistoryPlanningStatusFilterName).FirstOrDefault();
            if (statusMenu != null && statusMenu.Items != null && statusMenu.Items.Any(x => x.IsChecked == true))
            {
                statusList = statusMenu.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
            }
            return statusList;
        }
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused, and only its VesselId changes
            // between loads.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private bool CanRefresh()
        {
            // Enabled only while no load is running and a vessel with a non-blank identifier is
            // selected.
            return !IsBusy && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void RefreshData()
        {
            // Re-sends the current request to the existing list without recreating it or reloading
            // the header.
            GetCOWHistoryList();
        }

        private MenuItem GetActions()
        {
            var menu = new MenuItem();

            menu.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand) { DisplaySize = DisplaySize.Large });
            return menu;
        }
        private void InitialiseJobHistoryList()
        {
            JobHistoryList = new COWJobHistoryScrollCollectionViewModel(NavigationContext, vesselId: _vesselId);
        }

        private void RefreshListing(bool obj)
        {
            GetCOWHistoryList();
        }

        /// <summary>
        /// Releases each child view model this class holds and drops the messenger subscription
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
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

            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }

          
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            if (_JobHistoryList != null)
            {
                _JobHistoryList.Cleanup();
                _JobHistoryList = null;
            }

            _refreshCommand = null;
            _startParameters = null;
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<bool>(this, "RefreshWorkPlanningHistoryList", new Action<bool>(RefreshListing));
            base.Cleanup();
        }

      



        #endregion
    }
}
