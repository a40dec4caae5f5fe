/*
 * Shows a paged, scrolling list of consolidated sales invoice rows with a context menu for
 * viewing, downloading documents and viewing history. GetItems turns the search request's entity
 * into a paged service request and wraps each returned detail in a row view model. The commands'
 * CanExecute checks depend on the current selection, so SelectedItemsChanged re-raises them
 * whenever it changes. The commands either open dialogs through the module navigation service or
 * queue a background download of documents to a folder the user chooses. Cleanup releases the
 * search request, menu and commands before the base cleans up.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Windows.Forms;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared;
using VoucherDocumentCount = EvraTo.DataServices.Shared.Contracts.Accounts.VoucherDocumentCount;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    /// <summary>
    /// Scroll collection of SalesInvoiceConsolidatedDetailViewModel rows, loaded page by page
    /// through GetItems.
    /// </summary>
    public class VesselSalesLedgerConsolidatedListViewModel : BaseScrollCollection<SalesInvoiceConsolidatedDetailViewModel>
    {
        /// <summary>
        /// Assigned from outside; while it is null, GetItems returns an empty result.
        /// </summary>
        private VesselSalesLedgerConsolidatedSearchRequestViewModel _searchRequest;
        private List<MenuItem> _contextMenu;
        private RelayCommand _displayInvoiceDetailCommand;
        private RelayCommand _downloadCommand;
        private RelayCommand<object> _viewPayHistoryCommand;
        private RelayCommand _viewHistoryCommand;

        public VesselSalesLedgerConsolidatedSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        /// <summary>
        /// Context menu
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// Command to display INV details
        /// </summary>
        public RelayCommand DisplayInvoiceDetailCommand => _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));

        public RelayCommand DownloadCommand => _downloadCommand ?? (_downloadCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments));

        /// <summary>
        /// View payment history
        /// </summary>
        public RelayCommand<object> ViewPayHistoryCommand => _viewPayHistoryCommand ?? (_viewPayHistoryCommand = new RelayCommand<object>(ViewPayHistory));

        /// <summary>
        /// View history
        /// </summary>
        public RelayCommand ViewHistoryCommand => _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));

        public VesselSalesLedgerConsolidatedListViewModel(INavigationContext context)
           : base(context, false)
        {
            // With AutoPage on, the base loads pages through GetItems.
            AutoPage = true;

            ContextMenu = new List<MenuItem>();
            // Reading the command properties here creates the commands, so the menu items and
            // SelectedItemsChanged use the same instances; ViewPayHistoryCommand is not on this
            // menu.
            ContextMenu.Add(new MenuItem { Label = "View", Command = DisplayInvoiceDetailCommand, Icon = "ViewGeometry" });
            ContextMenu.Add(new MenuItem { Label = "Download Documents", Command = DownloadCommand, Icon = "DownloadGeometry" });
            ContextMenu.Add(new MenuItem { Label = "View History", Command = ViewHistoryCommand, Icon = "ViewGeometry" });

        }

        /// <summary>
        /// List of Sales Invoice Consolidated
        /// </summary>
        protected override async Task<ScrollResult<List<SalesInvoiceConsolidatedDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a search request, no service call is made.
            if (SearchRequest != null)
            {
                PagedResponse<List<SalesInvoiceConsolidatedDetail>> result = null;

                // The page number comes from the caller, but the page size is always 1000
                // regardless of request.PageSize.
                var pagedRequest = new SalesInvoiceConsolidatedPagedRequest
                {
                    SalesInvoiceConsolidatedSearchRequest = SearchRequest.Entity,
                    PagedRequest = new PagedRequest
                    {
                        PageNumber = request.PageNumber,
                        PageSize = 1000
                    }
                };

                try
                {
                    // Cancellation leaves result null, which yields the empty result below; other
                    // exceptions propagate to the caller.
                    result = await VMService.DataService.SSFinanceAPI.GetSalesInvoiceConsolidatedDetails(pagedRequest, token);
                }
                catch (OperationCanceledException) { }


                // A null response, a null Result or an empty page all end in EmptyResult;
                // otherwise the service's paging figures are passed through unchanged.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    var accountList = result.Result.Select(x => new SalesInvoiceConsolidatedDetailViewModel(x, NavigationContext)).ToList();

                    return new ScrollResult<List<SalesInvoiceConsolidatedDetailViewModel>>(accountList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<SalesInvoiceConsolidatedDetailViewModel>>.EmptyResult();
        }

        public void ShowInvoiceDetail()
        {
            if (CanShowInvoiceDetail())
            {
                // The Ledger module security key decides whether the dialog allows creating or
                // replying to memos.
                bool allowToReply = VMService.ModuleService.GetSecurityKey("Ledger", "CA6A45C9-B5D0-4FB9-93B1-C69B81A2F940").Permission;

                // The company id comes from the search request, not from the selected row's CoyId.
                Dictionary<string, object> args = new Dictionary<string, object>
                {
                    { "AccountingCompanyId", _searchRequest.AccountingCompanyId},
                    { "VoucherNo", SelectedItem.VoucherNumber },
                    { "InvoiceHeaderId", SelectedItem.InvoiceHeaderId},
                    { "AllowToCreateOrReplyToMemo", allowToReply},
                };
                VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(NavigationContext, args);
            }
        }

        public bool CanShowInvoiceDetail()
        {
            // Exactly one row must be selected; none or several disable the View item.
            return SelectedItems != null && SelectedItems.Count == 1;
        }

        private bool CanDownloadDocuments()
        {
            // Enabled when at least one selected row has a document id or a document ETT id.
            return SelectedItems != null && SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocumentId) || !string.IsNullOrWhiteSpace(x.DocumentEttId));
        }

        private void DownloadDocuments()
        {
            if (CanDownloadDocuments())
            {
                // Cancelling the folder dialog ends the method without queuing anything.
                var browserFolder = new FolderBrowserDialog();
                var downloadHelper = new DownloadMultipleDocumentInBackgroundHelper();

                if (browserFolder.ShowDialog() == DialogResult.OK)
                {
                    // Only rows with a document reference are included, each saved as
                    // CoyId_VoucherNumber; for example, CoyId "C1" with voucher "V9" gives
                    // "C1_V9". Downloads are neither shown in the UI nor opened.
                    var documentParam = new DocumentDownloadParameters
                    {
                        Parameters = SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.DocumentId) || !string.IsNullOrWhiteSpace(x.DocumentEttId)).Select(y => new VoucherDocumentCount { AccountingCompanyId = y.CoyId, VoucherNo = y.VoucherNumber, InvoiceDocumentId = y.DocumentId, UserDefinedFileName = y.CoyId + "_" + y.VoucherNumber, InvoiceDocumentEttId = y.DocumentEttId, DocumentEtxId = "SYST00000001" }).ToList(),
                        QueueRequest = new CustomQueueRequest { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false },
                        SelectedPath = browserFolder.SelectedPath,
                        DownloadStartMessage = "Documents download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.DownloadVoucherDocuments,
                        DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                        CountMessageHeader = "Sales Ledger"
                    };

                    downloadHelper.DownloadDocumentsFromCloud(documentParam);
                }
            }
        }

        public bool CanViewHistory()
        {
            // Enabled only for one row whose status text equals the description of Complete or
            // Completed.
            return SelectedItem != null && SelectedItem.Entity != null && (SelectedItem.Entity.Status == InvoiceStatus.Complete.GetDescription() || SelectedItem.Entity.Status == InvoiceStatus.Completed.GetDescription());
        }

        /// <summary>
        /// Takes its row from the command parameter rather than SelectedItem and needs both a
        /// voucher number and a company id.
        /// </summary>
        public void ViewPayHistory(object selectedItem)
        {
            if (selectedItem != null && selectedItem is SalesInvoiceConsolidatedDetailViewModel)
            {
                SalesInvoiceConsolidatedDetailViewModel selectedSales = selectedItem as SalesInvoiceConsolidatedDetailViewModel;

                if (selectedSales != null && selectedSales.Entity != null && !string.IsNullOrWhiteSpace(selectedSales.Entity.VoucherNumber) && !string.IsNullOrWhiteSpace(selectedSales.Entity.CoyId))
                {
                    Dictionary<string, object> args = new Dictionary<string, object>
                    {
                        { "accountingCompanyId", selectedSales.Entity.CoyId },
                        { "VoucherNumber", selectedSales.Entity.VoucherNumber }
                    };
                    VMService.ModuleNavigationService.Ledger.ViewPaymentHistoryDialogView(NavigationContext, args);
                }
            }
        }

        /// <summary>
        /// Opens the same payment history dialog for SelectedItem; CanViewHistory limits this to
        /// completed invoices.
        /// </summary>
        public void ViewHistory()
        {
            if (SelectedItem != null && SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SelectedItem.Entity.VoucherNumber) && !string.IsNullOrWhiteSpace(SelectedItem.Entity.CoyId))
            {
                Dictionary<string, object> args = new Dictionary<string, object>
                {
                    { "accountingCompanyId", SelectedItem.Entity.CoyId },
                    { "VoucherNumber", SelectedItem.Entity.VoucherNumber }
                };
                VMService.ModuleNavigationService.Ledger.ViewPaymentHistoryDialogView(NavigationContext, args);
            }
        }

        /// <summary>
        /// Re-evaluates the selection-based commands so the context menu items enable or disable
        /// before the base handles the change.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<SalesInvoiceConsolidatedDetailViewModel> selectedItems)
        {
            if (DisplayInvoiceDetailCommand != null)
            {
                DisplayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }

            if (DownloadCommand != null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }

            if (_viewHistoryCommand != null)
            {
                _viewHistoryCommand.RaiseCanExecuteChanged();
            }

            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// Cleans up and nulls the search request, clears the menu and drops the commands; the base
        /// cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            _displayInvoiceDetailCommand = null;
            _downloadCommand = null;
            _viewHistoryCommand = null;
            _viewPayHistoryCommand = null;
            base.Cleanup();
        }

    }
}
