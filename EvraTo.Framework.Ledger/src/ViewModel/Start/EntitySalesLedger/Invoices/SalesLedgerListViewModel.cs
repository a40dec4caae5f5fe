/*
 * Loads sales ledger invoices page by page from the finance data service, filtered by the entity
 * held in SearchRequest, and wraps each returned record in a SalesLedgerDetailsViewModel row.
 * Whenever the selection changes, the commands re-check whether they can run. They open the
 * invoice detail dialog for the selected row or a clicked row, open the payment history dialog, or
 * queue a background download of the selected rows' documents into a folder the user picks. Each
 * command is created on first access and then reused, and RaiseCommandChanges only notifies
 * commands that already exist. Cleanup releases the menu, the search request and the cached
 * commands before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;



namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Invoices
{
    /// <summary>
    /// View model for the jump list of Invoice.
    /// </summary>
    public class SalesLedgerListViewModel : BaseScrollCollection<SalesLedgerDetailsViewModel>
    {
        #region Private Member(s)
        /// <summary>
        /// The search request
        /// </summary>
        private SalesLedgerInvoiceSearchRequestViewModel _searchRequest;

        /// <summary>
        /// The display invoice detail command
        /// </summary>
        private RelayCommand _displayInvoiceDetailCommand;

        /// <summary>
        /// The show invoice detail command
        /// </summary>
        private RelayCommand<object> _showInvoiceDetailByVoucherCommand;

        /// <summary>
        /// The context menu
        /// </summary>
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// The view history command
        /// </summary>
        private RelayCommand<object> _viewHistoryCommand;

        /// <summary>
        /// The view pay history command.
        /// </summary>
        private RelayCommand<object> _viewPayHistoryCommand;

        /// <summary>
        /// The download command.
        /// </summary>
        private RelayCommand _downloadCommand;
        #endregion

        #region Public Propertie(s)
        /// <summary>
        /// Gets the search request.
        /// </summary>
        /// <value>
        /// The search request.
        /// </value>
        public SalesLedgerInvoiceSearchRequestViewModel SearchRequest
        {
            get
            {
                return _searchRequest;
            }
            set
            {
                // GetItems reads SearchRequest.Entity on every load and ShowInvoiceDetail reads
                // its company id, so this must be assigned before the first page is requested.
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }


        /// <summary>
        /// Gets the context menu.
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
                // Cleanup clears the list and then assigns null through this setter.
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }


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
                // The same instance is reused after the first access, which lets
                // RaiseCommandChanges re-evaluate it; before that access the field is null and
                // RaiseCommandChanges skips it.
                return _displayInvoiceDetailCommand ??
                       (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));
            }
        }

        /// <summary>
        /// Gets the show invoice detail by voucher command.
        /// </summary>
        /// <value>
        /// The show invoice detail by voucher command.
        /// </value>
        public RelayCommand<object> ShowInvoiceDetailByVoucherCommand
        {
            get
            {
                // No can-execute predicate is given, so the command is always enabled;
                // ShowInvoiceDetailsByVoucher checks the parameter's type and fields itself.
                return _showInvoiceDetailByVoucherCommand ?? (_showInvoiceDetailByVoucherCommand = new RelayCommand<object>(ShowInvoiceDetailsByVoucher));
            }
        }

        /// <summary>
        /// Gets the view history command.
        /// </summary>
        /// <value>
        /// The view history command.
        /// </value>
        public RelayCommand<object> ViewHistoryCommand
        {
            get
            {
                // The command parameter is passed to both ViewHistory and CanViewHistory, so the
                // binding must supply the row object.
                return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand<object>(ViewHistory, CanViewHistory));
            }
        }

        /// <summary>
        /// Gets the view pay history command.
        /// </summary>
        /// <value>
        /// The view pay history command.
        /// </value>
        public RelayCommand<object> ViewPayHistoryCommand
        {
            get
            {
                // This runs the same ViewHistory handler but has no predicate and is not refreshed
                // by RaiseCommandChanges, so it stays enabled and relies on ViewHistory's own
                // checks.
                return _viewPayHistoryCommand ?? (_viewPayHistoryCommand = new RelayCommand<object>(ViewHistory));
            }
        }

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
                // Enabled as soon as any selected row carries a document id; DownloadDocuments
                // checks the count limit only when it runs.
                return _downloadCommand ?? (_downloadCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments));
            }
        }
        #endregion


        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesLedgerListViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public SalesLedgerListViewModel(INavigationContext context)
            : base(context, false)
        {
            AutoPage = true;
            IsFilteringEnabled = true;

            // Reading DisplayInvoiceDetailCommand here creates the command, so the menu's single
            // View entry is bound to the same instance that RaiseCommandChanges later notifies.
            ContextMenu = new List<MenuItem>();
            ContextMenu.Add(new MenuItem { Label = "View", Command = DisplayInvoiceDetailCommand, Icon = "ViewGeometry" });
        }
        #endregion

        #region Overridable Method
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<SalesLedgerDetailsViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            //For DesignMode
            if (IsInDesignMode)
            {
                // In design mode no service call is made, and sample rows are returned instead.
                var invoices = Randomizer.GetEntitySalesLedgerInvoiceList();
                // By the argument order used for real results, this reports 1 total page, 1
                // record, a page size of 100 and page number 1.
                return new ScrollResult<List<SalesLedgerDetailsViewModel>>(invoices, 1, 1, 100, 1);
            }

            // A null request is passed through unchanged; otherwise the caller's page size is
            // overridden.
            if (request != null)
            {
                // Every page is fetched as 3000 records, whatever size the base collection asked
                // for.
                request.PageSize = 3000;
            }

            // SearchRequest is dereferenced without a check, so a null SearchRequest throws here.
            var req = new SalesLedgerInvPagedRequest { PagedRequest = request, SalesLedgerInvSearchRequest = SearchRequest.Entity };
            var data = await VMService.DataService.SSFinanceAPI.GetEntSalesLedgerInvoices(req, token);
            // A null response, a null result list or an empty list all end in EmptyResult below.
            if (data != null && data.Result != null && data.Result.Any())
            {
                // Each row gets RaiseCommandChanges as a callback, so changes inside a row can
                // re-enable or disable the list's commands.
                var vms = data.Result.Select(x => new SalesLedgerDetailsViewModel(NavigationContext, x, RaiseCommandChanges)).ToList();
                // Paging totals come from the service response, not from the number of rows built.
                return new ScrollResult<List<SalesLedgerDetailsViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<SalesLedgerDetailsViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Does the work when selected item changes.
        /// </summary>
        /// <param name="items">The items.</param>
        protected override void OnSelectedItemsChanged(IEnumerable<SalesLedgerDetailsViewModel> items)
        {
            // Command states are refreshed before the base class handles the new selection.
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Raise the chages for commands.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Each command field stays null until its property is first read, so only commands
            // that were created are notified.
            if (_displayInvoiceDetailCommand != null)
            {
                _displayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }

            if (_viewHistoryCommand != null)
            {
                _viewHistoryCommand.RaiseCanExecuteChanged();
            }

            if (_downloadCommand != null)
            {
                _downloadCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Method(s)
        /// <summary>
        /// Shows the invoice detail.
        /// </summary>
        public void ShowInvoiceDetail()
        {
            // The company id comes from the search request, while the voucher number and header id
            // come from the selected row.
            if (SearchRequest != null && SelectedItem != null && SelectedItem.Entity != null)
            {
                VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, SearchRequest.AccountingCompanyId, SelectedItem.Entity.VoucherNumber, SelectedItem.Entity.InvoiceHeaderId);
            }
        }


        /// <summary>
        /// Determines whether this instance can show invoice detail.
        /// </summary>
        /// <returns></returns>
        public bool CanShowInvoiceDetail()
        {
            // Exactly one selected row enables the command; for example, zero or two selected rows
            // disable it.
            return SelectedItems != null && SelectedItems.Count == 1;
        }

        /// <summary>
        /// Shows the invoice detail by voucher clicked on particular row.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void ShowInvoiceDetailsByVoucher(object selectedItem)
        {
            // Parameters that are not a row view model, including null, are ignored.
            if (selectedItem is SalesLedgerDetailsViewModel)
            {
                var row = (SalesLedgerDetailsViewModel)selectedItem;
                // Both the voucher number and the row's own company id must be non-blank, or no
                // dialog opens.
                if (row != null && row.Entity != null && !string.IsNullOrWhiteSpace(row.Entity.VoucherNumber) &&
                    !string.IsNullOrWhiteSpace(row.Entity.AccountingCompanyId))
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, row.Entity.AccountingCompanyId, row.Entity.VoucherNumber, row.Entity.InvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// Views the history.
        /// </summary>
        public void ViewHistory(object selectedItem)
        {
            // Only a row view model with a non-blank voucher number and company id leads to the
            // dialog.
            if (selectedItem is SalesLedgerDetailsViewModel)
            {
                var row = (SalesLedgerDetailsViewModel)selectedItem;
                if (row != null && row.Entity != null && !string.IsNullOrWhiteSpace(row.Entity.VoucherNumber) &&
                    !string.IsNullOrWhiteSpace(row.Entity.AccountingCompanyId))
                {
                    // ViewPaymentHistoryDialogViewModel.RefreshAsync looks up these exact keys,
                    // case included, and loads nothing unless both values are non-blank.
                    var param = new Dictionary<string, object> 
                    { 
                        {"accountingCompanyId", row.Entity.AccountingCompanyId},
                        {"VoucherNumber", row.Entity.VoucherNumber} 
                    };

                    VMService.ModuleNavigationService.Ledger.ViewPaymentHistoryDialogView(NavigationContext, param);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can view history.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <returns></returns>
        public bool CanViewHistory(object selectedItem)
        {
            // The status is read from SelectedItem, not from the parameter, which is only
            // null-checked. It must match the description string of Paid or Overdue; a row with
            // any other status disables the command.
            return SelectedItems != null && SelectedItems.Count == 1 && selectedItem != null &&
                    (SelectedItem.Entity.Status == InvoiceStatus.Paid.GetDescription() || SelectedItem.Entity.Status == InvoiceStatus.Overdue.GetDescription());
        }

        /// <summary>
        /// Determines whether [can download documents].
        /// </summary>
        /// <returns></returns>
        private bool CanDownloadDocuments()
        {
            // Rows without a document id are allowed in the selection; one row with an id is
            // enough.
            return SelectedItems != null && SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocId));
        }

        /// <summary>
        /// Downloads the documents.
        /// </summary>
        private void DownloadDocuments()
        {
            // The check is repeated because the method can run without going through the command's
            // can-execute check.
            if (CanDownloadDocuments())
            {
                // Only rows that have a document id are counted; for example, 2500 selected rows
                // of which 1800 have ids pass the limit of 2000.
                if (SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.DocId)) <= 2000)
                {
                    // A folder picker is shown; the helper is created before the dialog opens but
                    // is used only on OK.
                    var dialog = new System.Windows.Forms.FolderBrowserDialog();
                    var downloadHelper = new DownloadMultipleDocumentInBackgroundHelper();

                    // Cancelling or closing the folder dialog ends the method without queuing
                    // anything.
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // One entry is built per row with a document id, and the file name joins
                        // company and voucher with an underscore; for example, company C1 and
                        // voucher V9 give C1_V9.
                        downloadHelper.DownloadDocumentsFromCloud(new Common.DataServices.DocumentDownloadParameters
                        {
                            Parameters = 
                                SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.DocId)).Select(y => new VoucherDocumentCount 
                                { 
                                    AccountingCompanyId = y.Entity.AccountingCompanyId,
                                    VoucherNo=y.Entity.VoucherNumber,
                                    InvoiceDocumentId = y.DocId,
                                    UserDefinedFileName= y.Entity.AccountingCompanyId +"_"+ y.Entity.VoucherNumber,
                                    InvoiceDocumentEttId=y.Entity.DocumentEttId,
                                    DocumentEtxId= "SYST00000001"
                                }).ToList(),
                            QueueRequest = new Common.Model.CustomQueueRequest 
                            { 
                                HideDownloadedDocumentOnUI = true, 
                                OpenDownloadedFile = false 
                            },
                            SelectedPath=dialog.SelectedPath,
                            DownloadStartMessage="Documents download have been queued for processing.",
                            ServiceMethod= Common.Model.DocumentDownloadServiceMethod.ENT_SALES_LEDGER_DOCUMENT,
                            DownloadFinishSuccessMessage= "Documents downloaded successfully at selected location.",
                            CountMessageHeader= "Sales Ledger"
                        });
                    }
                }
                else
                {
                    // Over the limit, nothing is queued and the user only sees this alert.
                    VMService.DialogService.Alert(string.Format("cannot download more than {0} documents at a time.", 2000.ToString()));
                }
            }
        }


        /// <summary>
        /// Cleanup the objecs
        /// </summary>
        public override void Cleanup()
        {
            // The menu is emptied before it is released, so anything still holding the list sees
            // no items.
            if (ContextMenu != null)
            {
                ContextMenu.Clear();
                ContextMenu = null;
            }
            if (_searchRequest != null)
            {
                // The search request is cleaned up here, so it must not be reused after this list
                // is cleaned up.
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            // Nulling the command fields makes any later RaiseCommandChanges call a no-op; the
            // base cleanup runs last.
            _displayInvoiceDetailCommand = null;
            _showInvoiceDetailByVoucherCommand = null;
            _viewPayHistoryCommand = null;
            _viewHistoryCommand = null;
            _downloadCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
