using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using System.Diagnostics;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a WorkOrderHistoryDocument for binding. Each property reads and writes straight
    /// through to Entity. ViewFileCommand downloads the document from cloud storage by EttId and
    /// opens the local copy.
    /// </summary>
    public class WorkOrderHistoryDocumentViewModel : BaseEntityWrapper<WorkOrderHistoryDocument>
    {

        private ProgressIndicator _progress;
        private RelayCommand _viewFileCommand;
        /// <summary>
        /// All pass-through properties follow one rule. While Entity is null, the getter returns
        /// the type default and the setter does nothing, with no change notification. Otherwise the
        /// entity is marked dirty only when the value actually differs, but PropertyChanged is
        /// raised on every set.
        /// </summary>
        public string WhdId
        {
            get { return Entity != null ? Entity.WhdId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WhdId, value))
                    {
                        Entity.WhdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WhdId);
                }
            }
        }

        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        public string MlaId
        {
            get { return Entity != null ? Entity.MlaId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaId, value))
                    {
                        Entity.MlaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaId);
                }
            }
        }

        public string Title
        {
            get { return Entity != null ? Entity.Title : default(System.String); }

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

        public System.Boolean IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(System.Boolean); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public System.Boolean TransferToOffice
        {
            get { return Entity != null ? Entity.TransferToOffice : default(System.Boolean); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransferToOffice, value))
                    {
                        Entity.TransferToOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransferToOffice);
                }
            }
        }

        public string FilePath
        {
            get { return Entity != null ? Entity.FilePath : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FilePath);
                }
            }
        }

        public string EttId
        {
            get { return Entity != null ? Entity.EttId : default(System.String); }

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

        public System.Guid UniqueIdentifier
        {
            get { return Entity == null ? default(System.Guid) : Entity.UniqueIdentifier; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }

        public string ThbId
        {
            get { return Entity != null ? Entity.ThbId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ThbId, value))
                    {
                        Entity.ThbId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ThbId);
                }
            }
        }

        /// <summary>
        /// Equals on two nullable dates compares their values, and two nulls count as equal.
        /// Setting null over null therefore marks nothing dirty.
        /// </summary>
        public System.DateTime? WorkDoneDate
        {
            get { return Entity == null ? default(System.DateTime?) : Entity.WorkDoneDate; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        public System.DateTime? CreatedDate
        {
            get { return Entity == null ? default(System.DateTime?) : Entity.CreatedDate; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public string FileDescription
        {
            get { return Entity != null ? Entity.FileDescription : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileDescription, value))
                    {
                        Entity.FileDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FileDescription);
                }
            }
        }

        public string DatId
        {
            get { return Entity != null ? Entity.DatId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string DctId
        {
            get { return Entity != null ? Entity.DctId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DctId, value))
                    {
                        Entity.DctId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DctId);
                }
            }
        }

        public string SsmId
        {
            get { return Entity != null ? Entity.SsmId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        public string Originator
        {
            get { return Entity != null ? Entity.Originator : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public string CategoryName
        {
            get { return Entity != null ? Entity.CategoryName : default(System.String); }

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

        public string CloudFileName
        {
            get { return Entity != null ? Entity.CloudFileName : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloudFileName, value))
                    {
                        Entity.CloudFileName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloudFileName);
                }
            }
        }

        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public int? DocumentType
        {
            get { return Entity == null ? default(System.Int32?) : Entity.DocumentType; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentType, value))
                    {
                        Entity.DocumentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentType);
                }
            }
        }

        public string WebAddress
        {
            get { return Entity != null ? Entity.WebAddress : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WebAddress, value))
                    {
                        Entity.WebAddress = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WebAddress);
                }
            }
        }

        public bool CanRequestDocument
        {
            get { return Entity != null ? Entity.CanRequestDocument : default(System.Boolean); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CanRequestDocument, value))
                    {
                        Entity.CanRequestDocument = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CanRequestDocument);
                }
            }
        }

        public CloudUploadStatus? CloudDocumentStatus
        {
            get { return Entity == null ? default(CloudUploadStatus?) : Entity.CloudDocumentStatus; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloudDocumentStatus, value))
                    {
                        Entity.CloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloudDocumentStatus);
                }
            }
        }


        /// <summary>
        /// Existing entities pass false as the third base argument, while the entity-less overloads
        /// create a new WorkOrderHistoryDocument and pass true. The shorter overloads always start
        /// dirty tracking.
        /// </summary>
        public WorkOrderHistoryDocumentViewModel(WorkOrderHistoryDocument entity, INavigationContext context) : this(entity, context, true) { }

        public WorkOrderHistoryDocumentViewModel(WorkOrderHistoryDocument entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public WorkOrderHistoryDocumentViewModel(INavigationContext context) : this(context, true) { }

        public WorkOrderHistoryDocumentViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderHistoryDocument(), context, true, isStartMarkingDirty)
        {
                   
        }

        public WorkOrderHistoryDocumentViewModel()
        {

        }


        /// <summary>
        /// Holds the download progress for the current request. It is set back to null when the
        /// indicator reports completion and again after the open attempt.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Built on first read and reused afterwards. CanViewFile controls whether it is enabled.
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand
                       ?? (_viewFileCommand = new RelayCommand(
                           ViewFile,
                           CanViewFile));
            }
        }

        /// <summary>
        /// Either an EttId or a Title enables the command. Only EttId triggers a download, so with
        /// a Title alone ViewDocument opens nothing and shows no warning.
        /// </summary>
        public bool CanViewFile()
        {
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.EttId) || !string.IsNullOrWhiteSpace(Entity.Title));
        }

        /// <summary>
        /// The task is not awaited. ViewFile returns at the first await inside ViewDocument, and
        /// the rest runs as a continuation.
        /// </summary>
        public void ViewFile()
        {
            var task = ViewDocument();
        }

        /// <summary>
        /// Re-checks CanViewFile because the method can also be reached without the command's
        /// CanExecute. It downloads only when EttId is set and opens the returned path only if the
        /// file exists there.
        /// </summary>
        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();

                    CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest();
                    request.Identifier = EttId;
                    request.DocumentCategory = DocumentCategory.GmsWorkOrderHistory;
                    // The file type is the enum value whose key equals Title's extension,
                    // including the dot. For example, "Survey.pdf" gives ".pdf". A Title with no
                    // extension gives "", and with no match FirstOrDefault yields the enum's
                    // default value.
                    request.DocumentFileType = EnumsHelper
                        .GetValues<DocumentFileType>()
                        .FirstOrDefault(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(Title));

                    // Any token left from an earlier download is released before a new one is
                    // created for this request.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    // The indicator has to exist before the call because it is handed to
                    // GetCloudEntityDocument. An indicator still left from an earlier request is
                    // reused rather than replaced.
                    CreateProgess();
                    try
                    {
                        // Cancellation is caught and ignored. documentPath then stays null, so
                        // nothing is opened and no warning is shown.
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, Progress, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }

                // A null or blank path means no download result; this case is silent. The warning
                // below covers only a returned path whose file is missing.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        // In .NET Framework, Process.Start with a file path goes through the
                        // shell. The document opens in whichever application is associated with
                        // its extension.
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Document does not exist.");
                    }
                } 
                
                // Progress may already be null here if ProgressComplete fired during the download.
                // CleanupProgess does nothing in that case.
                CleanupProgess();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The handler is attached only when a new indicator is created. A reused indicator is
        /// therefore never subscribed twice.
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
        /// Drops the indicator as soon as it reports completion, without waiting for the open step.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unsubscribes before clearing the reference so the discarded indicator keeps no link back
        /// to this view model. A second call does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Releases the progress indicator and its handler before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();
            base.Cleanup();
        }
    }
}
