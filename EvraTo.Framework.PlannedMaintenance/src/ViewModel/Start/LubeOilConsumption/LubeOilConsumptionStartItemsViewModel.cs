/*
 * Drives the lube oil consumption side list for one vessel. Refresh takes the vessel and a default
 * date range from the start parameter, or from the module's vessel details in vessel view. It then
 * sets up the side filter and runs GetViewDataAsync. That method asks the server two questions in
 * order: whether lube oil setup is complete, and then whether the opening stock has been added.
 * Only when both are true is the list loaded; otherwise the list is reset and the user is sent to
 * the setup-pending alert or the current ROB setup view. GetItems applies the same two cached
 * flags before it builds the summary request. Messenger notifications about changed summary
 * entities reload the list and keep the changed report selected.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    #region LubeOilConsumptionStartItemsViewModel
    public class LubeOilConsumptionStartItemsViewModel : SideListViewModel<LubeOilSummaryDetailViewModel>
    {
        #region Constructor
        /// <summary>
        /// Get the Lube Oil Consumption Report Details View Model
        /// </summary>
        /// <param name="navigationContext"></param>
        public LubeOilConsumptionStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Lube Oil Consumption")
        {
            // Each report change anywhere in the app reaches OnSelectedMonthReportStatusChanged;
            // Cleanup unregisters this same handler.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<EntityChangedMessage<LubeOilSummaryDetail>>(this, OnSelectedMonthReportStatusChanged);

        }
        /// <summary>
        /// Set the DesignContext to Create dummy data
        /// </summary>
         public LubeOilConsumptionStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Lube Oil Consumption")
        {
            // Design-time constructor with a design navigation context; it makes no service calls.
            if (IsInDesignMode)
            {
                // Code runs in Blend/Visual Studio --> don't access the database !!
            }
        }
        #endregion Constructor

        /// <summary>
        /// Set by ExtractParameters; handed to the side filter and reused when FilterChanged sees a
        /// vessel switch.
        /// </summary>
        private PlannedMaintenanceStartParameter _startParameter = null;
        /// <summary>
        /// Empty or null means no vessel; the commands are then disabled and no data is fetched.
        /// </summary>
        private string _vesselId = null;
        private UserMenuItem _usermenuItem = null;

        /// <summary>
        /// Cached server answer read by GetItems. It is only reassigned when a vessel id is
        /// present, so otherwise an earlier value carries over.
        /// </summary>
        private bool _isVesselLubeOilSetupCompleted = false;
        
        /// <summary>
        /// Cached server answer that is checked after the setup flag; it is rechecked after an
        /// opening stock save via RefreshFlagAndListAsync.
        /// </summary>
        private bool _isOpeningStockAdded = false;
        
        /// <summary>
        /// Sets the items in the list and creates their view models
        /// </summary>
        protected override async Task<ScrollResult<List<LubeOilSummaryDetailViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Re-checks the cached flags so that a list load started through the base class still
            // redirects instead of querying an unprepared vessel.
            if (_isVesselLubeOilSetupCompleted == true)
            {
                if (_isOpeningStockAdded == true)
                {
                    PagedResponse<List<LubeOilSummaryDetail>> pagedResponse = null;
                    LubeOilSummaryRequest searchRequest = new LubeOilSummaryRequest()
                    {
                        VesselId = _vesselId
                    };
                    if (_startDate.HasValue == true)
                    {
                        // Drops the time of day so that the range starts at midnight.
                        searchRequest.FromDate = new DateTime(_startDate.Value.Year, _startDate.Value.Month, _startDate.Value.Day);
                    }
                    if (_endDate.HasValue == true)
                    {
                        // Widens the end to the last day of its month at 23:59:59. For example, a
                        // day-15 end date in a 30-day month becomes day 1 at 23:59:59, then day 1
                        // of the next month, then day 30 at 23:59:59.
                        searchRequest.ToDate = (new DateTime(_endDate.Value.Year, _endDate.Value.Month, 1, 23, 59, 59).AddMonths(1)).AddDays(-1);
                    }
                    searchRequest.PageNumber = request.PageNumber;
                    // Page size is fixed at 1000 regardless of request.PageSize, so a normal range
                    // arrives as one page.
                    searchRequest.PageSize = 1000;
                    searchRequest.TotalRecords = request.TotalRecords;

                    // Without a vessel, pagedResponse stays null and the method falls through to
                    // the empty result.
                    if (string.IsNullOrWhiteSpace(_vesselId) == false)
                    {
                        pagedResponse = await VMService.DataService.VesselPMSService.GetVesselLubeOilSummaryDetail(searchRequest);
                    }

                    if (pagedResponse != null && pagedResponse.Result != null && pagedResponse.Result.Any() == true)
                    {
                        var result = pagedResponse.Result.Select(x => new LubeOilSummaryDetailViewModel(x, NavigationContext)).ToList();
                        //logic to load the selected log report from summary & detail
                        if (!string.IsNullOrWhiteSpace(_selectedReportId) && result.Any(x => x.LosId == _selectedReportId))
                        {
                            SelectedItem = result.FirstOrDefault(x => x.LosId == _selectedReportId);
                        }
                        else
                        {
                            SelectedItem = result.FirstOrDefault();
                        }
                        // Paging figures come from the server response, not from the request.
                        return new ScrollResult<List<LubeOilSummaryDetailViewModel>>(result, pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
                    }
                }
                else
                {
                    // Setup is complete but there is no opening stock, so the list is cleared and
                    // the user is taken to enter current ROB.
                    Reset();
                    NavigateLubeOilCurrentRobSetupView();
                }
            }
            else
            {
                Reset();
                NavigateLubeOilSetupPendingAlertView();
            }

            // Every path without data returns an empty page, including an empty server result.
            return ScrollResult<List<LubeOilSummaryDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Set only by the change message handler and never cleared, so it survives across reloads.
        /// </summary>
        private string _selectedReportId;

        /// <summary>
        /// Extract the parameters passed in
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // In vessel view, the module's current vessel gives the default vessel and menu item;
            // the start parameter below can override it.
            if (IsVesselView == true)
            {
                if (VMService.ModuleService.VesselDetails != null && string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId) == false)
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _usermenuItem = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                    };
                }
            }

            // Any parameter that is not a start parameter becomes null here and is replaced by the
            // fallback below.
            _startParameter = parameter as PlannedMaintenanceStartParameter;
            if (_startParameter == null)
            {
                // Fallback parameter; its MenuItem is null when the vessel view branch did not set
                // one.
                _startParameter = new PlannedMaintenanceStartParameter()
                {
                    MenuItem = _usermenuItem
                };
            }

            // The default start is today at midnight minus three months. It is written to the
            // field, not the property, so OnStartDateChanged does not start a reload during
            // extraction.
            _startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-3);
            RaisePropertyChanged(() => StartDate);

            //EndDate only holds the month and year
            _endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(1);
            // Notifies bindings manually because the setter, which would raise it, was bypassed.
            RaisePropertyChanged(() => EndDate);

            // Always true after the fallback above.
            if(_startParameter != null)
            {
                // Writes the default range into the parameter so the side filter starts from the
                // same dates.
                _startParameter.StartDate = _startDate;
                _startParameter.EndDate = _endDate;

                // The parameter's menu item replaces the one set above. Only a vessel-type item
                // yields a vessel id; any other item clears it.
                _usermenuItem = _startParameter.MenuItem;
                if (_usermenuItem != null && _usermenuItem.UserMenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel)
                {
                    _vesselId = _usermenuItem.Identifier;
                }
                else
                {
                    _vesselId = null;
                }
            }
        }

        #region SideFilterView
        /// <summary>
        /// Created once by InitialiseSideFilters and reused across refreshes until Cleanup.
        /// </summary>
        private LubeOilConsumptionSideFilterViewModel _sideFilterView = null;
        /// <summary>
        /// Gets and sets the SideFilterView
        /// </summary>
        public LubeOilConsumptionSideFilterViewModel SideFilterView
        {
            get
            {
                return _sideFilterView;
            }

            set
            {
                Set(() => SideFilterView, ref _sideFilterView, value);
            }
        }

        private DateTime? _startDate = null;
        public DateTime? StartDate
        {
            get
            {
                return _startDate;
            }

            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // date causes no reload.
                if (Set(() => StartDate, ref _startDate, value) == true)
                {
                    OnStartDateChanged();
                }
            }
        }
        private DateTime? _endDate = null;
        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                if (Set(() => EndDate, ref _endDate, value) == true)
                {
                    OnEndDateChanged();
                }
            }
        }

       private MenuItem _reportsGroup = null;
        public MenuItem ReportsGroup
        {
            get
            {
                // Built once on first access and disposed of in Cleanup.
                return _reportsGroup ?? (_reportsGroup = GetReports());
            }
        }

        /// <summary>
        /// Commands LubeOilConsumptionSetupCommand
        /// </summary>
        private RelayCommand _lubeOilComponentSetupCommand = null;
        public RelayCommand LubeOilComponentSetupCommand
        {
            get
            {
                // Enabled only while a vessel id exists; RaiseCommandChanges re-evaluates this
                // after the vessel checks.
                return _lubeOilComponentSetupCommand ?? (_lubeOilComponentSetupCommand = new RelayCommand(NavigateLubeOilComponentSetup, CanNavigateLubeOilComponentSetup));
            }
        }

        /// <summary>
        /// Command RefreshCommand
        /// </summary>
        private RelayCommand _refreshCommand = null;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Clears dirty flags and reloads, the same as after a saved opening stock.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails));
            }
        }

        /// <summary>
        /// Commands to printer yearly lube oil consumption
        /// </summary>
        private RelayCommand _printYearlyLubeOilConsumptionReportCommand = null;
        public RelayCommand PrintYearlyLubeOilConsumptionReportCommand
        {
            get
            {
                // Shares the vessel-id rule with the setup command and backs the single entry in
                // ReportsGroup.
                return _printYearlyLubeOilConsumptionReportCommand ?? (_printYearlyLubeOilConsumptionReportCommand = new RelayCommand(PrintYearlyLubeOilConsumptionReport, CanPrintYearlyLubeOilConsumptionReport));
            }
        }
        #endregion SideFilterView

        /// <summary>
        /// Initialise side filters
        /// </summary>
        private void InitialiseSideFilters()
        {
            // The filter gets the start parameter only when it is created; later calls pass the
            // new one through Refresh below.
            if (_sideFilterView == null)
            {
                _sideFilterView = new LubeOilConsumptionSideFilterViewModel(NavigationContext, _startParameter);
            }

            // Reassigned on every initialisation so the filter always calls back into this
            // instance.
            SideFilterView.ApplyFilterAction = FilterChanged;
            SideFilterView.Refresh(_startParameter);

        }

        /// <summary>
        /// Reports the changes linked to filters
        /// </summary>
        /// <param name="filter"></param>
        private void FilterChanged(PlannedMaintenanceStartParameter filter)
        {
            if (filter != null)
            {
                // Fields are set directly, so the date setters' reload logic does not run and the
                // filter's dates are accepted as given.
                _startDate = filter.StartDate;
                _endDate = filter.EndDate;

                _usermenuItem = filter.MenuItem;

                // A different vessel needs the full Refresh path, which re-extracts parameters
                // (resetting both dates to their defaults) and repeats the setup checks. The same
                // vessel only reloads the list with the new dates.
                if (_vesselId != filter.MenuItem.Identifier)
                {
                    Refresh(_startParameter);
                }
                else
                {
                    Refresh();
                }
            }

        }

        /// <summary>
        /// The order matters: the opening stock question is only asked once setup is known to be
        /// complete.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            if (string.IsNullOrWhiteSpace(_vesselId) == false)
            {
                await IsVesselLubeOilSetupCompleted();

                if (_isVesselLubeOilSetupCompleted == true)
                {
                    await IsVesselLubeOilConsumptionOpeningStockAdded();
                    if (_isOpeningStockAdded == true)
                    {
                        Refresh();
                    }
                    else
                    {
                        Reset();
                        NavigateLubeOilCurrentRobSetupView();
                    }
                }
                else
                {
                    Reset();
                    NavigateLubeOilSetupPendingAlertView();
                }

            }

            // Runs even without a vessel so the commands become disabled when the vessel is
            // cleared.
            RaiseCommandChanges();
            
        }

        /// <summary>
        /// Updates _isOpeningStockAdded from the server; the busy counter is raised and always
        /// lowered in finally.
        /// </summary>
        private async Task IsVesselLubeOilConsumptionOpeningStockAdded()
        {
            AddIsBusy();

            // A newly constructed token can never be cancelled, so the catch below only sees
            // cancellations raised inside the service.
            CancellationToken cancellationToken = new CancellationToken();

            try
            {
                if (string.IsNullOrWhiteSpace(_vesselId) == false)
                {
                    _isOpeningStockAdded = await VMService.DataService.VesselPMSService.IsOpeningStockAdded(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            { 
                //Set the busy indicator
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Updates _isVesselLubeOilSetupCompleted the same way; exceptions other than cancellation
        /// are not caught here.
        /// </summary>
        private async Task IsVesselLubeOilSetupCompleted()
        {
            AddIsBusy();

            CancellationToken cancellationToken = new CancellationToken();

            try
            {
                if (string.IsNullOrWhiteSpace(_vesselId) == false)
                {
                    _isVesselLubeOilSetupCompleted = await VMService.DataService.VesselPMSService.IsVesselLubeOilSetupCompleted(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                //Set the busy indicator
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Raise changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The getters create the commands lazily, so these calls also instantiate them on
            // first use.
            if (LubeOilComponentSetupCommand != null)
            {
                LubeOilComponentSetupCommand.RaiseCanExecuteChanged();
            }

            if (PrintYearlyLubeOilConsumptionReportCommand != null)
            {
                PrintYearlyLubeOilConsumptionReportCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanNavigateLubeOilComponentSetup()
        {
            return string.IsNullOrWhiteSpace(_vesselId) == false;
        }
        /// <summary>
        /// Opens the vessel's lube oil setup for the current menu item; it is reachable only while
        /// a vessel id exists.
        /// </summary>
        private void NavigateLubeOilComponentSetup()
        {
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                SelectedVessel = _usermenuItem
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilVesselSetup(NavigationContext, parameter);
        }

        /// <summary>
        /// Method to Navigate to LubeOil Setup pending alert
        /// </summary>
        private void NavigateLubeOilSetupPendingAlertView()
        {
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                SelectedVessel = _usermenuItem
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilSetupPendingAlertView(NavigationContext, parameter);
        }

        /// <summary>
        /// Method to Navigate to LubeOil Current ROB setup view
        /// </summary>
        private void NavigateLubeOilCurrentRobSetupView()
        {
            // The ROB setup view gets a callback that opens the opening stock entry for the date
            // chosen there.
            LubeOilNavigationParameter parameter = new LubeOilNavigationParameter()
            {
                SelectedUserMenuItem = _usermenuItem,
                OpenOpeningStock = NavigateToLubeOilOpeningStockView
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilCurrentRobSetupView(NavigationContext, parameter);
        }
        private void NavigateToLubeOilOpeningStockView(DateTime readingDate)
        {
            // Marks the entry as opening stock. OnSave leads back to RefreshFlagAndList, which
            // re-checks the flag before reloading.
            LubeOilNavigationParameter parameter = new LubeOilNavigationParameter()
            {
                VesselId = _usermenuItem.Identifier,
                ReadingDate = readingDate,
                IsOpeningStock = true,
                OnSave = RefreshFlagAndList
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilOpeningStockView(parameter);
        }
        private void RefreshFlagAndList(bool refresh)
        {
            // Fire-and-forget: the callback is synchronous, so the task is discarded.
            _ = RefreshFlagAndListAsync(refresh);
        }

        private async Task RefreshFlagAndListAsync(bool refresh)
        {
            await IsVesselLubeOilConsumptionOpeningStockAdded();
            // If the stock is still missing after the save, the user is returned to ROB setup
            // instead of getting an empty list.
            if(_isOpeningStockAdded == true)
            {
                RefreshList(refresh);
            }
            else
            {
                Reset();
                NavigateLubeOilCurrentRobSetupView();
            }
        }

        private void RefreshList(bool refresh)
        {
            // A false argument does nothing. A true one clears dirty state on this list, its
            // context and the parent context before reloading.
            if (refresh == true)
            {
                ClearIsDirty();
                if(NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                    if(NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }
                Refresh();
            }
        }
        
        private void OnSelectedMonthReportStatusChanged(EntityChangedMessage<LubeOilSummaryDetail> selectedReport)
        {
            if (selectedReport != null && selectedReport.Entity != null)
            {
                // Remembered so that GetItems reselects this report after the reload.
                _selectedReportId = selectedReport.Entity.LosId;
            }
            // Sends true on the dashboard token so listeners refresh along with this list.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "RefreshLubeOilConsumptionDashboardMessengerToken");

            RefreshList(true);
        }

        private void RefreshPageDetails()
        {
            RefreshList(true);
        }

        #region Reports 
        /// <summary>
        /// Report section
        /// </summary>
        /// <returns></returns>
        private MenuItem GetReports()
        {
            MenuItem menu = new MenuItem();

            // One "Lube Oil" dropdown holding the yearly report entry, wired to the print command
            // and so sharing its enablement.
            MenuItemDropDownButton dropDownItems = new MenuItemDropDownButton("Lube Oil", "PrintGeometry",
                new MenuItem("TECH06 Yearly Consumption Report", "TECH06 Yearly Consumption Report", null, PrintYearlyLubeOilConsumptionReportCommand))
            {
                DisplaySize = DisplaySize.All
            };

            menu.Items.Add(dropDownItems);
            return menu;
        }

        private bool CanPrintYearlyLubeOilConsumptionReport()
        {
            return string.IsNullOrWhiteSpace(_vesselId) == false;
        }

        /// <summary>
        /// Opens the print dialog for the current vessel id.
        /// </summary>
        private void PrintYearlyLubeOilConsumptionReport()
        {
            LubeOilNavigationParameter parameter = new LubeOilNavigationParameter()
            {
                VesselId = _vesselId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilConsumptionPrintReportDialogView(NavigationContext, parameter);
        }

        #endregion Reports

        /// <summary>
        /// Reports the changes linked to filters
        /// </summary>
        private void OnStartDateChanged()
        {
            // Keeps the start on or before the end by pulling the end forward. A comparison with a
            // null date is false, so nothing is adjusted then.
            if (_startDate > _endDate)
            {
                _endDate = _startDate;
                RaisePropertyChanged(() => EndDate);
            }
            // Reloads with the new range; ExtractParameters avoids this by writing the field
            // directly.
            Refresh();
        }
        /// <summary>
        /// Reports the changes linked to filters
        /// </summary>
        private void OnEndDateChanged()
        {
            // Mirror of the start rule: an end before the start pulls the start back to it.
            if (_endDate < _startDate)
            {
                _startDate = _endDate;
                RaisePropertyChanged(() => StartDate);
            }
            Refresh();
        }

        protected override MenuItem CreateActions()
        {
            MenuItem menu = new MenuItem();

            // Context-sized action for component setup, enabled by the same vessel-id rule.
            MenuItem lubeOilComponentSetupMenuItem = new MenuItem("LO Component setup", "Lube Oil Component setup", "LubeOilSetupGeometry", LubeOilComponentSetupCommand)
            {
                DisplaySize = DisplaySize.Context
            };
            menu.Items.Add(lubeOilComponentSetupMenuItem);

            return menu;
        }

        /// <summary>
        /// OnSelectedItemChanged
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Refresh the view
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(object parameter)
        {
            // The order matters: parameters must be extracted before the side filter is built from
            // _startParameter. The view data load is then started without being awaited.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            ExtractParameters(parameter);

            InitialiseSideFilters();
            _ = GetViewDataAsync();
        }

        public override void Cleanup()
        {
            // Matches the registration in the constructor. References are released and the owned
            // filter and report menu are cleaned up before the base cleanup.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<EntityChangedMessage<LubeOilSummaryDetail>>(this, OnSelectedMonthReportStatusChanged);

            if (_startParameter != null) { _startParameter = null; }
            if(_usermenuItem != null) { _usermenuItem = null; }
            if (_sideFilterView != null)
            {
                _sideFilterView.Cleanup();
                _sideFilterView = null;
            }

            if (_reportsGroup != null) { _reportsGroup.Cleanup(); _reportsGroup = null; }
            _lubeOilComponentSetupCommand = null;
            _printYearlyLubeOilConsumptionReportCommand = null;

            base.Cleanup();
        }
    }
    #endregion LubeOilConsumptionStartItemsViewModel
}
