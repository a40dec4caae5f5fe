/*
 * Shows a paged, scrolling list of consolidated purchase-ledger invoices and lets the user act on
 * the selected rows: view the invoice, create a memo, queue document downloads, add a promised
 * payment date, or attach extra documents. Rows come from GetItems, which fills SearchRequest's
 * paging and wraps each response row; selection changes update the running totals and re-evaluate
 * every command. Attaching a document runs in steps: OpenFileAsync downloads the existing document
 * and opens the non-PO document dialog. That dialog sends files back through the messenger to
 * MergeDocument, which merges and checks them. Setting UploadCommitmentFileName then opens a
 * preview, whose save action calls UploadDocument. These steps share _documentPath, _oldFilePath,
 * _uploadCommitmentFileName and the extension rules that Refresh loads.
 */
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class PurchaseLedgerConsCollectionViewModel : BaseScrollCollection<PurchaseLedgerConsWrapperViewModel>
    {
        /// <summary>
        /// Created by CreateProgess just before an upload and dropped again by CleanupProgess,
        /// either after the upload or when the indicator reports completion.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Local path of the selected invoice's existing document, set by GetDocumentPathToMerge.
        /// OpenFileAsync resets it to null once the attachment dialog is open, and OpenFileWithDrag
        /// only proceeds while it is blank.
        /// </summary>
        private string _oldFilePath;
        /// <summary>
        /// Files to merge: Identifier holds the full local path and Description the file name
        /// without extension. The first entry's Description becomes the base name of the merged
        /// PDF.
        /// </summary>
        private List<Lookup> _documentPath = null;
        private bool _isDocumentDecisiionMade;
        /// <summary>
        /// Extra files that OpenFileAsync appends after _documentPath, but only when the dialog is
        /// opened as a drop.
        /// </summary>
        private List<Lookup> _draggedFiles;
        /// <summary>
        /// DocumentId of the row that was last selected on its own; used as the fallback value of
        /// UploadCommitmentFileName and as the base name of the local download.
        /// </summary>
        private string _commitmentOldFileName;
        /// <summary>
        /// Allowed upload extensions from GetAllowedExtension; each entry gives a display name, an
        /// extension and a maximum upload size in bytes.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Currency of SelectedCurrencyTotalBalance; null whenever the selection is empty or mixes
        /// currencies.
        /// </summary>
        private string _selectedCurrencyTotalBalanceCurrId;
        private decimal _selectedCurrencyTotalBalance;
        private decimal _selectedFunctionalTotalBalance;
        public PurchaseLedgerInvConsSearchRequest SearchRequest { get; set; }
        /// <summary>
        /// Open-file dialog filter built by GetAllowedExtension; MergeDocument falls back to a
        /// PDF-only filter while it is blank.
        /// </summary>
        private string _fileFilters { get; set; }

        public string SelectedCurrencyTotalBalanceCurrId
        {
            get { return _selectedCurrencyTotalBalanceCurrId; }
            set { Set(() => SelectedCurrencyTotalBalanceCurrId, ref _selectedCurrencyTotalBalanceCurrId, value); }
        }

        public decimal SelectedCurrencyTotalBalance
        {
            get { return _selectedCurrencyTotalBalance; }
            set { Set(() => SelectedCurrencyTotalBalance, ref _selectedCurrencyTotalBalance, value); }
        }

        public decimal SelectedFunctionalTotalBalance
        {
            get { return _selectedFunctionalTotalBalance; }
            set { Set(() => SelectedFunctionalTotalBalance, ref _selectedFunctionalTotalBalance, value); }
        }

        /// <summary>
        /// Reads the module security key on every access rather than caching it, so a permission
        /// change shows up on the next read.
        /// </summary>
        public bool HasPromisedDateAccess
        {
            get
            {
                var hasPromisedDateAccess = VMService.ModuleService.GetSecurityKey("Ledger", "001333BD-05A5-476F-96ED-B46BB7348FBA").Permission;
                return hasPromisedDateAccess;
            }
        }

        /// <summary>
        /// The getter returns the pending local file when one is set, otherwise the selected row's
        /// DocumentId. Setting null therefore makes it show the DocumentId again, which is the
        /// state OpenFileWithDrag checks for. The setter acts only when the backing field really
        /// changes: a non-blank value opens the preview, and any change marks the context dirty and
        /// re-evaluates the commands.
        /// </summary>
        public string UploadCommitmentFileName
        {
            get { return !string.IsNullOrWhiteSpace(_uploadCommitmentFileName) ? _uploadCommitmentFileName : _commitmentOldFileName; }
            set
            {
                if (Set(() => UploadCommitmentFileName, ref _uploadCommitmentFileName, value))
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnUploadFileNameChanged();
                    }
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private string _uploadCommitmentFileName;

        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// The commands are created lazily on first read. RaiseCommandChanges checks the backing
        /// fields so that it does not create them early.
        /// </summary>
        private RelayCommand _displayInvoiceDetailCommand;
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get { return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail)); }
        }


        private RelayCommand _createMemoCommand;
        public RelayCommand CreateMemoCommand
        {
            get { return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo, CanCraeteMemo)); }
        }

        private RelayCommand _downloadCommand;
        public RelayCommand DownloadCommand
        {
            get { return _downloadCommand ?? (_downloadCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments)); }
        }


        private RelayCommand _addPromisedDateCommand;
        public RelayCommand AddPromisedDateCommand
        {
            get { return _addPromisedDateCommand ?? (_addPromisedDateCommand = new RelayCommand(ExecuteAddPromisedDate, CanExecuteAddPromisedDate)); }
        }

        private RelayCommand _addAdditionalDocumentCommand;
        public RelayCommand AddAdditionalDocumentCommand
        {
            get { return _addAdditionalDocumentCommand ?? (_addAdditionalDocumentCommand = new RelayCommand(ExecuteAddAdditionalDocuments, CanExecuteAddAdditionalDocuments)); }
        }
        /// <summary>
        /// The registration uses the token ID + "AddNonPODocumentToken". OpenFileAsync passes ID to
        /// the attachment dialog as ParentId, so the file list that comes back reaches
        /// MergeDocument of this instance only. The context menu, and its permission check, is
        /// built once here.
        /// </summary>
        public PurchaseLedgerConsCollectionViewModel(INavigationContext context): base(context, false)
        {
            Messenger.Default.Register<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
            AutoPage = true;
            InitialiseContextMenu();
        }
        /// <summary>
        /// Writes the paging request into SearchRequest before each fetch, so every page uses the
        /// current filters. If SearchRequest is null, or the fetch is cancelled, fails or returns
        /// no rows, an empty result comes back.
        /// </summary>
        protected override async Task<ScrollResult<List<PurchaseLedgerConsWrapperViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (SearchRequest != null)
            {
                SearchRequest.PagedRequest = request;

                var details = await GetPurchaseLedgerInvDetailsAsync();
                
                if (details != null && details.Result != null && details.Result.Any())
                {
                    var vms = details.Result
                        .Select(x => new PurchaseLedgerConsWrapperViewModel(x, NavigationContext))
                        .ToList();

                    return new ScrollResult<List<PurchaseLedgerConsWrapperViewModel>>(vms, details.TotalPages, details.TotalRecords, details.PageSize, details.PageNumber);
                }
            }

            return ScrollResult<List<PurchaseLedgerConsWrapperViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The currency total is filled only when every selected row has the same CurrencyID. For
        /// example, USD 100 and USD 50 give 150 and "USD", while USD 100 and EUR 50 give 0 and
        /// null. Rows whose amount is null are skipped. The functional total adds AmountBase across
        /// all currencies, because base amounts share one currency.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<PurchaseLedgerConsWrapperViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
            RaiseCommandChanges();

            if (SelectedItems != null)
            {
                if (SelectedItems != null && SelectedItems.Any() && SelectedItems.Select(y => y.CurrencyID).Distinct().ToList().Count == 1)
                {
                    SelectedCurrencyTotalBalance = SelectedItems.Where(y => y.Amount.HasValue).Sum(x => x.Amount.Value);
                    SelectedCurrencyTotalBalanceCurrId = SelectedItems.First().CurrencyID;
                }
                else
                {
                    SelectedCurrencyTotalBalance = 0;
                    SelectedCurrencyTotalBalanceCurrId = null;
                }
                SelectedFunctionalTotalBalance = SelectedItemCount > 0 ? SelectedItems.Where(y => y.AmountBase.HasValue).Sum(x => x.AmountBase.Value) : 0;
            }
        }

        /// <summary>
        /// Only a selection of exactly one row updates _commitmentOldFileName. The property change
        /// is raised because the getter's fallback value has changed. A selection of several rows
        /// keeps the previous DocumentId.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<PurchaseLedgerConsWrapperViewModel> items)
        {
            if (SelectedItems != null && SelectedItems.Count == 1)
            {
                _commitmentOldFileName = SelectedItems.FirstOrDefault().DocumentId;
                RaisePropertyChanged(() => UploadCommitmentFileName);
            }

            base.OnSelectedItemsChanged(items);
        }
        
        /// <summary>
        /// The extension list is awaited before the base reload starts, so the size limits and file
        /// filters are ready before the user can act on the new rows.
        /// </summary>
        public override async void Refresh()
        {
            await GetAllowedExtension();

            base.Refresh();
        }

        /// <summary>
        /// Returns null when the request is cancelled, which GetItems treats as an empty page. The
        /// busy counter is released in finally, so it stays balanced even when the call fails.
        /// </summary>
        private async Task<PagedResponse<List<PurchaseLedgerInvConsResponse>>> GetPurchaseLedgerInvDetailsAsync()
        {
            PagedResponse<List<PurchaseLedgerInvConsResponse>> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetConsPurchaseLedgerInvoicesDetails(SearchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }

        /// <summary>
        /// Three items are always present. "Add Additional Document" is appended only when the user
        /// holds the matching security key, and that check runs only when the menu is built.
        /// </summary>
        public void InitialiseContextMenu()
        {
            ContextMenu = new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "View",
                    Command = DisplayInvoiceDetailCommand,
                    Icon = "ViewGeometry"
                },
                new MenuItem()
                {
                    Label = "Create Memo",
                    Command = CreateMemoCommand,
                    Icon = "PlusGeometry"
                },
                new MenuItem()
                {
                    Label = "Download Documents",
                    Command = DownloadCommand,
                    Icon = "DownloadGeometry"
                }
            };

            // Add cloud document

            bool hasAddAdditionalDocument = VMService.ModuleService.GetSecurityKey("Ledger", "5DECEE6D-BE88-4EB7-B691-CC138FDAB19C").Permission;

            if (hasAddAdditionalDocument)
            {
                ContextMenu.Add(new MenuItem()
                {
                    Label = "Add Additional Document",
                    Command = AddAdditionalDocumentCommand,
                    Icon = "PlusGeometry"
                });
            }
        }

        /// <summary>
        /// Enabled only for exactly one selected row, because the dialog opens a single invoice.
        /// </summary>
        public bool CanShowInvoiceDetail()
        {
            return SelectedItemCount == 1;
        }

        /// <summary>
        /// The add-invoice-line permission is read at click time and passed to the invoice dialog,
        /// which opens for the selected row's company, voucher and header id.
        /// </summary>
        public void ShowInvoiceDetail()
        {
            if (SelectedItemCount == 1)
            {
                var wrapper = SelectedItems.FirstOrDefault();
                var canAddInvoiceLine = VMService.ModuleService.GetSecurityKey("Ledger", "CACC30FD-D84A-4D22-AAE1-01C89862811F").Permission;

                if (wrapper != null)
                {
                    VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, wrapper.AccountingCompanyID, wrapper.VoucherNumber, wrapper.InvoiceHeaderId, canAddInvoiceLine, false, null, false);
                }
            }
        }

        private bool CanCraeteMemo()
        {
            return SelectedItemCount == 1;
        }

        /// <summary>
        /// Only the three key fields of the header are filled, enough for the memo dialog to
        /// identify the invoice.
        /// </summary>
        private void CreateMemo()
        {
            if (SelectedItemCount == 1)
            {
                var wrapper = SelectedItems.FirstOrDefault();
                if (wrapper != null)
                {
                    var invoice = new InvoiceHeader()
                    {
                        AccountingCompanyID = wrapper.AccountingCompanyID,
                        VoucherNumber = wrapper.VoucherNumber,
                        InvoiceHeaderId = wrapper.InvoiceHeaderId
                    };
                    VMService.ModuleNavigationService.AccountsPayable.CreateInvoiceMemoDialog(NavigationContext, invoice);
                }
            }
        }

        /// <summary>
        /// Enabled as soon as any selected row has a document id; rows without one are left out of
        /// the download.
        /// </summary>
        private bool CanDownloadDocuments()
        {
            return SelectedItems != null && SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocumentId));
        }

        /// <summary>
        /// The 2000 limit counts only rows that have a document. For example, 2500 selected rows of
        /// which 1900 have documents still pass. Each file is named
        /// AccountingCompanyID_VoucherNumber. The download is only queued, so this method returns
        /// right after the folder is chosen.
        /// </summary>
        private void DownloadDocuments()
        {
            int maxDownloadCount = 2000;
            if (SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.DocumentId)) > maxDownloadCount)
            {
                VMService.DialogService.Alert(string.Format("cannot download more than {0} documents at a time.", maxDownloadCount.ToString()));
                return;
            }

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            DownloadMultipleDocumentInBackgroundHelper downloadHelper = new DownloadMultipleDocumentInBackgroundHelper();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                downloadHelper.DownloadDocumentsFromCloud(new DocumentDownloadParameters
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
                    QueueRequest = new CustomQueueRequest
                    {
                        HideDownloadedDocumentOnUI = true,
                        OpenDownloadedFile = false
                    },
                    SelectedPath = folderBrowserDialog.SelectedPath,
                    DownloadStartMessage = "Documents download have been queued for processing.",
                    ServiceMethod = DocumentDownloadServiceMethod.GetByqueue,
                    DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                    CountMessageHeader = "Purchase Ledger"
                });
            }
        }

        /// <summary>
        /// All selected rows must belong to one accounting company, because a single promise-date
        /// request is sent for the whole selection.
        /// </summary>
        private bool CanExecuteAddPromisedDate()
        {
            return SelectedItems != null && SelectedItems.Any() && SelectedItems.Select(x => x.AccountingCompanyID).Distinct().Count() == 1;
        }

        /// <summary>
        /// The limit of 1000 counts every selected row. When it is exceeded, the size message is
        /// shown even if paid invoices are also selected. Otherwise any paid row blocks the
        /// request. Each invoice is packed into a Lookup: Identifier holds the company,
        /// LongDescription the header id and Description the voucher.
        /// </summary>
        private void ExecuteAddPromisedDate()
        {
            if (CanExecuteAddPromisedDate())
            {
                int chunkSize = 1000; //max size for selected item.
                bool exceedCount = SelectedItems.Count > chunkSize;
                string message = exceedCount ? string.Format("Cannot process the request as selected items count have exceeded. Please select items less than or equal to {0}", chunkSize)
                    : "Cannot add Promised Payment date for Paid invoice(s).";

                if (!SelectedItems.Any(x => x.StatusCode == (int)InvoiceStatus.Paid) && !exceedCount)
                {
                    var selectedInvoices = SelectedItems.Select(row => new Lookup()
                    {
                        Identifier = row.AccountingCompanyID,
                        LongDescription = row.InvoiceHeaderId,
                        Description = row.VoucherNumber
                    }).ToList();

                    PromiseDateRequest promiseDateRequest = new PromiseDateRequest() { InvoiceCoyVoucherIds = selectedInvoices };
                    Dictionary<string, object> param = new Dictionary<string, object>
                    {
                        { "NavigationParameterObject", promiseDateRequest }
                    };
                    VMService.ModuleNavigationService.Ledger.NavigateVesselAddPromiseDateDialog(NavigationContext, param);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, message);
                }
            }
        }

        /// <summary>
        /// True only for one selected row whose numeric status is at or above the Approved key. For
        /// example, a status below Approved disables the command.
        /// </summary>
        private bool CanExecuteAddAdditionalDocuments()
        {
            if (SelectedItems!=null && SelectedItems.Any() && SelectedItems.Count == 1)
            {
                PurchaseLedgerConsWrapperViewModel invoiceInfo = SelectedItems.FirstOrDefault();
                return !(string.IsNullOrEmpty(invoiceInfo.StatusCode.ToString()) || Convert.ToInt32(invoiceInfo.StatusCode) < Convert.ToInt32(EnumsHelper.GetKeyValue(InvoiceStatus.Approved)));
            }

            return false;
        }

        /// <summary>
        /// Always opened as a non-drop, so _draggedFiles is not added.
        /// </summary>
        private void ExecuteAddAdditionalDocuments()
        {
            OpenFileWithDrag(false);
        }

        /// <summary>
        /// Previews only the pending file, with adding new files turned off. Cancel goes to
        /// RejectDocumentAction and save goes to UploadDocument through SaveDocAction.
        /// </summary>
        private void OnUploadFileNameChanged()
        {
            var request = new DocumentPreviewRequest()
            {
                Files = new List<string>() { UploadCommitmentFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction,
                CloseOnSaveAction = SaveDocAction,
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, request);
        }

        /// <summary>
        /// The file list passed by the preview is not read. UploadDocument takes the file from
        /// _uploadCommitmentFileName and the keys from the first selected row.
        /// </summary>
        private void SaveDocAction(List<string> obj)
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                UploadDocument(SelectedItems.FirstOrDefault().DocumentId,
                    SelectedItems.FirstOrDefault().AccountingCompanyID,
                    SelectedItems.FirstOrDefault().VoucherNumber,
                    SelectedItems.FirstOrDefault().DocumentEttId);
                
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Clearing the pending file makes the property fall back to the DocumentId. _documentPath
        /// is rebuilt to hold only the downloaded original, and only if that file still exists. The
        /// dirty flag is cleared so that cancelling does not leave unsaved-change prompts.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadCommitmentFileName = string.Empty;
            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && System.IO.File.Exists(_oldFilePath))
                {
                    _documentPath.Add(new Lookup() { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                }
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Goes ahead only when no merged file is pending (the property equals the row's
        /// DocumentId) and no earlier download is still held in _oldFilePath. The task is not
        /// awaited, so this method returns before the dialog opens.
        /// </summary>
        private void OpenFileWithDrag(bool isDrag)
        {
            if (SelectedItems != null && SelectedItems.Any() && string.Equals(UploadCommitmentFileName, SelectedItems.FirstOrDefault().DocumentId) && string.IsNullOrWhiteSpace(_oldFilePath))
            {
                Task openFileTask = OpenFileAsync(true, isDrag);
            }
        }

        /// <summary>
        /// Rebuilds the attachment list each time. When isFetchDocument is set, the existing
        /// document is downloaded first and placed at the top of the list, so it becomes the first
        /// page of any later merge. The list is copied before it is passed on, so the dialog does
        /// not work on _documentPath itself.
        /// </summary>
        private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            _documentPath = new List<Lookup>();
            if (isFetchDocument)
            {
                await GetDocumentPathToMerge(UploadCommitmentFileName);
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && System.IO.File.Exists(_oldFilePath))
                {
                    if (_documentPath == null)
                    {
                        _documentPath = new List<Lookup>();
                    }
                    _documentPath.Add(new Lookup() { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                }
            }
            List<Lookup> filesToUpload = new List<Lookup>();
            if (_documentPath != null && _documentPath.Any())
            {
                filesToUpload.AddRange(_documentPath.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }));
            }
            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }));
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Attachments", filesToUpload);
            parameters.Add("ParentId", ID);
            parameters.Add("IsDrop", isDrop);
            parameters.Add("IsOpenPreviousSelectedLocation", false);
            parameters.Add("IsFromPurchaseLedger", true);
            parameters.Add("CloudDocExtensions", _cloudEntityExtensionDetails);
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, parameters);

            // Clearing these lets the next OpenFileWithDrag pass its blank-path check.
            _oldFilePath = null;
            _isDocumentDecisiionMade = false;
        }

        /// <summary>
        /// Downloads the invoice's current cloud document to
        /// ApplicationData\&lt;DocumentId&gt;.pdf. _oldFilePath becomes the returned path, or null
        /// if the path is blank. On cancellation _oldFilePath keeps its previous value. Nothing is
        /// fetched if the file name, company or voucher is blank.
        /// </summary>
        private async Task GetDocumentPathToMerge(string uploadInvoiceFileName)
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                string coyId = SelectedItems.FirstOrDefault().AccountingCompanyID;
                string voucherNumber = SelectedItems.FirstOrDefault().VoucherNumber;
                if (!string.IsNullOrEmpty(uploadInvoiceFileName) && !string.IsNullOrWhiteSpace(coyId) && !string.IsNullOrWhiteSpace(voucherNumber))
                {
                    AddIsBusy();
                    try
                    {
                        var path = string.Empty;
                        var localyDownloadedFile = new CustomQueueRequest
                        {
                            HideDownloadedDocumentOnUI = true,

                            FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _commitmentOldFileName + ".pdf")
                        };
                        path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                        {
                            EttId = SelectedItems.FirstOrDefault().DocumentEttId,
                            CoyId = coyId,
                            InhVoucher = voucherNumber
                        }, localyDownloadedFile, GetCurrentCancellationToken());
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            _oldFilePath = path;
                        }
                        else
                        {
                            _oldFilePath = null;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Messenger handler for the attachment dialog's result. It replaces _documentPath with
        /// copies of the received files and merges them in order into one PDF in ApplicationData,
        /// then checks the merged file. A valid file is set as UploadCommitmentFileName, which
        /// opens the preview. An empty list does nothing.
        /// </summary>
        private async void MergeDocument(List<Lookup> selectedItems)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }
            if (_documentPath.Any())
            {
                _documentPath.Clear();
            }
            if (selectedItems != null && selectedItems.Any())
            {
                _documentPath.AddRange(selectedItems
                                        .Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description })
                                        .ToList());
            }
            if (_documentPath != null && _documentPath.Any())
            {
                string encryptedFilePath = "";
                // The busy counter is raised here and again inside the worker. Each raise has its
                // own release in a finally block, so the two stay paired.
                AddIsBusy();
                try
                {
                    await Task.Run(() =>
                    {
                        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                        try
                        {
                            // Removes the previously merged file before writing a new one, so
                            // stale merges do not pile up. Delete errors are ignored, so a locked
                            // file does not stop the merge.
                            if (!string.IsNullOrWhiteSpace(UploadCommitmentFileName) && File.Exists(UploadCommitmentFileName))
                            {
                                File.Delete(UploadCommitmentFileName);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        string filename = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            filename = _documentPath.FirstOrDefault().Description + "_MergedVessel.pdf";
                        }
                        // Avoids overwriting an existing file by adding a counter to the name, as
                        // GetNextFileName shows.
                        string uniqueFilename = GetNextFileName(filename);

                        encryptedFilePath = Path.Combine(folderPath, uniqueFilename);
                        AddIsBusy();
                        try
                        {
                            PdfDocumentBase _loadedDocument = null;
                            try
                            {
                                // Merges in list order, so a downloaded original placed first by
                                // OpenFileAsync stays at the front.
                                _loadedDocument = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray<string>());
                                _loadedDocument.Save(encryptedFilePath, FileFormat.PDF);
                                _loadedDocument.Close();
                                _loadedDocument.Dispose();
                            }
                            catch (Exception)
                            {
                                // A failed merge writes no file, so the existence check after the
                                // worker takes the else branch and clears the pending file and the
                                // list.
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to merge the selected documents.");
                            }
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    });
                }
                catch (Exception)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && System.IO.File.Exists(encryptedFilePath))
                {
                    // Uses the allowed-extension filter when one has been loaded, otherwise a
                    // PDF-only filter. The filter decides what ValidateSelectedFileForExtension
                    // accepts.
                    FileDialogParameters parameters = !string.IsNullOrWhiteSpace(_fileFilters) ? new FileDialogParameters(true)
                    {
                        Filter = _fileFilters,
                        Title = "Open",
                        Multiselect = true
                    }
                    : new FileDialogParameters(true)
                    {
                        Filter = "Pdf Files (*.pdf)|*.pdf",
                        Title = "Open",
                        Multiselect = true
                    };

                    var invalidReason = string.Empty;
                    List<string> validFileNames = new List<string>();
                    bool isValid = true;
                    parameters.FileName = encryptedFilePath;
                    // A non-empty message means the file is in use. In that case the extension and
                    // size checks are skipped and the message becomes the error.
                    string fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)) || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason += string.Format("Sorry! File {0} is not an acceptable type.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }

                        // Converts bytes to MB; for example, 5,242,880 bytes gives 5.0. The
                        // default limit of 10 MB is replaced by the matching extension's
                        // CteMaxUploadSize, given in bytes; for example, 20,971,520 becomes 20 MB.
                        double size = new FileInfo(encryptedFilePath).Length / (1024d * 1024d);        //in MB
                        double maxSize = 10.00;

                        // check for upload extensions
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower()))
                        {
                            CloudEntityExtensionDetail extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower());

                            if (extension != null)
                            {
                                maxSize = extension.CteMaxUploadSize / (1024d * 1024d);
                            }
                        }

                        // Above the limit or at zero bytes the file is rejected. Each reason adds
                        // one line to the alert text.
                        if (size > maxSize)
                        {
                            invalidReason += string.Format("File {0} is greater than {1} MB!", encryptedFilePath, Math.Round(maxSize, 2)) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason += string.Format("Sorry! Size of file {0} is 0 bytes.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }

                    // Resetting to null first means a valid path set afterwards always counts as a
                    // change, so the setter reopens the preview.
                    UploadCommitmentFileName = null;
                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                    }

                    if (isValid)
                    {
                        UploadCommitmentFileName = encryptedFilePath;
                    }
                }
                else
                {
                    UploadCommitmentFileName = null;
                    if (_documentPath != null && _documentPath.Any())
                    {
                        _documentPath.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Adds or increases a counter before the extension until no file of that name exists. For
        /// example, "A_MergedVessel.pdf" becomes "A_MergedVessel(1).pdf" and then
        /// "A_MergedVessel(2).pdf". The step uses the counter i to find the text to replace.
        /// </summary>
        private string GetNextFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            int i = 0;
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(extension, "(" + ++i + ")" + extension);
                else
                    fileName = fileName.Replace("(" + i + ")" + extension, "(" + ++i + ")" + extension);
            }
            return fileName;
        }

        /// <summary>
        /// Uploads the pending file as the invoice's cloud document. If the invoice has no document
        /// id, one is generated first and the loaded rows are updated after success. On success it
        /// logs the upload, sends a refresh message and deletes the local temporary files. Any
        /// failure ends with an alert and a cleared pending file.
        /// </summary>
        private async void UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher, string documentEttId)
        {
            bool requriedRefreshOnDocUpload = false;
            CloudEntityExtensionDetail extDetail = null;
            bool result = false;
            InvoiceHdrRequest invoiceHdrRequest = new InvoiceHdrRequest() { CoyId = coyId, Voucher = inhVoucher };

            if (string.IsNullOrEmpty(invoiceDocumentId))
            {
                requriedRefreshOnDocUpload = true;
                AddIsBusy();
                try
                {
                    // Uses an uncancellable token, so only the service call itself can end this
                    // request early.
                    string newDocumentId = await this.VMService.DataService.SSFinanceAPI.GenerateDocIdForPurchInv(invoiceHdrRequest, new CancellationToken());
                    invoiceDocumentId = newDocumentId;
                }
                catch (OperationCanceledException)
                {
                    VMService.DialogService.Alert("Failed to upload the invoice document.");
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The description is the last segment after a backslash. For example,
            // "C:\Data\A_MergedVessel.pdf" gives "A_MergedVessel.pdf".
            string documentDescription = !string.IsNullOrEmpty(_uploadCommitmentFileName) ? _uploadCommitmentFileName.Split('\\').Last() : null;
            if (!string.IsNullOrEmpty(_uploadCommitmentFileName))
            {
                CreateProgess();
                AddIsBusy();
                // Matches the file's extension against the allowed list without regard to case.
                // The match, or null, is passed to the upload call together with its settings.
                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadCommitmentFileName).Extension.ToLower()))
                {
                    extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadCommitmentFileName).Extension.ToLower());
                }
                try
                {
                    ApiCloudDocumentUploadResponse cloudDocument = await this.VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew()
                    {
                        CoyId = coyId,
                        EttId = documentEttId
                    }, invoiceDocumentId, _uploadCommitmentFileName, documentDescription, false, extDetail, new CancellationToken());
                    if (cloudDocument != null && cloudDocument.OperationSuccess)
                    {
                        result = true;
                    }
                }
                catch (OperationCanceledException)
                {
                    VMService.DialogService.Alert("Failed to upload the invoice document.");
                    RemoveIsBusy();
                }
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Successfully uploaded the invoice document.");
                    // A fresh token is taken for the log call, so a cancellation issued earlier
                    // does not stop it.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    if (inhVoucher != null && coyId != null && documentDescription != null)
                    {
                        try
                        {
                            var success = await this.VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForPurchaseLedgerLog(new GetDocumentDataForPurchaseLedgerLogRequest()
                            {
                                CoyId = coyId,
                                InvoiceVoucherId = inhVoucher,
                                DocumentDescription = documentDescription
                            }, token);
                        }
                        catch (OperationCanceledException)
                        {
                            RemoveIsBusy();
                        }
                    }

                    if (requriedRefreshOnDocUpload)
                    {
                        // Writes the new DocumentId into the matching loaded rows, so download and
                        // the attachment check see the document without a reload.
                        if (this.Items.Any(x => x.AccountingCompanyID == coyId && x.VoucherNumber == inhVoucher))
                        {
                            this.Items.Where(x => x.AccountingCompanyID == coyId && x.VoucherNumber == inhVoucher).ToList().ForEach(y =>
                            {
                                y.Entity.DocumentId = invoiceDocumentId;
                                y.RaiseReadOnlyProperty();
                            });
                        }
                    }

                }
                RemoveIsBusy();
                if (result)
                {
                    // Sends this view's ID with the refresh token so that listeners can refresh
                    // the purchase ledger.
                    Messenger.Default.Send(ID, "RefreshVesselPurchaseLedgerToken");
                }
                CleanupProgess();
                // Deletes the merged file and the downloaded original, then clears the pending
                // name. Delete errors are ignored so that cleanup never turns a finished upload
                // into an error.
                try
                {
                    if (!string.IsNullOrWhiteSpace(UploadCommitmentFileName) && File.Exists(UploadCommitmentFileName))
                    {
                        File.Delete(UploadCommitmentFileName);
                    }
                    if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                    {
                        File.Delete(_oldFilePath);
                    }
                    UploadCommitmentFileName = null;
                }
                catch (Exception)
                {
                }
            }
            // Also reached when no file was pending, so a save with nothing to upload still shows
            // the failure alert.
            if (!result)
            {
                UploadCommitmentFileName = null;
                VMService.DialogService.Alert("Failed to upload the invoice document.");
            }
        }

        /// <summary>
        /// Loads the allowed extensions with a fresh token and builds the dialog filter. For
        /// example, ("PDF Files", ".pdf") and ("Images", ".png") give "PDF
        /// Files|*.pdf|Images|*.png|All Files|*.pdf;*.png". The trim removes the trailing '|' left
        /// by the loop. If the list is empty or the call is cancelled, the previous filter is kept.
        /// </summary>
        private async Task GetAllowedExtension()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                this._cloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                List<string> allFileFilters = new List<string>();
                this._fileFilters = string.Empty;
                foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                {
                    allFileFilters.Add("*" + item.DetExtension);
                    this._fileFilters = this._fileFilters + item.DetName + "|*" + item.DetExtension + "|";
                }
                this._fileFilters = this._fileFilters.Trim(new char[]
                {
                    '|'
                });
                if (allFileFilters != null && allFileFilters.Any<string>())
                {
                    this._fileFilters = this._fileFilters + "|All Files|" + string.Join(";", allFileFilters);
                }
            }
        }

        /// <summary>
        /// Created only once, so the completion handler is never subscribed twice.
        /// </summary>
        private void CreateProgess()
        {
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the indicator holds no handler on this
        /// view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (_progress != null)
            {
                _progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }

        /// <summary>
        /// Checks the backing fields so that commands not yet shown are not created just to raise
        /// an event.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_displayInvoiceDetailCommand != null)
            {
                DisplayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }

            if (_createMemoCommand != null)
            {
                CreateMemoCommand.RaiseCanExecuteChanged();
            }

            if (_downloadCommand != null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }

            if (_addPromisedDateCommand != null)
            {
                AddPromisedDateCommand.RaiseCanExecuteChanged();
            }

            if (_addAdditionalDocumentCommand != null)
            {
                AddAdditionalDocumentCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Drops the commands, the cached lists and the menu, then calls base.Cleanup last, after
        /// this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (SearchRequest != null)
            {
                SearchRequest = null;
            }

            _displayInvoiceDetailCommand = null;

            _createMemoCommand = null;

            _addPromisedDateCommand = null;

            _addAdditionalDocumentCommand = null;
            _downloadCommand = null;
            if (_documentPath != null)
            {
                _documentPath.Clear();
                _documentPath = null;
            }
            if (_draggedFiles != null)
            {
                _draggedFiles.Clear();
                _draggedFiles = null;
            }

            if (_progress != null)
            {
                _progress = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            base.Cleanup();
        }
    }
}
