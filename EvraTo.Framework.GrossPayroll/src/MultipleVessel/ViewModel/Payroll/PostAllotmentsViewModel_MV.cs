/*
 * Loads and shows one vessel's crew allotment header for a pay month and hands it to three
 * allotment tabs. Refresh reads the navigation parameters, builds the vessel lookup and side menu,
 * stores the month and awaits the header fetch. A vessel picked in the lookup, a leaf picked in
 * the side menu, or a new month each rebuild the shared request and refetch. All paths share
 * _fetchHeaderRequest, CrewAllotmentHeader, _vesselId, _clientId and _allotmentStatusTracker, and
 * all finish by refreshing TabItems with either a parameter dictionary or null. InitialiseTabs
 * must run before any tab is selected or refreshed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class PostAllotmentsViewModel_MV : BaseNavigationViewModel
    { 
        #region Private Variables

        private string _vesselId;
        /// <summary>
        /// Refresh always sets this to an empty string before passing it to the side menu.
        /// </summary>
        private string _fleetId;
        /// <summary>
        /// One request object, created on first use and then changed in place by CreateRequest and
        /// SelectedMonthChanged. The same instance goes to the tabs under "AllotmentHeader", so
        /// later changes show through that reference.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;
        private string _clientId;

        /// <summary>
        /// Rebuilt after each successful header fetch with the keys CrewDetail, AllotmentHeader,
        /// DashboardAllotmentStatus and VesselId, then passed to TabItems.Refresh.
        /// </summary>
        Dictionary<string, object> _outputParameter;

        #endregion Private Variables

        #region Public Properties

        private PayrollVesselLookupControlViewModel _payrollVesselLookup;
        /// <summary>
        /// Gets the payroll vessel lookup values
        /// </summary>
        public PayrollVesselLookupControlViewModel PayrollVesselLookup
        {
            get { return _payrollVesselLookup; }
            set { Set(() => PayrollVesselLookup, ref _payrollVesselLookup, value); }
        }

        private TabCollectionViewModel _tabItems;
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }

            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        private GrossPayrollCrewVesselListingSideViewModel_MV _sideFilterView;
        public GrossPayrollCrewVesselListingSideViewModel_MV SideFilterView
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
        /// Set by a vessel lookup pick or by a Fleet or VesselParent side-menu pick. Leaf picks in
        /// the side menu fetch data without storing it here.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu;

        private DateTime? _selectedMonth;
        public DateTime? SelectedMonth
        {
            get
            {
                return _selectedMonth;
            }

            set
            {
                // Set returns false when the value is unchanged, so choosing the same month again
                // starts no fetch. Setting null stores the value but starts no fetch.
                if (Set(() => SelectedMonth, ref _selectedMonth, value))
                {
                    if (value.HasValue)
                    {
                        SelectedMonthChanged(value.Value);
                    }
                }
            }
        }

        private string _vesselHeader;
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

        private string _accountCompanyName;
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

        private string _payFrequency;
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

        private bool _activeStatus;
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
        /// Holds the dictionary Refresh last accepted, so RefreshData can replay it.
        /// </summary>
        private Dictionary<string, object> _inputParameters;

        #endregion

        #region public Commands

        private CrewAllotmentDetailsResponseViewModel _crewAllotmentHeader;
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
        /// Null when the navigation parameters lack the DashboardAllotmentStatus key. It is passed
        /// to the tabs unchanged on every fetch.
        /// </summary>
        private DashboardAllotmentStatusTracker? _allotmentStatusTracker;

        /// <summary>
        /// Relay command for printing.
        /// </summary>
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first read and then reused. Cleanup drops it, so a later read creates
                // a new one.
                return _printCommand
                    ?? (_printCommand = new RelayCommand(PrintData));
            }
        }

        /// <summary>
        /// Relay command for refreshing the allotment details.
        /// </summary>
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand
                    ?? (_refreshCommand = new RelayCommand(RefreshData));
            }
        }

        #endregion public Commands
        #region Constructor
        public PostAllotmentsViewModel_MV()
            : base("Allotments", "Allotments", new ResourceIcon("AllotmentsGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructor 

        #region Public Overrides

        /// <summary>
        /// Async void, so callers such as RefreshData cannot await it. The tabs are refreshed only
        /// after the awaited header fetch completes.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // The tabs are rebuilt on every call, even when the parameter is neither a string nor
            // a dictionary. SetSubTabVisibilityForDashboardNavigation indexes into these new tabs.
            InitialiseTabs();

            // A string parameter is resolved through ContextDataHelper with these defaults. If the
            // result is not a dictionary, the `as` cast leaves parameter null and the rest of the
            // method is skipped.
            if (parameter != null && parameter is string)
            {
                Dictionary<string, object> inputParam = new Dictionary<string, object>()
                {
                    { "ClientDetail", new ClientSetUpResponseViewModel(NavigationContext, false) },
                    { "PayRollPeriodStartDate", DateTime.Now },
                    { "DashboardAllotmentStatus", DashboardAllotmentStatusTracker.NoAllotments},
                    { "NavigatedAllotmentTab", AllotmentTab.DirectPayment }
                };

                object allDetails = ContextDataHelper.GetAllSourceParameters(inputParam, parameter as string);

                parameter = allDetails as Dictionary<string, object>;
            }

            if (parameter != null && parameter is Dictionary<string, object>)
            {

                // The dictionary is kept by reference and not copied.
                _inputParameters = parameter as Dictionary<string, object>;

                PageSourceParameters req = new PageSourceParameters
                {
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "GrossPayroll",
                        ViewName = "PostAllotmentsView_MV",
                        Param = _inputParameters
                    }
                };
                SetURL(req);

                _fleetId = "";

                // The dictionary must hold a ClientSetUpResponseViewModel under ClientDetail;
                // otherwise tempobj is null and the next line throws.
                var tempobj = _inputParameters["ClientDetail"] as ClientSetUpResponseViewModel;
                _vesselId = tempobj.VesselIdentifier;

                ActiveStatus = tempobj.IsActive;
                // AccountCompanyName, PayRollPeriodStartDate and PayFrequency are read without a
                // key check. A missing key throws KeyNotFoundException, and a value of the wrong
                // type throws InvalidCastException.
                AccountCompanyName = (string)_inputParameters["AccountCompanyName"];
                DateTime payPeriodDate = (DateTime)_inputParameters["PayRollPeriodStartDate"];
                PayFrequency = (string)_inputParameters["PayFrequency"];
                _allotmentStatusTracker = _inputParameters.ContainsKey("DashboardAllotmentStatus") ? (DashboardAllotmentStatusTracker?)_inputParameters["DashboardAllotmentStatus"] : null;

                AllotmentTab? selectedSubTab = _inputParameters.ContainsKey("NavigatedAllotmentTab") ? (AllotmentTab?)_inputParameters["NavigatedAllotmentTab"] : null;

                PayrollVesselLookup = new PayrollVesselLookupControlViewModel(NavigationContext, OnPayrollVesselSelectionChanged);
                
               
                // The side menu is built and initialised only once. Later refreshes only reset its
                // fleet and reapply its selection.
                if (SideFilterView == null)
                {
                    SideFilterView = new GrossPayrollCrewVesselListingSideViewModel_MV(NavigationContext, OnMenuSelectionChanged,true);
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.Initialise();
                    SideFilterView.SetSelectedItem();
                    SideFilterView.IsVesselsOpen = true;
                    VesselHeader = tempobj.VesselName;
                }
                else
                {
                    SideFilterView.FleetId = _fleetId;
                    SideFilterView.SetSelectedItem();
                    VesselHeader = tempobj.VesselName;
                }

                // Must follow InitialiseTabs, since it selects tabs by index.
                SetSubTabVisibilityForDashboardNavigation(selectedSubTab);

                _clientId = tempobj.ClientIdentifier;

                // The month is stored without going through the setter, so no separate header
                // fetch starts here. The awaited fetch below loads the header.
                Set(() => SelectedMonth, ref _selectedMonth, payPeriodDate);

                // CreateRequest and the awaited fetch below always run, whether or not the month
                // changed.
                CreateRequest(payPeriodDate, tempobj.ClientIdentifier);

                await GetHeaderDetails(_fetchHeaderRequest);

                // When the fetch returns nothing or is cancelled, CrewAllotmentHeader is null and
                // the tabs are refreshed with null.
                if (CrewAllotmentHeader != null)
                {
                    _outputParameter = new Dictionary<string, object>()
                    {
                        { "CrewDetail", CrewAllotmentHeader.Entity },
                        { "AllotmentHeader", _fetchHeaderRequest },
                        { "DashboardAllotmentStatus", _allotmentStatusTracker },
                        { "VesselId", _vesselId }
                    };
                    TabItems.Refresh(_outputParameter);
                }
                else
                {
                    TabItems.Refresh(null);
                }
               
            }
        }

        /// <summary>
        /// Tab indexes match the order in InitialiseTabs: 0 is direct payment and 1 is payment via
        /// purchase center. FundRequest and BankFile both open tab 1 and pass the sub-tab on to it.
        /// A null or any other value leaves the default selection.
        /// </summary>
        private void SetSubTabVisibilityForDashboardNavigation(AllotmentTab? selectedSubTab)
        {
            if (selectedSubTab != null)
            {
                switch (selectedSubTab)
                {
                    case AllotmentTab.DirectPayment:
                        ((DirectPaymentAllotmentViewModel_MV)TabItems[0]).IsSelected = true;

                        break;
                    case AllotmentTab.FundRequest:
                        ((PaymentViaPurchaseCenterViewModel_MV)TabItems[1]).IsSelected = true;
                        ((PaymentViaPurchaseCenterViewModel_MV)TabItems[1]).SetTabSelectionParameter(AllotmentTab.FundRequest);
                        break;
                    case AllotmentTab.BankFile:
                        ((PaymentViaPurchaseCenterViewModel_MV)TabItems[1]).IsSelected = true;
                        ((PaymentViaPurchaseCenterViewModel_MV)TabItems[1]).SetTabSelectionParameter(AllotmentTab.BankFile);
                        break;

                }
            }
        }

        /// <summary>
        /// Turns the lookup's vessel into a PayrollVessel menu item. The vessel's ClientIdentifier
        /// becomes the item's Identifier, and FetchData later uses it as both vessel id and client
        /// id.
        /// </summary>
        void OnPayrollVesselSelectionChanged(BaseScrollItem<ClientSetUpResponseViewModel> payrollVessel)
        {
          
            if (payrollVessel != null && payrollVessel.Entity != null)
            {
                _selectedMenu = new PayrollMenuHierarchyItem();

                _selectedMenu.Description = payrollVessel.Entity.VesselName;
                _selectedMenu.MenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.PayrollVessel; //Payroll Vessel
                _selectedMenu.Identifier = payrollVessel.Entity.ClientIdentifier;

                ////Need to set IsSelected = false for previously selected item
                if (SideFilterView != null && SideFilterView.Any(x => x.HasItems && (x.Items.Any(y => y.IsSelected) || x.Items.Any(y => y.HasItems && y.Items.Any(z => z.IsSelected)))))
                {
                    // Clears selection on the second and third levels of the side menu, under
                    // top-level nodes that have items. Top-level nodes keep their own IsSelected.
                    SideFilterView.Where(x => x.HasItems).ToList().ForEach(y =>
                    {
                        y.Items.ToList().ForEach(z =>
                        {
                            z.IsSelected = false;

                            if (z.HasItems)
                            {
                                z.Items.ToList().ForEach(q => q.IsSelected = false);
                            }
                        });
                    });
                }

                // The task is not awaited, so this handler returns before the header loads.
                var resultTask = FetchData(_selectedMenu);

            }


        }

        void InitialiseTabs()
        {
            // A new collection replaces the old one on each call. The previous collection is not
            // cleaned up here.
            TabItems = new TabCollectionViewModel(NavigationContext,
                new DirectPaymentAllotmentViewModel_MV(NavigationContext),
                new PaymentViaPurchaseCenterViewModel_MV(NavigationContext),
                new AllotmentErrorTabViewModel_MV(NavigationContext)
                );
        }

        /// <summary>
        /// Implementation for printing.
        /// </summary>
        private void PrintData()
        {
        }

        /// <summary>
        /// Implementation for refreshing the allotment details.
        /// </summary>
        private void RefreshData()
        {
            // Replays the stored parameters. Before the first accepted Refresh, or after Cleanup,
            // this is null, so only the tabs are rebuilt.
            Refresh(_inputParameters);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null item is ignored. Fleet and VesselParent items are only remembered; any other type
        /// triggers a fetch that is not awaited.
        /// </summary>
        async void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {

            if (item != null && (item.MenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.Fleet || item.MenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.VesselParent))
            {
                _selectedMenu = item;
            }

            if (item != null && item.MenuItemType != DataServices.Shared.Enumerations.Common.UserMenuItemType.Fleet && item.MenuItemType != DataServices.Shared.Enumerations.Common.UserMenuItemType.VesselParent)
            {
                var task = FetchData(item);
            }

           
        }

        private async Task FetchData(PayrollMenuHierarchyItem item)
        {
              
            VesselHeader = item.Description;

            _vesselId = item.Identifier;
                      
            // If no month is set, GetValueOrDefault gives DateTime.MinValue, so the request covers
            // the first month of year 1.
            CreateRequest(_selectedMonth.GetValueOrDefault(), item.Identifier);

            await GetHeaderDetails(_fetchHeaderRequest);

            if (CrewAllotmentHeader != null)
            {
                _outputParameter = new Dictionary<string, object>()
                    {
                        { "CrewDetail", CrewAllotmentHeader.Entity },
                        { "AllotmentHeader", _fetchHeaderRequest },
                        { "DashboardAllotmentStatus", _allotmentStatusTracker},
                        { "VesselId", _vesselId }
                    };

                TabItems.Refresh(_outputParameter);
            }
            else
            {
                TabItems.Refresh(null);
            }

        }

        /// <summary>
        /// Snaps the month to its first day at midnight, then ends the range one second before the
        /// next month. A value on the 17th gives the 1st at 00:00:00 through the month's last day
        /// at 23:59:59. It keeps the client id from the last request.
        /// </summary>
        private async void SelectedMonthChanged(DateTime selctedMonth)
        {
            if (_fetchHeaderRequest == null)
            {
                _fetchHeaderRequest = new AllotmentSummaryRequest();
            }

            _fetchHeaderRequest.FromDate = new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1);
            _fetchHeaderRequest.ToDate = _fetchHeaderRequest.FromDate.AddMonths(1).AddSeconds(-1);
            _fetchHeaderRequest.ClientId = _clientId;

            await GetHeaderDetails(_fetchHeaderRequest);

            if (CrewAllotmentHeader != null)
            {
                _outputParameter = new Dictionary<string, object>()
                    {
                        { "CrewDetail", CrewAllotmentHeader.Entity },
                        { "AllotmentHeader", _fetchHeaderRequest },
                        { "DashboardAllotmentStatus", _allotmentStatusTracker },
                        { "VesselId", _vesselId }
                    };

                TabItems.Refresh(_outputParameter);
            }
            else
            {
                TabItems.Refresh(null);
            }
        }

        private async Task GetHeaderDetails(AllotmentSummaryRequest request)
        {

            // Marks the view busy. The finally block removes it even if the call throws.
            AddIsBusy();

            
            CrewAllotmentDetailsResponse data = null;
            try
            {
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentHeaderDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }

            // The old header is always released before the new data is checked, so a failed or
            // cancelled fetch leaves CrewAllotmentHeader null.
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }

            if (data != null)
            {
                CrewAllotmentHeader = new CrewAllotmentDetailsResponseViewModel(data, NavigationContext, false);
            }
        }

        #endregion Private methods

        /// <summary>
        /// Fills the shared request from any date. From the 15th, the range runs to the 14th of the
        /// next month at 23:59:59. From the 31st of a month before a 30-day month, AddMonths clamps
        /// to the 30th, giving the 29th at 23:59:59. Also updates _clientId, which
        /// SelectedMonthChanged reuses.
        /// </summary>
        private void CreateRequest(DateTime fromDate, string clientId)
        {
            if (_fetchHeaderRequest == null)
            {
                _fetchHeaderRequest = new AllotmentSummaryRequest();
            }

            _clientId = clientId;
            _fetchHeaderRequest.FromDate = fromDate;
            _fetchHeaderRequest.ToDate = fromDate.AddMonths(1).AddSeconds(-1);
            _fetchHeaderRequest.ClientId = clientId;
        }

        #region Cleanup

        /// <summary>
        /// Releases the child view models and clears cached state before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _refreshCommand = null;
            _printCommand = null;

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

            if (_inputParameters != null)
            {
                // Clear empties the dictionary that was passed into Refresh, because the field
                // holds the same reference.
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

            _allotmentStatusTracker = null;

            base.Cleanup();
        }
        #endregion Cleanup
    }

}
