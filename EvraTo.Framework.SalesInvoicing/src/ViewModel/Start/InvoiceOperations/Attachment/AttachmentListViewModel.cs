/*
 * Keeps the list of supporting documents attached to a sales invoice and lets the user view, add,
 * delete and drag-drop them. The constructor decides between two modes. If there is no invoice id,
 * the invoice is still being created and changes stay in the local collection. Otherwise the
 * invoice exists, and Refresh reloads cloud documents, invoice documents and linked
 * recharge/recovery documents in parallel through the data services. Callers pass
 * recharge/recovery or HOB ids through the Update methods before calling Refresh, which reads them
 * only in creation mode. The allowed file extensions are fetched first on each Refresh and then
 * shared by the file dialog filter, the drag-drop check and the upload wrappers.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.CommonServices;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment {

    /// <summary>
    /// Derives from the project's observable collection, so the wrapper items, SelectedItem and the
    /// busy counter are inherited. It also implements IDropTarget, so files dragged onto the list
    /// go through CanDrop and Drop.
    /// </summary>
    public class AttachmentListViewModel : SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper>, IDropTarget {

        #region Private Field Declaration

        /// <summary>
        /// Sets command to raise change notification
        /// </summary>
        private readonly Action _raiseCommandChanges;

        /// <summary>
        /// Required before any attachment can be added (see CanAddAttachments) and before GetData
        /// will load anything. It also scopes the cloud search for invoice documents.
        /// </summary>
        private String _accountingCompanyId;

        /// <summary>
        /// Invoice Id
        /// </summary>
        private String _invoiceHeaderId;

        /// <summary>
        /// Context menu
        /// </summary>
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Sets whether the current invoice is being created
        /// </summary>
        private bool _isInCreationMode;

        /// <summary>
        /// Recharge ids
        /// </summary>
        private List<String> _rechargeIds;

        /// <summary>
        /// Recovery ids
        /// </summary>
        private List<String> _recoveryIds;

        /// <summary>
        /// Sits beside the recharge and recovery ids; any non-empty one of the three lists makes
        /// Refresh load recharge/recovery supporting documents.
        /// </summary>
        private List<String> _glRecoveryIds;

        /// <summary>
        /// HOB Ids
        /// </summary>
        private List<string> _hobIds;

        /// <summary>
        /// Sets hob is loaded or not
        /// </summary>
        private bool _isHOBDocLoaded;

        /// <summary>
        /// Sets whether the current view is editable
        /// </summary>
        private bool _isViewEditable;
        /// <summary>
        /// Backing field for the allowed extensions. It stays null until
        /// GetCloudEntityExtensionDetails has completed once.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Chooses which extension set is fetched and switches the delete and view rules to their
        /// HOB variants. Only the four-argument constructor sets it.
        /// </summary>
        private bool _isHob;
        #endregion

        #region Public Properties

        /// <summary>
        /// Context menu
        /// </summary>
        public List<MenuItem> ContextMenu {
            get { return _contextMenu; }
            // Set raises property change notification so bound views update the menu.
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// Sets whether the current invoice is being created
        /// </summary>
        public bool IsInCreationMode {
            get { return _isInCreationMode; }
            // Fixed by the constructor: true when no invoice id was supplied.
            set { Set(() => IsInCreationMode, ref _isInCreationMode, value); }
        }

        /// <summary>
        /// Sets whether the current view is editable
        /// </summary>
        public bool IsViewEditable {
            get { return this._isViewEditable; }
            set {
                // Copied from the security permissions in the constructor, before the context menu
                // is built.
                base.Set(() => this.IsViewEditable, ref this._isViewEditable, value);
            }
        }
        /// <summary>
        /// Filled by GetCloudEntityExtensionDetails and handed to the upload check, the dialog
        /// filter and the new attachment wrappers.
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set { Set(ref _cloudEntityExtensionDetails, value); }
        }
        /// <summary>
        /// Set once from the constructor argument; CanDelete and CanViewFile branch on it on every
        /// call.
        /// </summary>
        public bool IsHob
        {
            get {
                    return _isHob;
            }
            set {
                Set(() => IsHob, ref _isHob, value);
            }
        }

        #endregion

        #region Public Commands

        /// <summary>
        /// Created lazily by the getter below; Cleanup nulls it, so a later read builds a new
        /// command.
        /// </summary>
        private RelayCommand _addCommand;

        /// <summary>
        /// Adds an attachment
        /// </summary>
        public RelayCommand AddCommand {
            get {
                // The command is bound to AddAttachments with CanAddAttachments as its can-execute
                // test; RaiseCommandChange re-queries that test when the selection changes.
                return this._addCommand ?? (this._addCommand = new RelayCommand(this.AddAttachments, this.CanAddAttachments));
            }
        }

        /// <summary>
        /// Private member declaration: Delete doc command
        /// </summary>
        private RelayCommand _deleteCommand;

        /// <summary>
        /// Delete the currently selected document
        /// </summary>
        public RelayCommand DeleteCommand {
            get {
                // Can-execute follows CanDelete, which depends on the selected item, so it is
                // refreshed through RaiseCommandChange.
                return this._deleteCommand ?? (this._deleteCommand = new RelayCommand(this.Delete, this.CanDelete));
            }
        }

        /// <summary>
        /// Private member declaration: View file command
        /// </summary>
        private RelayCommand _viewFileCommand;

        /// <summary>
        /// Views the currently selected item
        /// </summary>
        public RelayCommand ViewFileCommand {
            get {
                // Can-execute follows CanViewFile, which also depends on the selected item and the
                // mode.
                return this._viewFileCommand ?? (this._viewFileCommand = new RelayCommand(this.ViewFile, this.CanViewFile));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AttachmentListViewModel class.
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="accountingCompanyId">Accounting Company</param>
        /// <param name="invoiceHeaderId">Invoice</param>
        /// <param name="raiseCommandChanges">Raise change notification</param>
        public AttachmentListViewModel(INavigationContext context, String accountingCompanyId, String invoiceHeaderId = null,
            Action raiseCommandChanges = null)
            : base(context) {

            // The registration lasts until Cleanup unregisters it. Any document change message
            // then asks for the invoice list to be refreshed.
            Messenger.Default.Register<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, this.DocumentUpdated);

            this._accountingCompanyId = accountingCompanyId;
            this._invoiceHeaderId = invoiceHeaderId;
            // A null, empty or whitespace invoice id puts the view model in creation mode; for
            // example, passing "" behaves the same as passing null.
            this.IsInCreationMode = String.IsNullOrWhiteSpace(this._invoiceHeaderId);
            // Every selection change re-evaluates the three commands' can-execute state.
            this.OnSelectedItemChanged = this.RaiseCommandChange;
            // Editing is allowed if either of the two security keys grants permission.
            this.IsViewEditable = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission ||
                base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission;
            // Must run after IsViewEditable is set, because the Delete entry is added only when
            // editing is allowed. Later changes to IsViewEditable do not rebuild the menu.
            this.ContextMenu = this.InitialiseContextMenu();
            // Optional callback that Refresh invokes at the end so the owning view can re-query
            // its own commands.
            this._raiseCommandChanges = raiseCommandChanges;
        }
        /// <summary>
        /// Variant for the HOB flow. It repeats the same setup but does not take the refresh
        /// callback, so Refresh calls no callback for instances built this way.
        /// </summary>
        public AttachmentListViewModel(INavigationContext context, String accountingCompanyId, String invoiceHeaderId, bool isHob) : base(context) {

            Messenger.Default.Register<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, this.DocumentUpdated);

            this._accountingCompanyId = accountingCompanyId;
            this._invoiceHeaderId = invoiceHeaderId;
            this.IsInCreationMode = String.IsNullOrWhiteSpace(this._invoiceHeaderId);
            this.OnSelectedItemChanged = this.RaiseCommandChange;
            this.IsViewEditable = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission ||
                base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission;
            this.ContextMenu = this.InitialiseContextMenu();
            // Set after the context menu is built; the menu itself does not depend on it, only the
            // can-execute rules do.
            this.IsHob = isHob;

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the view model
        /// </summary>
        public override async void Refresh() {
            // The extensions are fetched on every Refresh so the drop check and dialog filter use
            // the current set before anything else loads.
            await this.GetCloudEntityExtensionDetails();
            if (this.IsInCreationMode) {
                // In creation mode only one branch runs, in this order. Recharge/recovery ids win
                // over HOB ids. HOB documents load only once. With neither, any leftover
                // recharge/recovery items are removed, for example after the caller has cleared
                // every id list.
                if ((this._rechargeIds != null && this._rechargeIds.Any() || this._recoveryIds != null && this._recoveryIds.Any() || this._glRecoveryIds != null && this._glRecoveryIds.Any())) {
                    await this.GetRechargeRecoverySupportingDocs();
                } else if (this._hobIds != null && this._hobIds.Any() && !this._isHOBDocLoaded) {
                    // The flag is set before the await, so a second Refresh that arrives while the
                    // search is running does not start another HOB search.
                    this._isHOBDocLoaded = true;
                    await GetHOBCloudDocumentList(this._hobIds, this._accountingCompanyId,this.GetCurrentCancellationToken());
                } else if (this.Items != null && this.Items.Any(x => x.IsRechargeRecoverySupportingDoc)) {
                    // The matches are copied into a list first, because the collection cannot be
                    // changed while it is being enumerated.
                    List<SalesInvoicingSupportingDocumentWrapper> itemsToRemove = this.Items.Where(x => x.IsRechargeRecoverySupportingDoc).ToList();
                    itemsToRemove.ForEach(x => Remove(x));
                }
            } else {
                // A saved invoice always reloads everything from the services; GetData clears the
                // list first.
                await this.GetData(this.GetCurrentCancellationToken());
            }

            // Only the first constructor supplies this callback; otherwise it is null and skipped.
            if (_raiseCommandChanges != null) {
                _raiseCommandChanges();
            }
        }

        /// <summary>
        /// Updates recharge/recovery ids
        /// </summary>
        /// <param name="rechargeIds">Recharge ids</param>
        /// <param name="recoveryIds">Recovery ids</param>
        public void UpdateRechargeRecoveryIds(List<String> rechargeIds, List<String> recoveryIds, List<String> glRecoveryIds) {
            // Each list is created once and then refilled in place, so later Refresh calls read
            // the latest ids. Passing a null list makes AddRange throw.
            if (this._rechargeIds == null) {
                this._rechargeIds = new List<string>();
            }

            if (this._recoveryIds == null) {
                this._recoveryIds = new List<string>();
            }
            if (this._glRecoveryIds == null)
            {
                this._glRecoveryIds = new List<string>();
            }
            this._rechargeIds.Clear();
            this._rechargeIds.AddRange(rechargeIds);
            this._recoveryIds.Clear();
            this._recoveryIds.AddRange(recoveryIds);
            this._glRecoveryIds.Clear();
            this._glRecoveryIds.AddRange(glRecoveryIds);
        }
        /// <summary>
        /// Updates HOB ids
        /// </summary>
        /// <param name="hobIds">HOB ids</param>
        public void UpdateHOBIds(List<String> hobIds) {
            // Replaces the HOB ids in place. It does not reset the one-time HOB load flag, so new
            // ids after a load are not searched again by Refresh.
            if (this._hobIds == null) {
                this._hobIds = new List<string>();
            }
            this._hobIds.Clear();
            this._hobIds.AddRange(hobIds);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the supporting documents linked to the recharge/recovery
        /// </summary>
        private async Task GetRechargeRecoverySupportingDocs() {
            // Stays null if the call is cancelled. The finally block then takes the else branch,
            // which removes the existing recharge/recovery items.
            List<RechargeRecoveryDocumentResponse> result = null;
            // The request holds the same list instances as the fields, not copies.
            var request = new RechargeRecoveryDocumentRequest {
                RechargeIds = this._rechargeIds,
                RecoveryIds = this._recoveryIds,
                GLRecoveryIds=this._glRecoveryIds
            };
            try {
                // The busy indicator is raised before the service call and always lowered in
                // finally, even on cancellation.
                AddIsBusy();
                result = await base.VMService.DataService.AccountsServiceCoreAPI.GetDocumentsForRechargeRecoveryIds(request, this.GetCurrentCancellationToken());
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();

                // The list update is done in finally, so it runs after success and after
                // cancellation alike.
                if (result != null && result.Any() && this.Items != null) {
                    // The current recharge/recovery wrappers are kept before removal, so a
                    // document that comes back from the service reuses its existing wrapper
                    // instead of a new one being built.
                    List<SalesInvoicingSupportingDocumentWrapper> existingRRDocs = this.Items.Where(x => x.IsRechargeRecoverySupportingDoc).ToList();
                    List<SalesInvoicingSupportingDocumentWrapper> itemsToRemove = this.Items.Where(x => x.IsRechargeRecoverySupportingDoc).ToList();
                    itemsToRemove.ForEach(x => this.Remove(x));
                   
                    // Each response is copied into a new object holding only the fields used
                    // below. Distinct is applied to these copies, and the per-document checks
                    // further down also skip any document already in the list.
                    List<RechargeRecoveryDocumentResponse> docToBeAdded = result.Select(x => new RechargeRecoveryDocumentResponse {
                        DocumentId = x.DocumentId,
                        IsCloudDoc = x.IsCloudDoc,
                        DocumentCategory = x.DocumentCategory,
                        CloudDocSize = x.CloudDocSize,
                        FileType = x.FileType,
                        FileName = x.FileName, 
                        EtxId = x.EtxId
                    }).Distinct().ToList();

                    foreach (var doc in docToBeAdded) {
                        // Cloud and non-cloud documents are matched separately, so the same
                        // identifier can appear once as a cloud item and once as a non-cloud item.
                        // Example: result has X (cloud) and Y (non-cloud), and the list held a
                        // cloud wrapper for X. X's old wrapper is re-added and a new wrapper is
                        // built for Y.
                        if (doc.IsCloudDoc) {
                            // Checks the live list, which already contains any items added earlier
                            // in this loop.
                            if (!this.Items.Any(y => y.IsRechargeRecoverySupportingDoc && y.IsCloudDocument && y.CloudDocumentIdentifier == doc.DocumentId)) { //Do not add duplicates
                                if (existingRRDocs.Any(x => x.IsCloudDocument && x.CloudDocumentIdentifier == doc.DocumentId)) {
                                    SalesInvoicingSupportingDocumentWrapper itemToBeAdded = existingRRDocs.Where(x => x.IsCloudDocument && x.CloudDocumentIdentifier == doc.DocumentId).First();
                                    this.Add(itemToBeAdded);
                                } else {
                                    // New cloud entries get a fixed description. Category and file
                                    // type are copied only when the response carries them.
                                    CloudDocumentSearchResponseViewModel itemToBeAdded = new CloudDocumentSearchResponseViewModel(new CloudDocumentSearchResponse {
                                        CloudDocumentIdentifier = doc.DocumentId,
                                        DocumentDescription = "Recharge Supporting doc",
                                        DocumentSizeInBytes = doc.CloudDocSize,
                                        DocumentFilename = doc.FileName,
                                        DocumentCateogoryId = doc.EtxId

                                    }, base.NavigationContext, false, false);

                                    if (doc.DocumentCategory.HasValue) {
                                        itemToBeAdded.DocumentCategory = doc.DocumentCategory.Value;
                                    }

                                    if (doc.FileType.HasValue) {
                                        itemToBeAdded.FileType = doc.FileType.Value;
                                    }

                                    // The new item is flagged with true, as in the other
                                    // recharge/recovery loaders; the invoice-level loaders pass
                                    // false in the same position.
                                    this.Add(new SalesInvoicingSupportingDocumentWrapper(base.NavigationContext, itemToBeAdded, doc.IsCloudDoc, null, true, true));
                                }
                            }
                        } else {
                            // Same as the cloud branch above, but for non-cloud documents.
                            if (!this.Items.Any(y => y.IsRechargeRecoverySupportingDoc && !y.IsCloudDocument && y.CloudDocumentIdentifier == doc.DocumentId)) { //Do not add duplicates
                                if (existingRRDocs.Any(x => !x.IsCloudDocument && x.CloudDocumentIdentifier == doc.DocumentId)) {
                                    SalesInvoicingSupportingDocumentWrapper itemToBeAdded = existingRRDocs.Where(x => !x.IsCloudDocument && x.CloudDocumentIdentifier == doc.DocumentId).First();
                                    this.Add(itemToBeAdded);
                                } else {
                                    // Built the same way as the cloud entry; only the cloud flag
                                    // passed to the wrapper differs.
                                    CloudDocumentSearchResponseViewModel itemToBeAdded = new CloudDocumentSearchResponseViewModel(new CloudDocumentSearchResponse {
                                        CloudDocumentIdentifier = doc.DocumentId,
                                        DocumentDescription = "Recharge Supporting doc",
                                        DocumentSizeInBytes = doc.CloudDocSize,
                                        DocumentFilename = doc.FileName,
                                        DocumentCateogoryId = doc.EtxId

                                    }, base.NavigationContext, false, false);

                                    if (doc.DocumentCategory.HasValue) {
                                        itemToBeAdded.DocumentCategory = doc.DocumentCategory.Value;
                                    }

                                    if (doc.FileType.HasValue) {
                                        itemToBeAdded.FileType = doc.FileType.Value;
                                    }

                                    this.Add(new SalesInvoicingSupportingDocumentWrapper(base.NavigationContext, itemToBeAdded, doc.IsCloudDoc, null, true, true));
                                }
                            }
                        }
                    }
                } else if (this.Items != null && this.Items.Any(x => x.IsRechargeRecoverySupportingDoc)) {
                    List<SalesInvoicingSupportingDocumentWrapper> itemsToRemove = this.Items.Where(x => x.IsRechargeRecoverySupportingDoc).ToList();
                    itemsToRemove.ForEach(x => this.Remove(x));
                }

            }
        }

        /// <summary>
        /// Gets the invoice data
        /// </summary>
        /// <param name="token">Cancellation token</param>
        public async Task GetData(CancellationToken token) {
            // Does nothing in creation mode or without a company id, so a new invoice keeps its
            // locally added attachments.
            if (!String.IsNullOrWhiteSpace(this._accountingCompanyId) && !this.IsInCreationMode) {
                if (this.Items != null) {
                    // Items are cleaned up before the list is cleared so they can release their
                    // own resources.
                    this.CleanupItems();
                    this.Clear();

                }

                try {
                    AddIsBusy();

                    // The three loads run at the same time and each appends to this collection
                    // when it finishes, so the order of items depends on which service answers
                    // first.
                    await Task.WhenAll(this.GetCloudDocumentList(new List<String> { this._invoiceHeaderId }, this._accountingCompanyId, token),
                        this.GetInvDocData(token),
                        this.GetLinkedRechargeRecoveryDocs(token));
                } catch (OperationCanceledException) {
                } finally {
                    // The busy indicator is lowered in finally, even if a load is cancelled.
                    RemoveIsBusy();
                }

                //Default selected item
                base.SelectedItem = this.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the list of cloud documents
        /// </summary>
        /// <param name="MatchIds">Matched ids</param>
        /// <param name="accountingCompanyId">Accounting company id</param>
        /// <param name="token">Cancellation token</param>
        public async Task GetCloudDocumentList(List<String> MatchIds, String accountingCompanyId, CancellationToken token) {
            // If the search is cancelled, result stays null and nothing is added.
            List<CloudDocumentSearchResponse> result = null;

            try {
                // Searches saved sales-invoice documents matched to the given ids and filtered by
                // the company id field. It uses the service locator rather than base.VMService.
                result = await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SolmeLixDocumentServiceAPI.
                    CloudDocumentSearch(new CloudDocumentSearchRequest() {
                        MatchedIdentifiers = MatchIds,
                        DocumentCategories = new List<DocumentCategory>() { DocumentCategory.SalesInvoiceDocument },
                        Status = CloudUploadStatus.Saved,
                        FieldInfo = new FieldInfo(CloudDocumentFieldIndex.CoyId),
                        FieldValue = accountingCompanyId

                    }, token);
            } catch (OperationCanceledException) {

            } finally {
                if (result != null && result.Any()) {
                    // Items are added in reverse order of the search result, and each is marked as
                    // a cloud document with its upload date.
                    this.AddRange(result.Select(x => new SalesInvoicingSupportingDocumentWrapper(base.NavigationContext, new CloudDocumentSearchResponseViewModel(x, base.NavigationContext), true, x.UploadDate, false, true)).Reverse().ToList());
                }
            }
        }
        /// <summary>
        /// Gets the list of HOB cloud documents
        /// </summary>
        /// <param name="MatchIds">Matched ids</param>
        /// <param name="accountingCompanyId">Accounting company id</param>
        /// <param name="token">Cancellation token</param>
        public async Task GetHOBCloudDocumentList(List<String> MatchIds, String accountingCompanyId, CancellationToken token) {
            List<CloudDocumentSearchResponse> result = null;
            // Unlike GetCloudDocumentList, this method handles its own busy indicator, because
            // Refresh calls it outside GetData.
            AddIsBusy();
            try {
                result = await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SolmeLixDocumentServiceAPI.
                    CloudDocumentSearch(new CloudDocumentSearchRequest() {
                        MatchedIdentifiers = MatchIds,
                        DocumentCategories = new List<DocumentCategory>() { DocumentCategory.HOBDocument },
                        Status = CloudUploadStatus.Saved,
                        FieldInfo = new FieldInfo(CloudDocumentFieldIndex.CoyId),
                        FieldValue = null

                    }, token);
            } catch (OperationCanceledException) {

            } finally {
                RemoveIsBusy();
                if (result != null && result.Any()) {
                    // Each result is flagged as a HOB document. That flag is what CanDelete and
                    // CanViewFile check in HOB mode.
                    this.AddRange(result.Select(x => new SalesInvoicingSupportingDocumentWrapper(base.NavigationContext, new CloudDocumentSearchResponseViewModel(x, base.NavigationContext), true, x.UploadDate, false, true) { IsHOBDoc = true }).Reverse().ToList());
                }
            }
        }
        /// <summary>
        /// Gets the invoice documents
        /// </summary>
        /// <param name="token">Cancellation token</param>
        public async Task GetInvDocData(CancellationToken token) {
            List<InvoiceDocumentMain> result = null;



            try {
                // Fetches the documents stored against the invoice itself, not in cloud storage.
                result = await base.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceSupportingDocuments(this._invoiceHeaderId, token);
            } catch (OperationCanceledException) {
            } finally {
                if (result != null && result.Any()) {
                    foreach (InvoiceDocumentMain doc in result) {

                        //Cloud doc
                        CloudDocumentSearchResponseViewModel itemToBeAdded = new CloudDocumentSearchResponseViewModel(new CloudDocumentSearchResponse {
                            CloudDocumentIdentifier = doc.InvoiceDocumentId,
                            CoyId = doc.AccountingCompanyId,
                            MatchedId = doc.InvoiceId,
                            UploadBy = doc.UpdatedByName,
                            DocumentDescription = doc.InvoiceSupportingDocumentDescription
                        }, base.NavigationContext, false, false);

                        // Wrapped as a non-cloud, non-recharge item dated by its last update. For
                        // a saved invoice, CanDelete rejects non-cloud items.
                        this.Add(new SalesInvoicingSupportingDocumentWrapper(base.NavigationContext, itemToBeAdded, false, doc.UpdatedOn, false, true));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the recharge/recovery supporting documents since they are flagged to be included
        /// </summary>
        /// <param name="token">Cancellation token</param>
        private async Task GetLinkedRechargeRecoveryDocs(CancellationToken token) {
            List<RechargeRecoveryDocumentResponse> result = null;

            try {
                // Loads only the recharge/recovery documents linked to this invoice, not by
                // recharge/recovery ids as in creation mode.
                result = await base.VMService.DataService.AccountsServiceCoreAPI.GetLinkedRechargeRecoveryDocuments(this._invoiceHeaderId, token);
            } catch (OperationCanceledException) {
            } finally {
                if (result != null && result.Any()) {
                    foreach (RechargeRecoveryDocumentResponse doc in result) {

                        //Cloud doc
                        CloudDocumentSearchResponseViewModel itemToBeAdded = new CloudDocumentSearchResponseViewModel(new CloudDocumentSearchResponse {
                            CloudDocumentIdentifier = doc.DocumentId,
                            MatchedId = this._invoiceHeaderId,
                            UploadBy = doc.UpdatedBy,
                            DocumentDescription = doc.DocumentDescription,
                            DocumentSizeInBytes = doc.CloudDocSize,
                            DocumentFilename = doc.FileName,                            
                            DocumentCateogoryId = doc.EtxId
                        }, base.NavigationContext, false, false);

                        if (doc.DocumentCategory.HasValue) {
                            itemToBeAdded.DocumentCategory = doc.DocumentCategory.Value;
                        }

                        if (doc.FileType.HasValue) {
                            itemToBeAdded.FileType = doc.FileType.Value;
                        }

                        // Unlike the creation-mode loader, this passes the service's
                        // include-on-invoice flag and link id to the wrapper instead of fixed
                        // values.
                        this.Add(new SalesInvoicingSupportingDocumentWrapper(base.NavigationContext, itemToBeAdded, doc.IsCloudDoc, doc.UpdatedOn, true, doc.IncludeOnInvoice, doc.LinkedId));
                    }
                }
            }
        }

        /// <summary>
        /// Sends a message to refresh the invoice list
        /// </summary>
        /// <param name="message">Message</param>
        private void DocumentUpdated(EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper> message) {
            // Only saved invoices ask for a list refresh. The request carries the invoice id and
            // asks for it to be selected with its attachments shown.
            if (!this.IsInCreationMode) {
                // Sent with a string token, so only recipients registered for that token receive
                // it.
                Messenger.Default.Send(new SalesInvoiceHeaderWrapperViewModel {
                    InvoiceId = this._invoiceHeaderId,
                    SetSelectedItem = true,
                    ShowAttachments = true
                }, "Refresh invoice list without changing search parameter");
            }
        }

        #region Attachment Operations

        /// <summary>
        /// Determines whether data can be dragged onto the target
        /// </summary>
        /// <param name="data">Drag data</param>
        /// <returns>True if can drop else false</returns>
        public bool CanDrop(IEnumerable<IDragData> data) {
            // Only file drops count; any other drag data is ignored.
            List<FileDragData> files = data.OfType<FileDragData>().ToList();
            if (files.Any()) {
                // Dropping is allowed when at least one file name passes the upload check against
                // the allowed extensions; a null result counts as false.
                return SalesInvoicingSupportingDocumentWrapper.CanUploadFiles(files.Select(x => x.FileName).ToArray(), CloudEntityExtensionDetails)?.Any() == true;
            } else return false;
        }

        /// <summary>
        /// Performs the drop operation
        /// </summary>
        /// <param name="data">Data to be dropped</param>
        public void Drop(IEnumerable<IDragData> data) {
            List<FileDragData> files = data.OfType<FileDragData>().ToList();
            // Uses the same path as the file dialog, so creation mode adds the files locally and a
            // saved invoice opens the add/edit dialog.
            this.AddAttachments(files.Select(x => x.FileName));
        }

        /// <summary>
        /// Initialise the context menu
        /// </summary>
        /// <returns>List of menu items</returns>
        private List<MenuItem> InitialiseContextMenu() {
            // View is always present; Delete is present only when editing was allowed at
            // construction.
            List<MenuItem> contextMenu = new List<MenuItem>();

            //View
            contextMenu.Add(new MenuItem { Label = "View", Command = this.ViewFileCommand, Icon = new ResourceIcon("ViewGeometry") });

            //Will not add update menus if not allowed
            if (this.IsViewEditable) {

                //Delete
                contextMenu.Add(new MenuItem { Label = "Delete", Command = this.DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
            }

            return contextMenu;
        }

        /// <summary>
        /// Determines whether an item can be deleted
        /// </summary>
        /// <returns>True if can delete else false</returns>
        private bool CanDelete() {
            // Both rules need a selected item. A new invoice can delete any item the rule allows;
            // a saved invoice can delete only cloud documents. HOB mode protects HOB documents,
            // and the other mode protects recharge/recovery documents.
            if (IsHob)
            {
                return this.SelectedItem != null && !this.SelectedItem.IsHOBDoc && (this.IsInCreationMode || this.SelectedItem.IsCloudDocument);
            }
            else
            {
                return this.SelectedItem != null && !this.SelectedItem.IsRechargeRecoverySupportingDoc && (this.IsInCreationMode || this.SelectedItem.IsCloudDocument);

            }
        }

        /// <summary>
        /// Deletes the item
        /// </summary>
        private void Delete() {
            // The check is repeated because the method can be reached while the command's state is
            // out of date.
            if (this.CanDelete()) {
                if (this.IsInCreationMode) {
                    // During creation nothing has been saved, so removing the item from the list
                    // is enough.
                    this.Remove(this.SelectedItem);
                } else {
                    base.AddIsBusy();
                    // A saved document is deleted through its own wrapper. The busy indicator
                    // wraps only this synchronous call.
                    this.SelectedItem.Delete();
                    base.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Determines whether attachment can be added
        /// </summary>
        /// <returns>True if can add else false</returns>
        private bool CanAddAttachments() {
            // The only condition is a non-null company id, so an empty string still passes.
            return this._accountingCompanyId != null;
        }

        /// <summary>
        /// Adds an attachment
        /// </summary>
        private async void AddAttachments() {
            if (this.CanAddAttachments()) {

                // Builds a file dialog filter of name and pattern pairs. Example: extensions
                // ("PDF",".pdf") and ("Image",".png") give "PDF|*.pdf|Image|*.png|", and the trim
                // removes the final pipe. With no extensions loaded, the filter stays empty.
                String AttachmentUploadFilefilter = "";
                if (CloudEntityExtensionDetails != null && CloudEntityExtensionDetails.Any()) {
                    foreach (CloudEntityExtensionDetail item in CloudEntityExtensionDetails) {
                        AttachmentUploadFilefilter += item.DetName + "|*" + item.DetExtension + "|";
                    }
                    AttachmentUploadFilefilter = AttachmentUploadFilefilter.Trim('|');
                }

                var parameters = SalesInvoicingSupportingDocumentWrapper.GetDialogParameters();
                parameters.Filter = AttachmentUploadFilefilter;

                // The callback runs only when the dialog returns true and at least one file was
                // chosen.
                base.VMService.DialogService.OpenFileDialog(parameters, (b, result) => {
                    if (b == true && result.FileNames != null && result.FileNames.Any()) {
                        this.AddAttachments(result.FileNames);
                    }
                });
            }
        }

        /// <summary>
        /// The extension set is chosen by IsHob. On cancellation the previous value of the property
        /// is kept.
        /// </summary>
        private async Task GetCloudEntityExtensionDetails() {
            AddIsBusy();
            try {
                if (IsHob) {
                    CloudEntityExtensionDetails = await base.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000206", null, GetCurrentCancellationToken());
                } else {
                    CloudEntityExtensionDetails = await base.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000146", null, GetCurrentCancellationToken());
                }
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Adds the supporting documents via the attachment service
        /// </summary>
        /// <param name="files">Files</param>
        private void AddAttachments(IEnumerable<String> files) {
            if (this.IsInCreationMode) {
                // In creation mode only the files that pass the extension check are wrapped. Each
                // new wrapper is marked dirty, then all are added in one AddRange.
                List<String> filesToUpload = SalesInvoicingSupportingDocumentWrapper.CanUploadFiles(files.ToArray(), CloudEntityExtensionDetails);
                if (filesToUpload?.Any() == true) {
                    SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper> attachments = new SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper>(base.NavigationContext, filesToUpload.Select(x => new SalesInvoicingSupportingDocumentWrapper(base.NavigationContext, this._accountingCompanyId, this._invoiceHeaderId, x, CloudEntityExtensionDetails)));
                    attachments.ToList().ForEach(x => x.SetStartMarkDirty());
                    this.AddRange(attachments);
                }
            } else {
                // For a saved invoice the files are not added here; the add/edit attachment dialog
                // is opened with them and the allowed extensions.
                base.VMService.ModuleNavigationService.SalesInvoicing.NavigateToAddEditAttachmentDialog(
                    base.NavigationContext, this._accountingCompanyId, this._invoiceHeaderId, files, CloudEntityExtensionDetails);
            }
        }

        /// <summary>
        /// Determines whether a file can be viewed
        /// </summary>
        /// <returns>True if can view else false</returns>
        private bool CanViewFile() {
            // A saved invoice allows viewing any selected item. During creation only HOB documents
            // in HOB mode, or recharge/recovery documents otherwise, can be viewed, since they
            // already exist in storage.
            if (IsHob)
            {
                return this.SelectedItem != null && (this.SelectedItem.IsHOBDoc || !this.IsInCreationMode);
            }
            else
            {
                return this.SelectedItem != null && (this.SelectedItem.IsRechargeRecoverySupportingDoc || !this.IsInCreationMode);
            }
        }

        /// <summary>
        /// Views a file
        /// </summary>
        private void ViewFile() {
            if (this.CanViewFile()) {
                // The selected wrapper opens the file by its own document identifier.
                this.SelectedItem.ViewFile(this.SelectedItem.CloudDocumentIdentifier);
            }
        }
        #endregion

        /// <summary>
        /// Raise can execute change notification
        /// </summary>
        /// <param name="selectedItem">Selected item in the list</param>
        private void RaiseCommandChange(SalesInvoicingSupportingDocumentWrapper selectedItem) {
            // The getters create the commands when needed, so all three are re-queried on every
            // selection change.
            if (this.AddCommand != null) {
                this.AddCommand.RaiseCanExecuteChanged();
            }

            if (this.DeleteCommand != null) {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }

            if (this.ViewFileCommand != null) {
                this.ViewFileCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        ///Cleans up when the view is closed
        /// </summary>
        public override void Cleanup() {
            // Clears and releases every list this class created, then unregisters from the
            // messenger before the base cleanup.
            if (this._contextMenu != null) {
                this._contextMenu.Clear();
                this._contextMenu = null;
            }

            if (this._rechargeIds != null) {
                this._rechargeIds.Clear();
                this._rechargeIds = null;
            }

            if (this._recoveryIds != null) {
                this._recoveryIds.Clear();
                this._recoveryIds = null;
            }

            if (this._glRecoveryIds != null)
            {
                this._glRecoveryIds.Clear();
                this._glRecoveryIds = null;
            }

            if(this._cloudEntityExtensionDetails != null)
            {
                this._cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }

            // Nulling the backing fields makes the getters build fresh commands if they are read
            // again.
            this._addCommand = null;
            this._deleteCommand = null;
            this._viewFileCommand = null;

            // Without this the messenger would keep delivering document change messages to this
            // instance after it is closed.
            Messenger.Default.Unregister<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, this.DocumentUpdated);
            base.Cleanup();
        }
        #endregion

    }
}
