/*
 * Wraps a work order history document entity for binding and opens its file on request. Each
 * property setter writes to the wrapped entity only when the value differs and then marks the
 * wrapper dirty. It raises change notification whenever an entity is present. With no entity,
 * getters return defaults and setters do nothing. ViewFileCommand is enabled by CanViewFile.
 * ViewDocument downloads the cloud copy with a new cancellation token and a progress indicator,
 * then starts the downloaded file or alerts that it is missing. CreateProgess and CleanupProgess
 * bracket each download so the completion handler is attached and later detached.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderHistoryDocumentViewModel : BaseEntityWrapper<WorkOrderHistoryDocument>
    {
        private ProgressIndicator _progress;

        public Guid UniqueIdentifier
        {
            get { return Entity != null ? Entity.UniqueIdentifier : default(Guid); }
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

        public DateTime? WorkDoneDate
        {
            get { return Entity != null ? Entity.WorkDoneDate : default(DateTime?); }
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

        public DateTime? CreatedDate
        {
            get { return Entity != null ? Entity.CreatedDate : default(DateTime?); }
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

        public int? DocumentType
        {
            get { return Entity != null ? Entity.DocumentType : default(int?); }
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

        public CloudUploadStatus? CloudDocumentStatus
        {
            get { return Entity != null ? Entity.CloudDocumentStatus : default(CloudUploadStatus?); }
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

        private RelayCommand _viewFileCommand;

        /// <summary>
        /// The command is built on first read and cached, so every binding shares one instance and
        /// its CanViewFile check.
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand ??
                       ( _viewFileCommand = new RelayCommand( ViewFile, CanViewFile ) );
            }
        }

        public bool CanViewFile()
        {
            // Either value is enough to enable viewing, and a whitespace-only value counts as
            // blank.
            return Entity != null && (!string.IsNullOrWhiteSpace( Entity.EttId ) || !string.IsNullOrWhiteSpace( Entity.Title ));
        }

        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;

                // Only an entity with an EttId triggers a download. When only Title is set,
                // documentPath stays null, so neither the open nor the alert below runs.
                if (!string.IsNullOrWhiteSpace( EttId ))
                {
                    AddIsBusy();

                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = EttId;
                    request.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.WorkOrder;
                    // The file type is found by matching each DocumentFileType's key value against
                    // Title's extension, which includes the dot, so a title of "report.pdf" is
                    // compared with ".pdf". The comparison is case-sensitive, and with no match
                    // FirstOrDefault yields the enum's default value.
                    request.DocumentFileType =
                        EnumsHelper.GetValues<DocumentFileType>()
                            .FirstOrDefault( x => EnumsHelper.GetKeyValue( x ) == System.IO.Path.GetExtension( Title ) );

                    // The earlier token is released before a new one is created, so the download
                    // below is tied only to the token made for this call.
                    ReleaseCurrentCancelationToken();

                    var cancelToken = CreateCurrentCancelationToken();

                    // Progress must exist before the call below because it is passed into the
                    // download.
                    CreateProgess();

                    try
                    {
                        // A cancelled download is swallowed by the first catch and leaves
                        // documentPath null. Control then falls through to the shared cleanup
                        // below without opening a file or showing an alert.
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument( request, Progress, cancelToken );
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    catch (Exception)
                    {
                        CleanupProgess();
                        RemoveIsBusy();
                        throw;
                    }
                }

                if (!string.IsNullOrWhiteSpace( documentPath ))
                {
                    if (System.IO.File.Exists(documentPath))
                    {
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI( EvraTo.Framework.Common.Model.MessageType.Error, "Document does not exist." );
                    }
                }

                // Cleanup and busy release run on both the opened and the not-found paths. A
                // download that fails otherwise runs them in its own handler before rethrowing.
                CleanupProgess();
                RemoveIsBusy();
            }
        }

        private void CreateProgess()
        {
            // Creation is skipped when an indicator already exists, so repeated calls never
            // subscribe the handler twice.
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
                // The handler is detached before the reference is dropped, so the old indicator
                // keeps no link back to this view model. Clearing Progress lets the next
                // CreateProgess build a fresh one.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
    }
}
