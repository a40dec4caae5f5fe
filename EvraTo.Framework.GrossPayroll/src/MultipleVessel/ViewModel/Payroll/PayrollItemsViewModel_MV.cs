/*
 * Lists payroll clients in a side list, filtered from three sources: a vessel lookup, a
 * fleet/vessel tree and a text search filter. Each source writes `_selectedMenu`, the criterion
 * that `GetItems` sends to the paged client request, and clears some of the other sources'
 * selections before refreshing. A `Refresh` that carries a navigation dictionary remembers which
 * client to preselect. `GetItems` and `OnAllRefreshComplete` then restore the selection once rows
 * arrive. `Cleanup` cleans up each child view model and drops the references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;
using EvraTo.Framework.Common.Model.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class PayrollItemsViewModel_MV : SideListViewModel<ClientSetUpResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Vessel lookup whose callback replaces `_selectedMenu` with a search on the chosen
        /// vessel's name.
        /// </summary>
        private PayrollVesselLookupControlViewModel _payrollVesselLookup;
        private GrossPayrollCrewVesselListingSideViewModel_MV _sideFilterView;
        private ClientSetupFilterViewModel _sideFilter;
        /// <summary>
        /// Criterion passed to `GetPayrollClientPagedList`. While it is null, `GetItems` makes no
        /// request and returns an empty result, which is the case for the refresh done during
        /// construction.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu = null;
        private SpecialisedObservableCollection<MenuItem> _actions;
        private DashboardStatusTracker? _payrollStatus = null;
        /// <summary>
        /// Client handed over by navigation. `GetItems` consumes it once: it selects the matching
        /// row, then cleans it up and nulls it so later loads do not reselect it.
        /// </summary>
        private PayrollSummaryResponseViewModel _navigatedClientDetail = null;
        private string _fleetId = null;
        private DateTime? _startDate = null;
        /// <summary>
        /// Pending client identifier that `OnAllRefreshComplete` selects and then resets to empty
        /// once a matching row is loaded.
        /// </summary>
        private string _clientId = string.Empty;

        private RelayCommand _printCommand;
        private RelayCommand _refreshCommand;
        #endregion

        #region properties

        public PayrollVesselLookupControlViewModel PayrollVesselLookup
        {
            get { return _payrollVesselLookup; }
            set { Set(() => PayrollVesselLookup, ref _payrollVesselLookup, value); }
        }
        
        public GrossPayrollCrewVesselListingSideViewModel_MV SideFilterView
        {
            get { return _sideFilterView; }
            set { Set(() => SideFilterView, ref _sideFilterView, value); }
        }

        public ClientSetupFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Built lazily on first read. It holds a single Refresh action bound to
            // `RefreshCommand`.
            get { return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetAllActions())); }
        }

        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand  = new RelayCommand(GetRefresh)); }
        }

        #endregion
        public PayrollItemsViewModel_MV(INavigationContext navigationContext)
        : base(navigationContext, "sidelist")
        {
            // Subscribed before `InitialiseFilter` calls `Refresh`, so the first load already runs
            // the selection logic.
            OnRefreshComplete += OnAllRefreshComplete;
            // The tree reports node selections through `OnMenuSelectionChanged`.
            SideFilterView = new GrossPayrollCrewVesselListingSideViewModel_MV(NavigationContext, OnMenuSelectionChanged, true);
            SideFilterView.Initialise();
            SideFilterView.IsVesselsOpen = false;

            PayrollVesselLookup =  new PayrollVesselLookupControlViewModel(NavigationContext, OnPayrollVesselSelectionChanged);
            InitialiseFilter();
        }
        #region Public methods
        public override void Refresh(object parameter)
        {
            // Only a dictionary parameter resets the navigation state. Any other parameter,
            // including null, goes straight to the base refresh.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var navigationParameter = parameter as Dictionary<string, object>;
                // The "EarningDeductionItem" entry must be a `PayrollSummaryResponseViewModel`;
                // its entity is wrapped in a new view model owned by this class.
                _navigatedClientDetail = new PayrollSummaryResponseViewModel(
                    (navigationParameter["EarningDeductionItem"] as PayrollSummaryResponseViewModel).Entity, NavigationContext, false);

                _clientId = _navigatedClientDetail != null
                    ? _navigatedClientDetail.ClientId
                    : string.Empty;

                // The "Status", "PayRollPeriodStartDate" and "FleetId" keys must be present,
                // because the dictionary indexer throws on a missing key. A value of the wrong
                // type becomes null through `as`.
                _payrollStatus = navigationParameter["Status"] as DashboardStatusTracker?;
                _startDate = navigationParameter["PayRollPeriodStartDate"] as DateTime?;
                _fleetId = navigationParameter["FleetId"] as string;

                // Clears, collapses and reinitialises the tree so a selection from earlier
                // browsing does not stay highlighted for the newly navigated client.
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

        #region Protected methods

        /// <summary>
        /// Returns every fetched client as one page: for 7 clients the result is built as (data, 1,
        /// 7, 7, 1). A cancelled request is swallowed, leaving the empty response and so an empty
        /// result.
        /// </summary>
        protected override async Task<ScrollResult<List<ClientSetUpResponseViewModel>>> GetItems(
            PagedRequest request, object parameter, CancellationToken token)
        {
            var result = new PagedResponse<List<ClientSetUpResponse>>();
            if(_selectedMenu != null)
            {
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientPagedList(
                        new CorePagedRequest<PayrollMenuHierarchyItem>(request, _selectedMenu), token);
                }
                catch (OperationCanceledException)
                { }
            }
            
            var data = new List<ClientSetUpResponseViewModel>();
            if (result != null && result.Result != null && result.Result.Any())
            {
                data = result.Result.Select(x => new ClientSetUpResponseViewModel(x, NavigationContext, false))
                    .ToList();

                // Matches the navigated client's `ClientId` against `ClientIdentifier`. The match
                // receives the whole navigation dictionary, and `SelectedItem` is assigned even
                // when no row matched, which sets it to null.
                if(_navigatedClientDetail != null && !string.IsNullOrWhiteSpace(_navigatedClientDetail.ClientId))
                {
                    ClientSetUpResponseViewModel selectedItem =
                        data.Where(x => x.ClientIdentifier == _navigatedClientDetail.ClientId)
                        .FirstOrDefault();

                    if(selectedItem != null && Parameter is Dictionary<string, object>)
                    {
                        selectedItem.NavigationParameter = Parameter as Dictionary<string, object>;
                    }

                    SelectedItem = selectedItem;

                    _navigatedClientDetail.Cleanup();
                    _navigatedClientDetail = null;
                }

                return new ScrollResult<List<ClientSetUpResponseViewModel>>(data, 1, data.Count, data.Count, 1);
            }

            return ScrollResult<List<ClientSetUpResponseViewModel>>.EmptyResult();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Called when PayrollVessel selection changes.
        /// </summary>
        private void OnPayrollVesselSelectionChanged(BaseScrollItem<ClientSetUpResponseViewModel> payrollVessel)
        {
            // A null vessel changes nothing and triggers no refresh.
            if (payrollVessel != null)
            {
                // Replaces any tree or filter criterion with a search on the vessel name; a vessel
                // without an entity searches on null.
                _selectedMenu = new PayrollMenuHierarchyItem
                {
                    SearchText = payrollVessel.Entity != null ? payrollVessel.Entity.VesselName : null,
                    MenuItemType = UserMenuItemType.Search
                };

                if (SideFilter != null)
                {
                    // Mirrors the vessel name into the text filter and marks it as a text search.
                    // The property change notification makes bindings re-read `SideFilter`.
                    SideFilter.SearchText = payrollVessel.Entity != null ? payrollVessel.Entity.VesselName : null;

                    SideFilter.IsTextSearch = true;
                    RaisePropertyChanged(() => SideFilter);
                }

                // The tree has up to three levels. Only second- and third-level nodes are
                // deselected, and only when at least one of them is selected; top-level nodes keep
                // their state.
                if (SideFilterView != null
                    && SideFilterView.Any(x => x.HasItems 
                    && (x.Items.Any(y => y.IsSelected) || x.Items.Any(y => y.HasItems && y.Items.Any(z => z.IsSelected)))))
                {
                    //clear filter selection from fleet/Vessel treeview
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

        private void InitialiseFilter()
        {
            if (SideFilter == null)
            {
                SideFilter = new ClientSetupFilterViewModel(NavigationContext);

                // Reuses the current criterion and changes only its `SearchText`. For example, if
                // a tree node is selected and "abc" is applied, the request carries that node with
                // `SearchText` "abc". An empty criterion is created when none exists.
                SideFilter.ApplyFilterAction += () =>
                {
                    if (_selectedMenu == null)
                        _selectedMenu = new PayrollMenuHierarchyItem();

                    // The vessel lookup is cleared only when the applied search text is not blank,
                    // so clearing the text keeps the chosen vessel selected.
                    if (PayrollVesselLookup != null && PayrollVesselLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(SideFilter.SearchText))
                    {
                        //Unselect selected payroll vessel
                        PayrollVesselLookup.SelectedItem = null;
                    }

                    _selectedMenu.SearchText = SideFilter.SearchText;
                    Refresh();
                };
            }
            // Refreshes whether or not the filter was just created.
            Refresh();
        }

        /// <summary>
        /// List is refreshed when menu selection changes
        /// </summary>
        private void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {
            // A tree selection replaces the criterion entirely, so the vessel lookup and search
            // text are cleared first to keep the visible filters consistent with what is
            // requested.
            if (PayrollVesselLookup != null && PayrollVesselLookup.SelectedItem != null)
            {
                //Clear selection of Payroll Vessel lookup
                PayrollVesselLookup.SelectedItem = null;
            }

            if (SideFilter != null)
            {
                //To clear searchText
                SideFilter.SearchText = null;
                RaisePropertyChanged(() => SideFilter);
            }

            _selectedMenu = item;
            Refresh();
        }

        private IEnumerable<MenuItem> GetAllActions()
        {
            var actions = new List<MenuItem>
            {
                new MenuItem {Command = RefreshCommand, DisplaySize = DisplaySize.Secondary, Label = "Refresh", Icon = "RefreshGeometry"},
            };
            return actions;
        }

        private void Print()
        {
        }

        /// <summary>
        /// Parameterless wrapper so `Refresh` can back a `RelayCommand`.
        /// </summary>
        private void GetRefresh()
        {
            Refresh();
        }

        /// <summary>
        /// After each load, selection follows this priority: the pending `_clientId` if a row
        /// matches it (and it is then cleared), else the row with the previous selection's
        /// identifier (null if that client is gone), else the first row. An empty list leaves the
        /// selection and any pending identifier untouched for the next load.
        /// </summary>
        private void OnAllRefreshComplete()
        {
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(_clientId)
                    && Items.Any(x => x.ClientIdentifier == _clientId))
                {
                    SelectedItem = Items.Where(x => x.ClientIdentifier == _clientId).FirstOrDefault();
                    _clientId = string.Empty;
                }
                else
                {
                    if (PreviousSelectedItem != null)
                    {
                        SelectedItem = Items.Where(x => x.ClientIdentifier == PreviousSelectedItem.ClientIdentifier)
                            .FirstOrDefault();
                    }
                    else
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the pending identifier consumed by the next load that contains a matching row.
        /// </summary>
        public void SetClientIdentifier(string clientId)
        {
            _clientId = clientId;
        }

        #endregion

        /// <summary>
        /// Child view models are cleaned up before their references are dropped. The command fields
        /// are nulled, so the getters would build new commands if read again. `base.Cleanup` runs
        /// last.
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
