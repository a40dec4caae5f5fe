/*
 * Holds the documents attached to one accounting voucher, or to one voucher line, as an observable
 * list of wrappers. It also exposes view, add and delete commands, a context menu and
 * drag-and-drop handling. GetData picks a match identifier, either the voucher number or an
 * account on the header's first line, and queries the cloud document search. When a voucher number
 * is set it also queries invoice documents, then rebuilds the list and selects its first entry.
 * Document change messages from the default messenger reach EntityUpdated, which records whether
 * the change was a delete and calls Refresh to rerun GetData. Cleanup must be called to unregister
 * from the messenger.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes
{
    public class LedgerDocumentCollectionViewModel : SpecialisedObservableCollection<LedgerCloudDocumentWrapper>, IDropTarget
    {
        /// <summary>
        /// Company used for both searches; when it is null, GetData falls back to the voucher
        /// header's company.
        /// </summary>
        private readonly string _accountingCompanyId;
        /// <summary>
        /// When non-blank, this is the match identifier and also triggers the invoice document
        /// lookup; otherwise the header supplies the identifier.
        /// </summary>
        private readonly string _voucherNo;
        /// <summary>
        /// A non-null header puts the list in line-level mode. Only one document may be attached,
        /// and the match identifier comes from the header's first line.
        /// </summary>
        private readonly GeneralLedgerVoucherHeaderViewModel _voucherHeader;
        private LedgerCloudDocumentWrapper _selectedItem;
        private string _noItemsLabel;
        private bool _isNewVoucher;
        /// <summary>
        /// Decides whether the Delete menu entry exists, whether drops are accepted and which
        /// empty-list label is shown.
        /// </summary>
        private bool _canAddDeleteDoc;
        /// <summary>
        /// Passed to every wrapper and its inner view model to control thumbnail loading.
        /// </summary>
        private bool _loadThumbnail = true;

        private List<MenuItem> _contextMenu;
        private List<GeneralLedgerAddEditViewModel> _dataEntryItems;
        /// <summary>
        /// Set by EntityUpdated and read and reset by GetData. It switches the line-level
        /// identifier rule from IsDocumentAttached to a non-blank AccountId check.
        /// </summary>
        private bool _isDeleted = false;
        public LedgerCloudDocumentWrapper SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Set returns true only when the value changes. The commands then re-query
                // CanExecute, because view and delete depend on the selection.
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    RaiseCommandChanged();
                }
            }
        }

        public string NoItemsLabel
        {
            get { return _noItemsLabel; }
            set { Set(() => NoItemsLabel, ref _noItemsLabel, value); }
        }

        public bool IsNewVoucher
        {
            get { return _isNewVoucher; }
            set { Set(() => IsNewVoucher, ref _isNewVoucher, value); }
        }

        private RelayCommand _addCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _viewCommand;
        /// <summary>
        /// When true, added files are not passed to ledger navigation. They are filtered into
        /// NewVoucherDocList and the _onDocAdded callback is invoked.
        /// </summary>
        private bool _attachDocumentFromDataEntry;
        /// <summary>
        /// Read by the owner after _onDocAdded fires; it then holds the list returned by
        /// LedgerCloudDocumentWrapper.CanUploadFiles.
        /// </summary>
        public List<string> NewVoucherDocList;
        public List<MenuItem> ContextMenu
        {
            // Built lazily on first read, so it reflects IsNewVoucher and _canAddDeleteDoc at that
            // moment and is not rebuilt when they change later.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        public RelayCommand AddCommand
        {
            // Each command is created on first read. Cleanup nulls the fields, so a later read
            // creates a fresh command.
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddAttachments, CanAddAttachments)); }
        }

        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }

        public RelayCommand ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }

        private Action _onDocAdded;
        private AccountingCompanyType _accountingCompanyType;

        public LedgerDocumentCollectionViewModel(INavigationContext context, string accountingCompanyId, string voucherNo, GeneralLedgerVoucherHeaderViewModel voucherHeader, bool canAddDelete, bool attachDocumentFromDataEntry, Action onDocAdded, bool _isNewVoucher, AccountingCompanyType accountingCompanyType, bool loadThumbnail = true, List<GeneralLedgerAddEditViewModel> dataEntryItems = null)
            : base(context)
        {
            _loadThumbnail = loadThumbnail;
            // The registration lasts until Cleanup unregisters it. Until then, matching messages
            // in this navigation context refresh the list.
            Messenger.Default.Register<EntityChangedMessage<LedgerCloudDocumentWrapper>>(this, EntityUpdated);
            _accountingCompanyId = accountingCompanyId;
            _voucherNo = voucherNo;
            IsNewVoucher = _isNewVoucher;
            _voucherHeader = voucherHeader;
            _canAddDeleteDoc = canAddDelete;
            _attachDocumentFromDataEntry = attachDocumentFromDataEntry;
            _accountingCompanyType = accountingCompanyType;

            // The empty-list hint invites dragging only when adding is allowed; otherwise the
            // label is empty.
            if (_canAddDeleteDoc)
            {
                NoItemsLabel = "Drag files here to add documents.";
            }
            else
            {
                NoItemsLabel = string.Empty;
            }

            _onDocAdded = onDocAdded;
            _dataEntryItems = dataEntryItems;
        }

        /// <summary>
        /// A view-only list of a voucher's documents: no voucher header, no adding or deleting.
        /// </summary>
        public LedgerDocumentCollectionViewModel(INavigationContext context, string accountingCompanyId, string voucherNo, bool isVoucherAttachmentVM = true, bool fromModule = true, bool isAppLineData = true)
            : this(context, accountingCompanyId, voucherNo, null, false, false, null, false, default(AccountingCompanyType))
        {
            // These get-only flags are set only by this constructor; the main constructor leaves
            // them false.
            IsVoucherAttachmentVM = isVoucherAttachmentVM;
            FromModule = fromModule;
            IsAppLineData = isAppLineData;
        }

        public bool IsVoucherAttachmentVM { get; }

        public bool FromModule { get; }

        public bool IsAppLineData { get; }

        /// <summary>
        /// For a new voucher the menu is empty. Otherwise it holds View, plus Delete when adding
        /// and deleting are allowed.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menus = new List<MenuItem>();

            if (!IsNewVoucher)
            {
                menus.Add(new MenuItem
                {
                    Label = "View",
                    Command = ViewCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                });

                if (_canAddDeleteDoc == true)
                {
                    menus.Add(new MenuItem
                    {
                        Label = "Delete",
                        Command = DeleteCommand,
                        Icon = new ResourceIcon("DeleteGeometry"),
                        EllipseSize = 16
                    });
                }
            }

            return menus;
        }

        /// <summary>
        /// Reading each property creates its command if needed, so this call also instantiates any
        /// command not yet built.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
            if (ViewCommand != null)
                ViewCommand.RaiseCanExecuteChanged();
            if (DeleteCommand != null)
                DeleteCommand.RaiseCanExecuteChanged();
        }

        protected void EntityUpdated(EntityChangedMessage<LedgerCloudDocumentWrapper> message)
        {
            // The delete flag is recorded before the filter below, so a delete message that is
            // then ignored still leaves the flag set until the next GetData.
            _isDeleted = message != null && message.ChangeType == ChangeTypes.Delete ? true : false;

            // Ignores null messages and messages from other navigation contexts. It also ignores
            // level mismatches: line-level documents are handled only with a header, voucher-level
            // ones only with a voucher number. Example: a voucher-level change in this context
            // with voucher "V1" passes and refreshes.
            if (message == null || NavigationContext == null || message.ContextId != NavigationContext.ID || (!(message.Entity.IsLineLevelDocument && _voucherHeader != null) && !(!message.Entity.IsLineLevelDocument && _voucherNo != null))) return;

            Refresh();
        }

        private bool CanViewFile()
        {
            // CanView is given the selected wrapper itself as its argument.
            return SelectedItem != null && SelectedItem.CanView(SelectedItem);
        }

        private void ViewFile()
        {
            if(CanViewFile())
            {
                AddIsBusy();

                // Cloud documents open through the document service viewer; other documents are
                // fetched as invoice documents by their identifier.
                if (SelectedItem.IsCloudDocument)
                {
                    Task.WhenAll(SelectedItem.ViewFileUsingSolmeLixDocumentServiceAPI());
                }
                else
                {
                    Task.WhenAll(SelectedItem.GetInvoiceDocument(SelectedItem.CloudDocumentIdentifier));
                }

                RemoveIsBusy();
            } 
        }

        /// <summary>
        /// Downloads an invoice document by id and opens the returned local path with the shell; a
        /// blank path opens nothing. Cancellation is swallowed.
        /// </summary>
        private async Task GetInvoiceDocument(string invoiceDocumentId)
        {
            if (!string.IsNullOrEmpty(invoiceDocumentId))
            {
                AddIsBusy();

                try
                {
                    // The previous token is released before a new one is created for this
                    // download.
                    ReleaseCurrentCancelationToken();

                    var cancelToken = CreateCurrentCancelationToken();

                    var path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { IndId = invoiceDocumentId }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }

                }
                catch (OperationCanceledException) { }

                RemoveIsBusy();
            }
        }

        private bool CanAddAttachments()
        {
            // In line-level mode adding is allowed only while the list is empty, which keeps one
            // document per line. Voucher-level lists always allow adding.
            return _voucherHeader != null ? !Items.Any() : true;
        }

        private void AddAttachments()
        {
            // Unsaved edits block attaching before any validation or dialog.
            if(NavigationContext.IsDirty)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please click Save or Cancel before attaching a document.");
                return;
            }

            if(CanAddAttachments() && ValidateJournal())
            {
                // The dialog parameters depend on whether this is a voucher-level list (no
                // header). The nullable result must be exactly true and at least one file must be
                // chosen.
                VMService.DialogService.OpenFileDialog(LedgerCloudDocumentWrapper.GetDialogParameters(_voucherHeader == null), (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddAttachments(result.FileNames);
                    }
                });
            }
        }

        private bool ValidateJournal()
        {
            bool valid = true;
            
            // Validation applies only in line-level mode with data entry items, and only to items
            // not before the cutoff. With no such items the result stays true.
            if(_voucherHeader != null && _dataEntryItems != null && _dataEntryItems.Any(x => x.IsBeforeCutOff == false))
            {
                // Every qualifying item is validated even after one fails. Example: two items
                // after cutoff, one invalid, gives false and one alert.
                _dataEntryItems.Where(x => x.IsBeforeCutOff == false).ToList().ForEach(x =>
                {
                    if(!x.Validate())
                    {
                        valid = false;
                    }
                });

                if(!valid)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please fill mandatory fields.");
                }
            }

            return valid;
        }

        private void AddAttachments(IEnumerable<string> files)
        {
            // Example: dropping two files onto a line-level list shows this message and attaches
            // nothing.
            if(_voucherHeader != null && files.Count() > 1)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Cannot attach multiple documents.");
            }
            else if (!_attachDocumentFromDataEntry)
            {
                // Voucher-level and non-data-entry adds are handed to the ledger navigation
                // service with the raw file list.
                VMService.ModuleNavigationService.Ledger.AddAttachmentLedgerNavigation(NavigationContext, _accountingCompanyId, _voucherNo, _voucherHeader, files);
            }
            else
            {
                NewVoucherDocList = files.ToList();
                var response = LedgerCloudDocumentWrapper.CanUploadFiles(files.ToArray());

                // NewVoucherDocList is emptied here and refilled only when CanUploadFiles returns
                // entries. If it returns none, the list stays empty and the callback is not
                // called.
                NewVoucherDocList.Clear();

                if (response != null && response.Any())
                {
                    NewVoucherDocList = response;

                    if(_onDocAdded != null)
                    {
                        _onDocAdded();
                    }
                }
            }
        }

        private bool CanDelete()
        {
            return SelectedItem != null && SelectedItem.CanDelete();
        }

        private void Delete()
        {
            // The same unsaved-changes rule as adding applies before deleting.
            if (NavigationContext.IsDirty)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please click Save or Cancel before deleting a document.");
                return;
            }

            // The journal data entry lines must also pass validation before the selected document
            // is deleted.
            if(CanDelete() && ValidateJournal())
            {
                AddIsBusy();
                SelectedItem.Delete();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The base refresh runs only when GetData left a selection, which means the reloaded list
        /// is not empty.
        /// </summary>
        public override async void Refresh()
        {
            await GetData();

            if (SelectedItem != null)
                base.Refresh();
        }

        public async Task GetData()
        {
            // Loads only when exactly one source is set: a company with a voucher number, or a
            // header. Example: company "C1", voucher "V1", header null gives true XOR false, so it
            // loads. If both or neither are set, the list is left unchanged.
            if ((_accountingCompanyId != null && !string.IsNullOrWhiteSpace(_voucherNo)) ^ (_voucherHeader != null))
            {
                string matchId = null;

                if (!string.IsNullOrWhiteSpace(_voucherNo))
                {
                    matchId = _voucherNo;
                }
                else
                {
                    // After a delete, the debit account of the first line is used if it has an
                    // AccountId, otherwise the credit account. If neither applies, matchId stays
                    // null and is searched as is.
                    if(_isDeleted)
                    {
                        if (_voucherHeader.LineDetail.FirstOrDefault().DebitAccount != null && !string.IsNullOrWhiteSpace(_voucherHeader.LineDetail.FirstOrDefault().DebitAccount.AccountId))
                        {
                            matchId = _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId;
                        }
                        else if(_voucherHeader.LineDetail.FirstOrDefault().CreditAccount != null && !string.IsNullOrWhiteSpace(_voucherHeader.LineDetail.FirstOrDefault().CreditAccount.AccountId))
                        {
                            matchId = _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.GLTId;
                        }
                    }
                    else
                    {
                        // Without a delete, the side whose IsDocumentAttached is true is used,
                        // with the debit account checked first.
                        if (_voucherHeader.LineDetail.FirstOrDefault().DebitAccount != null && _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.IsDocumentAttached)
                        {
                            matchId = _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId;
                        }
                        else if (_voucherHeader.LineDetail.FirstOrDefault().CreditAccount != null && _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.IsDocumentAttached)
                        {
                            matchId = _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.GLTId;
                        }
                    }

                    // Resetting here makes the next refresh use the attached-flag rule again.
                    _isDeleted = false;
                }

                var token = CreateCurrentCancelationToken();
                List<CloudDocumentSearchResponse> result = null;

                try
                {
                    AddIsBusy();
                    // The header's company is used only when no company id was given.
                    result = await GetCloudDocumentList(new List<string> { matchId }, _accountingCompanyId ?? _voucherHeader.AccountingCompanyId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (Items != null)
                {
                    // The old wrappers are cleaned up and removed only after the search returns,
                    // so the previous list stays visible during the fetch.
                    CleanupItems();
                    Clear();
                }

                List<InvoiceDocumentResponse> invDocument = null;

                if(!string.IsNullOrEmpty(_voucherNo))
                {
                    // Invoice documents are fetched only for voucher-level lists.
                    invDocument = await AddInvoiceDocument();
                }

                if (result != null)
                {
                    // Cloud results are added in reverse order and built with the fourth argument
                    // true; invoice documents below pass false and are appended after them.
                    AddRange(result.Select(x => new LedgerCloudDocumentWrapper(NavigationContext, new CloudDocumentSearchResponseViewModel(x, NavigationContext, showThumbnailImage: _loadThumbnail), _voucherHeader, true, accountingCompanyType: _accountingCompanyType, loadThumbnail: _loadThumbnail)).Reverse().ToList());
                }

                if (invDocument != null && invDocument.Any())
                {
                    foreach(var doc in invDocument)
                    {
                        // Each invoice record is mapped into a search response: the invoice id
                        // becomes the document identifier, the voucher number the match id, and
                        // the update details the upload details.
                        Add(new LedgerCloudDocumentWrapper(NavigationContext, new CloudDocumentSearchResponseViewModel(new CloudDocumentSearchResponse { CloudDocumentIdentifier = doc.InvoiceDocumentId, CoyId = doc.AccountingCompanyId, MatchedId = doc.VoucherNumber, UploadDate = doc.UpdatedOn, UploadBy = doc.UpdatedBy }, NavigationContext, showThumbnailImage: _loadThumbnail), _voucherHeader, false, accountingCompanyType: _accountingCompanyType, loadThumbnail: _loadThumbnail));
                    }
                }

                // Assigning the first entry, or null for an empty list, refreshes command states
                // through the setter.
                SelectedItem = this.FirstOrDefault();
            }
        }

        /// <summary>
        /// Looks up invoice documents by company and voucher number; a cancelled request returns
        /// null.
        /// </summary>
        private async Task<List<InvoiceDocumentResponse>> AddInvoiceDocument()
        {
            var token = CreateCurrentCancelationToken();
            List<InvoiceDocumentResponse> result = null;

            try
            {
                AddIsBusy();
                result = await VMService.DataService.AccountsServiceCoreAPI.GetInvDocByCoyIdAndVoucherNo(new GetInvDocByCoyIdAndVoucherNoRequest { AccountingCompanyId = _accountingCompanyId, VoucherNo = _voucherNo }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return result != null ? result : null;
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // A drop is accepted only if adding is allowed, at least one item is a file, and
            // CanUploadFiles returns a non-empty list.
            if (_canAddDeleteDoc && CanAddAttachments())
            {
                var parsedData = data.OfType<FileDragData>().ToList();

                if (parsedData.Any())
                {
                    var response = LedgerCloudDocumentWrapper.CanUploadFiles(parsedData.Select(x => x.FileName).ToArray());
                    return response != null ? response.Any() : false;
                }
            }
            else if(_canAddDeleteDoc)
            {
                // If adding is allowed but the line already has a document, the alert is raised
                // from inside this check, while the drag is still being evaluated.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Cannot attach multiple documents.");
            }

            return false;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Non-file drag items are discarded before the names reach the AddAttachments(files)
            // overload.
            var files = data.OfType<FileDragData>().ToList();

            AddAttachments(files.Select(x => x.FileName));
        }

        /// <summary>
        /// This static method resolves the view model service through the service locator, so it
        /// can run without an instance. It searches only successful uploads in the accounting
        /// voucher category, filtered by the company id field.
        /// </summary>
        public static async Task<List<CloudDocumentSearchResponse>> GetCloudDocumentList(List<string> MatchIds, string accountingCompanyId, CancellationToken token = default(CancellationToken))
        {
            var present = ServiceLocator.Current.GetInstance<IViewModelService>();

            return await present.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(new CloudDocumentSearchRequest
            {
                MatchedIdentifiers = MatchIds,
                DocumentCategories = new List<DocumentCategory>
                    {
                        DocumentCategory.AccountingVoucher
                    },
                Status = CloudUploadStatus.Successful,
                FieldInfo = new EvraTo.DataServices.Shared.Contracts.Common.FieldInfo(CloudDocumentFieldIndex.AccountingCompanyId),
                FieldValue = accountingCompanyId
            }, token);
        }

        public override void Cleanup()
        {
            // The selected wrapper is cleaned up here. The other wrappers in the list are not
            // touched by this method before base.Cleanup.
            if (_selectedItem != null)
            {
                _selectedItem.Cleanup();
                _selectedItem = null;
            }
            _addCommand = null;
            _deleteCommand = null;
            _viewCommand = null;

            // Reading ContextMenu builds the menu if it was never built, and then clears it.
            if(ContextMenu != null)
            {
                ContextMenu.Clear();
            }

            // Unregistering stops messenger deliveries to this instance, so no refresh can start
            // afterwards.
            Messenger.Default.Unregister<EntityChangedMessage<LedgerCloudDocumentWrapper>>(this, EntityUpdated);

            if(_dataEntryItems != null)
            {
                _dataEntryItems = null;
            }

            base.Cleanup();
        }
    }
}
