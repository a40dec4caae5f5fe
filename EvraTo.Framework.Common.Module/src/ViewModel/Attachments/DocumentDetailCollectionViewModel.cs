/*
 * Keeps the attachment list for one source record: it loads documents from the document API, lets
 * the user add files or links, edit, view and delete rows, and saves pending changes before
 * uploading their files to cloud storage. The constructor registers messenger handlers whose
 * tokens are "AddDocument", "EditDocument" or "RefreshAttachments" plus this instance's ID, so add
 * and edit screens opened with the same ID send their results back here. RefreshItems first loads
 * categories, transfer status, maximum size and allowed extensions in parallel into the shared
 * AttachmentParameters, then fetches the rows and hooks their events. UploadAttachments saves new
 * or dirty rows, then hands non-link results to UploadCloudDocuments for file upload or cloud
 * deletion. Cleanup unhooks row events, unregisters the refresh and add messages, and drops the
 * parameters, commands and callbacks.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Convertor;
using EvraTo.Framework.Resource.ViewModelEvent;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.Module.ViewModel.Attachments
{
    public partial class DocumentDetailCollectionViewModel : BaseEditableCollection<DocumentDetailViewModel>, IDropTarget
    {
        #region Constructor

        public DocumentDetailCollectionViewModel(INavigationContext context, AttachmentParameters parameters)
            : base(context)
        {
            // Appending this.ID to each token scopes the registration to this instance, so several
            // attachment lists open at once only react to messages sent with their own ID. The
            // same ID is passed to the row view models and to the add, edit and link navigation
            // calls.
            Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + this.ID, RefreshDetails);
            Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this, "AddDocument" + this.ID, AddDocument);
            Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this, "EditDocument" + this.ID, UpdateDocument);

            // After construction _parameters is never null, because a null argument is replaced by
            // default parameters. In that case the permission delegates and ShowApplicableToOffice
            // stay at their defaults, which are null and false.
            _parameters = parameters != null ? parameters : new AttachmentParameters();

            if (parameters != null)
            {
                this._canAddFunc = parameters.CanAddFunc;
                this._canDeleteFunc = parameters.CanDeleteFunc;
                this._canEditFunc = parameters.CanEditFunc;
                this._canViewFunc = parameters.CanViewFunc;

                // Office applicability is shown only outside the vessel view, even when the caller
                // asks for it.
                this.ShowApplicableToOffice = parameters.ShowApplicableToOffice && !this.IsVesselView;
            }
        }

        public DocumentDetailCollectionViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design-time sample rows for the XAML designer. The count is derived the same way as
            // at run time.
            if (this.IsInDesignMode)
            {
                this.Add(new DocumentDetailViewModel(new DocumentDetail { CreatedOn = DateTime.Now, DatId = "SOLTADOR00000127", DctId = "GLAS00000001", Title = "Marpol-English-viet nam",Description= "Marpol-English-viet nam", EttId = "SOLTADOR00003788", SourceId = "SOLTADOR00001715", SsmId = "GLAS00000006", ThbId = "SOLTADOR00002392", VesId = "GLAS00013027",RequiredToSync = true }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                this.Add(new DocumentDetailViewModel(new DocumentDetail { CreatedOn = DateTime.Now, DatId = "SOLTADOR00000128", DctId = "GLAS00000001", Title = "IMO_MARPOL -SEWAGE",Description = "IMO_MARPOL -SEWAGE", EttId = "SOLTADOR00003789", SourceId = "SOLTADOR00001715", SsmId = "GLAS00000006", ThbId = "SOLTADOR00002393", VesId = "GLAS00013027" }, Framework.Common.Services.Default.NavigationContext.DesignContext()));

                this.AttachmentCount = this.Items.Count(x => !x.IsDeleted);
            }
        }

        #endregion Constructor

        #region Methods

        protected override List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            var menuItems = new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>();

            // Edit is offered only in final-save mode. It also needs either both ModuleName and
            // EditAttachmentSecurityId blank, or a security key that grants permission. If only
            // one of the two is blank, the permission lookup still runs.
            if (this.Parameters != null && this.Parameters.IsFinalSave && ((string.IsNullOrWhiteSpace(this.Parameters.ModuleName) && string.IsNullOrWhiteSpace(this.Parameters.EditAttachmentSecurityId)) || this.VMService.ModuleService.GetSecurityKey(this.Parameters.ModuleName, this.Parameters.EditAttachmentSecurityId).Permission))
            {
                menuItems.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem() { Label = "Edit", Command = this.EditCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });
            }

            if ((this.Parameters == null || (string.IsNullOrWhiteSpace(Parameters.ModuleName) && string.IsNullOrWhiteSpace(Parameters.DeleteAttachmentSecurityId)) || this.VMService.ModuleService.GetSecurityKey(this.Parameters.ModuleName, this.Parameters.DeleteAttachmentSecurityId).Permission))
            {
                // In final-save mode ExecuteDelete calls the row's Delete straight away, so the
                // label reads Delete. Otherwise the row is only dropped or flagged until the next
                // save, so it reads Remove.
                menuItems.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem() { Label = this.Parameters.IsFinalSave ? "Delete" : "Remove", Command = this.DeleteCommand, Icon = new ResourceIcon(this.Parameters.IsFinalSave ? "DeleteGeometry" : "RemoveGeometry") });
            }

            if ((this.Parameters == null || (string.IsNullOrWhiteSpace(Parameters.ModuleName) && string.IsNullOrWhiteSpace(Parameters.ViewAttachmentSecurityId)) || this.VMService.ModuleService.GetSecurityKey(this.Parameters.ModuleName, this.Parameters.ViewAttachmentSecurityId).Permission))
            {
                menuItems.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem() { Label = "View", Command = this.ViewFileCommand, Icon = new ResourceIcon("ViewGeometry") });
            }

            return menuItems;
        }

        public override async Task RefreshItems(CancellationToken token = default)
        {
            // The supporting settings load first, so Parameters already holds the categories, size
            // limit, extensions and file filter when the row view models are built from it below.
            await this.GetModuleDetailForAttachment();

            // Without a SourceId or at least one DocumentSourceIds entry, no request is made. The
            // count, event hookup and OnRefreshComplete below still run.
            if (this.Parameters != null && (!string.IsNullOrWhiteSpace(Parameters.SourceId) || (Parameters.DocumentSourceIds != null && Parameters.DocumentSourceIds.Any())))
            {
                this.AddIsBusy();
                List<DocumentDetail> documents = null;

                DocumentDetailRequest request = new DocumentDetailRequest
                {
                    SourceId = Parameters.SourceId,
                    SsmId = EnumsHelper.GetKeyValue(Parameters.DocumentSubModule),
                    DctId = Parameters.DctId,
                    IsVeselView = this.IsVesselView,
                    DctIds = Parameters.DctIds,
                    DocumentSourceIds = this.Parameters.DocumentSourceIds
                };

                try
                {
                    // A cancelled request is swallowed, which leaves documents null, so no rows
                    // are added.
                    documents = await this.VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (documents != null && documents.Any())
                {
                    // Rows whose category is listed in ExcludeDctId are dropped. For example, with
                    // ExcludeDctId ["A"] and documents in categories A, B and B, two rows are
                    // added.
                    if (this.Parameters.ExcludeDctId != null && this.Parameters.ExcludeDctId.Any())
                    {
                        // Each row gets the shared Parameters and this collection's ID, so
                        // whatever that row sends or opens is routed back to this instance.
                        this.AddRange(documents.Where(x => !this.Parameters.ExcludeDctId.Contains(x.DctId)).Select(x => new DocumentDetailViewModel(x, NavigationContext, Parameters, this.ID)).ToList());
                    }
                    else
                    {
                        this.AddRange(documents.Select(x => new DocumentDetailViewModel(x, NavigationContext, Parameters, this.ID)).ToList());
                    }

                    this.SelectedItem = this.Items.FirstOrDefault();
                }
            }

            // Rows flagged IsDeleted stay in Items until they are saved, but they are left out of
            // AttachmentCount.
            this.AttachmentCount = this.Items.Count(x => !x.IsDeleted);

            if (this.Items != null && this.Items.Any())
            {
                // The handlers are attached over a ToList snapshot of every item, including rows
                // that were already in the collection before this refresh.
                this.Items.ToList().ForEach(x =>
                {
                    x.PropertyChanged += Entity_PropertyChanged;
                    x.AddValidationRules();
                    x.SetStartMarkDirty();
                    x.DeleteExecuted += Document_DeleteExecuted;
                });
            }

            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete();
            }
        }

        /// <summary>
        /// When a row reports that its delete has run, a global "RefreshList" broadcast goes out
        /// and this list reloads itself.
        /// </summary>
        void Document_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            Messenger.Default.Send<bool>(true, "RefreshList");
            this.Refresh();
        }

        /// <summary>
        /// A dirty collection first has one dirty mark removed. base.UpdateItem then runs only if
        /// IsDirty is false after that call.
        /// </summary>
        protected override void UpdateItem(DocumentDetailViewModel item)
        {
            if (this.IsDirty)
            {
                this.RemoveIsDirty();
            }

            if (!this.IsDirty)
            {
                base.UpdateItem(item);
            }
        }

        protected override void ExecuteDelete()
        {
            // Final-save mode: the row is flagged and its Delete is started without being awaited.
            // The method returns before UpdateCount and RaiseCommandChanges run.
            if (this.Parameters != null && Parameters.IsFinalSave)
            {
                this.SelectedItem.IsDeleted = true;
                var task = this.SelectedItem.Delete();
                return;
            }

            if (this.SelectedItem != null)
            {
                // A row without a DatId has never been saved, so it is cleaned up, taken out of
                // the list and the collection is marked dirty.
                if (string.IsNullOrWhiteSpace(this.SelectedItem.DatId))
                {
                    this.SelectedItem.CleanupAll();
                    this.Remove(this.SelectedItem);
                    this.AddIsDirty();
                }
                else
                {
                    // A saved row stays in Items with IsDeleted set. AttachmentCount and CanDelete
                    // skip it, and the save and cloud-delete steps read the flag. Clearing the
                    // selection makes the commands re-evaluate with no row selected.
                    this.SelectedItem.IsDeleted = true;
                    this.SelectedItem = null;
                }
            }

            this.UpdateCount();
            this.RaiseCommandChanges();
        }

        protected override bool CanDelete()
        {
            // A row already flagged as deleted cannot be deleted again, and the caller's delete
            // delegate can veto any row.
            return base.CanDelete() && !this.SelectedItem.IsDeleted && (_canDeleteFunc == null || _canDeleteFunc(this.SelectedItem));
        }

        /// <summary>
        /// The commands are created lazily, so only those already built are notified.
        /// OnDocumentCollectionChanged also fires here, which means it runs on every row property
        /// change through Entity_PropertyChanged.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_addAttachmentsCommand != null)
            {
                _addAttachmentsCommand.RaiseCanExecuteChanged();
            }

            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_viewFileCommand != null)
            {
                _viewFileCommand.RaiseCanExecuteChanged();
            }

            if (_addLinkCommand != null)
            {
                _addLinkCommand.RaiseCanExecuteChanged();
            }

            if (this.OnDocumentCollectionChanged != null)
            {
                this.OnDocumentCollectionChanged();
            }

            if (_viewDocumentRequestHistoryCommand != null)
            {
                _viewDocumentRequestHistoryCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        bool CanViewDocumentRequestHistory()
        {
            // A row without an EttId has no cloud file recorded, and UploadCloudDocuments uploads
            // exactly those rows, so there is no request history to show for them.
            return this.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SelectedItem.EttId);
        }

        void ViewDocumentRequestHistory()
        {
            this.VMService.ModuleNavigationService.Common.NavigateDocumentHistoryRequest(this.NavigationContext, this.SelectedItem.EttId);
        }

        /// <summary>
        /// The transfer status is queried only in vessel view with a VesselId. Every other call,
        /// and a cancelled query, resets TransferToOfficeStatus to null.
        /// </summary>
        private async Task GetVesselAttachmentProfile()
        {
            if (this.Parameters != null)
            {
                int? status = null;

                if (this.Parameters.IsVesselView && !string.IsNullOrWhiteSpace(this.Parameters.VesselId))
                {
                    this.AddIsBusy();

                    try
                    {
                        status = await this.VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(CancellationToken.None);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                }

                this.Parameters.TransferToOfficeStatus = status;
            }
        }

        private async Task GetMaxAttachmentSize()
        {
            // Stays null if the request is cancelled. The result is written to Parameters even
            // when it is null, replacing any earlier limit.
            int? maxAttachmentSize = null;

            MaxAttachmentSizeRequest request = new MaxAttachmentSizeRequest() { VesselId = this.Parameters.VesselId, ExtId = this.Parameters.EtxId };

            this.AddIsBusy();
            try
            {
                if (Parameters != null)
                {
                    maxAttachmentSize = await this.VMService.DataService.SSMarineDocumentAPI.GetMaxAttachmentSizeByVesselProfile(request, CancellationToken.None);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (Parameters != null)
            {
                this.Parameters.MaxAttachmentSizeInKb = maxAttachmentSize;
            }
        }

        /// <summary>
        /// Allowed extensions are fetched for the current EtxId only while the
        /// _cloudEntityExtensionDetails cache is null or empty. Once the cache is filled, later
        /// calls rebuild the filter from it without a request.
        /// </summary>
        private async Task GetAllowedFileExtensions()
        {
            try
            {
                if (Parameters != null && !string.IsNullOrWhiteSpace(this.Parameters.EtxId))
                {
                    if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                    {
                        _cloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(this.Parameters.EtxId, null);
                    }
                }
            }
            catch (OperationCanceledException) { }

            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                string fileFilters = null;
                List<string> allFileFilters = new List<string>();

                foreach (var item in _cloudEntityExtensionDetails)
                {
                    allFileFilters.Add("*" + item.DetExtension);
                    // This builds a file dialog filter of name|pattern pairs. For example, PDF
                    // with .pdf and Word with .docx give "PDF|*.pdf|Word|*.docx|". The trim
                    // removes the trailing pipe, and then "|All Files|*.pdf;*.docx" is appended.
                    fileFilters += item.DetName + "|*" + item.DetExtension + "|";
                }

                fileFilters = fileFilters.Trim('|');

                if ((allFileFilters != null && allFileFilters.Any()))
                {
                    fileFilters = fileFilters + "|All Files|" + string.Join(";", allFileFilters);
                }

                if (this.Parameters != null)
                {
                    // The existing list object in Parameters is cleared and refilled rather than
                    // replaced, so anything holding that same list sees the new entries.
                    if (this.Parameters.CloudEntityExtensionDetails == null)
                    {
                        this.Parameters.CloudEntityExtensionDetails = new List<CloudEntityExtensionDetail>();
                    }
                    else
                    {
                        this.Parameters.CloudEntityExtensionDetails.Clear();
                    }

                    this.Parameters.CloudEntityExtensionDetails.AddRange(_cloudEntityExtensionDetails);
                    this.Parameters.FileFilter = fileFilters;
                }

            }
        }

        private async Task GetAttachmentCategoryTypes()
        {
            // Categories are loaded only once. Any result, including an empty list when the call
            // is cancelled or returns nothing, makes later calls skip the request.
            if (this.Parameters != null && DocumentCategoryTypes == null)
            {
                List<SubModuleCategory> categories = null;
                this.AddIsBusy();
                try
                {
                    SubModuleCategoryRequest request = new SubModuleCategoryRequest { SubModuleId = EnumsHelper.GetKeyValue(Parameters.DocumentSubModule) };
                    categories = await this.VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, CancellationToken.None);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (categories != null && categories.Any())
                {
                    if (this.Parameters != null && this.Parameters.ExcludeDctId != null && this.Parameters.ExcludeDctId.Any())
                    {
                        this.DocumentCategoryTypes = categories.Where(x => !this.Parameters.ExcludeDctId.Contains(x.DctId)).ToList();
                    }
                    else
                    {
                        this.DocumentCategoryTypes = categories.ToList();
                    }
                }
                else
                {
                    this.DocumentCategoryTypes = new List<SubModuleCategory>();
                }
            }

            // The category choice is shown only when there are at least two categories. With one
            // category, or none, it stays hidden.
            this.IsCategoryVisible = this.DocumentCategoryTypes != null && this.DocumentCategoryTypes.Count > 1;
        }

        private void RefreshDetails(EntityChangedMessage<DocumentDetailViewModel> selectedItem)
        {
            // Invoked by a "RefreshAttachments"+ID message. It broadcasts "RefreshList" and
            // reloads this list.
            Messenger.Default.Send<bool>(true, "RefreshList");
            this.Refresh();
        }

        bool CanEditAttachments()
        {
            // Unlike the context menu's Edit entry, this check does not require final-save mode.
            // It needs a selected row, the edit permission rule and the caller's edit delegate.
            return this.SelectedItem != null && (this.Parameters == null || ((string.IsNullOrWhiteSpace(Parameters.ModuleName) && string.IsNullOrWhiteSpace(Parameters.EditAttachmentSecurityId)) || this.VMService.ModuleService.GetSecurityKey(this.Parameters.ModuleName, this.Parameters.EditAttachmentSecurityId).Permission)) && (_canEditFunc == null || _canEditFunc(this.SelectedItem));
        }

        void EditAttachments()
        {
            if (this.Parameters != null && this.SelectedItem != null)
            {


                // Link rows reopen the link editor and all other rows reopen the attachment
                // editor. Both are passed the row's DatId so the existing record is the one
                // edited.
                if (this.SelectedItem.DocumentType != null && this.SelectedItem.DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.Link)))
                {
                    this.VMService.ModuleNavigationService.Common.NavigateAddLink(this.NavigationContext, Parameters, this.ID, SelectedItem.DatId, null, null);
                    return;
                }

            

                this.VMService.ModuleNavigationService.Common.NavigateAddAttachments(this.NavigationContext, this.Parameters, null, this.ID, this.SelectedItem.DatId);
            }



        }

        public async Task<bool> UploadAttachments(string vesselId, string sourceId, DocumentCategory category, List<DocumentDetailViewModel> interLinkDocument = null)
        {

            // A row is pending if it has no DatId, meaning it has never been saved, or if it is
            // dirty. With no pending row in Items the method returns false without calling the
            // API.
            if (Items != null && Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
            {
                List<DocumentDetail> documents;

                // When interLinkDocument is given, its pending rows are stamped and saved instead
                // of Items, even though the check above looks at Items.
                if (interLinkDocument != null && interLinkDocument.Any())
                {
                    interLinkDocument.ToList().Where(y => string.IsNullOrWhiteSpace(y.DatId) || y.IsDirty).ToList().ForEach(x =>
                    {
                        // Pending rows get the vessel and source of the record being saved before
                        // they are sent.
                        x.VesId = vesselId;
                        x.SourceId = sourceId;

                    });
                        documents = interLinkDocument.Where(y => string.IsNullOrWhiteSpace(y.DatId) || y.IsDirty).Select(y => y.Entity).ToList();
                }
                else
                {

                    this.Items.ToList().Where(y => string.IsNullOrWhiteSpace(y.DatId) || y.IsDirty).ToList().ForEach(x =>
                    {
                        x.VesId = vesselId;
                        x.SourceId = sourceId;

                    });
                    documents = this.Items.Where(y => string.IsNullOrWhiteSpace(y.DatId) || y.IsDirty).Select(y => y.Entity).ToList();
                }
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<DocumentDetail>> response = null;

                try
                {
                    // refetchAfterSave asks for the saved records back. response.Result drives the
                    // success messages and supplies the entries passed to the cloud upload. The
                    // audit-log flag is false when there are no Parameters.
                    var request = new SaveDocumentRequest()
                    {
                        saveObject = documents,
                        isAuditLog = Parameters != null ? Parameters.IsAuditLog : false,
                        refetchAfterSave = true
                    };

                    response = await this.VMService.DataService.SSMarineDocumentAPI.SaveDocumentDetails(request, token);

                }
                catch (OperationCanceledException) { }

                // A cancelled save or a null result returns false.
                if (response != null && response.Result != null)
                {
                    string msgSavePrefix = null;
                    string msgDeletePrefix = null;

                    if (response.Result.Any())
                    {
                        // Separate prefixes are built for saved and deleted entries, so each
                        // message names only its own kind.
                        msgSavePrefix = this.GetMessagePrefixFromResponse(response.Result.Where(entity => !entity.IsDeleted).ToList());
                        msgDeletePrefix = this.GetMessagePrefixFromResponse(response.Result.Where(entity => entity.IsDeleted).ToList());
                    }

                    // If any result is a file rather than a link, the non-link entries go to
                    // UploadCloudDocuments, which shows the messages itself. For example, 2 files
                    // and 1 link saved give the prefix "Documents & Link", and only the 2 files
                    // are passed on.
                    if (response.Result.Any(x => x.DocumentType != Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.Link))))
                    {
                        return await UploadCloudDocuments(response.Result.Where(x => x.DocumentType != Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.Link))).ToList(), msgSavePrefix, msgDeletePrefix, category);
                    }
                    else if (response.Result.Any())
                    {
                        // Link-only results are finished here, with no cloud step, and the result
                        // is true because the list is not empty.
                        if (response.Result.Any(x => x.IsDeleted))
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} deleted successfully.", msgDeletePrefix));
                        }

                        if (response.Result.Any(x => !x.IsDeleted))
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully.", msgSavePrefix));
                        }

                        return response.Result.Any();
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Method to form the prefix for the message to be shown to the user.
        /// </summary>
        /// <param name="response">Response collection.</param>
        /// <returns>Message prefix as string.</returns>
        private string GetMessagePrefixFromResponse(List<DocumentDetail> response)
        {
            // Examples: 1 file gives "Document". 2 files and 1 link give "Documents & Link". 3
            // links give "Links". An empty or null list gives an empty string.
            StringBuilder stringBuilder = new StringBuilder();
            if (response != null)
            {
                // The link type code is read through EnumsHelper and converted to an int, then
                // compared with each entry's DocumentType.
                bool isDocumentTypeLink = response.Any(entity => entity.DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.Link)));
                int linkCount = response.Where(entity => entity.DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.Link))).Count();

                bool isDocumentTypeNotLink = response.Any(entity => entity.DocumentType != Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.Link)));
                int documentCount = response.Where(entity => entity.DocumentType != Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.Link))).Count();

                if (isDocumentTypeNotLink)
                {
                    stringBuilder.Append("Document" + (documentCount > 1 ? "s" : null));
                }

                if (isDocumentTypeLink)
                {
                    stringBuilder.Append((isDocumentTypeNotLink ? " & " : null) + "Link" + (linkCount > 1 ? "s" : null));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Uploads files for newly saved items and deletes cloud files for deleted items. The
        /// return value is true only when every item processed succeeded.
        /// </summary>
        private async Task<bool> UploadCloudDocuments(List<DocumentDetail> documents, string msgSavePrefix, string msgDeletePrefix, DocumentCategory category)
        {
            bool isSuccess = true;
            try
            {
                // The extensions are loaded only when the cache is null. An empty list is kept as
                // it is, in which case every file upload below fails.
                if (this._cloudEntityExtensionDetails == null)
                {
                    await GetAllowedFileExtensions();
                }

                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                foreach (var item in documents)
                {
                    // A file is uploaded when it has no cloud id yet, has a local path and is not
                    // deleted.
                    if (string.IsNullOrWhiteSpace(item.EttId) && !string.IsNullOrWhiteSpace(item.FilePath) && !item.IsDeleted)
                    {
                        CloudEntityExtensionDetail extDetail = null;

                        // The comparison ignores case. FileInfo.Extension includes the dot, so
                        // DetExtension must hold the dotted form. For example, "report.PDF" gives
                        // ".pdf", which matches ".pdf".
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(item.FilePath).Extension.ToLower()))
                        {
                            extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(item.FilePath).Extension.ToLower());
                        }

                        if (extDetail != null)
                        {
                            string fileName = Path.GetFileName(item.FilePath);
                            // The cloud request carries the row's vessel, the current EtxId and
                            // the bare file name. The row's DatId from the save links the upload
                            // to its record.
                            var cloudFileRequest = new CloudFileRequestNew() { VesselId = item.VesId, EtxId = this.Parameters.EtxId, FriendlyFileName = fileName };

                            var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                                cloudFileRequest, item.DatId, item.FilePath, item.Title, item.RequiredToSync, extDetail, token);

                            // &= keeps any failure: once false, isSuccess stays false, but the
                            // remaining rows are still processed.
                            isSuccess &= response != null && response.OperationSuccess;
                        }
                        else
                        {
                            // A file whose extension is not allowed gets one error alert, and the
                            // overall result becomes false.
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, "Attachment not uploaded.");
                            isSuccess = false;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(item.EttId) && item.IsDeleted && !string.IsNullOrWhiteSpace(item.CloudFileName))
                    {
                        // A cloud delete runs only for deleted rows that have both an EttId and a
                        // CloudFileName.
                        isSuccess &= await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(item.EttId, token);
                    }
                }

                // Success messages appear only when every operation succeeded and the caller
                // has not turned messages off.
                if (isSuccess && (Parameters == null || Parameters.ShowSuccessMessage))
                {
                    if (documents.Any(x => x.IsDeleted))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} deleted successfully.", msgDeletePrefix));
                    }

                    if (documents.Any(x => !x.IsDeleted))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully.", msgSavePrefix));
                    }
                }
            }
            catch (OperationCanceledException) { isSuccess = false; }

            // Cancellation sets the result to false and skips the success messages.
            return isSuccess;
        }

        private void AddDocument(EntityChangedMessage<DocumentDetailViewModel> selectedDocument)
        {
            // Invoked by an "AddDocument"+ID message from the add screen. The new row is hooked
            // for property changes, appended and counted before OnDocumentAdded fires.
            selectedDocument.Entity.PropertyChanged += Entity_PropertyChanged;
            this.Add(selectedDocument.Entity);
            this.UpdateCount();
            this.RaiseCommandChanges();

            if (this.OnDocumentAdded != null)
            {
                this.OnDocumentAdded();
            }
        }

        void Entity_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // A change to IsSelected does not fire OnPropertyValuesChanged, so selecting a row is
            // not treated as an edit. The commands are still re-evaluated, because their
            // CanExecute checks depend on SelectedItem.
            if (this.OnPropertyValuesChanged != null && eventArgs.PropertyName != "IsSelected")
            {
                this.OnPropertyValuesChanged();
            }

            RaiseCommandChanges();
        }

        void UpdateCount()
        {
            if (Items != null && Items.Any())
            {
                // Counts only rows not flagged IsDeleted. For example, 3 rows with 1 flagged give
                // 2. An empty or null Items gives 0.
                this.AttachmentCount = Items.Count(x => !x.IsDeleted);
            }
            else
            {
                this.AttachmentCount = 0;
            }
        }

        bool CanViewAttachments()
        {
            // Needs a selected row that reports a viewable file, and the caller's view delegate
            // must agree.
            return this.SelectedItem != null && this.SelectedItem.CanViewFile() && (_canViewFunc == null || _canViewFunc(this.SelectedItem));
        }

        void ViewFile()
        {
            if (this.CanViewAttachments())
            {
                // The download is started without waiting, so the command returns at once while
                // the busy indicator shows.
                var task = DownloadFile();
            }
        }

        private async Task DownloadFile()
        {
            this.AddIsBusy();
            await this.SelectedItem.ViewDocument();
            this.RemoveIsBusy();
        }

        bool CanAddAttachments()
        {
            // Adding is allowed with no Parameters, or when ModuleName and AddAttachmentSecurityId
            // are both blank, or when a non-blank security id is granted. If ModuleName is set but
            // the id is blank, adding is denied. The caller's add delegate also receives
            // SelectedItem, which may be null.
            return
                (
                    this.Parameters == null
                    || 
                    (
                        (
                            string.IsNullOrWhiteSpace(Parameters.ModuleName) && string.IsNullOrWhiteSpace(Parameters.AddAttachmentSecurityId)
                        )
                        ||
                        (
                            !string.IsNullOrWhiteSpace(Parameters.AddAttachmentSecurityId) && this.VMService.ModuleService.GetSecurityKey(this.Parameters.ModuleName, this.Parameters.AddAttachmentSecurityId).Permission
                        )
                    )
                )

                &&

                (_canAddFunc == null || _canAddFunc(this.SelectedItem));
        }

        void AddAttachments()
        {
            var filter = this.Parameters != null ? Parameters.FileFilter : null;
            // The dialog uses the filter built by GetAllowedFileExtensions. A cancelled dialog, or
            // one returning no files, changes nothing.
            this.VMService.DialogService.OpenFileDialog(DocumentDetailViewModel.GetDialogParameters(filter),
                (isSuccess, result) =>
                {
                    if (isSuccess == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddAttachments(result.FileNames);
                    }
                });

            this.RaiseCommandChanges();
        }

        #region IDropTarget
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Only file drag data counts, and anything else is ignored. Files are checked against
            // the filter and the global default size limit, not against
            // Parameters.MaxAttachmentSizeInKb.
            List<FileDragData> files = data.OfType<FileDragData>().ToList();
            var hasAny = files.Any();

            var filter = this.Parameters != null ? Parameters.FileFilter : null;

            if (hasAny)
            {
                var DefaultAttachmentMaxSizeInKb = this.VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                hasAny = DocumentDetailViewModel.CanUploadFiles(files.Select(x => x.FileName).ToArray(), filter, DefaultAttachmentMaxSizeInKb);
            }

            return hasAny;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            List<FileDragData> files = data.OfType<FileDragData>().ToList();
            // Dropped files take the same path as files picked in the dialog.
            AddAttachments(files.Select(x => x.FileName));
        }
        #endregion IDropTarget

        private void AddAttachments(IEnumerable<string> files)
        {
            // Started but not awaited, so the command or drop returns at once.
            var task = AddAttachmentsAsync(files);
        }

        private async Task AddAttachmentsAsync(IEnumerable<string> files)
        {
            if (this.Parameters != null)
            {
                // The add screen receives the current number of non-deleted rows.
                this.Parameters.UploadedFileCount = this.AttachmentCount;

                // The shared parameters get the allowed extensions before navigation, loading them
                // first if the cache is empty, so the add screen can validate the files.
                if (Parameters.CloudEntityExtensionDetails == null || !Parameters.CloudEntityExtensionDetails.Any())
                {
                    if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any()) { await GetAllowedFileExtensions(); }

                    if (Parameters.CloudEntityExtensionDetails == null)
                    {
                        Parameters.CloudEntityExtensionDetails = new List<CloudEntityExtensionDetail>();
                    }
                    else
                    {
                        Parameters.CloudEntityExtensionDetails.Clear();
                    }

                    if ((_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any()))
                    {
                        this.Parameters.CloudEntityExtensionDetails.AddRange(this._cloudEntityExtensionDetails);
                    }
                }

                // A null DatId tells the attachment editor this is a new add, with the chosen or
                // dropped files preloaded.
                this.VMService.ModuleNavigationService.Common.NavigateAddAttachments(this.NavigationContext, this.Parameters, files, this.ID, null);
            }
        }

        bool CanAddLink()
        {
            // Uses the same permission rule and add delegate as CanAddAttachments.
            return (Parameters == null || (string.IsNullOrWhiteSpace(Parameters.ModuleName) && string.IsNullOrWhiteSpace(Parameters.AddAttachmentSecurityId)) || (!string.IsNullOrWhiteSpace(Parameters.AddAttachmentSecurityId) && this.VMService.ModuleService.GetSecurityKey(this.Parameters.ModuleName, this.Parameters.AddAttachmentSecurityId).Permission))
                 && (_canAddFunc == null || _canAddFunc(this.SelectedItem));
        }

        void AddLink()
        {
            this.VMService.ModuleNavigationService.Common.NavigateAddLink(this.NavigationContext, Parameters, this.ID, null, null, null);
        }

        public async Task GetModuleDetailForAttachment()
        {
            this.AddIsBusy();

            try
            {
                // The four loads run concurrently and each keeps its own busy mark, while the
                // outer mark holds the indicator until all have finished. Task.WhenAll waits for
                // all four before any exception other than a swallowed cancellation is passed on.
                await Task.WhenAll(this.GetAttachmentCategoryTypes(), this.GetVesselAttachmentProfile(), this.GetMaxAttachmentSize(), this.GetAllowedFileExtensions());
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            // Each row is unhooked from both handlers before it is cleaned up, so a released row
            // no longer calls back into this collection.
            if (Items != null && Items.Any())
            {
                this.Items.ToList().ForEach(x =>
                {
                    x.DeleteExecuted -= Document_DeleteExecuted;
                    x.PropertyChanged -= Entity_PropertyChanged;
                    x.Cleanup();
                    x.CleanupAll();
                });
            }

            Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + this.ID, RefreshDetails);
            Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this, "AddDocument" + this.ID, AddDocument);

            if (_documentCategoryTypes != null)
            {
                _documentCategoryTypes.Clear();
                _documentCategoryTypes = null;
            }

            _addAttachmentsCommand = null;
            _viewFileCommand = null;
            _editCommand = null;
            _addLinkCommand = null;
            _viewDocumentRequestHistoryCommand = null;

            // The parameters are cleaned up and dropped, so Parameters is null from here on.
            if (_parameters != null)
            {
                _parameters.Cleanup();
                _parameters = null;
            }

            if (this.OnDocumentCollectionChanged != null)
            {
                this.OnDocumentCollectionChanged = null;
            }

            if (this.OnDocumentAdded != null)
            {
                this.OnDocumentAdded = null;
            }

            _canAddFunc = null;
            _canEditFunc = null;
            _canDeleteFunc = null;
            _canViewFunc = null;

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }


        #endregion Methods

        #region Fields

        /// <summary>
        /// Copied from AttachmentParameters only in the constructor. A null delegate adds no
        /// restriction, and each delegate receives the selected row.
        /// </summary>
        Func<object, bool> _canAddFunc;
        Func<object, bool> _canEditFunc;
        Func<object, bool> _canDeleteFunc;
        Func<object, bool> _canViewFunc;
        /// <summary>
        /// Callbacks for the host. OnDocumentCollectionChanged runs on every RaiseCommandChanges,
        /// OnRefreshComplete runs after RefreshItems, and OnPropertyValuesChanged runs on row
        /// changes other than IsSelected.
        /// </summary>
        public Action OnDocumentCollectionChanged;
        public Action OnRefreshComplete;
        public Action OnPropertyValuesChanged;
        public Action OnManageActionChanged;

        List<SubModuleCategory> _documentCategoryTypes;
        bool _showApplicableToOffice;
        AttachmentParameters _parameters;
        int _attachmentCount;
        bool _isCategoryVisible;
        /// <summary>
        /// Fired after a row arriving through the "AddDocument" message has been added and counted.
        /// </summary>
        public Action OnDocumentAdded;

        #endregion Fields
        #region Properties

        public RelayCommand AddAttachmentsCommand
        {
            get
            {
                // Commands are created on first access. Cleanup nulls the fields, so a later
                // access builds new commands.
                return _addAttachmentsCommand ?? (_addAttachmentsCommand = new RelayCommand(this.AddAttachments, this.CanAddAttachments));
            }
        }

        public RelayCommand AddLinkCommand
        {
            get
            {
                return _addLinkCommand ?? (_addLinkCommand = new RelayCommand(this.AddLink, this.CanAddLink));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(this.EditAttachments, this.CanEditAttachments));
            }
        }

        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(this.ViewFile, this.CanViewAttachments));
            }
        }

        public RelayCommand ViewDocumentRequestHistoryCommand
        {
            get
            {
                return _viewDocumentRequestHistoryCommand ?? (_viewDocumentRequestHistoryCommand = new RelayCommand(this.ViewDocumentRequestHistory, this.CanViewDocumentRequestHistory));
            }
        }

        /// <summary>
        /// Extension cache shared by GetAllowedFileExtensions, AddAttachmentsAsync and
        /// UploadCloudDocuments. Setting CloudEntityExtensionDetails replaces it, and an empty list
        /// makes the next GetAllowedFileExtensions fetch again.
        /// </summary>
        List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        RelayCommand _addAttachmentsCommand;
        RelayCommand _addLinkCommand;
        RelayCommand _editCommand;
        RelayCommand _viewFileCommand;
        RelayCommand _viewDocumentRequestHistoryCommand;

        #endregion Properties
        /// <summary>
        /// Replacing the parameters does not re-read the permission delegates or
        /// ShowApplicableToOffice, which were copied only in the constructor.
        /// </summary>
        public AttachmentParameters Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
                RaisePropertyChanged(() => Parameters);
            }
        }

        public List<SubModuleCategory> DocumentCategoryTypes
        {
            get { return _documentCategoryTypes; }
            set
            {
                _documentCategoryTypes = value;
                RaisePropertyChanged(() => DocumentCategoryTypes);
            }
        }

        public bool ShowApplicableToOffice
        {
            get { return _showApplicableToOffice; }
            set
            {
                _showApplicableToOffice = value;
                RaisePropertyChanged(() => ShowApplicableToOffice);
            }
        }

        /// <summary>
        /// Number of rows not flagged IsDeleted, kept up to date by UpdateCount and RefreshItems.
        /// </summary>
        public int AttachmentCount
        {
            get { return _attachmentCount; }
            set
            {
                _attachmentCount = value;
                RaisePropertyChanged(() => AttachmentCount);
            }
        }

        /// <summary>
        /// True only when more than one category is available.
        /// </summary>
        public bool IsCategoryVisible
        {
            get { return _isCategoryVisible; }
            set
            {
                _isCategoryVisible = value;
                RaisePropertyChanged(() => IsCategoryVisible);
            }
        }

        /// <summary>
        /// An edited document comes back as a new view model; it takes the place of the row
        /// with the same DatId.
        /// </summary>
        private void UpdateDocument(EntityChangedMessage<DocumentDetailViewModel> editedDocument)
        {
            // Matching is by DatId. When no row matches, the message changes no rows and only
            // refreshes the count and commands.
            var existing = this.Items.FirstOrDefault(x => x.DatId == editedDocument.Entity.DatId);
            if (existing != null)
            {
                existing.PropertyChanged -= Entity_PropertyChanged;
                editedDocument.Entity.PropertyChanged += Entity_PropertyChanged;
                // The edited view model takes the old row's index, so the row keeps its position
                // in the list.
                this[this.IndexOf(existing)] = editedDocument.Entity;
            }

            this.UpdateCount();
            this.RaiseCommandChanges();
        }

        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set
            {
                _cloudEntityExtensionDetails = value;
                RaisePropertyChanged(() => CloudEntityExtensionDetails);
            }
        }
    }
}
