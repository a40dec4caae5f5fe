/*
 * Wraps one technical document record of an order for editing, viewing, saving and deleting. Each
 * property reads and writes through the wrapped Entity and marks the wrapper dirty only on a real
 * change. A document built from a file path takes its title from the file name and starts loading
 * a thumbnail at once. Saving stores the record first; when the id is still empty after that call,
 * it then uploads the file to the cloud and tracks the outcome in UploadState and a temporary
 * ProgressIndicator. Deleting removes the record and then its cloud copy, and viewing downloads
 * the cloud copy by EttId and opens it. A static list of allowed extensions is shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityTechnicalDocumentViewModel : BaseEntityWrapper<EntityTechnicalDocument>, IDocumentUpload
    {
        #region Members

        private BaseImageViewModel _thumbnail = null;
        private ProgressIndicator _progress = null;
        private UploadStates _uploadState;
        /// <summary>
        /// Set only by the constructor that takes a file path, to the name without folder or
        /// extension.
        /// </summary>
        private readonly string _shortFilename;
        /// <summary>
        /// Static, so one list serves every instance. GetDialogParameters or ExecuteSave fills it,
        /// and Cleanup on any instance clears it for all of them.
        /// </summary>
        private static List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        #endregion

        #region Properties

        /// <summary>
        /// Every setter in this region follows one pattern. With no Entity the value is dropped
        /// silently. Otherwise the entity is written and the wrapper marked dirty only when the
        /// value differs, but PropertyChanged is raised even for an unchanged value.
        /// </summary>
        public string TechnicalDocumentId
        {
            get { return Entity?.TechnicalDocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalDocumentId, value))
                    {
                        Entity.TechnicalDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalDocumentId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string EpoOrderNo
        {
            get { return Entity?.EpoOrderNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpoOrderNo, value))
                    {
                        Entity.EpoOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpoOrderNo);
                }
            }
        }
        public string Title
        {
            get { return Entity?.Title; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string CategoryId
        {
            get { return Entity?.CategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        public string CategoryName
        {
            get { return Entity?.CategoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get { return Entity?.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
     
        public string EttId
        {
            get { return Entity?.EttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }
        public CloudUploadStatus? CloudStatus
        {
            get { return Entity?.CloudStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloudStatus, value))
                    {
                        Entity.CloudStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudStatus);
                }
            }
        }
        public string FileName
        {
            get { return Entity?.FileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        /// <summary>
        /// A null CloudStatus compares unequal to DocumentInCloud, so it reads false.
        /// </summary>
        public bool IsDocumentInCloud => Entity.CloudStatus == CloudUploadStatus.DocumentInCloud;
        #endregion


        #region Constructors
        /// <summary>
        /// Wraps an existing record. Each constructor registers Title and CategoryId as required
        /// fields.
        /// </summary>
        public EntityTechnicalDocumentViewModel(EntityTechnicalDocument entity, INavigationContext navigationContext, bool isStartMarkingDirty)
            : base(entity, navigationContext, false, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        /// <summary>
        /// A new document, not saved yet.
        /// </summary>
        public EntityTechnicalDocumentViewModel(INavigationContext navigationContext, bool isStartMarkingDirty)
            : base(new EntityTechnicalDocument(), navigationContext, true, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Chains to the new-document constructor, so the properties below are written onto a fresh
        /// EntityTechnicalDocument.
        /// </summary>
        public EntityTechnicalDocumentViewModel(string coyId, string orderNumber, INavigationContext navigationContext, string fileName) :
            this(navigationContext, false)
        {
            this.CoyId = coyId;
            this.EpoOrderNo = orderNumber;
            this.FileName = fileName;
            // For "C:\docs\Pump Spec.pdf" this gives "Pump Spec", which becomes the default Title.
            this._shortFilename = Path.GetFileNameWithoutExtension(fileName);
            Title = _shortFilename;
            Description = "";
            CreatedOn = DateTime.Now;
            // FileName is already set here, so the thumbnail task started by LoadThumbnail reads
            // the chosen file.
            _thumbnail = new BaseImageViewModel(base.NavigationContext, LoadThumbnail());
        }

        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
        }

        private RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            get
            {
                // Created on first use and cached until Cleanup drops it.
                return _viewFileCommand ??
                       (_viewFileCommand = new RelayCommand(ViewFileDownload, CanViewFile));
            }
        }

        /// <summary>
        /// Only a document saved to the cloud (with an EttId) can be downloaded and viewed.
        /// </summary>
        private bool CanViewFile()
        {
            return !string.IsNullOrWhiteSpace(EttId);
        }

        private void ViewFileDownload()
        {
            // Starts ViewFile without awaiting it, so the command returns at once.
            var task = ViewFile();
        }

        public async Task ViewFile()
        {
            var token = CreateCurrentCancelationToken();
            string documentPath = null;
            // The busy counter is raised here and lowered in the finally block, so it stays
            // balanced even when the download throws.
            AddIsBusy();      
            // A cancelled download leaves documentPath null, so nothing is opened. Any other
            // exception passes out after the finally block has cleared the busy state.
            try
            {
                // Downloads by this document's EttId together with a fixed EtxId string and
                // returns a local path.
                documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                {
                    EttId = EttId,
                    EtxId = "GLAS00000148",
                }, null, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                // A path that is returned but has no file behind it produces an information alert
                // instead of a launch attempt.
                if (File.Exists(documentPath))
                {
                    // Starts a process on the downloaded file path. ErrorDialog asks for an error
                    // dialog if it can't be started.
                    var pr = new Process();
                    pr.StartInfo.FileName = documentPath;
                    pr.StartInfo.ErrorDialog = true;
                    pr.Start();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document does not exist.");
                }
               
            }
        }

        private void CreateProgess()
        {
            // Only one indicator exists at a time, and it is subscribed once, so repeated calls
            // don't stack handlers.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the indicator, so a later completion can't call
                // back into this instance.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        public static FileDialogParameters GetDialogParameters(string fileFilters, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails)
        {
            // The first non-null list passed in is kept. Later calls don't replace it until
            // Cleanup sets it back to null.
            if (_cloudEntityExtensionDetails == null)
            {
                _cloudEntityExtensionDetails = cloudEntityExtensionDetails;
            }
            var dialogParams = new FileDialogParameters(true)
            {
                Filter = string.IsNullOrWhiteSpace(fileFilters) ? string.Empty : fileFilters,
                Title = "Open",
                Multiselect = true
            };
            // The filter string holds description/pattern pairs. For "PDF|*.pdf|All|*.*" it splits
            // into 4 parts, giving FilterIndex 2. An empty filter splits into 1 part and gives 0.
            dialogParams.FilterIndex = dialogParams.Filter.Split('|').Length / 2;
            return dialogParams;
        }
        #endregion

        #region methods

        public void AddValidationRules()
        {
            // Each rule returns an error message when the field is blank or whitespace, and null
            // when it is valid.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => Title), () => string.IsNullOrWhiteSpace(Title) ? "Title is mandatory." : null);
            ValidationRules.Add(ObservableObject.GetPropertyName(() => CategoryId), () => string.IsNullOrWhiteSpace(CategoryId) ? "Type is mandatory." : null);
        }

        private async Task<object> LoadThumbnail()
        {
            // Yields null without calling the thumbnail service when no file name is set.
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }
            return null;
        }
        #endregion

        #region interface implements

        protected override async Task<UpdateResponse<EntityTechnicalDocument>> ExecuteDelete(EntityTechnicalDocument entity, CancellationToken cancelToken)
        {

            var cloudRequest = new CloudDocumentSearchRequest
            {
                MatchedIdentifiers = new List<string> { entity.TechnicalDocumentId },
                DocumentCategories = new List<DocumentCategory> { DocumentCategory.TechnicalDocument }
            };

            bool result;
            // The record is deleted first. The cloud copy is touched only if this succeeds.
            result = await VMService.DataService.PurchasingDataserviceAPI.DeleteEntityTechnicalDocument(entity.TechnicalDocumentId, cancelToken);
            if (!result)
            {
                VMService.DialogService.Alert("Could not delete document.");
            }
            else
            {
                // A record with no EttId has nothing in the cloud to remove. The cloud call's
                // outcome is not checked.
                if (entity != null && !String.IsNullOrEmpty(entity.EttId))
                {
                    // Delete document from cloud api
                    await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(entity.EttId, cancelToken);
                }
            }
            // OperationSuccess reflects only the record deletion, not the cloud deletion.
            return new UpdateResponse<EntityTechnicalDocument> { OperationSuccess = result, Result = entity };
        }
        #endregion

        #region IDocumentUploadViewModel
        public ProgressIndicator Progress
        {
            get => _progress;
            set
            {
                // An identical value returns early, so bindings see no redundant notification.
                if (Equals(_progress, value))
                {
                    return;
                }
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public UploadStates UploadState
        {
            get => _uploadState;
            set
            {
                // An unchanged state raises no notification.
                if (_uploadState == value)
                {
                    return;
                }
                _uploadState = value;
                RaisePropertyChanged(() => UploadState);
            }
        }

        #endregion
        protected override async Task<UpdateResponse<EntityTechnicalDocument>> ExecuteSave(EntityTechnicalDocument entity, CancellationToken cancellationToken)
        {
            // RefetchAfterSave is set, and the upload below reads the new TechnicalDocumentId from
            // the response's Result.
            var request = new SaveEntityTechnicalDocumentRequest
            {
                Item = entity,
                RefetchAfterSave = true
            };
                    
            var savedTechnicalDocument = await VMService.DataService.PurchasingDataserviceAPI.SaveEntityTechnicalDocument(request, cancellationToken);
            // An empty id on the passed entity marks a new document that still needs its file
            // uploaded. An existing one goes straight to the success state.
            if (string.IsNullOrWhiteSpace(entity.TechnicalDocumentId))
            {               
                if (File.Exists(FileName))
                {    
                    CreateProgess();
                    // The extension list is fetched only when neither the dialog path nor an
                    // earlier save has filled the shared list.
                    if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                    {
                        _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000148", null, cancellationToken);
                    }
                    CloudEntityExtensionDetail extDetail = null;
                    // FileInfo.Extension includes the dot, and both sides are lower-cased. So
                    // "Spec.PDF" matches an entry whose DetExtension is ".pdf", and with no match
                    // extDetail stays null.
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower());
                    }                   
                    // The upload is keyed by the id from the save response, or an empty string
                    // when that response or its Result is null. A null extDetail is passed through
                    // unchanged.
                    await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew { CoyId = CoyId }, savedTechnicalDocument != null && savedTechnicalDocument.Result != null ? savedTechnicalDocument.Result.TechnicalDocumentId : string.Empty, FileName, entity.Title, false, extDetail, cancellationToken);
                    // Success is judged by the record save's RecordsAffected, not by the upload
                    // call, which returns nothing checked here.
                    if (savedTechnicalDocument?.RecordsAffected > 0)
                    {
                        UploadState = UploadStates.CloudUploadSucess;
                    }
                    else
                    {
                        UploadState = UploadStates.CloudUploadFailed;
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Could not save document.");
                    }
                    // Drops the indicator after the upload, whether or not a completion event has
                    // already done so.
                    CleanupProgess();
                }
                else
                {
                    UploadState = UploadStates.CloudUploadFailed;
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Cannot add document. File does not exist.");
                }
            }
            else
            {
                UploadState = UploadStates.CloudUploadSucess;
            }
            // Dirty is cleared on every path, including a missing file or a failed save, and the
            // save response is returned as is.
            ClearIsDirty();
            return savedTechnicalDocument;
        }

        #region Validation

        public override bool Validate()
        {
            // With an entity the upload state resets to None before validation, and without one it
            // becomes CloudUploadReady. Validation then fails whenever Entity is null.
            UploadState = Entity != null ? UploadStates.None : UploadStates.CloudUploadReady;
            return base.Validate() && Entity != null;
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            CleanupProgess();
          
            if (_thumbnail != null)
            {
                _thumbnail.Cleanup();
                _thumbnail = null;
            }
            _viewFileCommand = null;

            // Clearing the static list empties it for every instance, so the next save on any
            // instance fetches it again.
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            base.Cleanup();
        }
        #endregion

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion releases the indicator and its handler through the same path as Cleanup.
            CleanupProgess();
        }
    }
}
