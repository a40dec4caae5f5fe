/*
 * Backs a paged, scrollable grid of vessel sales ledger invoices and the actions a user can take
 * on the selected rows. The base collection calls GetItems with a paging request; GetItems sends
 * it, together with the SearchRequest entity, to the accounts service and wraps each returned
 * record in a detail view model. The constructor builds a two-entry context menu. One entry opens
 * a single selected invoice in a dialog, and the other queues a background download of the
 * selected rows' documents into a folder the user picks. SelectedItemsChanged re-checks both
 * commands whenever the selection changes, and Cleanup releases the held references before the
 * base cleans up.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedger
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using GalaSoft.MvvmLight.Command;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Framework.Common.DataServices;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger;
    using EvraTo.Framework.Common.Module.Helper;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Contracts.Custom.Accounts;
    using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

    /// <summary>
    /// VesselSalesLedgerListViewModel
    /// </summary>
    public class VesselSalesLedgerListViewModel : BaseScrollCollection<VesselSalesLedgerInvoiceDetailViewModel>
    {
        #region Properties

        /// <summary>
        /// The _search request
        /// </summary>
        private VesselSalesLedgerInvoiceSearchRequestViewModel _searchRequest;

        /// <summary>
        /// Gets or sets the search request.
        /// </summary>
        /// <value>
        /// The search request.
        /// </value>
        public VesselSalesLedgerInvoiceSearchRequestViewModel SearchRequest
        {
            get
            {
                return _searchRequest;
            }

            set
            {
                // GetItems reads this request's Entity and ShowInvoiceDetail reads its
                // AccountingCompanyId, neither with a null check, so it must be assigned before a
                // non-design fetch or a View action.
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }

        /// <summary>
        /// The _selected invoice list
        /// </summary>
        private List<SalesLedgerDetailsViewModel> _selectedInvoiceList;

        /// <summary>
        /// Gets or sets the selected invoice list.
        /// </summary>
        /// <value>
        /// The selected invoice list.
        /// </value>
        public List<SalesLedgerDetailsViewModel> SelectedInvoiceList
        {
            get
            {
                return _selectedInvoiceList;
            }

            set
            {
                // Cleanup empties this list and then sets it to null through this setter.
                Set(() => SelectedInvoiceList, ref _selectedInvoiceList, value);
            }
        }

        /// <summary>
        /// Gets or sets the context menu.
        /// </summary>
        /// <value>
        /// The context menu.
        /// </value>
        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }

            set
            {
                // Filled once in the constructor; Cleanup empties it and then assigns null through
                // this setter.
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        /// <summary>
        /// The _context menu
        /// </summary>
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// The _display invoice detail command
        /// </summary>
        private RelayCommand _displayInvoiceDetailCommand;

        /// <summary>
        /// Gets the display invoice detail command.
        /// </summary>
        /// <value>
        /// The display invoice detail command.
        /// </value>
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get
            {
                // Created on first read, so the constructor's menu setup creates it. Once Cleanup
                // nulls the field, a later read builds a new instance.
                return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));
            }
        }

        /// <summary>
        /// The _download command
        /// </summary>
        private RelayCommand _downloadCommand;

        /// <summary>
        /// Gets the download command.
        /// </summary>
        /// <value>
        /// The download command.
        /// </value>
        public RelayCommand DownloadCommand
        {
            get
            {
                // Created lazily like the view command; it is enabled only while
                // CanDownloadDocuments returns true.
                return _downloadCommand ?? (_downloadCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments));
            }
        }
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselSalesLedgerListViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public VesselSalesLedgerListViewModel(INavigationContext context)
            : base(context, false)
        {
            this.AutoPage = true;
            this.IsFilteringEnabled = true;

            this.ContextMenu = new List<MenuItem>();
            // Reading DisplayInvoiceDetailCommand here creates the command, so the menu item holds
            // the same instance that SelectedItemsChanged later refreshes.
            this.ContextMenu.Add(new MenuItem() { Label = "View", Command = this.DisplayInvoiceDetailCommand, Icon = "ViewGeometry" });

            this.ContextMenu.Add(new MenuItem() { Label = "Download Documents", Command = this.DownloadCommand, Icon = "DownloadGeometry" });
        }

        /// <summary>
        /// Determines whether this instance can download documents.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can download documents; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDownloadDocuments()
        {
            // Enabled when at least one selected row has a non-blank DocumentId; rows without a
            // document don't disable it. For example, with one row holding "DOC123" and another
            // with no DocumentId, the command is enabled and only the first row is later
            // downloaded.
            return this.SelectedItems != null && this.SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocumentId));
        }

        /// <summary>
        /// Downloads the documents.
        /// </summary>
        private void DownloadDocuments()
        {
            // The guard is repeated because this method can be run without going through the
            // command's CanExecute.
            if (this.CanDownloadDocuments())
            {
                var fbd = new FolderBrowserDialog();
                var helper = new DownloadMultipleDocumentInBackgroundHelper();
                // If the user cancels the folder dialog, nothing is queued and the helper is left
                // unused.
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // The request holds one entry per selected row that has a DocumentId, using
                    // the same filter as CanDownloadDocuments. Each file is named company id + "_"
                    // + voucher number, so company "123" and voucher "15943071" give
                    // "123_15943071". The queue settings hide the downloaded document on the UI
                    // and don't open it. The chosen folder path and the user messages go with the
                    // request.
                    helper.DownloadDocumentsFromCloud(
                        new DocumentDownloadParameters()
                        {
                            Parameters = this.SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.DocumentId))
                                .Select(x => new VoucherDocumentCount()
                                {
                                    AccountingCompanyId = x.AccountingCompanyId,
                                    VoucherNo = x.VoucherNumber,
                                    InvoiceDocumentId = x.DocumentId,
                                    UserDefinedFileName = x.AccountingCompanyId + "_" + x.VoucherNumber,
                                    InvoiceDocumentEttId = x.DocumentEttId,
                                    DocumentEtxId = "SYST00000001"
                                })
                                .ToList(),
                            QueueRequest = new CustomQueueRequest()
                            {
                                HideDownloadedDocumentOnUI = true,
                                OpenDownloadedFile = false
                            },
                            SelectedPath = fbd.SelectedPath,
                            DownloadStartMessage = "Documents download have been queued for processing.",
                            ServiceMethod = DocumentDownloadServiceMethod.DownloadVoucherDocumentFromCloudStorageAsynchronously,
                            DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                            CountMessageHeader = "Sales Ledger"
                        }
                    );
                }
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// ScrollResult&lt;List&lt;VesselSalesLedgerInvoiceDetailViewModel&gt;&gt; to be shown in the grid.
        /// </returns>
        protected async override Task<ScrollResult<List<VesselSalesLedgerInvoiceDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // In the designer, fixed invoices are returned without calling the service.
            if (this.IsInDesignMode)
            {
                List<VesselSalesLedgerInvoiceDetailViewModel> invoices = new List<VesselSalesLedgerInvoiceDetailViewModel>()
                {
                    new VesselSalesLedgerInvoiceDetailViewModel(this.NavigationContext, new VesselSalesLedgerInvoiceDetail()
                    {
                        CurrencyID = "EUR",
                        DestinationCompanyStatusCode = (int)ApprovalInvoiceStatusEnum.WaitingFirstApproval,
                        CustomerType = "E",
                        DestinationCompanyVoucherNumber = "15943072",
                        DestinationCompanyName = "NORTHERN STAR",
                        DestinationCompanyId = "123",
                        Status = "Invoice Posted",
                        StatusCode = (int)ApprovalInvoiceStatusEnum.WaitingFirstApproval,
                        Description = "RIX HAM AGP:DOE/JOHN MR+1",
                        DueDate = new System.DateTime(2016, 10, 7),
                        VoucherNumber = "15943071",
                        InvoiceNumber = "709771",
                        InvoiceDate = new System.DateTime(2016, 9, 7),
                        InvoiceAmount = 186.36M,
                        FunctionalAmount = 186.36M,
                        DocumentId = "DOC123"
                    }),
                    new VesselSalesLedgerInvoiceDetailViewModel(this.NavigationContext, new VesselSalesLedgerInvoiceDetail()
                    {
                        CurrencyID = "EUR",
                        DestinationCompanyStatusCode = (int)ApprovalInvoiceStatusEnum.PaymentProcessed,
                        CustomerType = "V",
                        DestinationCompanyVoucherNumber = "V5092887",
                        DestinationCompanyName = "BLUE MERIDIAN",
                        DestinationCompanyId = "LIMA00008022",
                        Status = "Invoice Paid",
                        StatusCode = (int)ApprovalInvoiceStatusEnum.PaymentProcessed,
                        Description = "IAH DOH COK:ROE/RICHARD MR",
                        DueDate = new System.DateTime(2016, 11, 7),
                        VoucherNumber = "V5084476",
                        InvoiceNumber = "695842",
                        InvoiceDate = new System.DateTime(2016, 8, 7),
                        InvoiceAmount = -448.78M,
                        FunctionalAmount = -448.78M
                    }),
                    new VesselSalesLedgerInvoiceDetailViewModel(this.NavigationContext, new VesselSalesLedgerInvoiceDetail()
                    {
                        CurrencyID = "GBP",
                        DestinationCompanyName = "SAMPLE SEA GLORY",
                        DestinationCompanyId = "ENTITY000927",
                        CustomerType = "C",
                        Status = "Select for Payment",
                        StatusCode = (int)ApprovalInvoiceStatusEnum.PayableInvoiceAccepted,
                        Description = "COK BOM MIA BGI BOM LHR MIA:SAMPLE/PASSENGER",
                        DueDate = new System.DateTime(2016, 10, 16),
                        VoucherNumber = "V5092703",
                        InvoiceNumber = "695842",
                        InvoiceDate = new System.DateTime(2016, 8, 12),
                        InvoiceAmount = 1238.40M,
                        FunctionalAmount = 1124.84M
                    })
                };
                // Following the argument order used for the live result below, this reports one
                // total page, one total record, a page size of 100 and page number 1.
                return new ScrollResult<List<VesselSalesLedgerInvoiceDetailViewModel>>(invoices, 1, 1, 100, 1);
            }

            // The base's paging request and the search entity are combined into one
            // CorePagedRequest, and the cancellation token is passed on to the service call.
            var data = await this.VMService.DataService.AccountsServiceCoreAPI.SearchVesselSalesLedgerInvoicePaged(new CorePagedRequest<VesselSalesLedgerInvoiceSearchRequest>(request, this.SearchRequest.Entity), token);

            // A null response, a null Result or an empty Result all produce EmptyResult, so any
            // paging totals in an empty response are discarded.
            if (data != null && data.Result != null && data.Result.Any())
            {
                // Each record is wrapped with this view model's navigation context, and ToList
                // builds the list once before it is handed to the grid.
                var vms = data.Result.Select(x => new VesselSalesLedgerInvoiceDetailViewModel(this.NavigationContext, x)).ToList();
                // Paging metadata is copied from the service response in the order: total pages,
                // total records, page size, page number.
                return new ScrollResult<List<VesselSalesLedgerInvoiceDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<VesselSalesLedgerInvoiceDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Shows the invoice detail.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed. Ignored. Current pattern is to ignore any exception on UI level.")]
        public void ShowInvoiceDetail()
        {
            // Proceeds only when exactly one row is selected.
            if (this.CanShowInvoiceDetail())
            {
                // The Ledger security key is fetched on every call, and its Permission is passed
                // on to the dialog.
                var permission = this.VMService.ModuleService.GetSecurityKey("Ledger", "CBC7ACFB-5E32-4E95-819B-072958065923");
                // The accounting company comes from the search request, not from the row. The
                // voucher number and invoice header id come from the selected row, and
                // FirstOrDefault returns that single row because the guard required a count of
                // exactly one.
                this.VMService.ModuleNavigationService.Common.InvoiceMainDialogView(this.NavigationContext, this.SearchRequest.AccountingCompanyId, this.SelectedItems.FirstOrDefault().Entity.VoucherNumber, this.SelectedItems.FirstOrDefault().Entity.InvoiceHeaderId, permission.Permission, true);
            }
        }

        /// <summary>
        /// Determines whether this instance [can show invoice detail].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can show invoice detail]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanShowInvoiceDetail()
        {
            // Zero selected rows or two or more selected rows both disable View.
            return this.SelectedItems != null && this.SelectedItems.Any() && this.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Selecteds the items changed.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        public override void SelectedItemsChanged(ObservableCollection<VesselSalesLedgerInvoiceDetailViewModel> selectedItems)
        {
            // Both commands decide their enablement from SelectedItems, so each is asked to
            // re-evaluate before the base handles the new selection.
            if (this.DisplayInvoiceDetailCommand != null)
            {
                this.DisplayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }

            if (this.DownloadCommand != null)
            {
                this.DownloadCommand.RaiseCanExecuteChanged();
            }

            // The base runs after the command refresh and receives the same collection.
            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// Cleanup method to handle dispose calls
        /// Add additional logic to dispose call after calling base
        /// class RaiseCleanup()
        /// </summary>
        public override void Cleanup()
        {
            // The backing field is cleared directly rather than through the Set-based setter.
            if (this.SearchRequest != null)
            {
                this._searchRequest = null;
            }

            if (this.SelectedInvoiceList != null)
            {
                // The list is emptied first and then released through the setter.
                this.SelectedInvoiceList.Clear();
                this.SelectedInvoiceList = null;
            }

            if (this.ContextMenu != null)
            {
                // Emptying the menu drops the menu items and their references to the two commands
                // before the list itself is released.
                this.ContextMenu.Clear();
                this.ContextMenu = null;
            }

            if (this.DisplayInvoiceDetailCommand != null)
            {
                // The backing field is cleared directly, so a later read of the property creates a
                // new command.
                this._displayInvoiceDetailCommand = null;
            }

            // Cleared without a check, since nulling a field that is already null has no effect.
            this._downloadCommand = null;

            // Base cleanup runs last, after this class has dropped its own references.
            base.Cleanup();
        }
    }
}
