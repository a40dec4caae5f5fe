/*
 * Lists payroll clients in a side list, loading them from the gross payroll service with a
 * criteria object that three controls can replace or edit: the side filter tree, the vessel lookup
 * and the text filter's apply action. Each of these controls clears some of the others' state and
 * then calls Refresh, which leads to GetItems. A navigation dictionary passed to Refresh records a
 * client to preselect, and GetItems and OnAllRefreshComplete then choose the selected row. Cleanup
 * releases the child view models and drops the cached commands and actions.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    /// <summary>
    /// Client list view model
    /// </summary>
    public class PayrollItemsViewModel_NS : SideListViewModel<ClientSetUpResponseViewModel>
    {
        #region ClassVariables         

        /// <summary>
        /// Criteria sent to GetPayrollClientPagedList; while it is null, GetItems makes no service
        /// call and returns an empty result.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu;
        private DashboardStatusTracker? _payrollStatus;
        /// <summary>
        /// Client passed in by navigation, held until the first GetItems call that returns rows
        /// uses it for preselection and then disposes it.
        /// </summary>
        private PayrollSummaryResponseViewModel _navigatedClientDetail;

        private string _fleetId;
        private DateTime? _startDate;
        /// <summary>
        /// One-shot selection target, set by Refresh or SetClientIdentifier and cleared once
        /// OnAllRefreshComplete finds a matching row.
        /// </summary>
        private string _clientId;
        private PayrollVesselLookupControlViewModel _payrollVesselLookup;
        private GrossPayrollCrewVesselListingSideViewModel_NS _sideFilterView;
        private ClientSetupFilterViewModel _sideFilter;

        private SpecialisedObservableCollection<MenuItem> _actions;
        private RelayCommand _printCommand;
        private RelayCommand _refreshCommand;

        #endregion ClassVariables

        #region Public Properties

        /// <summary>
        ///  Lookup property for vessel lookup
        /// </summary>
        public PayrollVesselLookupControlViewModel PayrollVesselLookup
        {
            get { return _payrollVesselLookup; }
            set { Set(() => PayrollVesselLookup, ref _payrollVesselLookup, value); }
        }

        /// <summary>
        /// Side Filter View, to show filter tree and perform filtration
        /// </summary>
        public GrossPayrollCrewVesselListingSideViewModel_NS SideFilterView
        {
            get { return _sideFilterView; }
            set { Set(() => SideFilterView, ref _sideFilterView, value); }
        }

        /// <summary>
        /// Side Filter, to show filter CR RefNo
        /// </summary>
        public ClientSetupFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

        /// <summary>
        /// Gets the Actions in action bar
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> Actions => _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetAllActions()));

        /// <summary>
        ///  Print command
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        /// <summary>
        /// Refresh command
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(GetRefresh));

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Constructor to initialise the class object
        /// </summary>
        /// <param name="navigationContext">NavigationContext object</param>
        public PayrollItemsViewModel_NS(INavigationContext navigationContext)
            : base(navigationContext, "sidelist")
        {
            // Subscribed before InitialiseFilter triggers the first Refresh, so that first
            // completion is handled too.
            OnRefreshComplete += OnAllRefreshComplete;

            SideFilterView = new GrossPayrollCrewVesselListingSideViewModel_NS(NavigationContext, OnMenuSelectionChanged, true);
            SideFilterView.Initialise();
            // Starts with the vessel branch of the tree collapsed; Refresh collapses it again
            // after a navigation reset.
            SideFilterView.IsVesselsOpen = false;

            PayrollVesselLookup = new PayrollVesselLookupControlViewModel(NavigationContext, OnPayrollVesselSelectionChanged);
            // Uses the same direct-crew-client flag that GetItems forces on the criteria, so the
            // lookup and the list draw from the same client set.
            PayrollVesselLookup.FetchDirectCrewClients = true;

            InitialiseFilter();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Method which is called when the Data provider home page is being refreshed
        /// </summary>
        /// <param name="parameter">An object containing navigation parameter</param>
        public override void Refresh(object parameter)
        {
            // Only a dictionary parameter carries navigation data; any other parameter just
            // reloads with the current criteria and selection targets.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var navigationParameter = parameter as Dictionary<string, object>;
                // The dictionary must contain the four keys read here, because the Dictionary
                // indexer throws when a key is missing, and the "EarningDeductionItem" value must
                // be a PayrollSummaryResponseViewModel, because its Entity is read at once.
                _navigatedClientDetail = new PayrollSummaryResponseViewModel((navigationParameter["EarningDeductionItem"] as PayrollSummaryResponseViewModel).Entity, NavigationContext);
                _clientId = _navigatedClientDetail != null ? _navigatedClientDetail.ClientId : string.Empty;
                _payrollStatus = navigationParameter["Status"] as DashboardStatusTracker?;
                // A boxed DateTime unboxes through as DateTime?, while a missing-type value
                // becomes null.
                _startDate = navigationParameter["PayRollPeriodStartDate"] as DateTime?;
                _fleetId = navigationParameter["FleetId"] as string;

                if (_navigatedClientDetail != null && SideFilterView != null)
                {
                    // Clears the tree and builds it again so that a selection from the previous
                    // visit does not carry into the navigated view.
                    SideFilterView.Clear();
                    SideFilterView.IsVesselsOpen = false;
                    SideFilterView.Initialise();
                }
            }

            // Runs on every call, after any navigation state is stored, so GetItems sees the new
            // client to preselect.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called when refresh is required
        /// </summary>
        /// <param name="request">The request being made</param>
        /// <returns>Observable</returns>
        protected override async Task<ScrollResult<List<ClientSetUpResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var response = new PagedResponse<List<ClientSetUpResponse>>();
            if (_selectedMenu != null)
            {
                try
                {
                    // Forced on every request, including criteria that came from the tree, so the
                    // service always includes direct crew clients.
                    _selectedMenu.FetchDirectCrewClients = true;
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientPagedList(new CorePagedRequest<PayrollMenuHierarchyItem>(request, _selectedMenu), token);
                }
                catch (OperationCanceledException)
                {
                }
            }

            var data = new List<ClientSetUpResponseViewModel>();
            if (response != null && response.Result != null && response.Result.Any())
            {
                data = response.Result.Select(x => new ClientSetUpResponseViewModel(x, NavigationContext)).ToList();
                if (_navigatedClientDetail != null && !string.IsNullOrWhiteSpace(_navigatedClientDetail.ClientId))
                {
                    // Matches the list's ClientIdentifier against the navigated ClientId; if
                    // nothing matches, SelectedItem is set to null.
                    var selectedItem = data.Where(x => x.ClientIdentifier == _navigatedClientDetail.ClientId).FirstOrDefault();
                    if (selectedItem != null && Parameter is Dictionary<string, object>)
                    {
                        selectedItem.NavigationParameter = Parameter as Dictionary<string, object>;
                    }

                    SelectedItem = selectedItem;

                    // Disposed after one use, so later refreshes fall back to _clientId or to the
                    // previous selection in OnAllRefreshComplete.
                    _navigatedClientDetail.Cleanup();
                    _navigatedClientDetail = null;
                }

                // The whole response is reported as one block of its own size; for example, 12
                // clients gives (data, 1, 12, 12, 1).
                return new ScrollResult<List<ClientSetUpResponseViewModel>>(data, 1, data.Count, data.Count, 1);
            }

            return ScrollResult<List<ClientSetUpResponseViewModel>>.EmptyResult();
        }

        private void OnPayrollVesselSelectionChanged(BaseScrollItem<ClientSetUpResponseViewModel> payrollVessel)
        {
            // A null lookup selection is ignored and does not reload the list.
            if (payrollVessel != null)
            {
                // Replaces the criteria instead of editing them, so any menu item picked earlier
                // from the tree is dropped and the search becomes a vessel-name text search of
                // type CrewClientBankAccount.
                _selectedMenu = new PayrollMenuHierarchyItem();
                _selectedMenu.SearchText = payrollVessel.Entity != null ? payrollVessel.Entity.VesselName : null;
                _selectedMenu.MenuItemType = UserMenuItemType.CrewClientBankAccount;

                if (SideFilter != null)
                {
                    // Copies the vessel name into the text filter so the filter panel shows what
                    // the list is searching on.
                    SideFilter.SearchText = payrollVessel.Entity != null ? payrollVessel.Entity.VesselName : null;
                    SideFilter.IsTextSearch = true;

                    RaisePropertyChanged(() => SideFilter);
                }

                // Clears selections only when some child or grandchild of a top-level tree node is
                // selected, and clears both levels so the tree no longer shows a choice that the
                // criteria ignore.
                if (SideFilterView != null && SideFilterView.Any(x => x.HasItems && (x.Items.Any(y => y.IsSelected) || x.Items.Any(y => y.HasItems && y.Items.Any(z => z.IsSelected)))))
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

        #endregion Public Methods

        /// <summary>
        /// Method to initialise filter, and assign side filter to view model property
        /// </summary>
        private void InitialiseFilter()
        {
            // The guard ensures the apply handler is attached only once, even if this method runs
            // again while a filter exists.
            if (SideFilter == null)
            {
                SideFilter = new ClientSetupFilterViewModel(NavigationContext);
                SideFilter.ApplyFilterAction += () =>
                {
                    // Edits the existing criteria so a tree menu choice stays in place and only
                    // its search text changes; new criteria are created only when none exist.
                    if (_selectedMenu == null)
                    {
                        _selectedMenu = new PayrollMenuHierarchyItem();
                    }

                    // A non-empty typed search clears the vessel lookup selection, because the
                    // text now drives the query; an empty search keeps it.
                    if (PayrollVesselLookup != null && PayrollVesselLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(SideFilter.SearchText))
                    {
                        PayrollVesselLookup.SelectedItem = null;
                    }

                    _selectedMenu.SearchText = SideFilter.SearchText;

                    Refresh();
                };
            }

            // Loads the list at once; GetItems returns an empty result unless criteria were
            // already set.
            Refresh();
        }

        /// <summary>
        /// Method called when menu selection is changed
        /// </summary>
        /// <param name="item">Menu item which is selected</param>
        private void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {
            // A tree choice takes over from the lookup and the text filter: both are cleared
            // before the tree item becomes the criteria.
            if (PayrollVesselLookup != null && PayrollVesselLookup.SelectedItem != null)
            {
                PayrollVesselLookup.SelectedItem = null;
            }

            if (SideFilter != null)
            {
                SideFilter.SearchText = null;
                RaisePropertyChanged(() => SideFilter);
            }

            // The item may be null, and then the following refresh returns an empty list.
            _selectedMenu = item;
            Refresh();
        }

        /// <summary>
        /// Method to create list of Actions, and add in lookup actions list to view model property
        /// </summary>
        private IEnumerable<MenuItem> GetAllActions()
        {
            var returnValue = new List<MenuItem>();

            // Refresh is the only action placed in the action bar; its command is created lazily
            // through RefreshCommand.
            returnValue.Add(new MenuItem { Command = RefreshCommand, DisplaySize = DisplaySize.Small, Label = "Refresh", Icon = "RefreshGeometry" });

            return returnValue;
        }

        /// <summary>
        /// Method to show print dialog
        /// </summary>
        private void Print()
        {
        }

        /// <summary>
        /// Method on Refreshing Board
        /// </summary>
        private void GetRefresh()
        {
            Refresh();
        }

        /// <summary>
        ///  Called when refresh complete and assign selected item
        /// </summary>
        private void OnAllRefreshComplete()
        {
            // Selection priority after each load: first the pending _clientId, then the row
            // matching the previous selection, then the first row. An empty list leaves the
            // selection unchanged.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(_clientId) && Items.Any(x => x.ClientIdentifier == _clientId))
                {
                    SelectedItem = Items.Where(x => x.ClientIdentifier == _clientId).FirstOrDefault();
                    // Cleared only when a match is found; an unmatched id stays pending for later
                    // refreshes while the previous-selection branch handles this one.
                    _clientId = string.Empty;
                }
                else if (PreviousSelectedItem != null)
                {
                    // If the previously selected client is not in the new list, the selection
                    // becomes null rather than falling back to the first row.
                    SelectedItem = Items.Where(x => x.ClientIdentifier == PreviousSelectedItem.ClientIdentifier).FirstOrDefault();
                }
                else
                {
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }

        #region Other Methods

        /// <summary>
        /// Sets the client selected after the next refresh completes, provided that client appears
        /// in the loaded rows.
        /// </summary>
        public void SetClientIdentifier(string clientId)
        {
            _clientId = clientId;
        }

        #endregion Other Methods

        public override void Cleanup()
        {
            // Each child view model is cleaned up before its reference is dropped, so its own
            // subscriptions are released first.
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
            // Nulling the command fields makes PrintCommand and RefreshCommand create new commands
            // if they are accessed after cleanup.
            _printCommand = null;
            _refreshCommand = null;

            base.Cleanup();
        }
    }
}
