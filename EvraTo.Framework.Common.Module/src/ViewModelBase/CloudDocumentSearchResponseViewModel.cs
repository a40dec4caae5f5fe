/*
 * Wraps a CloudDocumentSearchResponse so a WPF view can bind to it, edit it with dirty tracking,
 * show its thumbnail, open the document and delete it. Every entity-backed property reads from and
 * writes to the wrapped Entity, which the base wrapper holds. Each constructor except the
 * parameterless one ends in OnInitialised, which starts the thumbnail download through
 * GetThumbnail unless the caller turned it off. ExecuteDelete, GetThumbnail, ViewFile and
 * ViewFileUsingSolmeLixDocumentServiceAPI each release and recreate the wrapper's current
 * cancellation token before calling a remote service, and all but GetThumbnail bracket that work
 * with AddIsBusy and RemoveIsBusy.
 */
#region Generated code
using System;
using System.Windows;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CloudDocumentSearchResponseViewModel : BaseEntityWrapper<CloudDocumentSearchResponse>
    {
        #region public properties
        /// <summary>
        /// Backing field for FileName. It lives only on this wrapper, is never written to Entity
        /// and never marks the wrapper dirty.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Backing field for Thumbnail. OnInitialised fills it and Cleanup clears it.
        /// </summary>
        private BaseImageViewModel _thumbnail;
        /// <summary>
        /// Every entity-backed property follows the same pattern. With no Entity the getter returns
        /// the type's default and the setter does nothing at all. The setter marks the wrapper
        /// dirty only when Object.Equals reports a change, but it raises PropertyChanged even when
        /// the value is unchanged. This identifier is the document identifier sent by the delete
        /// and download calls, and it is sent as EttId by ViewFileUsingSolmeLixDocumentServiceAPI.
        /// </summary>
        public string CloudDocumentIdentifier
        {
            get { return Entity != null ? Entity.CloudDocumentIdentifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CloudDocumentIdentifier, value))
                    {
                        Entity.CloudDocumentIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CloudDocumentIdentifier); 
                }
            }
        }

        /// <summary>
        /// Only GetThumbnail reads this, and it runs during construction. A blank value shows the
        /// placeholder image, and setting the identifier later does not reload Thumbnail.
        /// </summary>
        public string ThumbnailIdentifier
        {
            get { return Entity != null ? Entity.ThumbnailIdentifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ThumbnailIdentifier, value))
                    {
                        Entity.ThumbnailIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ThumbnailIdentifier); 
                }
            }
        }

        public string MatchedId
        {
            get { return Entity != null ? Entity.MatchedId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MatchedId, value))
                    {
                        Entity.MatchedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MatchedId); 
                }
            }
        }

        /// <summary>
        /// Copied into both the CloudDocumentDeleteRequest and the CloudDocumentDownloadRequest.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory DocumentCategory
        {
            get { return Entity != null ? Entity.DocumentCategory : default(EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentCategory, value))
                    {
                        Entity.DocumentCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentCategory); 
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus CloudUploadStatus
        {
            get { return Entity != null ? Entity.CloudUploadStatus : default(EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CloudUploadStatus, value))
                    {
                        Entity.CloudUploadStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CloudUploadStatus); 
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId); 
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyId); 
                }
            }
        }

        public string CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyId); 
                }
            }
        }

        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewId); 
                }
            }
        }

        /// <summary>
        /// Sent as EtxId when ViewFileUsingSolmeLixDocumentServiceAPI requests the download.
        /// </summary>
        public string DocumentCateogoryId
        {
            get { return Entity != null ? Entity.DocumentCateogoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentCateogoryId, value))
                    {
                        Entity.DocumentCateogoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentCateogoryId); 
                }
            }
        }

        public string DocumentCateogoryDescription
        {
            get { return Entity != null ? Entity.DocumentCateogoryDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentCateogoryDescription, value))
                    {
                        Entity.DocumentCateogoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentCateogoryDescription); 
                }
            }
        }

        /// <summary>
        /// This size picks the service route. ExecuteDelete tests the passed entity's size, and
        /// ViewFile sends DocumentFilename as the request FileName only when the size is exactly 0.
        /// Object.Equals compares the boxed values, so setting the same number again does not mark
        /// the wrapper dirty.
        /// </summary>
        public System.Int32 DocumentSizeInBytes
        {
            get { return Entity != null ? Entity.DocumentSizeInBytes : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentSizeInBytes, value))
                    {
                        Entity.DocumentSizeInBytes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentSizeInBytes); 
                }
            }
        }

        /// <summary>
        /// ViewFile splits this at '.' and acts only when there are exactly two parts. The value
        /// must not be null when ViewFile runs.
        /// </summary>
        public string DocumentFilename
        {
            get { return Entity != null ? Entity.DocumentFilename : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentFilename, value))
                    {
                        Entity.DocumentFilename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentFilename); 
                }
            }
        }

        public string DocumentDescription
        {
            get { return Entity != null ? Entity.DocumentDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentDescription, value))
                    {
                        Entity.DocumentDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentDescription); 
                }
            }
        }

        /// <summary>
        /// Object.Equals on boxed DateTime values compares ticks and ignores Kind. A value that
        /// differs only in Kind therefore counts as unchanged and does not mark the wrapper dirty.
        /// </summary>
        public System.DateTime UploadDate
        {
            get { return Entity != null ? Entity.UploadDate : default(System.DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UploadDate, value))
                    {
                        Entity.UploadDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UploadDate); 
                }
            }
        }

        /// <summary>
        /// Passed as DocumentFileType in the ViewFile download request.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Document.DocumentFileType FileType
        {
            get { return Entity != null ? Entity.FileType : default(EvraTo.DataServices.Shared.Enumerations.Document.DocumentFileType); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FileType, value))
                    {
                        Entity.FileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FileType); 
                }
            }
        }

        public string UploadBy
        {
            get { return Entity != null ? Entity.UploadBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UploadBy, value))
                    {
                        Entity.UploadBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UploadBy); 
                }
            }
        }

        public string EntityReference2
        {
            get { return Entity != null ? Entity.EntityReference2 : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EntityReference2, value))
                    {
                        Entity.EntityReference2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntityReference2); 
                }
            }
        }

        public string EntityReference1
        {
            get { return Entity != null ? Entity.EntityReference1 : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EntityReference1, value))
                    {
                        Entity.EntityReference1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntityReference1); 
                }
            }
        }

        public System.Boolean CanRequestDocument
        {
            get { return Entity != null ? Entity.CanRequestDocument : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanRequestDocument, value))
                    {
                        Entity.CanRequestDocument = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CanRequestDocument); 
                }
            }
        }

        public System.Boolean IsFileSync
        {
            get { return Entity != null ? Entity.IsFileSync : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFileSync, value))
                    {
                        Entity.IsFileSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFileSync); 
                }
            }
        }

        public string CloudFolderName
        {
            get { return Entity != null ? Entity.CloudFolderName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CloudFolderName, value))
                    {
                        Entity.CloudFolderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CloudFolderName); 
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Only the constructor that takes showThumbnailImage overwrites this, and it does so
        /// before OnInitialised. In every other constructor the initializer leaves it true, so a
        /// thumbnail is always requested.
        /// </summary>
        private Boolean _loadThumbnail= true;
        #endregion

        #region Constructor
        /// <summary>
        /// Two-argument calls bind here, because C# prefers this overload over the one whose extra
        /// parameters are optional. It passes false as the third base argument because the entity
        /// comes from the caller.
        /// </summary>
        public CloudDocumentSearchResponseViewModel(CloudDocumentSearchResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Exactly three positional arguments also bind here rather than to the overload with
        /// optional parameters.
        /// </summary>
        public CloudDocumentSearchResponseViewModel(Contracts.Custom.Document.CloudDocumentSearchResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates its own new entity. It is the only constructor shown that passes true as the
        /// third base argument.
        /// </summary>
        public CloudDocumentSearchResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new CloudDocumentSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs at the end of each constructor, after the base constructor has set Entity and the
        /// navigation context. GetThumbnail is called without awaiting, so its Task is handed to
        /// BaseImageViewModel and the download carries on after the constructor returns.
        /// </summary>
        private void OnInitialised()
        {
            if (_loadThumbnail)
            {
                Thumbnail = new BaseImageViewModel(NavigationContext, this.GetThumbnail());
            }
        }

        /// <summary>
        /// Reached only when showThumbnailImage is passed, since two- and three-argument calls bind
        /// to the overloads without optional parameters. Passing false skips the download and
        /// leaves Thumbnail null.
        /// </summary>
        public CloudDocumentSearchResponseViewModel(Contracts.Custom.Document.CloudDocumentSearchResponse entity, INavigationContext context, Boolean startMarkingDirty = true, Boolean showThumbnailImage = true)
            : base(entity, context, false, startMarkingDirty, true)
        {
            _loadThumbnail = showThumbnailImage;
            OnInitialised(); 
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Chooses the delete service from the passed entity's size. It reports the service's
        /// success flag with RecordsAffected of 1 and the entity as Result. Cancellation yields
        /// OperationSuccess false, RecordsAffected 0 and no Result. Any other exception propagates
        /// to the caller after RemoveIsBusy has run.
        /// </summary>
        protected async override System.Threading.Tasks.Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<CloudDocumentSearchResponse>> ExecuteDelete(Contracts.Custom.Document.CloudDocumentSearchResponse entity, CancellationToken token)
        {
            try
            {
                this.AddIsBusy();
                ReleaseCurrentCancelationToken();

                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // For example, a size of 2048 goes to DeleteCloudEntityDocument, while a size of 0
                // or below goes to DeleteSupportingDocument.
                if (entity.DocumentSizeInBytes > 0)
                {
                    var request = new CloudDocumentDeleteRequest
                    {
                        DocumentCategory = this.DocumentCategory,
                       Identifier = CloudDocumentIdentifier,
                    };

                    CloudDocumentDeleteResponse response = await this.VMService.DataService.DocumentService.DeleteCloudEntityDocument(request, cancelToken);

                    return new EvraTo.DataServices.Shared.Contracts.UpdateResponse<CloudDocumentSearchResponse>
                    {
                        OperationSuccess = response.OperationSuccess,
                        RecordsAffected = 1,
                        Result = entity
                    };
                }
                else
                {

                    var result = await this.VMService.DataService.SSMarineAPI.DeleteSupportingDocument(entity.CloudDocumentIdentifier, cancelToken);

                    return new EvraTo.DataServices.Shared.Contracts.UpdateResponse<CloudDocumentSearchResponse>
                    {
                        OperationSuccess = result.OperationSuccess,
                        RecordsAffected = 1,
                        Result = entity
                    };
                }
            }
            catch (OperationCanceledException)
            {
                return new EvraTo.DataServices.Shared.Contracts.UpdateResponse<CloudDocumentSearchResponse>
                {
                    OperationSuccess = false,
                    RecordsAffected = 0
                };
            }
            finally
            {
                // Runs on every exit, so the AddIsBusy above is matched even when a service call
                // throws.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns the image typed as object. A blank identifier, a null response or a response
        /// without bytes all give the placeholder image from the resource assembly. Downloaded
        /// bytes are wrapped in a MemoryStream, which StreamHelper turns into an image and
        /// disposes.
        /// </summary>
        public async Task<object> GetThumbnail()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            System.Windows.Media.ImageSource bitmap;

            if (!string.IsNullOrWhiteSpace(this.ThumbnailIdentifier))
            {
                var request = new Framework.Common.Model.DocumentAPI.ThumbnailDownloadRequestNew
                {
                    ThumbnailId = this.ThumbnailIdentifier
                };

                // The result is null-checked, so a missing response falls back to the placeholder
                // instead of failing the thumbnail load.
                var response = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token).WithCatchCancellation();
                if (response != null && response.DocumentBytes != null)
                {
                    bitmap = StreamHelper.GetImageAndDisposeStream(new System.IO.MemoryStream(response.DocumentBytes));
                }
                else
                {
                    bitmap = new System.Windows.Media.Imaging.BitmapImage(new System.Uri($"pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
                }
            }
            else
            {
                bitmap = new System.Windows.Media.Imaging.BitmapImage(new System.Uri($"pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
            }

            return bitmap;
        }

        /// <summary>
        /// Downloads the document to a local path and starts a process on that path. A filename
        /// with no dot, or with more than one, does nothing at all: there is no busy state and no
        /// message. For example, "report.pdf" splits into two parts and proceeds, while
        /// "report.v2.pdf" splits into three and is skipped.
        /// </summary>
        public async Task ViewFile()
        {
            string[] splitfileName = this.DocumentFilename.Split('.');
            if (splitfileName.Length == 2)
            {
                string uppercaseIdentifier = $"{splitfileName[0]}.{splitfileName[1].ToUpper()}";
                string lowercaseIdentifier = $"{splitfileName[0]}.{splitfileName[1].ToLower()}";
                try
                {
                    this.AddIsBusy();
                    ReleaseCurrentCancelationToken();

                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    // FileName is filled only for zero-size documents, which matches the zero-size
                    // route in ExecuteDelete. The category and file type come from this wrapper.
                    var request = new CloudDocumentDownloadRequest
                    {
                        DocumentCategory = this.DocumentCategory,
                        Identifier = this.CloudDocumentIdentifier,
                        FileName = base.Entity.DocumentSizeInBytes == 0 ? this.DocumentFilename : null,
                        DocumentFileType = this.FileType
                    };

                    string documentPath = await this.VMService.DataService.DocumentService.GetCloudEntityDocument(request, new ProgressIndicator(), cancelToken);

                    // An empty or whitespace path is ignored without a message. A path that does
                    // not exist on disk produces a warning on the UI.
                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        if (System.IO.File.Exists(documentPath))
                        {
                            System.Diagnostics.Process.Start(documentPath);
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Warning, $"Document does not exist.");
                        }
                    }

                }
                catch (OperationCanceledException)
                {
                    // Do nothing.
                }
                catch (Exception ex)
                {
                    // Any failure other than cancellation, whether from the download or from
                    // starting the process, is shown to the user and swallowed, so callers never
                    // see it.
                    this.VMService.DialogService.Alert($"An error occurred opening the file.\n{ex.Message}.");
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// The local token and the progress indicator are created but not passed on. The download
        /// reads the current token again, and that gives the same one only if nothing replaces it
        /// in between. Any exception other than cancellation propagates to the caller, after
        /// RemoveIsBusy has run.
        /// </summary>
        public async Task ViewFileUsingSolmeLixDocumentServiceAPI()
        {
            // AddIsBusy runs before the try, so the RemoveIsBusy in finally is balanced on every
            // path out.
            AddIsBusy();
            try
            {
                string path = string.Empty;

                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                ProgressIndicator progress = new ProgressIndicator();

                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new Framework.Common.Model.DocumentAPI.DownloadDocumentRequest
                {
                    EttId = this.CloudDocumentIdentifier,
                    EtxId = this.DocumentCateogoryId
                }, null, GetCurrentCancellationToken());

                // A blank path from the service means nothing is opened and no message is shown.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    System.Diagnostics.Process.Start(path);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing.
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region dispose
        /// <summary>
        /// Drops the thumbnail reference without raising PropertyChanged for Thumbnail, then lets
        /// the base wrapper clean up. The thumbnail view model itself is not cleaned up here.
        /// </summary>
        public override void Cleanup()
        {
            if (_thumbnail != null)
            {
                _thumbnail = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is the same.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        /// <summary>
        /// OnInitialised sets this. Replacing it raises PropertyChanged so bound image controls
        /// refresh.
        /// </summary>
        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        /// <summary>
        /// Chains to the context-and-flag constructor with dirty marking on, so it also creates a
        /// new entity and requests a thumbnail.
        /// </summary>
        public CloudDocumentSearchResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Leaves Entity unset; used by wrappers built in the designer.
        /// </summary>
        public CloudDocumentSearchResponseViewModel()
        {
        }
    }
}
#endregion
