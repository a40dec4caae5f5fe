/*
 * Backs a paged grid of sales-ledger invoice rows for one accounting company. Rows load through
 * GetItems, which runs only after SetSearchRequest has supplied search criteria. Selection changes
 * and refresh completion both go through RaiseCommandChanges, so the View, promised-date,
 * clear-filter and download commands re-check whether they can run. Actions on the selected rows
 * either open an invoice dialog, open the promised-payment-date dialog with the stored search
 * callback, or queue a background download of documents into a folder the user picks. Cleanup
 * releases the search request, the context menu and the cached commands.
 */
#region Using Statements...

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
#endregion
namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.InvoicesSupplierDetails {
    public class SalesLedgerInvoicesSupplierDetailsCollectionViewModel : BaseScrollCollection<SalesLedgerSupplierInvoiceDetailsViewModel> {
        /// <summary>
        /// Company id passed to the invoice dialog opened from the View command and sent with
        /// promised-date requests. The by-voucher command uses each row's own company id instead.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Callback handed to the promised-date dialog as its navigation action. It is set from the
        /// constructor and cleared in Cleanup.
        /// </summary>
        private Action _searchAction;

        private SalesLedgerSearchRequestViewModel _searchRequest;
        public SalesLedgerSearchRequestViewModel SearchRequest {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// When true, the promised-date command is disabled regardless of the selection.
        /// </summary>
        private bool _isCoyInactive;

        public bool IsOutstandingAmountVisible {
            // False until a search request is set. After that it is true for every status category
            // except Paid. SetSearchRequest raises its change notification because the value
            // depends on SearchRequest.
            get { return SearchRequest != null ? SearchRequest.Entity.StatusCategory != SalesInvoiceStatusViewCategory.Paid : false; }
        }

        public bool IsPromisedDateVisible {
            // True only for the Overdue and OutstandingOverdue categories, and false while no
            // search request is set.
            get { return SearchRequest != null ? SearchRequest.Entity.StatusCategory == SalesInvoiceStatusViewCategory.Overdue || SearchRequest.Entity.StatusCategory == SalesInvoiceStatusViewCategory.OutstandingOverdue : false; }
        }

        public bool HasPromisedDateAccess {
            // Queried again on each read. The constructor reads it once, so the context menu does
            // not change if the permission changes later.
            get { var access = VMService.ModuleService.GetSecurityKey("Ledger", "F885AE77-87A7-4E5E-8899-A1DC1FF1796D"); return access.Permission; }
        }

        /// <summary>
        /// Registering RaiseCommandChanges on OnRefreshComplete makes command availability update
        /// after each page load, not just on selection changes.
        /// </summary>
        public SalesLedgerInvoicesSupplierDetailsCollectionViewModel(INavigationContext context, Action  searchAction, string accountingCompanyId, string chartHeaderId, bool isCoyInactive) : base(context, false) {
            AutoPage = true;
            IsFilteringEnabled = true;
            _accountingCompanyId = accountingCompanyId;
            OnRefreshComplete += RaiseCommandChanges;
            _searchAction = searchAction;
            _isCoyInactive = isCoyInactive;

            ContextMenu = new List<MenuItem>();
            // Reading DisplayInvoiceDetailCommand and AddPromisedDateCommand here creates those
            // lazily built commands during construction.
            ContextMenu.Add(new MenuItem {
                Label = "View",
                Command = DisplayInvoiceDetailCommand,
                Icon = "ViewGeometry"
            });
            // The promised-date menu entry is added only when the security key grants permission.
            if (HasPromisedDateAccess) {
                ContextMenu.Add(new MenuItem {
                    Label = "Update Promised Payment Date",
                    Command = AddPromisedDateCommand,
                    Icon = "PlusGeometry"
                });
            }


        }

        private RelayCommand _displayInvoiceDetailCommand;
        public RelayCommand DisplayInvoiceDetailCommand {
            get { return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail)); }
        }

        private RelayCommand _addPromisedDateCommand;

        public RelayCommand AddPromisedDateCommand {
            get { return _addPromisedDateCommand ?? (_addPromisedDateCommand = new RelayCommand(ExecuteAddPromisedDate, CanExecuteAddPromisedDate)); }
        }

        private void ExecuteAddPromisedDate() {
            // The CanExecute check is repeated because this method can also be reached directly,
            // without going through the command.
            if (CanExecuteAddPromisedDate()) {
                int downloadLimit = 1000;
                // The limit applies to the whole selection. For example, 1001 selected rows sets
                // exceedsLimit, and the alert shows the limit message.
                bool exceedsLimit = SelectedItems.Count > downloadLimit;

                // The message is chosen before the check below. If the limit is exceeded, the
                // limit text wins even when a StatusCode 30 row is also selected. Otherwise the
                // paid-invoice text is used.
                string message = exceedsLimit ? string.Format("Cannot process the request as selected items count have exceeded. Please select items less than or equal to {0}", downloadLimit) : "Cannot add Promised Payment date for Paid invoice(s).";

                // Navigation happens only when no selected row has StatusCode 30 and the count is
                // at most 1000. Any other case shows the warning instead.
                if (SelectedItems.Any(x => x.StatusCode == 30) == false && !exceedsLimit)
                {
                    // Each selected row becomes a Lookup that pairs its invoice header id with its
                    // voucher number for the dialog request.
                    var vouchers = SelectedItems.Select(row => new Lookup
                    {
                        Identifier = row.InvoiceHeaderId,
                        LookupCode = row.VoucherNumber
                    }).ToList();
                    

                    IHExtraInfoRequest request = new IHExtraInfoRequest()
                    {
                        CoyId = _accountingCompanyId,
                        InvoiceVoucherIds = vouchers
                    };
                    // The dialog receives the request and the search callback under these two
                    // fixed keys.
                    var navigationParamsObj = new Dictionary<string, object>()
                    {
                        {"NavigationParameterObject", request},
                        {"NavigationParameterAction", _searchAction}
                    };
                    VMService.ModuleNavigationService.Ledger.NavigateDialogByViewName(NavigationContext, navigationParamsObj, "AddPromisedPaymentDateDialogView");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, message);
                }
            }
        }

        private bool CanExecuteAddPromisedDate()
        {
            // Requires an active company and at least one selected row.
            return !_isCoyInactive && SelectedItems != null && SelectedItems.Any();
        }

        /// <summary>
        /// Use this instead of assigning SearchRequest directly, because it also raises the two
        /// dependent visibility properties.
        /// </summary>
        public void SetSearchRequest(SalesLedgerSearchRequestViewModel searchRequest)
        {
            SearchRequest = searchRequest;
            RaisePropertyChanged(() => IsOutstandingAmountVisible);
            RaisePropertyChanged(() => IsPromisedDateVisible);
        }
        private RelayCommand<VGridView> _clearFilterCommand;

        public RelayCommand<VGridView> ClearFilterCommand {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        /// <summary>
        /// Only checks that a grid was passed. Whether the grid has any filters is not checked.
        /// </summary>
        private bool CanClearFilters(VGridView dataGrid) {
            return dataGrid != null;
        }

        private void ClearFilters(VGridView dataGrid) {
            if (dataGrid != null && dataGrid.FilterDescriptors != null) {
                // Notifications are suspended while each column's filters are cleared, then
                // resumed. This avoids change events firing once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (Telerik.Windows.Controls.GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Commands not yet created are skipped. The by-voucher command has no CanExecute and is
        /// not included here.
        /// </summary>
        private void RaiseCommandChanges() {
            if (_displayInvoiceDetailCommand != null) {
                _displayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }

            if (_clearFilterCommand != null) {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }

            if (_addPromisedDateCommand != null) {
                _addPromisedDateCommand.RaiseCanExecuteChanged();
            }

            if (_downloadCommand != null) {
                _downloadCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Runs only when exactly one row is selected, and opens the dialog with this collection's
        /// company id.
        /// </summary>
        public void ShowInvoiceDetail()
        {
            if (CanShowInvoiceDetail())
            {
                var viewModel = SelectedItems.FirstOrDefault();

                if (viewModel != null)
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, _accountingCompanyId, viewModel.Entity.VoucherNumber,
                        viewModel.Entity.InvoiceHeaderId);
                }
            }
        }

        public bool CanShowInvoiceDetail()
        {
            return SelectedItems != null && SelectedItems.Count == 1;
        }

        private RelayCommand<Object> _showInvoiceDetailByVoucherCommand;

        public RelayCommand<Object> ShowInvoiceDetailByVoucherCommand {
            get { return _showInvoiceDetailByVoucherCommand ?? (_showInvoiceDetailByVoucherCommand = new RelayCommand<Object>(ShowInvoiceDetailsByVoucher)); }
        }

        /// <summary>
        /// Works on a single row passed as the parameter rather than on the selection. It needs a
        /// non-blank voucher number and company id on the row's entity, and uses the row's own
        /// company id.
        /// </summary>
        private void ShowInvoiceDetailsByVoucher(object selectedItem)
        {
            if (selectedItem is SalesLedgerSupplierInvoiceDetailsViewModel)
            {
                SalesLedgerSupplierInvoiceDetailsViewModel item = (SalesLedgerSupplierInvoiceDetailsViewModel)selectedItem;
                if (item != null && item.Entity != null && !string.IsNullOrWhiteSpace(item.Entity.VoucherNumber) && !string.IsNullOrWhiteSpace(item.Entity.AccountingCompanyId))
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, item.Entity.AccountingCompanyId, item.Entity.VoucherNumber,
                        item.Entity.InvoiceHeaderId);
                }
            }
        }

        private RelayCommand _downloadCommand;

        public RelayCommand DownloadCommand
        {
            get { return _downloadCommand ?? (_downloadCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments)); }
        }

        private bool CanDownloadDocuments()
        {
            // Enabled when at least one selected row has a non-blank DocId. Rows without one are
            // ignored by the download.
            return SelectedItems != null && SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocId));
        }

        private void DownloadDocuments()
        {
            if (CanDownloadDocuments())
            {
                // Only rows that have a DocId count toward the 2000 cap. For example, 2500
                // selected rows of which 1500 have a DocId still pass.
                if (SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.DocId)) <= 2000)
                {
                    FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                    DownloadMultipleDocumentInBackgroundHelper helper = new DownloadMultipleDocumentInBackgroundHelper();

                    // Nothing is queued unless the user confirms a folder with OK.
                    DialogResult result = folderDialog.ShowDialog();

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // Each row with a DocId becomes one download entry. Its file name is the
                        // company id, an underscore, then the voucher number; for example, company
                        // ABC with voucher 1001 gives "ABC_1001".
                        helper.DownloadDocumentsFromCloud(new DocumentDownloadParameters()
                        {
                            Parameters = SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.DocId))
                                .Select(y => new VoucherDocumentCount
                                {
                                    AccountingCompanyId = y.Entity.AccountingCompanyId,
                                    VoucherNo = y.Entity.VoucherNumber,
                                    InvoiceDocumentId = y.DocId,
                                    UserDefinedFileName = y.Entity.AccountingCompanyId + "_" + y.Entity.VoucherNumber,
                                    InvoiceDocumentEttId = y.Entity.DocumentEttId,
                                    DocumentEtxId = "SYST00000001"
                                }).ToList(),
                            QueueRequest = new CustomQueueRequest()
                            {
                                HideDownloadedDocumentOnUI = true,
                                OpenDownloadedFile = false
                            },
                            SelectedPath = folderDialog.SelectedPath,
                            DownloadStartMessage = "Documents download have been queued for processing.",
                            ServiceMethod = DocumentDownloadServiceMethod.GetVoucherDocument,
                            DownloadFinishSuccessMessage =  "Documents downloaded successfully at selected location.",
                            CountMessageHeader = "Sales Ledger"
                        });
                    }
                }
                else
                {
                    this.VMService.DialogService.Alert($"cannot download more than {2000.ToString()} documents at a time.");
                }
            }
        }

        /// <summary>
        /// Command states are refreshed before the base class handles the new selection.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<SalesLedgerSupplierInvoiceDetailsViewModel> items) {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        protected override async Task<ScrollResult<List<SalesLedgerSupplierInvoiceDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token) {
            // With no search request set, GetItems returns an empty result and no service call is
            // made.
            if (_searchRequest != null)
            {
                if (request != null)
                {
                    // Overrides whatever page size the caller supplied, so each fetch asks for up
                    // to 3000 rows.
                    request.PageSize = 3000;
                }

                SalesLedgerInvPagedRequest salesLedgerInvPagedRequest = new SalesLedgerInvPagedRequest()
                {
                    PagedRequest = request,
                    SalesLedgerInvSearchRequest = SearchRequest.Entity
                };
                var data = await VMService.DataService.SSFinanceAPI.GetEntSalesLedgerInvCustomers(salesLedgerInvPagedRequest, token);

                if (data != null && data.Result != null && data.Result.Any()) {
                    // Each row view model gets RaiseCommandChanges as a callback, so changes
                    // inside a row can re-evaluate the commands.
                    var vms = data.Result.Select(x => new SalesLedgerSupplierInvoiceDetailsViewModel(NavigationContext, x, RaiseCommandChanges)).ToList();
                    return new ScrollResult<List<SalesLedgerSupplierInvoiceDetailsViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            // Also reached when the service returns null, a null Result or an empty Result.
            return ScrollResult<List<SalesLedgerSupplierInvoiceDetailsViewModel>>.EmptyResult();
        }

        public override void Cleanup() {
            if (ContextMenu != null) {
                ContextMenu.Clear();
                ContextMenu = null;
            }
            // The search request is cleaned up through its own Cleanup before the reference is
            // dropped.
            if (_searchRequest != null) {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            // Clearing the cached commands means that a later access to a command property builds
            // a new instance.
            _displayInvoiceDetailCommand = null;
            _clearFilterCommand = null;
            _addPromisedDateCommand = null;
            _searchAction = null;
            _showInvoiceDetailByVoucherCommand = null;
            _downloadCommand = null;
            base.Cleanup();
        }
    }
}
