/*
 * Lets the user search basic service items for a vessel sales invoice by account, description and
 * favourite flag, then turn the selected items into new invoice detail lines. Refresh must run
 * first: it copies company, chart, customer and currency values from a parameter dictionary,
 * builds the account lookup once and starts the first search. Search replaces BasicServiceItems
 * with a new collection whose selection changes re-evaluate AddCommand. Add builds one detail
 * wrapper per selected item, fetches each item's currency rate, sends the list to the parent
 * navigation context through the MVVM Light messenger and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Contracts.Custom.Accounts;
using VessInvoiceHeaderTemporaryMainTypes = EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    internal class VesselBasicLineItemsDialogViewModel : BaseNavigationViewModel
    {
        #region Field Members
        private ChartDetailAccountLookupControlViewModel _basicLineItemsaccountLookup;
        private SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel> _basicServiceItems;
        /// <summary>
        /// Company, chart, customer and currency values stay null until Refresh receives a
        /// dictionary; BindLookup, Search and Add all read them.
        /// </summary>
        private string _coyId;
        private string _chartHeaderId;
        private string _searchDescription;
        private bool _isSearchByFavourite;
        private string _customerId;
        private string _customerAccountingCompanyId;
        private string _baseCurrency;
        private string _headerCurrency;
        #endregion

        #region Public Properties
        public ChartDetailAccountLookupControlViewModel BasicLineItemsAccountLookup
        {
            get { return _basicLineItemsaccountLookup; }
            set { Set(() => BasicLineItemsAccountLookup, ref _basicLineItemsaccountLookup, value); }
        }
        public SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel> BasicServiceItems
        {
            get { return _basicServiceItems; }
            set { Set(() => BasicServiceItems, ref _basicServiceItems, value); }
        }
        public string SearchDescription
        {
            get { return _searchDescription; }
            set { Set(() => SearchDescription, ref _searchDescription, value); }
        }
        public bool IsSearchByFavourite
        {
            get { return _isSearchByFavourite; }
            set { Set(() => IsSearchByFavourite, ref _isSearchByFavourite, value); }
        }
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _addCommand;
        /// <summary>
        /// Commands are created on first access; Cleanup nulls their fields, so a later access
        /// builds new instances.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }
        public RelayCommand AddCommand
        {
            // Add is enabled only while CanAdd holds, and RaiseCommandChanges re-evaluates it each
            // time the item selection changes.
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }
        #endregion

        public VesselBasicLineItemsDialogViewModel()
            : base("Add Basic Line Items", "Add Basic Line Items", new ResourceIcon("SalesInvoicingGeometry"))
        {
            IsSearchByFavourite = false;
        }

        #region Private Methods
        private void BindLookup()
        {
            // The lookup is built only once, so a later Refresh with a different chart header
            // keeps the first filter.
            if (BasicLineItemsAccountLookup == null)
            {
                // If the security key is absent, control accounts are not restricted; if it
                // exists, restriction is the inverse of its Permission.
                BasicLineItemsAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, null, "Sales Invoicing")
                {
                    Filter = new ChartAccountDetailRequest()
                    {
                        ChartHeaderId = _chartHeaderId,
                        ChdPosting = EnumsHelper.GetKeyValue<AccountType>(AccountType.Normal),
                        IsPayingAccount = false,
                        FetchOnlyActiveAccounts = true,
                        IsDebtorAccountRequired = true,
                        IsZPDiscarded = true,
                        RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") != null ? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission : false
                    }
                };
            }
        }
        private async void Search()
        {
            CancellationToken token = GetCurrentCancellationToken();
            List<VesselBasicServiceItemDetail> _list = null;
            // With no account picked in the lookup, AccountCode is null; the control-account rule
            // is the same one used for the lookup filter.
            BasicLineItemSearchRequest _request = new BasicLineItemSearchRequest()
            {
                AccountingCompanyId = _coyId,
                AccountCode = BasicLineItemsAccountLookup.SelectedItem != null ? BasicLineItemsAccountLookup.SelectedItem.AccountId : null,
                SearchedDescription = SearchDescription,
                IsFavourite = IsSearchByFavourite,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") !=null? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission:false
            };

            try
            {
                // The finally block removes the busy flag on success, on cancellation and on any
                // other exception.
                AddIsBusy();

                _list = await VMService.DataService.AccountsServiceCoreAPI.SearchVesselInvoiceBasicServiceItems(_request, token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled search returns before touching BasicServiceItems, so the previous
                // results stay on screen.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result keeps the old list; an empty list gives an empty collection.
            if (_list != null)
            {
                // A new collection, rather than a cleared one, drops any earlier selection, and
                // the handler keeps AddCommand's enabled state in step with the selection.
                BasicServiceItems = new SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel>();
                BasicServiceItems.OnSelectedItemsChanged = RaiseCommandChanges;
                _list.ForEach(x => BasicServiceItems.Add(new VesselBasicServiceItemDetailViewModel(x, NavigationContext)));
            }
        }
        /// <summary>
        /// Clear relies on Refresh having created the lookup, since it sets SelectedItem without a
        /// null check.
        /// </summary>
        private void Clear()
        {
            BasicLineItemsAccountLookup.SelectedItem = null;
            SearchDescription = "";
            IsSearchByFavourite = false;
            Search();
        }
        private bool CanAdd()
        {
            // For example, two ticked items give SelectedItemCount 2 and enable Add; no results or
            // no ticks disable it.
            return BasicServiceItems != null && BasicServiceItems.SelectedItemCount > 0;
        }
        public override void RaiseCommandChanges()
        {
            // The null check avoids creating the command just to raise its event.
            if (_addCommand != null) _addCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        private async void Add()
        {
            List<VesselInvoiceDetailTemporaryMainWrapperViewModel> _invoiceDetailsListMain = new List<VesselInvoiceDetailTemporaryMainWrapperViewModel>();
            foreach (VesselBasicServiceItemDetailViewModel invoice in BasicServiceItems.SelectedItems)
            {
                // Each line gets a new empty entity, today's date as invoice date and starts
                // marked dirty.
                VesselInvoiceDetailTemporaryMainWrapperViewModel detailLine = new VesselInvoiceDetailTemporaryMainWrapperViewModel(new VesselInvoiceDetailTemporaryMainWrapperParameters()
                {
                    Entity = new EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes.VessInvoiceDetailTemporary(),
                    Context = NavigationContext,
                    ChartHeaderId = _chartHeaderId,
                    CoyId = _coyId,
                    InvoiceDate = DateTime.Now.Date,
                    IsStartMarkDirty = true
                });
                detailLine.SetCustomerDetails(_customerId, _customerAccountingCompanyId);
                detailLine.AccountId = invoice.AccountId;
                detailLine.LineItemDesc = invoice.ItemDescription;
                detailLine.LineItemRef = invoice.ItemReference;
                detailLine.LineItemQty = invoice.ItemQuantity;
                detailLine.HeaderCurrency = _headerCurrency;
                detailLine.BaseCurrency = _baseCurrency;
                // An empty or null CurrencyType, or "2", leaves the currency editable; any other
                // value, such as "0" or "1", makes it read-only.
                detailLine.IsCurrencyReadOnly = string.IsNullOrEmpty(invoice.CurrencyType) ? false : invoice.CurrencyType == "2" ? false : true;
                // Only "0" takes the base currency; every other value, null included, uses the
                // item's own CurrencyId.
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


                // Rates are awaited one at a time, so lines are added in selection order after
                // their rate has been fetched.
                await detailLine.GetCurrencyRate();

                _invoiceDetailsListMain.Add(detailLine);
            }

            if (_invoiceDetailsListMain.Any())
            {
                // The parent context ID acts as the message token, so only recipients registered
                // with that token get the list.
                Messenger.Default.Send<List<VesselInvoiceDetailTemporaryMainWrapperViewModel>>(_invoiceDetailsListMain.ToList(), NavigationContext.ParentNavigationContext.ID);
            }

            // Add is enabled only with at least one selected item, so the dialog normally closes
            // after sending.
            CloseAfterSave();
        }
        #endregion

        #region Protected Methods
        protected override void Refresh(object parameter)
        {
            // A non-dictionary parameter skips all loading and goes straight to base.Refresh.
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // Each key must exist or the indexer throws; HeaderCurrency goes through
                    // Convert.ToString, so a null there becomes an empty string while the other
                    // values stay null.
                    _coyId = (string)param["AccountingCompanyId"];
                    _chartHeaderId = (string)param["ChartHeaderId"];
                    _customerId = (string)param["CustomerCompanyId"];
                    _customerAccountingCompanyId = (string)param["CustomerAccountingCompanyId"];
                    _baseCurrency = (string)param["BaseCurrency"];
                    _headerCurrency = Convert.ToString(param["HeaderCurrency"]);
                }

                // The lookup must exist before Search reads its SelectedItem; Search is async
                // void, so RaiseCommandChanges runs before results arrive.
                BindLookup();
                Search();
                RaiseCommandChanges();
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            // Child objects are cleaned, emptied and released through the fields, so no
            // property-change notifications are raised.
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

            _addCommand = null;
            _searchCommand = null;
            _clearCommand = null;


            base.Cleanup();
        }

        #endregion
    }
}
