/*
 * Runs the allotments screen, which shows one vessel's crew allotment header for one pay month and
 * hands it to three tabs. Refresh turns the navigation parameter into the _inputParameters
 * dictionary, copies it into the page URL, builds the shared _fetchHeaderRequest, fetches the
 * header and then refreshes the tab collection with the header entity, the request, the dashboard
 * status tracker and the vessel id. Picking a vessel in the lookup, or a new month, updates
 * _inputParameters and the URL, rebuilds or changes the same request, refetches and refreshes the
 * tabs again. Side filter picks that are not vessels or fleet lists are passed on as a search in
 * the vessel lookup. InitialiseTabs must run before tab selection or tab refresh, because those
 * reach tabs by index.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.VIAAdvice;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// This ViewModel handles the Post All Allotments Screen
    /// </summary>
    public class PostAllotmentsViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Sent to the tabs as "VesselId"; it comes from the client detail in Refresh or from the
        /// menu item identifier in FetchData.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Copied into the side filter's FleetId each time Refresh runs.
        /// </summary>
        private string _fleetId;
        /// <summary>
        /// One request object that CreateRequest and SelectedMonthChanged change in place; this
        /// same instance is put into the tab parameters as "AllotmentHeader".
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;
        private string _clientId;
        /// <summary>
        /// The last parameter set given to TabItems.Refresh; it is rebuilt after every header fetch
        /// that returns data.
        /// </summary>
        private Dictionary<string, dynamic> _outputParameter;
        #endregion

        #region DataFields

        /// <summary>
        ///   Gets or sets the DataField PayrollVesselLookup
        /// </summary>
        public PayrollVesselLookupControlViewModel PayrollVesselLookup
        {
            get
            {
                return _payrollVesselLookup;
            }
            set
            {
                Set(() => PayrollVesselLookup, ref _payrollVesselLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the DataField TabItems
        /// </summary>
        public TabCollectionViewModel TabItems
        {
            get
            {
                return _tabItems;
            }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        /// <summary>
        /// Gets or sets the DataField SideFilterView
        /// </summary>
        public GrossPayrollCrewVesselListingSideViewModel SideFilterView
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

        /// <summary>
        /// Gets or sets the Datefield Selected month
        /// </summary>
        public DateTime? SelectedMonth
        {
            get
            {
                return _selectedMonth;
            }
            set
            {
                // Set returns true only when the value really changes, so picking the same month
                // again does not refetch, and setting null stores the value without a fetch.
                if (Set(() => SelectedMonth, ref _selectedMonth, value))
                {
                    if (value.HasValue)
                    {
                        SelectedMonthChanged(value.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Datefield Vessel header
        /// </summary>
        public string VesselHeader
        {
            get
            {
                return _vesselHeader;
            }
            set
            {
                Set(() => VesselHeader, ref _vesselHeader, value);
            }
        }

        /// <summary>
        /// Gets or sets the Datefield  AccountCompanyName
        /// </summary>
        public string AccountCompanyName
        {
            get
            {
                return _accountCompanyName;
            }
            set
            {
                Set(() => AccountCompanyName, ref _accountCompanyName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Datefield  PayFrequency
        /// </summary>
        public string PayFrequency
        {
            get
            {
                return _payFrequency;
            }
            set
            {
                Set(() => PayFrequency, ref _payFrequency, value);
            }
        }

        /// <summary>
        /// Gets or sets the Datefield  ActiveStatus
        /// </summary>
        public bool ActiveStatus
        {
            get
            {
                return _activeStatus;
            }
            set
            {
                Set(() => ActiveStatus, ref _activeStatus, value);
            }
        }

        /// <summary>
        /// The navigation parameters for the screen. They are kept in step with the picked month
        /// and vessel, written into the URL, and passed back to Refresh by RefreshData.
        /// </summary>
        private Dictionary<string, dynamic> _inputParameters;

        /// <summary>
        /// Gets or sets the DataField  Crew Allotment Summary details
        /// </summary>
        public CrewAllotmentDetailsResponseViewModel CrewAllotmentHeader
        {
            get
            {
                return _crewAllotmentHeader;
            }
            set
            {
                Set(() => CrewAllotmentHeader, ref _crewAllotmentHeader, value);
            }
        }

        /// <summary>
        /// Refresh sets this to true, and SelectedTabChanged sets it to false while the purchase
        /// center tab (index 1) is selected.
        /// </summary>
        public bool IsDatePickerEnabled
        {
            get
            {
                return _isDatePickerEnabled;
            }
            set
            {
                Set(() => IsDatePickerEnabled, ref _isDatePickerEnabled, value);
            }
        }

        /// <summary>
        /// Read from the "DashboardAllotmentStatus" parameter and passed on to the tabs unchanged.
        /// </summary>
        private DashboardAllotmentStatusTracker? _allotmentStatusTracker;
        private PayrollVesselLookupControlViewModel _payrollVesselLookup;
        private TabCollectionViewModel _tabItems;
        private GrossPayrollCrewVesselListingSideViewModel _sideFilterView;
        /// <summary>
        /// The side filter item last picked as a vessel or fleet list, or the synthetic
        /// PayrollVessel item built when a vessel is picked in the lookup.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu;
        /// <summary>
        /// Refresh writes to this field directly instead of the property, so the setter's fetch
        /// does not run there.
        /// </summary>
        DateTime? _selectedMonth;
        private string _vesselHeader;
        private string _accountCompanyName;
        private string _payFrequency;
        private bool _activeStatus;
        private CrewAllotmentDetailsResponseViewModel _crewAllotmentHeader;
        private bool _isDatePickerEnabled;
        #endregion

        #region Commands
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first access; Cleanup clears it, so a later access builds a new
                // command.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintData));
            }
        }
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor of the view model.
        /// </summary>
        public PostAllotmentsViewModel() :
            base(
                "Allotments",
                "Allotments",
                new ResourceIcon(resourceKey: "AllotmentsGeometry"))
        {
            // Check and Skip Execution in Design Mode
            if (IsInDesignMode) { return; }
        }

        #endregion

        #region Refresh


        /// <summary>
        /// This Method is executed when the screen opens up and each time the
        ///  tab refresh button is pressed
        /// </summary>
        /// <param name="parameter"></param>
        protected override async void Refresh(object parameter)
        {
            // The tabs are rebuilt below with the first tab selected, so the date picker starts
            // enabled again.
            IsDatePickerEnabled = true;
            // Initliaise the main tab , with initial default value;
            InitialiseTabs();

            // Set the Data from the parameter which is a dictionary collection for Output parameters
            if (parameter != null && parameter is string)
            {
                // Defaults for keys that may be missing. They are handed to ContextDataHelper
                // together with the string, and the result replaces the parameter when it is a
                // dictionary.
                var input = new Dictionary<string, dynamic>()
                {
                    { "ClientDetail", new ClientSetUpResponseViewModel(NavigationContext)},
                    { "PayRollPeriodStartDate", DateTime.Now },
                    { "DashboardAllotmentStatus", default(DashboardAllotmentStatusTracker) },
                    { "NavigatedAllotmentTab", AllotmentTab.DirectPayment }
                };
                var allDetails = ContextDataHelper.GetAllSourceParameters(input, parameter as string);
                // If the helper result is not a dictionary, this gives null and only the newly
                // built tabs remain.
                parameter = allDetails as Dictionary<string, dynamic>;
            }
            if (parameter != null && parameter is Dictionary<string, dynamic>)
            {
                _inputParameters = parameter as Dictionary<string, dynamic>;
                UpdateURLParameters();
                // The values are dynamic. A missing key gives null for strings, DateTime.Now for
                // the period date and null for the tracker and the sub tab.
                AccountCompanyName = _inputParameters.ContainsKey("AccountCompanyName") ? _inputParameters["AccountCompanyName"] : null;
                var payPeriodDate = (_inputParameters.ContainsKey("PayRollPeriodStartDate") ? (DateTime)_inputParameters["PayRollPeriodStartDate"] : DateTime.Now);
                PayFrequency = _inputParameters.ContainsKey("PayFrequency") ? _inputParameters["PayFrequency"] : null;
                _allotmentStatusTracker = _inputParameters.ContainsKey("DashboardAllotmentStatus") ?
                    _inputParameters["DashboardAllotmentStatus"] : default(DashboardAllotmentStatusTracker?);
                AllotmentTab? selectedSubTab = _inputParameters.ContainsKey("NavigatedAllotmentTab") ?
                    _inputParameters["NavigatedAllotmentTab"] : default(AllotmentTab?);

                // When ClientDetail is absent, an empty client view model is used, so vessel id,
                // client id and vessel name all come out as their defaults.
                ClientSetUpResponseViewModel tempobj = _inputParameters.ContainsKey("ClientDetail") ?
                    _inputParameters["ClientDetail"] as ClientSetUpResponseViewModel : new ClientSetUpResponseViewModel();
                _vesselId = tempobj.VesselIdentifier;
                ActiveStatus = tempobj.IsActive;
                _clientId = tempobj.ClientIdentifier;

                VesselHeader = tempobj.VesselName;
                // Writing to the field skips SelectedMonthChanged, which would otherwise start a
                // second header fetch; the property change is raised at the end of Refresh
                // instead.
                _selectedMonth = payPeriodDate;
                // CreateRequest also stores the client id. The header must be loaded before the
                // tab parameters are built, because they use CrewAllotmentHeader.
                CreateRequest(payPeriodDate, _clientId);
                await GetHeaderDetails(_fetchHeaderRequest);
                // A new lookup is built on every Refresh, and its selection callback is
                // OnPayrollVesselSelectionChanged.
                PayrollVesselLookup = new PayrollVesselLookupControlViewModel(NavigationContext, OnPayrollVesselSelectionChanged);
                if (tempobj != null)
                    PayrollVesselLookup.SelectedItem = new BaseScrollItem<ClientSetUpResponseViewModel>(tempobj, NavigationContext);
                // The side filter is built and opened once; later refreshes only push the fleet id
                // and reapply its selection.
                if (SideFilterView == null)
                {
                    SideFilterView = new GrossPayrollCrewVesselListingSideViewModel(NavigationContext, OnMenuSelectionChanged, true);
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.Initialise();
                    SideFilterView.SetSelectedItem();
                    SideFilterView.IsVesselsOpen = true;
                }
                else
                {
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.SetSelectedItem();
                }
                // Must come after InitialiseTabs, because it casts tabs 0 and 1 to their concrete
                // types.
                SetSubTabVisibilityForDashboardNavigation(selectedSubTab);
                // A failed or cancelled fetch leaves the header null, and the tabs are then
                // refreshed with null.
                if (CrewAllotmentHeader != null)
                {
                    _outputParameter = new Dictionary<string, dynamic>()
                        {
                            { "CrewDetail", CrewAllotmentHeader.Entity},
                            { "AllotmentHeader", _fetchHeaderRequest },
                            { "DashboardAllotmentStatus", _allotmentStatusTracker},
                            {"VesselId", _vesselId }


                        };
                    // Refresh the fist tab , by passing the parameter
                    TabItems.Refresh(_outputParameter);

                }
                else
                {
                    TabItems.Refresh(null);
                }
                // Lets bindings pick up the month written directly to _selectedMonth above.
                RaisePropertyChanged(() => SelectedMonth);
            }
        }

        /// <summary>
        /// This method sets the visibility of the tab items based on the sub tab details
        /// </summary>
        /// <param name="selectedSubTab"></param>
        private void SetSubTabVisibilityForDashboardNavigation(AllotmentTab? selectedSubTab)
        {
            // DirectPayment selects tab 0. FundRequest and BankFile both select tab 1 and pass it
            // the sub selection. Any other value, or null, keeps the default tab.
            if (selectedSubTab != null)
            {
                switch (selectedSubTab)
                {
                    case AllotmentTab.DirectPayment:
                        ((DirectPaymentAllotmentViewModel)TabItems[0]).IsSelected = true;
                        break;
                    case AllotmentTab.FundRequest:
                        ((PaymentViaPurchaseCenterViewModel)TabItems[1]).IsSelected = true;
                        ((PaymentViaPurchaseCenterViewModel)TabItems[1]).SetTabSelectionParameter(AllotmentTab.FundRequest);
                        break;
                    case AllotmentTab.BankFile:
                        ((PaymentViaPurchaseCenterViewModel)TabItems[1]).IsSelected = true;
                        ((PaymentViaPurchaseCenterViewModel)TabItems[1]).SetTabSelectionParameter(AllotmentTab.BankFile);
                        break;
                }

            }
        }

        private void UpdateURLParameters()
        {
            // The whole _inputParameters dictionary goes into the URL, so this runs after every
            // change to it.
            PageSourceParameters parameters = new PageSourceParameters
            {
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "PostAllotmentsView",
                    Param = _inputParameters
                }
            };
            // SetURL is inherited from the base navigation view model.
            SetURL(parameters);
        }
        /// <summary>
        /// This method is executed when vesseles are selected from side filter
        /// </summary>
        /// <param name="item"></param>
        private void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {
            // Vessel and fleet list picks are only recorded here and start no fetch.
            if (item != null && (item.MenuItemType == UserMenuItemType.Vessel || item.MenuItemType == UserMenuItemType.FleetList))
                _selectedMenu = item;
            // Every other item type is sent to the vessel lookup as a search, with the item as the
            // search parameter and its description as the search text.
            if (item != null && item.MenuItemType != UserMenuItemType.Vessel && !(item.MenuItemType == UserMenuItemType.FleetList))
            {
                PayrollVesselLookup.SearchParameter = item;
                PayrollVesselLookup.SearchCommand.Execute(item.Description);
            }
        }

        /// <summary>
        /// This method is executed when vessels are Selected from right side control
        /// </summary>
        private void OnPayrollVesselSelectionChanged(BaseScrollItem<ClientSetUpResponseViewModel> payrollVessel)
        {
            // Builds a PayrollVessel menu item from the picked vessel, so FetchData can take the
            // header name and vessel id from it.
            if (payrollVessel != null && payrollVessel.Entity != null)
            {
                _selectedMenu = new PayrollMenuHierarchyItem();
                _selectedMenu.Description = payrollVessel.Entity.VesselName;
                _selectedMenu.MenuItemType = UserMenuItemType.PayrollVessel;
                _selectedMenu.Identifier = payrollVessel.Entity.VesselIdentifier;
                // Clears selections on both nested levels of the side filter, so it does not keep
                // showing another item as selected. This only happens if something there is
                // selected.
                if (SideFilterView != null && SideFilterView.Any(x => x.HasItems && (x.Items.Any(y => y.IsSelected) || (x.Items.Any(y => y.HasItems && y.Items.Any(z => z.IsSelected))))))
                {
                    SideFilterView.Where(x => x.HasItems).ToList().ForEach(x =>
                    {
                        x.Items.ToList().ForEach(y =>
                        {
                            y.IsSelected = false;
                            if (y.HasItems)
                            {
                                y.Items.ToList().ForEach(z => z.IsSelected = false);
                            }
                        });
                    });
                }
                // Storing the new vessel as ClientDetail means RefreshData and the URL reopen this
                // vessel, not the one first navigated to.
                if (_inputParameters != null)
                {
                    if (_inputParameters.ContainsKey("ClientDetail"))
                    {
                        _inputParameters["ClientDetail"] = payrollVessel.Entity;
                    }
                    else
                    {
                        _inputParameters.Add("ClientDetail", payrollVessel.Entity);
                    }
                    UpdateURLParameters();

                }

                // FetchData builds its request from this client id, so it must be set first.
                _clientId = payrollVessel.Entity.ClientIdentifier;
                // The task is discarded, so the handler returns before the header arrives.
                _ = FetchData(_selectedMenu);
            }
        }

        /// <summary>
        /// Initalise tabs used inside this views
        /// </summary>
        private void InitialiseTabs()
        {
            // The order is fixed: SetSubTabVisibilityForDashboardNavigation and SelectedTabChanged
            // use index 0 for direct payment and index 1 for the purchase center tab.
            TabItems = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
            {
                new DirectPaymentAllotmentViewModel(NavigationContext),
                new PaymentViaPurchaseCenterViewModel(NavigationContext),
                new AllotmentErrorTabViewModel(NavigationContext),
            });
            // Every tab's selection change updates the date picker state.
            for (int cnt = 0; cnt < TabItems.Count; cnt++)
            {
                TabItems[cnt].SelectedChanged += (sender, args) => SelectedTabChanged();
                if (cnt == 1)
                {
                    // Tab 1 also re-checks on any property change, and
                    // SetSubTabVisibilityForDashboardNavigation changes it through IsSelected.
                    TabItems[cnt].PropertyChanged += (sender, args) => SelectedTabChanged();
                }
            }

        }
        private void SelectedTabChanged()
        {
            // With no tabs, the result is null and the picker stays enabled.
            var fundRequestBankFileTabVM = TabItems == null ||
               !TabItems.Any() ||
               TabItems[1] == null ?
               null :
               TabItems[1] as PaymentViaPurchaseCenterViewModel;

            IsDatePickerEnabled = fundRequestBankFileTabVM == null || !fundRequestBankFileTabVM.IsSelected;
        }

        #endregion
        #region Command Methods
        private void PrintData()
        {
        }
        private void RefreshData()
        {
            // Refresh runs again with the stored dictionary, which already holds the latest month
            // and ClientDetail. When it is null, Refresh only rebuilds the tabs.
            Refresh(_inputParameters);
        }
        #endregion
        #region Datafetch
        /// <summary>
        /// This method fetches data for the given class 
        /// </summary>
        private async Task FetchData(PayrollMenuHierarchyItem item)
        {
            // The header name and vessel id come from the menu item; the client id was set by the
            // caller before this runs.
            VesselHeader = item.Description;
            _vesselId = item.Identifier;
            // The month already shown is kept when the vessel changes. The client id is the one
            // set for the newly picked vessel.
            CreateRequest(_selectedMonth.GetValueOrDefault(), _clientId);
            await GetHeaderDetails(_fetchHeaderRequest);
            if (CrewAllotmentHeader != null)
            {
                _outputParameter = new Dictionary<string, dynamic>()
                        {
                            { "CrewDetail", CrewAllotmentHeader.Entity},
                            { "AllotmentHeader", _fetchHeaderRequest },
                            { "DashboardAllotmentStatus", _allotmentStatusTracker},
                            {"VesselId", _vesselId }


                        };
                // Refresh the fist tab , by passing the parameter
                TabItems.Refresh(_outputParameter);
            }
            else
            {
                // With no header, the tabs are refreshed with null, just as in Refresh.
                TabItems.Refresh(null);
            }
        }

        /// <summary>
        /// This method fetches based on Selected Month
        /// </summary>
        /// <param name="selctedMonth"></param>
        private async void SelectedMonthChanged(DateTime selctedMonth)
        {
            // Creates the request if a month is picked before any Refresh has built one.
            if (_fetchHeaderRequest == null)
            {
                _fetchHeaderRequest = new AllotmentSummaryRequest();
            }
            if (_inputParameters != null)
            {
                if (_inputParameters.ContainsKey("PayRollPeriodStartDate"))
                {
                    // Stores the new month so the URL and a later RefreshData open this month.
                    _inputParameters["PayRollPeriodStartDate"] = SelectedMonth;
                }
                else
                {
                    _inputParameters.Add("PayRollPeriodStartDate", SelectedMonth);
                }
                UpdateURLParameters();

            }
            // Moves the range to whole calendar months. Picking the 20th of a month gives FromDate
            // on the 1st at 00:00:00 and ToDate on that month's last day at 23:59:59.
            _fetchHeaderRequest.FromDate = new DateTime(SelectedMonth.GetValueOrDefault().Year, SelectedMonth.GetValueOrDefault().Month, 1);
            _fetchHeaderRequest.ToDate = _fetchHeaderRequest.FromDate.AddMonths(1).AddSeconds(-1);
            // The vessel id is left unchanged; only the client id and the dates are sent again.
            _fetchHeaderRequest.ClientId = _clientId;
            await GetHeaderDetails(_fetchHeaderRequest);
            if (CrewAllotmentHeader != null)
            {
                _outputParameter = new Dictionary<string, dynamic>()
                        {
                            { "CrewDetail", CrewAllotmentHeader.Entity},
                            { "AllotmentHeader", _fetchHeaderRequest },
                            { "DashboardAllotmentStatus", _allotmentStatusTracker},
                            {"VesselId", _vesselId }


                        };
                // Refresh the fist tab , by passing the parameter
                TabItems.Refresh(_outputParameter);

            }
            else
            {
                TabItems.Refresh(null);
            }
        }

        /// <summary>
        /// Fetches the crew allotment header details for the given request
        /// </summary>
        /// <param name="request"></param>
        private async Task GetHeaderDetails(AllotmentSummaryRequest request)
        {
            // Each AddIsBusy is matched by RemoveIsBusy in finally, so the busy state is cleared
            // on success, on cancellation and on any other exception.
            AddIsBusy();
            CrewAllotmentDetailsResponse data = null;
            try
            {
                // The current token is released before a new one is taken, so each call gets its
                // own token.
                ReleaseCurrentCancelationToken();
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentHeaderDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Skip
            }
            finally
            {
                RemoveIsBusy();
            }

            // The old header is cleaned up and cleared before the result is looked at, so a fetch
            // that returns nothing leaves CrewAllotmentHeader null, and callers refresh the tabs
            // with null.
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }

            if (data != null)
            {
                CrewAllotmentHeader = new CrewAllotmentDetailsResponseViewModel(data, NavigationContext);
            }
        }
        /// <summary>
        /// Sets ToDate to one second before the same time one month later. FromDate on the 15th at
        /// 10:00 gives ToDate on the 15th of the next month at 09:59:59. This range is not moved to
        /// the start of the month.
        /// </summary>
        private void CreateRequest(DateTime fromDate, string clientId)
        {
            if (_fetchHeaderRequest == null)
            {
                _fetchHeaderRequest = new AllotmentSummaryRequest();
            }
            // Also updates the shared client id, which later month and vessel changes reuse.
            _clientId = clientId;
            _fetchHeaderRequest.FromDate = fromDate;
            _fetchHeaderRequest.ToDate = fromDate.AddMonths(1).AddSeconds(-1);
            _fetchHeaderRequest.ClientId = clientId;
        }

        #endregion
        #region Cleanup

        /// <summary>
        /// Cleanup all objects and unsubscribe from events.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the commands makes their getters build new ones if the view model is used
            // again.
            _refreshCommand = null;
            _printCommand = null;
            // Each child view model is cleaned up before it is released, so its own handlers and
            // resources go with it.
            if (PayrollVesselLookup != null)
            {
                PayrollVesselLookup.Cleanup();
                PayrollVesselLookup = null;
            }
            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }
            if (_selectedMenu != null)
            {
                _selectedMenu = null;
            }
            if (SideFilterView != null)
            {
                SideFilterView.Cleanup();
                SideFilterView = null;
            }
            // The dictionary is emptied before it is released.
            if (_inputParameters != null)
            {
                _inputParameters.Clear();
                _inputParameters = null;
            }
            if (_fetchHeaderRequest != null)
            {
                _fetchHeaderRequest = null;
            }
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }
            // Resets the tracker so a later Refresh without that parameter does not pass on a
            // stale status.
            _allotmentStatusTracker = default(DashboardAllotmentStatusTracker?);
            // The base cleanup runs last, after every child of this view model has been released.
            base.Cleanup();

        }
        #endregion
    }
}
