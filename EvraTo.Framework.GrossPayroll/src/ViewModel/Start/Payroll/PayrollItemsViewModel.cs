/*
 * A side-list view model that loads payroll clients into a paged list. The filter comes from one
 * of three sources: a node chosen in the side tree, a vessel picked in the lookup, or text applied
 * in the filter panel. Each source writes the shared _selectedMenu, clears the other sources'
 * state, then calls Refresh. GetItems queries the service with whatever _selectedMenu holds. A
 * client passed in through Refresh's dictionary is kept so that GetItems and OnAllRefreshComplete
 * can select it once the list arrives.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;


namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class PayrollItemsViewModel : SideListViewModel<ClientSetUpResponseViewModel>
    {
        #region Private Members

        private PayrollVesselLookupControlViewModel _payrollVesselLookup;
        private GrossPayrollCrewVesselListingSideViewModel _sideFilterView;
        private ClientSetupFilterViewModel _sideFilter;
        /// <summary>
        /// Criteria sent to the service. While it is null, GetItems makes no service call and
        /// returns an empty result.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu;
        private SpecialisedObservableCollection<MenuItem> _actions;
        private DashboardStatusTracker? _payrollStatus;
        /// <summary>
        /// Client handed over by navigation. It is used once: GetItems matches it, selects it, then
        /// cleans it up and nulls it.
        /// </summary>
        private PayrollSummaryResponseViewModel _navigatedClientDetail;
        private string _fleetId = null;
        private DateTime? _startDate = null;
        /// <summary>
        /// Identifier of the client to select after the next refresh completes. Refresh and
        /// SetClientIdentifier set it, and OnAllRefreshComplete clears it once a matching item is
        /// found.
        /// </summary>
        private string _clientId;
        #endregion

        public PayrollVesselLookupControlViewModel PayrollVesselLookup
        {
            get => _payrollVesselLookup;
            set => Set(() => PayrollVesselLookup, ref _payrollVesselLookup, value);
        }

        public GrossPayrollCrewVesselListingSideViewModel SideFilterView
        {
            get => _sideFilterView;
            set => Set(() => SideFilterView, ref _sideFilterView, value);
        }


        public ClientSetupFilterViewModel SideFilter
        {
            get => _sideFilter;
            set => Set(() => SideFilter, ref _sideFilter, value);
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Built lazily on first read, so RefreshCommand is created through its own getter when
            // the action list needs it.
            get { return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetAllActions())); }
        }

        #region Commands
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(new Action(Print))); }
        }
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(new Action(GetRefresh))); }
        }

        #endregion Commands

        #region Constructor
        /// <summary>
        /// Order matters here. The side tree and the lookup get their selection callbacks first,
        /// then InitialiseFilter wires the text filter and calls Refresh. Because _selectedMenu is
        /// still null at that point, that first load returns an empty result.
        /// </summary>
        public PayrollItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "sidelist")
        {
            OnRefreshComplete += OnAllRefreshComplete;
            SideFilterView = new GrossPayrollCrewVesselListingSideViewModel(NavigationContext, OnMenuSelectionChanged, true);
            SideFilterView.Initialise();
            SideFilterView.IsVesselsOpen = false;

            PayrollVesselLookup = new PayrollVesselLookupControlViewModel(NavigationContext, OnPayrollVesselSelectionChanged);
            InitialiseFilter();
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// When navigated to with a dictionary, all four keys read below must be present, since the
        /// dictionary indexer throws KeyNotFoundException for a missing key. Any other parameter
        /// goes straight to the base refresh.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var data = parameter as Dictionary<string, object>;
                _navigatedClientDetail = new PayrollSummaryResponseViewModel((data["EarningDeductionItem"] as PayrollSummaryResponseViewModel).Entity, NavigationContext, false);
                // Copied here as well as kept in _navigatedClientDetail. OnAllRefreshComplete can
                // still select this client after GetItems has consumed and nulled the detail
                // object.
                _clientId = _navigatedClientDetail != null ? _navigatedClientDetail.ClientId : string.Empty;
                _payrollStatus = data["Status"] as DashboardStatusTracker?;

                _startDate = data["PayRollPeriodStartDate"] as DateTime?;
                _fleetId = data["FleetId"] as string;

                // Clears and reinitialises the side tree so a selection from an earlier visit does
                // not stay highlighted next to the navigated client.
                if (_navigatedClientDetail != null && SideFilterView != null)
                {
                    SideFilterView.Clear();
                    SideFilterView.IsVesselsOpen = false;
                    SideFilterView.Initialise();
                }
            }
            base.Refresh(parameter);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Fetches one page of clients for the current criteria and wraps each response in a view
        /// model. If a navigated client is pending, it selects that client and attaches the current
        /// navigation dictionary to it.
        /// </summary>
        protected override async Task<ScrollResult<List<ClientSetUpResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var result = new DataServices.Shared.PagedResponse<List<ClientSetUpResponse>> {  };

            if (_selectedMenu != null)
            {
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientPagedList(new CorePagedRequest<PayrollMenuHierarchyItem>(request, _selectedMenu), token);
                }
                catch (OperationCanceledException)
                {
                }

            }

            List<ClientSetUpResponseViewModel> data = new List<ClientSetUpResponseViewModel>();

            if (result != null && result.Result != null && result.Result.Any())
            {
                data = result.Result.Select(x => new ClientSetUpResponseViewModel(x, NavigationContext, false)).ToList();

                if (_navigatedClientDetail != null && !string.IsNullOrWhiteSpace(_navigatedClientDetail.ClientId))
                {
                    ClientSetUpResponseViewModel item =
                        data.Where(x => x.ClientIdentifier == _navigatedClientDetail.ClientId).FirstOrDefault();

                    // The navigation dictionary is attached only when the matched client exists.
                    // SelectedItem is still assigned even when no match is found, which sets it to
                    // null.
                    if (item != null && Parameter is Dictionary<string, object>)
                    {
                        item.NavigationParameter = Parameter as Dictionary<string, object>;
                    }

                    SelectedItem = item;
                    _navigatedClientDetail.Cleanup();
                    _navigatedClientDetail = null;
                }

                // The fetched list is reported as a single page whose counts equal the number of
                // clients. For example, 12 clients give (data, 1, 12, 12, 1).
                return new ScrollResult<List<ClientSetUpResponseViewModel>>(data, 1, data.Count, data.Count, 1);
            }
            return ScrollResult<List<ClientSetUpResponseViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Vessel lookup callback. It replaces any menu-based criteria with a User-type search on
        /// the vessel's name and mirrors that name into the text filter. A null selection does
        /// nothing, so clearing the lookup does not reload the list.
        /// </summary>
        private void OnPayrollVesselSelectionChanged(BaseScrollItem<ClientSetUpResponseViewModel> payrollVessel)
        {
            if (payrollVessel != null)
            {
                _selectedMenu = new PayrollMenuHierarchyItem();
                _selectedMenu.SearchText = payrollVessel.Entity?.VesselName;
                _selectedMenu.MenuItemType = UserMenuItemType.User;
                if (SideFilter != null)
                {
                    SideFilter.SearchText = payrollVessel.Entity?.VesselName;
                    SideFilter.IsTextSearch = true;
                    RaisePropertyChanged(() => SideFilter);
                }

                // If anything in the side tree is selected at either the second or third level,
                // every such item is unselected. This stops the tree from showing a node that no
                // longer matches the vessel-based criteria.
                if (SideFilterView != null &&
                    SideFilterView.Any(x => x.HasItems &&
                    (x.Items.Any(y => y.IsSelected) ||
                    x.Items.Any(y => y.HasItems && y.Items.Any(z => z.IsSelected)))))
                {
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

                Refresh();
            }

        }

        /// <summary>
        /// Creates the text filter only once and hooks its apply action. Refresh runs on every
        /// call, whether or not the filter was just created.
        /// </summary>
        private void InitialiseFilter()
        {
            if (SideFilter == null)
            {
                SideFilter = new ClientSetupFilterViewModel(NavigationContext);
                SideFilter.ApplyFilterAction += () =>
                {
                    // Applying text keeps an existing menu selection and only overwrites its
                    // search text. This lets text narrow the chosen tree node.
                    if (_selectedMenu == null)
                    {
                        _selectedMenu = new PayrollMenuHierarchyItem();
                    }
                    if(PayrollVesselLookup != null)
                    {
                        // A non-blank search text clears the vessel lookup, so the lookup no
                        // longer shows a vessel that the text has replaced. Blank text leaves the
                        // lookup as it is.
                        if(PayrollVesselLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(SideFilter.SearchText))
                        {
                            PayrollVesselLookup.SelectedItem = null;
                        }
                    }
                    _selectedMenu.SearchText = SideFilter.SearchText;
                    Refresh();
                };
            }
            Refresh();
        }

        /// <summary>
        /// Side tree callback. It clears the vessel lookup and the filter text, then uses the tree
        /// item as the whole criteria. The earlier search text is dropped with the old
        /// _selectedMenu object.
        /// </summary>
        private void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {
            if (PayrollVesselLookup != null && PayrollVesselLookup.SelectedItem != null)
            {
                PayrollVesselLookup.SelectedItem = null;
            }
            if (SideFilter != null)
            {
                SideFilter.SearchText = null;
                RaisePropertyChanged(() => SideFilter);
            }
            _selectedMenu = item;
            Refresh();
        }

        private IEnumerable<MenuItem> GetAllActions()
        {
            var actions = new List<MenuItem>();
            actions.Add(new MenuItem { Command = RefreshCommand, DisplaySize = DisplaySize.All, Label = "Refresh", Icon = "RefreshGeometry" });
            return actions;
        }

        private void Print()
        {
        }
        private void GetRefresh()
        {
            Refresh();
        }

        /// <summary>
        /// Chooses the selection after a reload, in priority order: a pending _clientId that exists
        /// in Items, then the item matching the previous selection's identifier, then the first
        /// item. The second case yields null when the previous client is no longer listed.
        /// </summary>
        private void OnAllRefreshComplete()
        {
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(_clientId) && Items.Any(x => x.ClientIdentifier == _clientId))
                {
                    SelectedItem = Items.Where(x => x.ClientIdentifier == _clientId).FirstOrDefault();
                    // Reset so later refreshes fall back to the previous-selection rule instead of
                    // jumping back to this client.
                    _clientId = string.Empty;
                }
                else if (PreviousSelectedItem != null)
                {
                    SelectedItem = Items.Where(x => x.ClientIdentifier == PreviousSelectedItem.ClientIdentifier).FirstOrDefault();
                }
                else
                {
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }

        #endregion Private Methods
        /// <summary>
        /// Lets callers request a client to select on the next completed refresh without going
        /// through Refresh's dictionary.
        /// </summary>
        public void SetClientIdentifier(string clientId)
        {
            _clientId = clientId;
        }
        /// <summary>
        /// Releases each child view model and the action list, then nulls them along with the
        /// cached commands before the base cleanup. The command getters would build new instances
        /// if they were read afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (SideFilterView != null)
            {
                SideFilterView.Cleanup();
                SideFilterView = null;
            }
            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }
            if (_selectedMenu != null)
            {
                _selectedMenu = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_navigatedClientDetail != null)
            {
                _navigatedClientDetail.Cleanup();
                _navigatedClientDetail = null;
            }
            if (PayrollVesselLookup != null)
            {
                PayrollVesselLookup.Cleanup();
                PayrollVesselLookup = null;
            }
            _printCommand = null;
            _refreshCommand = null;
            base.Cleanup();
        }
    }
}
