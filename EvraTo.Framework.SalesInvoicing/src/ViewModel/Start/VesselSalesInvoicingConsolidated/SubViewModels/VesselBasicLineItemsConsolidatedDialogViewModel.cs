/*
 * Runs a dialog where the user searches basic service items and turns the chosen ones into detail
 * lines for a consolidated vessel sales invoice. Refresh reads the company, chart, customer and
 * currency values from a parameter dictionary, builds the account lookup once and starts a search.
 * Search fills BasicServiceItems, and selection changes there re-evaluate the Add command. Add
 * builds one detail line per selected item, fetches its currency rate, sends the lines by
 * messenger to the parent navigation context and closes the dialog. Refresh has to run before
 * Search or Clear, because both read the lookup that Refresh creates.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels
{
    public class VesselBasicLineItemsConsolidatedDialogViewModel : BaseNavigationViewModel
    {
        private ChartDetailAccountLookupControlViewModel _basicLineItemsaccountLookup;

        public ChartDetailAccountLookupControlViewModel BasicLineItemsAccountLookup
        {
            get => _basicLineItemsaccountLookup;
            set => Set(() => BasicLineItemsAccountLookup, ref _basicLineItemsaccountLookup, value);
        }

        /// <summary>
        /// Replaced as a whole by each search that returns a result, so a selection does not carry
        /// over from one search to the next.
        /// </summary>
        private SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel> _basicServiceItems;
        public SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel> BasicServiceItems
        {
            get => _basicServiceItems;
            set => Set(() => BasicServiceItems, ref _basicServiceItems, value);
        }

        /// <summary>
        /// Filled by Refresh, then read by the lookup filter, the search request and each new
        /// detail line.
        /// </summary>
        private string _coyId, _chartHeaderId;
        private string _searchDescription;
        public string SearchDescription
        {
            get => _searchDescription;
            set => Set(() => SearchDescription, ref _searchDescription, value);
        }

        private bool _isSearchByFavourite;
        public bool IsSearchByFavourite
        {
            get => _isSearchByFavourite;
            set => Set(() => IsSearchByFavourite, ref _isSearchByFavourite, value);
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get => _searchCommand ?? (_searchCommand = new RelayCommand(Search));
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get => _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get => _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
        }


        /// <summary>
        /// Set only in Refresh; Add copies them onto every detail line it builds.
        /// </summary>
        private string _customerId;
        private string _customerAccountingCompanyId;
        private string _baseCurrency;
        private string _headerCurrency;

        public VesselBasicLineItemsConsolidatedDialogViewModel() : base("Add Basic Line Items", "Add Basic Line Items",
            new ResourceIcon("SalesInvoicingGeometry"))
        {
            if (IsInDesignMode)
            {
            }

            IsSearchByFavourite = false;
        }
        private void BindLookup()
        {
            // The lookup is built only once, so later Refresh calls keep the filter that uses the
            // chart header read on the first call.
            if (BasicLineItemsAccountLookup == null)
            {

                BasicLineItemsAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, null, "Sales Invoicing");
                // Offers only active posting accounts of this chart that need a debtor, excluding
                // Z/P accounts. Control accounts are restricted only when the security key is
                // found and its Permission is false; a missing key gives null, and null == false
                // is false.
                BasicLineItemsAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = _chartHeaderId,
                    ChdPosting = AccountType.P.GetKeyValue(),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsDebtorAccountRequired = true,
                    IsZPDiscarded = true,//SW-7176: do not allow to add extra lines with Z/P account
                    RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE")?.Permission == false
                };
            }
        }

        private async void Search()
        {
            var token = GetCurrentCancellationToken();
            List<VesselBasicServiceItemDetail> response = null;
            // AccountCode is null when no account is picked; the lookup itself must already exist,
            // or reading SelectedItem throws.
            var request = new BasicLineItemSearchRequest()
            {
                AccountingCompanyId = _coyId,
                AccountCode = BasicLineItemsAccountLookup.SelectedItem?.AccountId,
                SearchedDescription = SearchDescription,
                IsFavourite = IsSearchByFavourite,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE")?.Permission == false
            };

            try
            {
                // The busy indicator is removed in finally, so it clears on success, cancellation
                // and failure alike; only cancellation is caught here.
                AddIsBusy();
                response = await VMService.DataService.AccountsServiceCoreAPI.SearchVesselInvoiceBasicServiceItems(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null and keeps the old list. An empty response
            // still replaces the list with an empty collection, which makes CanAdd false.
            if (response != null)
            {
                BasicServiceItems = new SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel>();
                // Lets the Add button enable as soon as at least one item is selected.
                BasicServiceItems.OnSelectedItemsChanged = RaiseCommandChanges;
                response.ForEach(x => BasicServiceItems.Add(new VesselBasicServiceItemDetailViewModel(x, NavigationContext)));
            }
        }

        private void Clear()
        {
            BasicLineItemsAccountLookup.SelectedItem = null;
            SearchDescription = "";
            IsSearchByFavourite = false;
            // Search is started but not awaited, so Clear returns before the list is reloaded.
            Search();
        }

        private bool CanAdd()
        {
            // False until a search has returned a result, and while nothing is selected.
            return BasicServiceItems != null && BasicServiceItems.SelectedItemCount > 0;
        }

        public override void RaiseCommandChanges()
        {
            // Only Add is re-evaluated here, since Search and Clear are built without a CanExecute
            // check.
            _addCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private async void Add()
        {
            List<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel> _invoiceDetailsListMain = new List<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel>();

            // Add runs only when CanAdd was true, so BasicServiceItems is set and holds at least
            // one selected item.
            foreach (VesselBasicServiceItemDetailViewModel invoice in BasicServiceItems.SelectedItems)
            {
                // Each line starts from an empty response entity, dated today and already marked
                // dirty.
                var parameters = new VesselInvoiceDetailTemporaryConsolidatedMainWrapperParameters()
                {
                    Entity = new EvraTo.Framework.Common.Model.Finance.ConsolidatedVessInvoiceDetailResponse(),
                    Context = NavigationContext,
                    ChartHeaderId = _chartHeaderId,
                    CoyId = _coyId,
                    InvoiceDate = DateTime.Now.Date,
                    IsStartMarkDirty = true
                };

                VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel detailLine = new VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel(parameters);
                detailLine.SetCustomerDetails(_customerId, _customerAccountingCompanyId);
                detailLine.AccountId = invoice.AccountId;
                detailLine.LineItemDesc = invoice.ItemDescription;
                detailLine.LineItemRef = invoice.ItemReference;
                detailLine.LineItemQty = invoice.ItemQuantity;
                detailLine.HeaderCurrency = _headerCurrency;
                detailLine.BaseCurrency = _baseCurrency;
                // CurrencyType sets both the read-only flag and the currency. Null or empty gives
                // an editable line with the item's currency, and "2" does the same. "0" gives a
                // read-only line in base currency. Any other value, such as "1", gives a read-only
                // line in the item's currency.
                detailLine.IsCurrencyReadOnly = string.IsNullOrEmpty(invoice.CurrencyType) ? false : (invoice.CurrencyType == "2" ? false : true);

                if (invoice.CurrencyType != "0")
                {
                    detailLine.CurrencyId = invoice.CurrencyId;
                }
                else
                {
                    detailLine.CurrencyId = _baseCurrency;
                }
                detailLine.LineItemRate = invoice.Rate;

                detailLine.LineItemUom = invoice.UnitOfMeasure;

                // The currency has to be set before this call; rates are fetched one line after
                // another, not in parallel.
                await detailLine.GetCurrencyRate();
                _invoiceDetailsListMain.Add(detailLine);
            }
            if (_invoiceDetailsListMain.Any())
            {
                // Sends a copy of the list with the parent context's ID as token, so only
                // recipients registered with that token get the lines.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_invoiceDetailsListMain.ToList(), NavigationContext.ParentNavigationContext.ID);
            }

            // The dialog closes even when nothing was sent.
            CloseAfterSave();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // Each key must exist and hold a string, or the indexer or the cast throws;
                    // HeaderCurrency alone is converted rather than cast.
                    _coyId = (string)param["AccountingCompanyId"];
                    _chartHeaderId = (string)param["ChartHeaderId"];
                    _customerId = (string)param["CustomerCompanyId"];
                    _customerAccountingCompanyId = (string)param["CustomerAccountingCompanyId"];
                    _baseCurrency = (string)param["BaseCurrency"];
                    _headerCurrency = Convert.ToString(param["HeaderCurrency"]);
                }

                // Search reads the lookup, so BindLookup has to run first.
                BindLookup();
                Search();

                // Runs as soon as Search starts, not when it ends; the new list's selection
                // callback updates Add later.
                RaiseCommandChanges();
            }

            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Backing fields are cleared directly, so no property-change notification is raised
            // for them.
            if (_basicLineItemsaccountLookup != null)
            {
                _basicLineItemsaccountLookup.Cleanup();
                _basicLineItemsaccountLookup.Clear();
                _basicLineItemsaccountLookup = null;
            }

            if (_basicServiceItems != null)
            {
                _basicServiceItems.Cleanup();
                _basicServiceItems.Clear();
                _basicServiceItems = null;
            }

            // Nulled commands are rebuilt by their getters if the instance is used again.
            _addCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
    }
}
