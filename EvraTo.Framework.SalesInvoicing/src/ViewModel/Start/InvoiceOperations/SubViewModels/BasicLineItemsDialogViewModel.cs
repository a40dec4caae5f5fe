/*
 * Provides a dialog where the user searches basic line items by account, description text and a
 * favourite flag, selects some, and turns each selected one into an invoice detail for the parent
 * screen. Refresh receives the invoice context as a dictionary, keeps it in fields, builds the
 * account lookup once, runs a first search and updates command state. Each search throws away the
 * previous results collection and builds a new one whose selection changes call
 * RaiseCommandChanges, so Add is enabled only while something is selected. Add builds the details
 * from the stored context, sends them through the Messenger to the parent navigation context, and
 * closes the dialog.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    internal class BasicLineItemsDialogViewModel : BaseNavigationViewModel
    {
        #region Members
        /// <summary>
        /// Callback taken from the dialog parameters and handed unchanged to every invoice detail
        /// that Add creates.
        /// </summary>
        private Action _showServiceDateMandatoryRequired;
        private ChartDetailAccountLookupControlViewModel _basicLineItemsaccountLookup;
        private InvoiceBasicLinesCollectionViewModel _basicServiceItems;
        private string _coyId;
        private string _chartHeaderId;
        private string _searchDescription;
        private bool _isSearchByFavourite;
        private string _customerId;
        private string _customerAccountingCompanyId;
        private string _baseCurrency;
        private DateTime? _invoiceDate;
        private string _clientCoyId;
        private string _clientCmpId;
        /// <summary>
        /// Deferred income account mappings from the dialog parameters; the same list instance is
        /// passed to every created detail.
        /// </summary>
        private List<DefferedMappedAccount> _deferredIncomeAccount;
        #endregion Members

        #region Properties

        public ChartDetailAccountLookupControlViewModel BasicLineItemsAccountLookup
        {
            get
            {
                return this._basicLineItemsaccountLookup;
            }
            set
            {
                this.Set(() => this.BasicLineItemsAccountLookup, ref this._basicLineItemsaccountLookup, value);
            }
        }

        public InvoiceBasicLinesCollectionViewModel BasicServiceItems
        {
            get
            {
                return this._basicServiceItems;
            }
            set
            {
                this.Set(() => this.BasicServiceItems, ref this._basicServiceItems, value);
            }
        }

        public string SearchDescription
        {
            get
            {
                return this._searchDescription;
            }
            set
            {
                this.Set(() => this.SearchDescription, ref this._searchDescription, value);
            }
        }

        public bool IsSearchByFavourite
        {
            get
            {
                return this._isSearchByFavourite;
            }
            set
            {
                this.Set(() => this.IsSearchByFavourite, ref this._isSearchByFavourite, value);
            }
        }

        #endregion Properties

        #region Command Handlers

        #region Search Command

        RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are created on first read and cached; Cleanup nulls the fields, so a
                // later read builds fresh instances.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }
        #endregion Search Command

        #region Clear Command

        RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }
        #endregion Clear Command   

        #region Add Command

        RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // CanAdd is only re-checked when RaiseCommandChanges raises CanExecuteChanged,
                // which the results collection triggers on selection changes.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }
        #endregion ADD Command

        #endregion Command Handlers

        #region Constructor
        public BasicLineItemsDialogViewModel()
                : base("Add Basic Line Items", "Add Basic Line Items", new ResourceIcon("SalesInvoicingGeometry"))
        {
            // At design time a results collection with an empty request gives bindings something
            // to show; no lookup is built and no search runs.
            if (this.IsInDesignMode)
            {
                this.BasicServiceItems = new InvoiceBasicLinesCollectionViewModel(this.NavigationContext, new BasicLineItemSearchRequest());
            }

            this.IsSearchByFavourite = false;

        }
        #endregion Constructor

        #region Methods

        #region BindLookup
        /// <summary>
        /// Builds the lookup only once, so later Refresh calls keep the first chart header filter
        /// and any account the user picked. For each security key, a missing key means no
        /// restriction; a present key restricts only when its Permission is false, so Permission
        /// true gives false and Permission false gives true.
        /// </summary>
        private void BindLookup()
        {
            if (this.BasicLineItemsAccountLookup == null)
            {
                this.BasicLineItemsAccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, null, "Sales Invoicing");
                this.BasicLineItemsAccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = this._chartHeaderId,
                    ChdPosting = AccountType.D.GetKeyValue(),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsDebtorAccountRequired = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") == null ? false : !(this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission),
                    RestrictRetEarningsAccounts = this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") == null ? false : !(this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission)
                };
            }
        }
        #endregion BindLookup

        #region Search
        /// <summary>
        /// Reads the lookup's SelectedItem, so BindLookup must already have run; Refresh calls
        /// BindLookup first, and Clear relies on the same order.
        /// </summary>
        private async void Search()
        {

            BasicLineItemSearchRequest basicLineSearchRequest = new BasicLineItemSearchRequest()
            {
                AccountingCompanyId = this._coyId,
                AccountCode = this.BasicLineItemsAccountLookup.SelectedItem == null ? null: this.BasicLineItemsAccountLookup.SelectedItem.AccountId,
                SearchedDescription = this.SearchDescription,
                IsFavourite = this.IsSearchByFavourite,
                RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") == null ? false : !(this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission)
            };

            // The old collection is cleaned up before it is replaced, so its resources are
            // released rather than left attached to a discarded view model.
            if(this.BasicServiceItems != null)
            {
                this.BasicServiceItems.Cleanup();
                this.BasicServiceItems = null;
            }

            this.BasicServiceItems = new InvoiceBasicLinesCollectionViewModel(this.NavigationContext, basicLineSearchRequest);

            // Wiring the selection callback before Refresh means the Add button re-evaluates as
            // soon as the new results load or the selection changes.
            this.BasicServiceItems.OnSelectedItemsChanged = RaiseCommandChanges;
            this.BasicServiceItems.Refresh();
        }
        #endregion Search

        #region Clear
        /// <summary>
        /// Resets every criterion to its default, with an empty description rather than null, and
        /// searches again so the list matches the cleared inputs.
        /// </summary>
        private void Clear()
        {
            this.BasicLineItemsAccountLookup.SelectedItem = null;
            this.SearchDescription = "";
            this.IsSearchByFavourite = false;
            this.Search();
        }
        #endregion Clear

        #region CanAdd
        private bool CanAdd()
        {
            // Reads the field directly; with no search run yet the collection is null and Add
            // stays disabled.
            return this._basicServiceItems != null && this._basicServiceItems.SelectedItemCount > 0;
        }
        #endregion CanAdd

        #region RaiseCommandChanges
        public override void RaiseCommandChanges()
        {
            // The Add command exists only after the AddCommand getter has been read by a binding,
            // so before that there is nothing to notify.
            if (this._addCommand != null)
            {
                this._addCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion RaiseCommandChanges

        #region Add
        private void Add()
        {
            List<InvoiceDetailTemporaryMainWrapperViewModel> detailViewModel = new List<InvoiceDetailTemporaryMainWrapperViewModel>();

            // Each selected item is cast to InvoiceBasicServiceItemMainViewModel; an item of any
            // other type would throw InvalidCastException here.
            foreach (InvoiceBasicServiceItemMainViewModel basicItem in this.BasicServiceItems.SelectedItems)
            {
                InvoiceDetailTemporaryMainWrapperViewModel invoiceDetail = new InvoiceDetailTemporaryMainWrapperViewModel(this.NavigationContext, this._chartHeaderId, this._coyId, null, null, null, null, null, false, this._deferredIncomeAccount, this._showServiceDateMandatoryRequired);
                invoiceDetail.SetCustomerDetails(this._customerId, this._customerAccountingCompanyId, this._clientCoyId, this._clientCmpId, null, null);
                // Uses the invoice date from the parameters, else today, with Kind set to
                // Unspecified so the value carries no local or UTC marker.
                if (this._invoiceDate != null)
                {
                    invoiceDetail.Date = DateTime.SpecifyKind(this._invoiceDate.Value, DateTimeKind.Unspecified);
                }
                else
                {
                    invoiceDetail.Date = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
                }
                invoiceDetail.AccountId = basicItem.AccountCode;
                invoiceDetail.ItemDescription = basicItem.LineItemDescription;
                invoiceDetail.ItemReference = basicItem.LineItemReference;
                invoiceDetail.Quantity = basicItem.LineItemQuantity;
                // When CurrencyType is the string "0" the dialog's base currency replaces the
                // item's currency; any other value, including null, keeps the item's own
                // CurrencyId.
                if (basicItem.CurrencyType != "0")
                {
                    invoiceDetail.CurrencyId = basicItem.CurrencyId;
                }
                else
                {
                    invoiceDetail.CurrencyId = this._baseCurrency;
                }
                invoiceDetail.Rate = basicItem.LineItemRate;
                invoiceDetail.UnitOfMeasure = basicItem.LineItemUom;
                detailViewModel.Add(invoiceDetail);
            }

            // With no selection nothing is sent, but the dialog still closes. The list is sent
            // with the parent context ID as token, so only recipients registered with that token
            // receive it.
            if (detailViewModel.Any())
            {
                Messenger.Default.Send(detailViewModel.ToList(), this.NavigationContext.ParentNavigationContext.ID);
            }

            base.CloseAfterSave();
        }
        #endregion Add

        #region Refresh
        /// <summary>
        /// Only a dictionary parameter loads context; any other value goes straight to the base
        /// Refresh. Every one of the ten keys must be present or the indexer throws
        /// KeyNotFoundException, and a value of the wrong type throws InvalidCastException;
        /// InvoiceDate alone may be null.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dialogParams = parameter as Dictionary<string, object>;

                if (dialogParams != null)
                {
                    this._coyId = (string)dialogParams["AccountingCompanyId"];
                    this._chartHeaderId = (string)dialogParams["ChartHeaderId"];
                    this._customerId = (string)dialogParams["CustomerCompanyId"];
                    this._customerAccountingCompanyId = (string)dialogParams["CustomerAccountingCompanyId"];
                    this._baseCurrency = (string)dialogParams["BaseCurrency"];
                    this._invoiceDate = (DateTime?)dialogParams["InvoiceDate"];
                    this._clientCmpId = (string)dialogParams["ClientCmpId"];
                    this._clientCoyId = (string)dialogParams["ClientCoyId"];
                    this._deferredIncomeAccount = (List<DefferedMappedAccount>)dialogParams["DefferedMappedAccounts"];
                    this._showServiceDateMandatoryRequired = (Action)dialogParams["ShowServiceDateMandatoryRequired"];
                }

                // The lookup must exist before Search reads its selection, and command state is
                // refreshed after the new collection replaces the old one.
                this.BindLookup();
                this.Search();
                this.RaiseCommandChanges();
            }

            base.Refresh(parameter);
        }
        #endregion Refresh

        #region Cleanup
        /// <summary>
        /// Each child view model is cleaned up, cleared and released in turn, and the cached
        /// commands are dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            #region BasicLineItemsAccountLookup

            if (this._basicLineItemsaccountLookup != null)
            {
                this._basicLineItemsaccountLookup.Cleanup();
                this._basicLineItemsaccountLookup.Clear();
                this._basicLineItemsaccountLookup = null;
            }
            #endregion BasicLineItemsAccountLookup

            #region BasicServiceItems

            if (this._basicServiceItems != null)
            {
                this._basicServiceItems.Cleanup();
                this._basicServiceItems.Clear();
                this._basicServiceItems = null;
            }

            #endregion BasicServiceItems

            this._addCommand = null;
            this._searchCommand = null;
            this._clearCommand = null;

            base.Cleanup();

        }
        #endregion Cleanup

        #endregion Methods
    }
}
