using System;
using System.Diagnostics;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger
{
    /// <summary>
    /// Holds the purchase ledger search criteria and shows one of two result lists: the invoice
    /// comparator when the status is AssociatedPONo, and the invoice list for any other status.
    /// </summary>
    public class PurchaseLedgerTabViewModel : TabItemViewModel
    {
        #region Fields
        private bool _isInitialLoad = true;

        /// <summary>
        /// Chooses the tab title and is passed on to the search request view model; search results
        /// still use the Vessel list type whatever this holds.
        /// </summary>
        private readonly bool _isEntity = false;
        #endregion Fields

        #region Constuctors and Destructor

        /// <summary>
        ///     Creates an instance of
        ///     <see cref="PurchaseLedgerTabViewModel" />.
        /// </summary>
        public PurchaseLedgerTabViewModel(INavigationContext context, bool isEntity)
            : base(context, isEntity ? "ENTITY PURCHASE LEDGER" : "VESSEL PURCHASE LEDGER"
                , false)
        {
            _isEntity = isEntity;
        }

        /// <summary>
        ///     Creates an instance of
        ///     <see cref="PurchaseLedgerTabViewModel" />.
        /// </summary>
        public PurchaseLedgerTabViewModel() :
            base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            // Design-time sample data only, so the designer can show a populated request and a
            // result list.
            if (IsInDesignMode)
            {
                PurchaseLedgerSearchRequest = new PurchaseLedgerSearchRequestViewModel(
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                    "tqah",
                    "ch00000001",
                    null, true, null, true)
                {
                    SelectedClientInvoiceStatus = InvoiceStatusViewCategory.Canceled,
                    HavingAccountLookup =
                        new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                            null, "LEDGER")
                        {
                            SelectedItem =
                                new ChartAccountDetailResponseViewModel(
                                    new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse
                                    {
                                        AccountId = "160031ID"
                                    }, base.NavigationContext)
                        }
                };
                // Search casts Parameter, which is unset in design mode, so this call only works
                // when the comparator branch is not taken, as with the Canceled status here.
                this.Search();
            }
        }

        #endregion Public Constructor

        #region Public Properties

        /// <summary>
        ///     Gets or sets the term to sets as the current
        ///     <see cref="PurchaseLedgerSearchRequest" />.
        /// </summary>
        /// <value>
        ///     The term is a
        ///     <see cref="PurchaseLedgerSearchRequestViewModel" />.
        /// </value>
        public PurchaseLedgerSearchRequestViewModel PurchaseLedgerSearchRequest
        {
            get => this._purchaseLedgerSearchRequest;

            set => this.Set(() => this.PurchaseLedgerSearchRequest, ref this._purchaseLedgerSearchRequest, value);
        }

        /// <summary>
        ///     Gets or sets the term to sets as the current
        ///     <see cref="IsInvoiceComparatorSelected" />.
        /// </summary>
        /// <value>
        ///     The term is a
        ///     <see cref="bool" />.
        /// </value>
        public bool IsInvoiceComparatorSelected
        {
            get => this._isInvoiceComparatorSelected;
            set => this.Set(() => this.IsInvoiceComparatorSelected, ref this._isInvoiceComparatorSelected, value);
        }

        /// <summary>
        ///     Gets or sets the term to sets as the current
        ///     <see cref="IsSelectedVoucherPosted" />.
        /// </summary>
        /// <value>
        ///     The term is a
        ///     <see cref="bool" />.
        /// </value>
        public bool IsSelectedVoucherPosted
        {
            get => this._isSelectedVoucherPosted;
            set => this.Set(() => this.IsSelectedVoucherPosted, ref this._isSelectedVoucherPosted, value);
        }

        /// <summary>
        ///     Gets or sets the term to sets as the current
        ///     <see cref="PurchaseLedgerInvoiceList" />.
        /// </summary>
        /// <value>
        ///     The term is a
        ///     <see cref="PurchaseLedgerListViewModel" />.
        /// </value>
        public PurchaseLedgerListViewModel PurchaseLedgerInvoiceList
        {
            get => this._purchaseLedgerInvoiceList;
            set => this.Set(() => this.PurchaseLedgerInvoiceList, ref this._purchaseLedgerInvoiceList, value);
        }

        /// <summary>
        ///     Gets or sets the term to sets as the current
        ///     <see cref="InvoiceComparatorList" />.
        /// </summary>
        /// <value>
        ///     The term is a
        ///     <see cref="InvoiceComparatorListViewModel" />.
        /// </value>
        public InvoiceComparatorListViewModel InvoiceComparatorList
        {
            get => this._invoiceComparatorList;
            set => this.Set(() => this.InvoiceComparatorList, ref this._invoiceComparatorList, value);
        }

        /// <summary>
        /// Gets or sets the boolean flag indicating whether
        /// no search has been run yet.
        /// </summary>
        public bool IsInitialLoad
        {
            get => this._isInitialLoad;
            set => this.Set(() => this.IsInitialLoad, ref this._isInitialLoad, value);
        }

        /// <summary>
        ///     Gets or sets the Export Purchase Ledger file name.
        /// </summary>
        /// <value>
        ///     The name is a
        ///     <see cref="string" />.
        /// </value>
        public string ExportPurchaseLedgerFileName
        {
            get => this._exportPurchaseLedgerFileName;

            set => this.Set(() => this.ExportPurchaseLedgerFileName, ref this._exportPurchaseLedgerFileName, value);
        }

        /// <summary>
        ///     Gets or sets the Export Purchase Ledger Invoice Comparator file name.
        /// </summary>
        /// <value>
        ///     The name is a
        ///     <see cref="string" />.
        /// </value>
        public string ExportInvoiceComparatorFileName
        {
            get => this._exportInvoiceComparatorFileName;

            set => this.Set(() => this.ExportInvoiceComparatorFileName, ref this._exportInvoiceComparatorFileName, value);
        }

        /// <summary>
        ///     Gets the command to to search the <see cref="PurchaseLedgerInvoiceList" />
        ///     against set 12 of the parameters.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // CanSearch is evaluated again only when RaiseCanSearchCommandExecute is called,
                // which the search request triggers through the callback it is given in Refresh.
                return this._searchCommand ??= new RelayCommand(this.Search
                    , this.CanSearch);
            }
        }

        /// <summary>
        ///     Gets the command to to clear the Search Request Detail items.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return this._clearCommand ??= new RelayCommand(this.Clear);
            }
        }

        /// <summary>
        /// The command to download invoice non PO document 
        /// </summary>
        public RelayCommand<PurchaseLedgerDetailsViewModel> DownloadInvoiceNonPODocumentCommand
        {

            get
            {
                return this._downloadInvoiceNonPODocumentCommand ??= new RelayCommand<PurchaseLedgerDetailsViewModel>(DownloadInvoiceNonPODocument);
            }
        }

        /// <summary>
        /// The command to download invoice document 
        /// </summary>
        public RelayCommand<string> DownloadInvoiceDocumentCommand
        {

            get
            {
                return this._downloadInvoiceDocumentCommand ??= new RelayCommand<string>(DownloadInvoiceDocument);
            }
        }

        /// <summary>
        /// The command to download remittance advice document 
        /// </summary>
        public RelayCommand<string> DownloadRemittanceAdviceDocumentCommand
        {
            get
            {
                return this._downloadRemittanceAdviceDocumentCommand ??= new RelayCommand<string>(DownloadRemittanceAdviceDocument);
            }
        }

        /// <summary>
        /// The command to Navigate to Order
        /// </summary>
        public RelayCommand<InvoiceComparatorDetailWrapper> NavigateToOrderCommand
        {

            get
            {
                return this._navigateToOrderCommand ??= new RelayCommand<InvoiceComparatorDetailWrapper>(NavigateOrder);
            }
        }
        #endregion Public Properties

        #region Event Handling Methods

        /// <summary>
        ///     Initiates a search on the loaded
        ///     <see cref="PurchaseLedgerInvoiceList" /> against 12 search parameters in
        ///     the current
        ///     <see cref="PurchaseLedgerSearchRequest" />.
        /// </summary>
        public void Search()
        {
            // The flag drops to false on the first search and is never set back to true, even when
            // Refresh loads a new company.
            if(_isInitialLoad) IsInitialLoad = false;

            // The previous results are cleaned up and dropped before new lists are built, so an
            // old list and its items never outlive a new search.
            this.CleanupPurchaseLedgerInvoiceList();
            this.CleanupInvoiceComparatorList();

            // Exactly one of the two lists is built on each search; the other one stays null after
            // the cleanup above.
            this.IsInvoiceComparatorSelected = this._purchaseLedgerSearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AssociatedPONo;

            // This flag is true for every status except VoucherCompleted and Locked, so those two
            // are the only statuses that clear it.
            this.IsSelectedVoucherPosted = this._purchaseLedgerSearchRequest.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.VoucherCompleted &&
                                           this._purchaseLedgerSearchRequest.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.Locked;

            if (this.IsInvoiceComparatorSelected)
            {
                this.InvoiceComparatorList = new InvoiceComparatorListViewModel(base.NavigationContext);
                // This assumes Parameter is an AccountingCompanyLedgerViewModel, which Refresh
                // also casts it to, so any other type throws here.
                this.InvoiceComparatorList.AccoutingCompanyId = ((AccountingCompanyLedgerViewModel)this.Parameter).Entity.AccountingCompanyId;
                this.InvoiceComparatorList.Refresh();
            }
            else
            {
                // The list is always created as Vessel, even when this tab was constructed for an
                // entity.
                this.PurchaseLedgerInvoiceList = new PurchaseLedgerListViewModel(base.NavigationContext, VesselEntityType.Vessel, true);

                this.PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest = new PurchaseLedgerInvoiceSearchRequest();

                this.PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AccountingCompanyId = this.PurchaseLedgerSearchRequest.Entity.AccountingCompanyId;

                this.PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.StatusCategory = this.PurchaseLedgerSearchRequest.Entity.StatusCategory;

                // Dates the user cannot see are sent as null, so a value left behind in a hidden
                // field never narrows the search.
                this.PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AsAtDate = !PurchaseLedgerSearchRequest.IsAtDateVisible ? null : this.PurchaseLedgerSearchRequest.Entity.AsAtDate;

                this.PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromEffectiveDate = !PurchaseLedgerSearchRequest.AreFromToDatesVisible ? null : this.PurchaseLedgerSearchRequest.Entity.FromEffectiveDate;

                this.PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.ToEffectiveDate = !PurchaseLedgerSearchRequest.AreFromToDatesVisible ? null : this.PurchaseLedgerSearchRequest.Entity.ToEffectiveDate;

                // The account code is sent only when the request says that parameter applies;
                // otherwise it goes as null.
                this.PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromAccountCode = this.PurchaseLedgerSearchRequest.IsAccountCodeSearchParameterApplicable ?
                    this.PurchaseLedgerSearchRequest.Entity.FromAccountCode : null;

                this.PurchaseLedgerInvoiceList.Refresh();
            }

        }

        /// <summary>
        ///     Determines whether it is valid to initiate a search on the loaded
        ///     <see cref="PurchaseLedgerInvoiceList"/> against 12 search parameters with the current
        ///     <see cref="PurchaseLedgerSearchRequest"/>.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if a search can be performed; otherwise <c>false</c>.
        /// </returns>
        protected bool CanSearch()
        {

            // Dates are required only if their fields are shown: both From and To when that range
            // is visible, As At when that is visible, and none when neither is. A Parameter must
            // also be set, so searching stays disabled until Refresh has been given a company.
            return this._purchaseLedgerSearchRequest != null && this._purchaseLedgerSearchRequest.SelectedClientInvoiceStatus != null
                &&
                (
                    (
                        this._purchaseLedgerSearchRequest.AreFromToDatesVisible
                        && this._purchaseLedgerSearchRequest.FromDate != null
                        && this._purchaseLedgerSearchRequest.ToDate != null
                    ) ||
                    (
                        (
                            this._purchaseLedgerSearchRequest.IsAtDateVisible
                            && this._purchaseLedgerSearchRequest.AsAtDate != null
                        ) ||
                        (
                            !this._purchaseLedgerSearchRequest.AreFromToDatesVisible && !this._purchaseLedgerSearchRequest.IsAtDateVisible
                        )
                    )

                )
                && base.Parameter != null

            ;
        }

        /// <summary>
        ///     Clears the value of each <see cref="PurchaseLedgerSearchRequest" /> and 
        ///     then perform a search againt the <see cref="PurchaseLedgerInvoiceList" />
        /// </summary>
        private void Clear()
        {
            // The defaults are restored first, and the search then runs against them; Execute
            // still checks CanSearch and does nothing if that returns false.
            this.PurchaseLedgerSearchRequest.SetDefaultParameters();
            this.SearchCommand.Execute(true);
        }


        /// <summary>
        /// Donwload Invoice Document and Proof of Delivery Document.
        /// </summary>
        /// <param name="selectedDocument"></param>
        private async void DownloadInvoiceNonPODocument(PurchaseLedgerDetailsViewModel selectedDocument)
        {
            if (selectedDocument != null)
            {
                // AddIsBusy and RemoveIsBusy have to stay paired, so RemoveIsBusy runs in the
                // finally block whatever the outcome.
                base.AddIsBusy();

                try
                {

                    //Releasing Search token.
                    base.ReleaseCurrentCancelationToken();

                    // Creating a new token besed on new search.
                    System.Threading.CancellationToken cancelToken = base.CreateCurrentCancelationToken();

                    // The document is found by company and voucher number; the result is a path or
                    // address handed to the shell to open.
                    string result = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { CoyId = selectedDocument.AccountingCompanyID, InhVoucher = selectedDocument.VoucherNumber }, null, cancelToken);
                    if(!string.IsNullOrWhiteSpace(result))
                    {
                        // Process.Start opens the result with its default shell handler; an empty
                        // result is taken to mean there is nothing to open.
                        Process.Start(result);
                    }
                }
                catch (OperationCanceledException)
                {
                    // If due to cancel swallow cancellation.
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
                finally
                {
                    base.RemoveIsBusy();
                }
            }


        }
        private void DownloadInvoiceDocument(string documentId)
        {
            
            // The returned task is not awaited, so the command returns at once and any failure
            // surfaces only through the task.
            var result = this.GetInvoiceDocument(documentId);
        }

        private void DownloadRemittanceAdviceDocument(string documentId)
        {
            
            var result = this.GetRemittanceAdviceDocument(documentId);
        }
        /// <summary>
        /// Same busy, token and open pattern as the voucher download, except the document is looked
        /// up by document id alone.
        /// </summary>
        private async Task GetInvoiceDocument(string documentId)
        {
            if (!string.IsNullOrEmpty(documentId))
            {
                base.AddIsBusy();
                try
                {
                    //Releasing Search token.
                    base.ReleaseCurrentCancelationToken();

                    // Creating a new token besed on new search.
                    System.Threading.CancellationToken cancelToken = base.CreateCurrentCancelationToken();
                    string result = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { IndId = documentId }, null, cancelToken);
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        Process.Start(result);
                    }
                }
                catch (OperationCanceledException)
                {
                    // If due to cancel swallow cancellation.
                }
                finally
                {
                    base.RemoveIsBusy();
                }
            }
        }
        private async Task GetRemittanceAdviceDocument(string documentId)
        {
            // A null or empty id does nothing, and the busy indicator is not touched in that case.
            if (!string.IsNullOrEmpty(documentId))
            {
                base.AddIsBusy();
                try
                {
                    //Releasing Search token.
                    base.ReleaseCurrentCancelationToken();

                    // Creating a new token besed on new search.
                    System.Threading.CancellationToken cancelToken = base.CreateCurrentCancelationToken();
                    // The id goes in EttId, and EtxId is set to a fixed value that every
                    // remittance advice request sends.
                    string result = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = documentId, EtxId = "GLAS00000020" }, null, cancelToken);
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        Process.Start(result);
                    }
                }
                catch (OperationCanceledException)
                {
                    // If due to cancel swallow cancellation.
                }
                finally
                {
                    base.RemoveIsBusy();
                }
            }
        }


        /// <summary>
        ///     Refreshes the CanSearch property for the SearchCommand definition.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            this.SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Method to navigate order
        /// </summary>
        /// <param name="selectedPurchaseOrderDetails"></param>
        private void NavigateOrder(InvoiceComparatorDetailWrapper selectedPurchaseOrderDetails)
        {
            // Navigation happens only when both the order number and the company id are present;
            // any other selection is ignored without a message.
            if (selectedPurchaseOrderDetails != null && selectedPurchaseOrderDetails.Entity != null && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.Entity.OrderNumber) && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.Entity.AccountingCompanyId))
            {
                base.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedPurchaseOrderDetails.Entity.OrderNumber, selectedPurchaseOrderDetails.Entity.AccountingCompanyId);
            }
        }
        #endregion Event Handling Methods

        #region Internal Methods

        /// <summary>
        ///     Resets (cleans up) the loaded
        ///     <see cref="PurchaseLedgerInvoiceList" />.
        /// </summary>
        private void Reset()
        {           
            // Only the invoice list is cleared here; the comparator list is left alone until the
            // next search or Cleanup.
            if (this.PurchaseLedgerInvoiceList != null)
            {
                this.PurchaseLedgerInvoiceList.Clear();

                this.PurchaseLedgerInvoiceList = null;
            }

        }

        /// <summary>
        ///     Performs an overridable procedure to initialise the view.
        /// </summary>
        /// <param name="parameter">
        ///     The value to be assigned to the
        ///     <see cref="Patterns.ObservableObject.Parameter" /> property.
        /// </param>
        public override void Refresh(object parameter)
        {
            this.Reset();

            // A null parameter or a company without an id leaves the request untouched and runs no
            // search, but the base still gets the parameter.
            if (parameter != null)
            {
                AccountingCompanyLedgerViewModel accountingCompanyLedgerViewModel =
                    (AccountingCompanyLedgerViewModel)parameter;

                if (accountingCompanyLedgerViewModel.Entity != null && accountingCompanyLedgerViewModel.Entity.AccountingCompanyId != null)
                {
                    // The names carry the machine's short date format, with '/' and '\' turned
                    // into '-'.
                    ExportPurchaseLedgerFileName = string.Format(accountingCompanyLedgerViewModel.Entity.AccountingCompanyId + "_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                    ExportInvoiceComparatorFileName = string.Format(accountingCompanyLedgerViewModel.Entity.AccountingCompanyId + "_Purchase Ledger_Invoice Comparator_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                    // The request is given RaiseCanSearchCommandExecute so that changes to its
                    // fields can enable or disable SearchCommand.
                    PurchaseLedgerSearchRequest = new PurchaseLedgerSearchRequestViewModel(base.NavigationContext, accountingCompanyLedgerViewModel.Entity.AccountingCompanyId, accountingCompanyLedgerViewModel.ChartHeaderId, this.RaiseCanSearchCommandExecute, _isEntity, new UserMenuItem());
                    PurchaseLedgerSearchRequest.SetDefaultParameters();
                    if (PurchaseLedgerSearchRequest.HavingAccountLookup != null)
                    {
                        PurchaseLedgerSearchRequest.HavingAccountLookup.Clear();
                    }

                    // Release The Search Cancellation Token.
                    base.ReleaseCurrentCancelationToken();

                    // Creating a new token besed on new search.
                    System.Threading.CancellationToken cancelToken = base.CreateCurrentCancelationToken();

                    // Parameter already holds this company, since the tab sets it before calling
                    // Refresh, so CanSearch and Search, which reads it for the comparator company
                    // id, see the current company.
                    this.SearchCommand.Execute(true);
                }
            }

            // Parameter was set before this call; the base refresh does not assign it.
            base.Refresh(parameter);
        }

        /// <summary>
        ///     Perform an overridable chore on objects that need to be responsible
        ///     for clean up and disposal, so as to free up unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            if (this._purchaseLedgerSearchRequest != null)
            {
                this._purchaseLedgerSearchRequest.Cleanup();

                this._purchaseLedgerSearchRequest = null;
            }
            CleanupPurchaseLedgerInvoiceList();
            CleanupInvoiceComparatorList();
            // The command fields are cleared so the getters would build new ones if called again
            // after Cleanup.
            this._searchCommand = null;
            this._clearCommand = null;
            this._downloadInvoiceNonPODocumentCommand = null;
            this._downloadInvoiceDocumentCommand = null;
            this._downloadRemittanceAdviceDocumentCommand = null;
            this._navigateToOrderCommand = null;

            base.Cleanup();
        }

        private void CleanupInvoiceComparatorList()
        {
            if (this._invoiceComparatorList != null)
            {
                // Clear, CleanupItems and Cleanup run in that order, and the field is then set to
                // null so the list is never cleaned up twice.
                this._invoiceComparatorList.Clear();

                this._invoiceComparatorList.CleanupItems();

                this._invoiceComparatorList.Cleanup();

                this._invoiceComparatorList = null;
            }
        }

        private void CleanupPurchaseLedgerInvoiceList()
        {
            if (this._purchaseLedgerInvoiceList != null)
            {
                this._purchaseLedgerInvoiceList.Clear();

                this._purchaseLedgerInvoiceList.CleanupItems();

                this._purchaseLedgerInvoiceList.Cleanup();

                this._purchaseLedgerInvoiceList = null;
            }
        }

        #endregion Internal Methods

        #region Fields
        private PurchaseLedgerSearchRequestViewModel _purchaseLedgerSearchRequest;

        private bool _isInvoiceComparatorSelected;

        private bool _isSelectedVoucherPosted;

        private PurchaseLedgerListViewModel _purchaseLedgerInvoiceList;

        private InvoiceComparatorListViewModel _invoiceComparatorList;

        private string _exportPurchaseLedgerFileName;

        private string _exportInvoiceComparatorFileName;

        private RelayCommand _searchCommand;

        private RelayCommand _clearCommand;

        private RelayCommand<PurchaseLedgerDetailsViewModel> _downloadInvoiceNonPODocumentCommand;
        private RelayCommand<string> _downloadInvoiceDocumentCommand;
        private RelayCommand<string> _downloadRemittanceAdviceDocumentCommand;

        private RelayCommand<InvoiceComparatorDetailWrapper> _navigateToOrderCommand;
        #endregion Fields
    }
}
