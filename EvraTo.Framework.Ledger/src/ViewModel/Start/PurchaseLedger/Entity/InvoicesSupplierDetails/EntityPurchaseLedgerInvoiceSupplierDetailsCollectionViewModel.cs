/*
 * Shows a paged, scrolling list of purchase-ledger supplier invoice rows, driven by a search
 * request that must be supplied through SetSearchRequest before any rows load. GetItems wraps that
 * request in a paged finance API call and turns each response row into a row view model; with no
 * search request, or no rows back, it yields an empty result. Finishing a refresh and changing the
 * selection both re-query the commands' CanExecute, so View needs exactly one selected row and
 * Download needs at least one selected row with a document id. Cleanup releases the menu, the
 * search request and the commands, and stops automatic paging.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.InvoicesSupplierDetails
{
    public class EntityPurchaseLedgerInvoiceSupplierDetailsCollectionViewModel : BaseScrollCollection<PurchaseLedgerInvoiceSupplierDetailsViewModel>
    {
        #region Fields
        private string _accountingCompanyId;
        private List<MenuItem> _contextMenu;
        private PurchaseLedgerSearchRequestViewModel _searchRequest;
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        private bool _isSelectedVoucherPosted;

        #endregion Fields

        #region Properties
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => this.ContextMenu, ref _contextMenu, value); }
        }

        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get { return _lineDetailsList; }
            set { Set(() => this.LineDetailsList, ref _lineDetailsList, value); }
        }

        public bool IsSelectedVoucherPosted
        {
            get { return _isSelectedVoucherPosted; }
            set { Set(() => this.IsSelectedVoucherPosted, ref _isSelectedVoucherPosted, value); }
        }
        #endregion Properties

        #region Commands
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get
            {
                return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(this.ShowInvoiceDetail, this.CanPerformAction));
            }
        }
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        public RelayCommand DownloadCommand
        {
            get { return _downloadCommand ?? (_downloadCommand = new RelayCommand(this.DownloadDocuments, this.CanDownloadDocuments)); }
        }
        #endregion
        /// <summary>
        /// Turns on automatic paging and builds a one-item context menu whose View entry shares
        /// DisplayInvoiceDetailCommand. Subscribing RaiseCommandChanges to OnRefreshComplete makes
        /// bound buttons re-check CanExecute once each load finishes.
        /// </summary>
        public EntityPurchaseLedgerInvoiceSupplierDetailsCollectionViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId) : base(context, false)
        {
            AutoPage = true;
            _accountingCompanyId = accountingCompanyId;

            ContextMenu = new List<MenuItem>();
            ContextMenu.Add(new MenuItem() { Label = "View", Command = this.DisplayInvoiceDetailCommand, Icon = "ViewGeometry" });

            OnRefreshComplete += RaiseCommandChanges;
        }

        public void SetSearchRequest(PurchaseLedgerSearchRequestViewModel searchRequest)
        {
            // Reads _searchRequest.Entity, so a null argument throws here and the field keeps its
            // previous value.
            this._searchRequest = searchRequest;

            // A voucher counts as posted when its status category is neither Draft nor Upload; for
            // example, Draft gives false and any other category gives true.
            IsSelectedVoucherPosted = _searchRequest.Entity.StatusCategory != InvoiceStatusViewCategory.Draft && _searchRequest.Entity.StatusCategory != InvoiceStatusViewCategory.Upload;
        }

        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        /// <summary>
        /// Does nothing when the grid or its filter descriptors are null. Suspending notifications
        /// around the loop lets clearing every column's filter raise a single update on resume
        /// rather than one per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var item in dataGrid.Columns)
                {
                    item.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        public bool CanPerformAction()
        {
            return this.SelectedItemCount == 1;
        }

        public void ShowInvoiceDetail()
        {
            // Repeats the CanPerformAction check because this public method can be called without
            // going through the command.
            if (this.SelectedItemCount == 1)
            {
                PurchaseLedgerInvoiceSupplierDetailsViewModel selectedInvoice = SelectedItems.FirstOrDefault();
                bool hasSecurityRight = VMService.ModuleService.GetSecurityKey("Ledger", "2915E8E3-B2B9-402D-B2EE-BA98FB1C778F").Permission;
                // Opens the invoice dialog keyed by the selected row's accounting company, voucher
                // number and invoice header id.
                VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext,
                    selectedInvoice.Entity.AccountingCompanyID, selectedInvoice.Entity.VoucherNumber, selectedInvoice.Entity.InvoiceHeaderId);
            }
        }

        private RelayCommand _displayInvoiceDetailCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand _downloadCommand;

        /// <summary>
        /// The null checks notify only commands whose lazy getters have already run, so raising
        /// changes never creates a command just to notify it.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_displayInvoiceDetailCommand != null)
            {
                DisplayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }
            if (_downloadCommand != null)
            {
                _downloadCommand.RaiseCanExecuteChanged();
            }
        }
        private bool CanDownloadDocuments()
        {
            // Rows whose document id is null, empty or whitespace count as having no document, so
            // a selection made only of such rows disables Download.
            return (this.SelectedItems != null && this.SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocumentId)));
        }

        private void DownloadDocuments()
        {
            if (CanDownloadDocuments())
            {
                // Only rows with a document id count toward the 2000 cap. For example, 2500
                // selected rows of which 1800 have ids pass, while 2001 rows with ids raise the
                // alert instead.
                if (this.SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.DocumentId)) <= 2000)
                {
                    System.Windows.Forms.FolderBrowserDialog browseFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
                    DownloadMultipleDocumentInBackgroundHelper downloadMultipleDocumentInBackgroundHelper = new DownloadMultipleDocumentInBackgroundHelper();
                    // The download is queued only when the folder dialog returns OK; cancelling
                    // leaves nothing queued and shows no message.
                    if (browseFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Each row with a document id becomes one download entry, saved under its
                        // company and voucher joined by an underscore, so company "AC1" and
                        // voucher "V100" give "AC1_V100". The queue request keeps downloaded files
                        // hidden in the UI and unopened, and the chosen folder is passed through
                        // as the target path.
                        downloadMultipleDocumentInBackgroundHelper.DownloadDocumentsFromCloud(new DocumentDownloadParameters()
                        {
                            Parameters = SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.DocumentId)).Select(y => new VoucherDocumentCount()
                                {
                                    AccountingCompanyId = y.AccountingCompanyID,
                                    VoucherNo = y.VoucherNumber,
                                    InvoiceDocumentId = y.DocumentId,
                                    UserDefinedFileName = y.AccountingCompanyID + "_" + y.VoucherNumber,
                                    InvoiceDocumentEttId = y.DocumentEttId,
                                    DocumentEtxId = "SYST00000001"
                            }).ToList(),
                            QueueRequest = new CustomQueueRequest()
                            {
                                HideDownloadedDocumentOnUI = true,
                                OpenDownloadedFile = false
                            },
                            SelectedPath = browseFolderDialog.SelectedPath,
                            DownloadStartMessage = "Documents download have been queued for processing.",
                            ServiceMethod = DocumentDownloadServiceMethod.GetVAttachment,
                            DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                            CountMessageHeader = "Purchase Ledger"
                        });
                    }
                }
                else
                {
                    VMService.DialogService.Alert($"cannot download more than {2000.ToString()} documents at a time.");
                }
            }
        }
        #region Override

        /// <summary>
        /// Returns rows only when a search request has been set; otherwise the list stays empty
        /// however often it refreshes.
        /// </summary>
        protected override async Task<ScrollResult<List<PurchaseLedgerInvoiceSupplierDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (this._searchRequest != null)
            {
                // Sets the page size to 3000 whatever the caller asked for, so each scroll fetch
                // requests pages of that size.
                request.PageSize = 3000;
                PurchLedgerInvSearchPagedRequest crAcc_Pagedrequest = new PurchLedgerInvSearchPagedRequest() { SearchRequest = this._searchRequest.Entity, PageRequest = request };
                PagedResponse<List<EntPurchaseLedgerInvoiceDetailResponse>> data = await VMService.DataService.SSFinanceAPI.GetEntPurchLedgerInvSupplierDetails(crAcc_Pagedrequest, token);
                // A null response, a null result list and an empty result list all end in the same
                // empty result below.
                if (data != null && data.Result != null && data.Result.Any())
                {
                    List<PurchaseLedgerInvoiceSupplierDetailsViewModel> vms = data.Result.Select(x => new PurchaseLedgerInvoiceSupplierDetailsViewModel(NavigationContext, x)).ToList();
                    // Page count, total records, page size and page number come from the service
                    // response, not from the request sent, so scrolling follows what the server
                    // reports.
                    return new ScrollResult<List<PurchaseLedgerInvoiceSupplierDetailsViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<PurchaseLedgerInvoiceSupplierDetailsViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Commands are re-queried before the base handler runs, so View and Download enable or
        /// disable as soon as the selection changes.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<PurchaseLedgerInvoiceSupplierDetailsViewModel> items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Cleanup also calls Cleanup on the search request given to SetSearchRequest, so callers
        /// must not reuse that object afterwards. Automatic paging is switched off before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            _displayInvoiceDetailCommand = null;
            _downloadCommand = null;
            this.AutoPage = false;
            base.Cleanup();
        }
        #endregion Override
    }
}
