/*
 * Lists the supporting-document attachments of one company order, or of its goods receipt, and
 * drives adding, editing, viewing, deleting and cloud upload of them. A refresh first loads the
 * vessel transfer-to-office status and the allowed file extensions in parallel, then fetches the
 * attachments and wraps each in a SupportingDocumentViewModel that receives that status. The
 * cached extensions and the dialog filter string built from them are shared by the file dialog,
 * drag-and-drop checks and cloud upload. Adding, dropping and editing all hand off to the
 * planned-maintenance add/edit view with this list's parent, company, sub-module and type context.
 */
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.IO;
using EvraTo.Contracts.Custom.Shared;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Contracts.Custom.Document;
using System.Collections;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Serves as a drop target so that files dragged onto the list go through the same add path as
    /// files picked in the dialog.
    /// </summary>
    public class SupportingDocumentsListViewModel : BaseEntityCollection<SupportingDocumentViewModel>, IDropTarget
    {
        #region Action

        /// <summary>
        /// Callback invoked from RaiseCommandChanges, so the owner hears of every selection change
        /// as well as of command refreshes. It is still null during the constructor's call, because
        /// a field can only be set after construction.
        /// </summary>
        public Action OnDocumentCollectionChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Passed unchanged to the add/edit view for both new and edited attachments.
        /// </summary>
        public string VesselId { get; set; }

        #endregion

        #region Private variable

        private string _parentId = null;
        private SubModule _subModule;
        private string _dctId = null;
        /// <summary>
        /// Stays null in an office view or when the status call is cancelled, and is passed to each
        /// wrapper built by CreateEditWrapper.
        /// </summary>
        private int? _vesselProfileStatus = null;
        private DocumentTypeSearchTag? _searchTag = null;
        /// <summary>
        /// Allowed extensions cached after the first non-empty load; GetAllowedExtension reuses
        /// them and Cleanup sets them back to null so a later load fetches them again.
        /// </summary>
        List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails = null;
        /// <summary>
        /// Dialog filter built in GetAllowedExtension; stays null until a non-empty extension list
        /// has been loaded.
        /// </summary>
        private string _fileFilters = null;

        private EvraTo.DataServices.ShipSure.DAL.HelperClasses.EntityCollection<TechnicalDocumentEntity> _documents = null;
        private readonly string _accountingCompanyId;
        private readonly string _orderNumber;
        /// <summary>
        /// Selects the attachment source: true reads order technical documents, false reads goods
        /// receipt attachments.
        /// </summary>
        private readonly bool _isForOrders;

        #endregion

        #region Constructor

        public SupportingDocumentsListViewModel(INavigationContext context, string accountingCompanyId, string orderNumber,
            bool isForOrders, SubModule subModule, string dctId, string parentId, DocumentTypeSearchTag? searchTag = null) : base(context)
        {
            _subModule = subModule;
            _dctId = dctId;
            _parentId = parentId;

            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
            _isForOrders = isForOrders;
            _searchTag = searchTag;

            // Sets up the initial can-execute state of the commands from the stored context.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Design-time constructor; outside the designer it creates an empty list.
        /// </summary>
        public SupportingDocumentsListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var items = new SpecialisedObservableCollection<SupportingDocumentViewModel>();

                var random = new Random();
                // Random.Next(2, 10) returns 2 to 9 and the loop starts at 1, so the designer
                // shows 1 to 8 sample rows.
                var itemsCount = random.Next(2, 10);
                for (int i = 1; i < itemsCount; i++)
                {
                    var entity = new TechnicalDocumentEntityDetail() { Title = "Cylinder In Action After.jpg", Comment = "Test Main Generator", CreatedOn = DateTime.Now,
                    DatRequiredToSync=true };
                    items.Add(new SupportingDocumentViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), entity, ID, ID, null, false)
                    {
                        DocumentTitle = "Main Generator"
                    });
                }

                AddRange(items);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            // Created on first access; RaiseCommandChanges only refreshes it once it exists.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }

        #endregion


        /// <summary>
        /// The profile status and allowed extensions load before the attachments. Wrappers built in
        /// GetAttachments therefore receive the _vesselProfileStatus loaded by this refresh.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                await GetDataAsync();
                // Runs only after GetDataAsync completes, so wrappers built during this load see
                // the freshly loaded profile status.
                await GetAttachments(token);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // Re-evaluates Edit and View, which depend on SelectedItem, before the base reacts to
            // the new selection.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {
            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged();
            }

            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            if (_viewFileCommand != null)
            {
                _viewFileCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void ExecuteAdd()
        {
            // The filter string and extension list are passed so the dialog offers only the
            // extensions loaded by GetAllowedExtension; nothing is added unless the dialog reports
            // success with at least one file.
            VMService.DialogService.OpenFileDialog(SupportingDocumentViewModel.GetDialogParameters(_fileFilters, _cloudEntityExtensionDetails), (isValid, result) =>
            {
                if (isValid == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
        }

        protected override void ExecuteEdit(SupportingDocumentViewModel item)
        {
            // Items without an entity cannot be edited and are ignored.
            if (item != null && item.Entity != null)
            {
                // Copies every field into a new detail object, so the add/edit view gets a
                // separate instance rather than the entity held by the list item.
                var entity = new TechnicalDocumentEntityDetail()
                {
                    Comment = item.Entity.Comment,
                    CoyId = item.Entity.CoyId,
                    CreatedBy = item.Entity.CreatedBy,
                    CreatedOn = item.Entity.CreatedOn,
                    DocId = item.Entity.DocId,
                    FileData = item.Entity.FileData,
                    FileSize = item.Entity.FileSize,
                    FileType = item.Entity.FileType,
                    OrderNo = item.Entity.OrderNo,
                    TdcId = item.Entity.TdcId,
                    DctId = item.Entity.DctId,
                    DatRequiredToSync = item.Entity.DatRequiredToSync,
                    TechnicalDocumentCategory = item.Entity.TechnicalDocumentCategory,
                    Title = item.Entity.Title,
                    UpdatedBy = item.Entity.UpdatedBy,
                    UpdatedOn = item.Entity.UpdatedOn,
                };

                // An attachment not yet saved has no DocId, so the item's NewDocId identifies it
                // instead.
                VMService.ModuleNavigationService.PlannedMaintenance.NaviagteSupportingDocumentsAddEditView(NavigationContext, null,
                    _parentId, item.Entity.DocId ?? item.NewDocId, _accountingCompanyId, _orderNumber, entity,
                    _subModule, _dctId, _searchTag, this.VesselId);
            }
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        protected override Task ExecuteDelete(SupportingDocumentViewModel item)
        {
            // Returns before the user answers; deletion happens only inside the Closed callback.
            var parms = new DialogParameters()
            {
                Content = "Are you sure you want to delete this attachment?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // Only a Yes answer deletes; any other result leaves the list unchanged.
                    if (value.Equals(true))
                    {
                        // The row leaves the list at once, before any server call.
                        Remove(item);

                        // Attachments never saved have no DocId and exist only locally, so nothing
                        // is sent to the server for them.
                        if (item.Entity != null && item.Entity.DocId != null)
                        {
                            ReleaseCurrentCancelationToken();
                            var cancelToken = CreateCurrentCancelationToken();
                            // Started without awaiting; DeleteDocument reports the outcome itself
                            // through an alert.
                            var b = DeleteDocument(item.Entity, cancelToken);
                        }
                    }
                }
            };
            VMService.DialogService.Confirm(parms);

            return Task.FromResult<SupportingDocumentViewModel>(null);
        }

        #region Async Operation Methods

        public async Task GetDataAsync()
        {
            AddIsBusy();

            // A default token is never cancelled, so these two loads run to completion or failure.
            var token = new CancellationToken();
            try
            {
                // Both loads run concurrently; they write different fields, so their order does
                // not matter.
                await Task.WhenAll(
                    GetVesselAttachmentProfile(token),
                    GetAllowedExtension(token)
                );
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselAttachmentProfile(CancellationToken token)
        {

            // Reset first so an office view, or a cancelled call, leaves no status from an earlier
            // load.
            _vesselProfileStatus = null;
            if (IsVesselView)
            {
                AddIsBusy();

                try
                {
                    _vesselProfileStatus = await this.VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task GetAttachments(CancellationToken token)
        {
            if (_isForOrders)
            {
                // Only company and order number are set, and they act as the search filter for the
                // order's documents.
                var filter = new TechnicalDocumentEntityDetail()
                {
                    CoyId = _accountingCompanyId,
                    OrderNo = _orderNumber
                };

                var docs = await VMService.DataService.PurchasingDataserviceAPI.GetTechnicalDocumentsByCompanyAndOrder(filter, token);

                if (docs != null && docs.Any())
                {
                    // Newest attachments come first.
                    AddRange(docs.OrderByDescending(x => x.CreatedOn).Select(CreateEditWrapper));
                }
            }
            else
            {
                // Goods receipt attachments come back in another shape and are mapped below onto
                // TechnicalDocumentEntityDetail, so both sources produce the same wrapper type.
                var docs = await VMService.DataService.PurchasingDataserviceAPI.GetGoodReceiptAttachments(
                    new GetGoodReceiptAttachmentsRequest()
                    {
                        OrderNo = _orderNumber,
                        CoyId = _accountingCompanyId,
                    }, token);

                if (docs != null && docs.Any())
                {
                    AddRange(docs.OrderByDescending(x => x.CreatedOn).
                        Select(y => CreateEditWrapper(new TechnicalDocumentEntityDetail()
                        {
                            Comment = y.Comment,
                            Title = y.Title,
                            CreatedOn = y.CreatedOn,
                            DocId = y.DocumentIdentifier,
                            DctId = y.DctId,
                            DatRequiredToSync = y.RequiredToSync.GetValueOrDefault(),
                            CategoryName = y.CategoryName
                        })));
                }
            }

            // Wrappers are built with isStartMarkingDirty false and only switched on here, after
            // all of them are in the list; the call covers every item in the list, including any
            // added before this load.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        private SupportingDocumentViewModel CreateEditWrapper(TechnicalDocumentEntityDetail entity)
        {
            return new SupportingDocumentViewModel(NavigationContext, entity, _parentId, entity.DocId, _vesselProfileStatus, isStartMarkingDirty: false);
        }

        private async Task GetAllowedExtension(CancellationToken token)
        {
            try
            {
                // The service is called only while nothing is cached; an existing non-empty list
                // is reused as is.
                if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                {
                    _cloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000013", null, token);
                }
            }
            catch (OperationCanceledException)
            { }

            // With no extensions loaded, _fileFilters keeps its previous value.
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                string fileFilters = null;
                var allFileFilters = new List<string>();

                // Example: entries ("PDF", ".pdf") and ("Image", ".jpg") give
                // "PDF|*.pdf|Image|*.jpg|" here, then "PDF|*.pdf|Image|*.jpg|All
                // Files|*.pdf;*.jpg" after the trim and the append below.
                foreach (var entity in _cloudEntityExtensionDetails)
                {
                    allFileFilters.Add($"*{entity.DetExtension}");
                    fileFilters += entity.DetName + @"|*" + entity.DetExtension + @"|";
                }

                // Removes the trailing separator left by the last pair; leading separators are
                // trimmed as well.
                fileFilters = fileFilters.Trim('|');

                if (allFileFilters != null && allFileFilters.Any())
                {
                    fileFilters += $"|All Files|{string.Join(";", allFileFilters)}";
                }

                _fileFilters = fileFilters;
            }
        }

        #endregion

        #region Private Methods

        private void AddAttachments(IEnumerable<string> files)
        {
            // New files have no document id, order number or entity; the add/edit view receives
            // only the paths and the list's context.
            VMService.ModuleNavigationService.PlannedMaintenance.NaviagteSupportingDocumentsAddEditView(NavigationContext, files.ToList(),
                            _parentId, null, _accountingCompanyId, null, null, _subModule, _dctId, _searchTag, this.VesselId);
        }

        #endregion

        #region Drag Drop

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            if (data != null && data.Any())
            {
                // Only file drags count; any other drag data is ignored.
                var fileData = data.OfType<FileDragData>().ToList();
                bool hasFiles = fileData.Any();
                if (hasFiles)
                {
                    // The drop is accepted when at least one dragged file name passes the
                    // extension check against the loaded filters.
                    var itemAllowed = SupportingDocumentViewModel.CanUploadFiles(fileData.Select(x => x.FileName).ToArray(), _fileFilters, _cloudEntityExtensionDetails);

                    return itemAllowed != null && itemAllowed.Any();
                }
            }
            return false;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Relies on CanDrop having accepted the drag and forwards every dragged file name,
            // including any that failed the extension check.
            var fileData = data.OfType<FileDragData>().ToList();
            AddAttachments(fileData.Select(x => x.FileName));
        }

        #endregion

        #region Private Methods View  / Delete 

        private bool CanViewFile()
        {
            return SelectedItem != null;
        }

        private void ViewFile()
        {
            if (CanViewFile())
            {
                var exe = SelectedItem.ViewFile();
            }
        }

        private async Task DeleteDocument(TechnicalDocumentEntityDetail entity, CancellationToken cancelToken)
        {
            bool result = false;
            try
            {
                // A cancelled call leaves result false, so cancellation is reported as a failed
                // delete.
                result = await this.VMService.DataService.PurchasingDataserviceAPI.DeleteTechnicalDocument(entity.DocId, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Document deleted successfully.");
            }
            else
            {
                VMService.DialogService.Alert($"Could not delete document.");
            }
        }

        #endregion

        #region Cloud Upload

        /// <summary>
        /// Uploads new local files and deletes cloud copies flagged as deleted. The result and the
        /// success messages are true and shown only when every processed item succeeded. An empty
        /// list returns false and shows no messages.
        /// </summary>
        public async Task<bool> UploadCloudDocuments(List<DocumentDetail> documents, string msgSavePrefix, string msgDeletePrefix, DocumentCategory category)
        {
            // isSuccess holds the outcome of the last processed item, while hasFailure stays true
            // once any item fails; both are combined after the loop.
            bool isSuccess = false;
            bool hasFailure = false;

            // Obtains a new token for this run, so every upload and delete below shares one
            // cancellation.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                foreach (var item in documents)
                {
                    // Upload branch: a local file with no cloud id that is not marked deleted.
                    // Items matching neither branch are skipped and leave both flags untouched, so
                    // a list with only such items also returns false.
                    if (string.IsNullOrWhiteSpace(item.EttId) && !string.IsNullOrWhiteSpace(item.FilePath) && !item.IsDeleted)
                    {
                        CloudEntityExtensionDetail extDetail = null;
                        // Extensions compare case-insensitively against FileInfo.Extension, which
                        // includes the dot, so "Photo.JPG" matches a ".jpg" entry.
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(item.FilePath).Extension.ToLower()))
                        {
                            extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(item.FilePath).Extension.ToLower());
                        }

                        if (extDetail != null)
                        {
                            var fileName = Path.GetFileName(item.FilePath);
                            var cloudFileRequest = new CloudFileRequestNew()
                            {
                                VesselId = item.VesId,
                                EtxId = item.EtxId,
                                FriendlyFileName = fileName
                            };

                            var response = await this.VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(cloudFileRequest, item.SourceId, item.FilePath, item.Title, item.RequiredToSync, extDetail, cancellationToken);
                            isSuccess = response != null && response.OperationSuccess;
                            hasFailure |= !isSuccess;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, $"Attachment not uploaded.");
                            isSuccess = false;
                            hasFailure = true;
                        }
                        extDetail = null;
                    }
                    else if (!string.IsNullOrWhiteSpace(item.EttId) && item.IsDeleted && !string.IsNullOrWhiteSpace(item.CloudFileName))
                    {
                        isSuccess = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(item.EttId, cancellationToken);
                        hasFailure |= !isSuccess;
                    }
                }

                // Example: a failed upload followed by a successful delete leaves isSuccess true
                // and hasFailure true, so the result is false.
                isSuccess = isSuccess && !hasFailure;
                if (isSuccess)
                {
                    // The delete and save messages are separate checks, so a run containing both
                    // deleted and kept items shows both.
                    if (documents.Any(x => x.IsDeleted))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, msgDeletePrefix);
                    }
                    if (documents.Any(x => !x.IsDeleted))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, msgSavePrefix);
                    }
                }
            }
            catch (OperationCanceledException)
            { }

            return isSuccess;
        }

        #endregion

        public override void Cleanup()
        {
            // Each resource is released and set to null so a reused instance cannot act on stale
            // data.
            if (_documents != null)
            {
                _documents.Clear();
                _documents = null;
            }

            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged = null;
            }

            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    // Each wrapper is cleaned before the base cleanup runs.
                    item.CleanupAll();
                }
            }

            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }

            _viewFileCommand = null;
            base.Cleanup();
        }
    }
}
