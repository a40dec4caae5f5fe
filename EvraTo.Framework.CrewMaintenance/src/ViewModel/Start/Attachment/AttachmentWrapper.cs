/*
 * Wraps a cloud document entry as an editable attachment row and saves it in one of three ways. It
 * can hand itself to a caller-supplied local save callback, upload a new file to the cloud
 * document service, or update the metadata of an existing cloud document. The constructor used
 * fixes the route: file-path constructors mark the row as Create, while the existing-entity
 * constructor and the scanned-details constructor with non-null details mark it as Update. The
 * inherited Save calls ExecuteSave, which dispatches on these fields. UploadAttachment manages the
 * busy count, the progress indicator and UploadState around the service call. IDocumentUpload is
 * implemented so an attachment list can drive saving.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Attachment
{
    public class AttachmentWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        /// <summary>
        /// Set by the constructors and read only by ExecuteSave to choose between uploading and
        /// updating metadata.
        /// </summary>
        private ChangeTypes _changeType;
        private CrewScannedDocDetailsViewModel _scannedDetails;
        /// <summary>
        /// When set, ExecuteSave passes the wrapper to this callback instead of calling the cloud
        /// service.
        /// </summary>
        private Action<object> _localSave;
        private CrewMaintenanceAttachmentParameter _attachmentParam;
        /// <summary>
        /// Assigned only by the local-save constructor; on rows built by the other constructors,
        /// ShortFileName is null.
        /// </summary>
        private readonly string _shortFilename;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private bool _isAttachmentEdited;
        


        public CrewMaintenanceAttachmentParameter AttachmentParam
        {
            get { return _attachmentParam;}
            set { Set(() => AttachmentParam, ref _attachmentParam, value); }
        }

        public string ShortFileName
        {
            get { return _shortFilename;}
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set( () => Progress, ref _progress, value); }
        }

        public UploadStates UploadState
        {
            get {return _uploadState;}
            set { Set(() => UploadState, ref _uploadState, value); } }

        public bool IsAttachmentEdited
        {
            get { return _isAttachmentEdited; }
            set { Set(() => IsAttachmentEdited, ref _isAttachmentEdited, value); }
        }
        /// <summary>
        /// Starts true; the scanned-details constructor clears it for training record certificate
        /// attachments.
        /// </summary>
        private bool _canEditRow = true;

        public bool CanEditRow
        {
            get { return _canEditRow; }
            set { Set(() => CanEditRow, ref _canEditRow, value); }
        }

        #region Constructors

        /// <summary>
        /// Wraps an already stored cloud document, so it starts Complete and a save goes through
        /// the metadata-update path.
        /// </summary>
        public AttachmentWrapper(INavigationContext navigationContext, CloudDocumentSearchResponseViewModel entity,
            CrewMaintenanceAttachmentParameter attachmentParam)
            : base(entity.Entity, navigationContext)
        {
            _uploadState = UploadStates.Complete;
            AttachmentParam = attachmentParam;
            _changeType = ChangeTypes.Update;
        }

        /// <summary>
        /// Creates a new row that is saved through localSave. The description strips one more
        /// extension from the short name: for example, "passport.scan.pdf" gives _shortFilename
        /// "passport.scan" and a description of "passport".
        /// </summary>
        public AttachmentWrapper(INavigationContext navigationContext, string fileName, CrewMaintenanceAttachmentParameter attachmentParam, Action<object> localSave)
            : base(navigationContext)
        {
          
            AttachmentParam = attachmentParam;
            _localSave = localSave;
            FileName = fileName;
            _changeType = ChangeTypes.Create;
            Entity = new CloudDocumentSearchResponse();
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            Entity.DocumentDescription = Path.GetFileNameWithoutExtension(_shortFilename);


        }

        /// <summary>
        /// Design-time constructor; the sample description is set only when running in a designer.
        /// </summary>
        public AttachmentWrapper()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Entity.DocumentDescription = "Reference File Name"; 
            }
        }
        /// <summary>
        /// With non-null scanned details, the row edits an existing record (Update); with null
        /// details, it becomes a new upload of fileName (Create), and attachmentParam must then be
        /// non-null.
        /// </summary>
        public AttachmentWrapper(INavigationContext context, string fileName, CrewMaintenanceAttachmentParameter attachmentParam, CrewScannedDocDetailsViewModel crewScannedDocDetailsVM) : base(context)
        {
            _canEditRow = true;
            Entity = new CloudDocumentSearchResponse();
            if (crewScannedDocDetailsVM != null)// For edit of existing records
            {
                _changeType = ChangeTypes.Update;
                _scannedDetails = crewScannedDocDetailsVM;


                DocumentFilename = crewScannedDocDetailsVM.FileName;
                DocumentSizeInBytes = crewScannedDocDetailsVM.FileSize;
                DocumentDescription = crewScannedDocDetailsVM.Description;
                CloudDocumentIdentifier = crewScannedDocDetailsVM.ScannedDocumentId;
                CloudUploadStatus = crewScannedDocDetailsVM.CloudStatus.Value;
                // Training record certificate attachments are shown but cannot be edited.
                if (crewScannedDocDetailsVM?.EntityTableEnum != null && crewScannedDocDetailsVM.EntityTableEnum.Value==DocumentCategory.TrainingRecordCertificateAttachment)
                {
                    CanEditRow = false;
                }
                // MatchedId comes from EntityReference1 when the attachment source is the Crew
                // description, and from CrewDocumentId otherwise.
                if (_scannedDetails != null && _scannedDetails.AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.Crew))
                {
                    MatchedId = crewScannedDocDetailsVM.EntityReference1;
                }
                else
                {
                    MatchedId = crewScannedDocDetailsVM.CrewDocumentId;
                }

                EntityReference2 = crewScannedDocDetailsVM.EntityReference2;
               
            }
            else // For new records.
            {
                _changeType = ChangeTypes.Create;
                AttachmentParam = attachmentParam;
                FileName = fileName;
                DocumentFilename = System.IO.Path.GetFileName(fileName);
                // Opens the file to read its length, so the path must exist and be readable at
                // construction time.
                UpdateDocumentSizeInBytes(fileName);
                DocumentDescription = Path.GetFileNameWithoutExtension(fileName);
                MatchedId = AttachmentParam.ForeignKeyMatchedId;
                EntityReference2 = "GLAS00000001"; //Hardcoded value.
            }
        }
        #endregion

        #region Overrides

        protected override string GetSuccessCreateMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This attachment has been saved.";
        }

        protected override string GetSuccessSaveMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This attachment has been saved.";
        }

        /// <summary>
        /// The local callback takes precedence over the change type and marks the row Complete
        /// without contacting the service. On the Create path, a file that no longer exists on disk
        /// is skipped and UploadState is left unchanged. Every branch returns the same entity,
        /// whatever the upload outcome.
        /// </summary>
        protected override async Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteSave(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            if (_localSave != null)
            {
                _localSave(this);
                UploadState = UploadStates.Complete;
            }
            else
            {
                if (_changeType == ChangeTypes.Create)
                {
                    if (File.Exists(FileName))
                    {
                        await UploadAttachment(entity, false, token);
                    }
                }
                else if (_changeType == ChangeTypes.Update)
                {
                    await UploadAttachment(entity, true, token);

                }
            }

            return new UpdateResponse<CloudDocumentSearchResponse> { Result = entity };
        }
        #endregion
        #region Methods

        /// <summary>
        /// Creates the indicator only once and subscribes to its completion event.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }

        }

        /// <summary>
        /// Completion may be raised off the UI thread, so the bound Progress property is cleared
        /// through the dispatcher.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(CleanupProgess);
        }

        /// <summary>
        /// Edit mode sends only metadata and takes the service's boolean result. Otherwise the file
        /// at FileName is uploaded through the helper, and the returned identifier is stored on the
        /// entity.
        /// </summary>
        private async Task UploadAttachment(CloudDocumentSearchResponse entity, bool isEditMode, CancellationToken token)
        {
            AddIsBusy();

            bool uploadSuccess = false;
            try
            {
                if (isEditMode)
                {
                    // DocumentDescription is trimmed here, so it must be non-null.
                    var cloudFile = new CloudFileRequestNew()
                    {
                        EtxTableName = entity.DocumentCateogoryId, EttId = entity.CloudDocumentIdentifier,
                        FileName = entity.DocumentFilename, FriendlyFileName = entity.DocumentFilename, DocumentFileSize = entity.DocumentSizeInBytes, Reference2 = entity.EntityReference2, MatchedId = entity.MatchedId
                        ,FileDescription = entity.DocumentDescription.Trim()
                    };
                    uploadSuccess = await VMService.DataService.SolmeLixDocumentServiceAPI.UpdateCloudDocumentMetatdata(cloudFile, token);
                }
                else
                {
                    ApiCloudDocumentUploadResponse cloudResponse = null;
                    CreateProgess();
                    try
                    {
                        var cloudFile = new CloudFileRequestNew
                            { CrewId = entity.CrewId, Reference2 = AttachmentParam.EttRefrence2,  EtxTableName = AttachmentParam.DocumentCategoryType.GetCachedKey() };
                        cloudResponse = await DocumentUploadHelper.UpdateDocumentOnCloudInternalAsync(cloudFile, AttachmentParam.ForeignKeyMatchedId, FileName, entity.DocumentDescription.Trim(),token);
                    }
                    catch (OperationCanceledException)
                    {
                        // We just exit, no need to do anything.
                    }

                    // A cancelled or failed upload leaves cloudResponse null, which counts as
                    // failure.
                    uploadSuccess = cloudResponse != null && cloudResponse.OperationSuccess;

                    // On failure, the identifier is overwritten with null.
                    entity.CloudDocumentIdentifier = cloudResponse?.Identifier;
                }
            }
            finally
            {
                // Busy state is released and the state set on every path; an exception leaves the
                // upload marked Failed.
                CleanupProgess();
                RemoveIsBusy();
                UploadState = uploadSuccess ? UploadStates.Complete : UploadStates.Failed;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Files longer than Int32.MaxValue bytes make Convert.ToInt32 throw OverflowException.
        /// </summary>
        public void UpdateDocumentSizeInBytes(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                DocumentSizeInBytes = Convert.ToInt32(stream.Length);
            }
        }

        /// <summary>
        /// Releases the parameter and both callbacks before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (AttachmentParam != null)
            {
                AttachmentParam.Cleanup();
                AttachmentParam = null;
            }

            
            _scannedDetails = null;
            _localSave = null;

            base.Cleanup();
        }

        /// <summary>
        /// Unsubscribes before dropping the indicator, and does nothing when there is none, so
        /// repeated calls do no harm.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }


        #endregion

        /// <summary>
        /// Explicit interface members forward to the inherited FileName and Save.
        /// </summary>
        string IDocumentUpload.FileName => FileName;
        Task IDocumentUpload.Save() => Save();
    }
}
