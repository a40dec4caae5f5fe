/*
 * Backs one photograph tile of an inspection section rating, with include-in-report and cover
 * flags, a thumbnail, and commands to view, add and delete photographs. The IncludeInReport and
 * IsCoverPhotograph setters fire their hooks only when Set reports a real change. The constructor
 * writes the backing fields directly, so the initial values fire no hooks. Adding either opens a
 * file picker right away when VsdId is known, or first asks the service to create the rating image
 * record and uses the id it returns. Deleting clears the cover photograph first when needed, then
 * deletes the document and broadcasts on ParentId. The owner fills ThumbnailData and then calls
 * SetThumbnail.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    #region Using Directive

    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using Framework.Common.ModuleNavigation.Common;
    using Framework.Common.ModuleNavigation.Inspection;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Contracts.Custom.Inspections;
    using Framework.Common.Model;
    using Framework.Common.Model.DocumentAPI;

    #endregion

    /// <summary>
    /// Document View model
    /// </summary>
    public partial class InspectionDocumentViewModel : DocumentDetailViewModel
    {

        #region Static Fields
        /// <summary>
        /// Extensions that ViewPhotograph accepts as viewable images. They are compared
        /// case-insensitively against Path.GetExtension, which keeps the leading dot.
        /// </summary>
        private static readonly List<string> _imgFilesExtensions = new List<string> { ".jpg", ".jpeg", ".jpe", ".jfif", ".jpg", ".jpeg", ".jfif", ".png", ".bmp", ".tif", ".tiff",".gif" };
        #endregion

        #region Private Variables
        private string _vsdId;
        private string _vlkId;
        private string _vseId;
        private string _sectionName;
        private bool _includeInReport;
        private bool _isCoverPhotograph;
        private bool _isCoverPhotographEnable;
        private bool _isAddButton;
        private string _sectionId;
        private string _ratingId;
        private string _sdlId;
        private ImageSource _thumbnailImage;
        private byte[] _thumbnailData;
        private string _thumbnailFilePath;
        private bool _areButtonEnable;
        private string _imageTitleExtension;
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private int? _maxAttachmentSizeAllowed;
        #endregion Private Variables

        #region Public Properties
        public string VsdId
        {
            get { return this._vsdId; }
            set { this.Set(() => VsdId, ref _vsdId, value); }
        }
        public string VlkId
        {
            get { return this._vlkId; }
            set { this.Set(() => VlkId, ref _vlkId, value); }
        }
        public string VseId
        {
            get { return this._vseId; }
            set { this.Set(() => VseId, ref _vseId, value); }
        }
        public string SectionName
        {
            get
            {
                return _sectionName;
            }
            set
            {
                this.Set(() => SectionName, ref _sectionName, value);
            }
        }

        public bool IncludeInReport
        {
            get { return this._includeInReport; }
            set
            {
                if (this.Set(() => IncludeInReport, ref _includeInReport, value))
                    OnIncludeInReportChanged();
            }
        }

        public bool IsCoverPhotograph
        {
            get { return this._isCoverPhotograph; }
            set
            {
                if (this.Set(() => IsCoverPhotograph, ref _isCoverPhotograph, value))
                    OnIsCoverPhotographChanged();
            }
        }
        public bool IsCoverPhotographEnable
        {
            get { return this._isCoverPhotographEnable; }
        }
        public bool IsAddButton
        {
            get { return this._isAddButton; }
            set
            {
                this.Set(() => IsAddButton, ref _isAddButton, value);
            }
        }
        public string SectionId
        {
            get { return this._sectionId; }
            set { this.Set(() => SectionId, ref _sectionId, value); }
        }
        public string RatingId
        {
            get { return this._ratingId; }
            set { this.Set(() => RatingId, ref _ratingId, value); }
        }
        public string SdlId
        {
            get { return this._sdlId; }
            set { this.Set(() => SdlId, ref _sdlId, value); }
        }
        public ImageSource ThumbnailImage
        {
            get { return _thumbnailImage; }
        }
        public byte[] ThumbnailData
        {
            get { return this._thumbnailData; }
            set { this.Set(() => ThumbnailData, ref _thumbnailData, value); }
        }
        public string ThumbnailFilePath
        {
            get { return this._thumbnailFilePath; }
            set { this.Set(() => ThumbnailFilePath, ref _thumbnailFilePath, value); }
        }
        public bool AreButtonEnable
        {
            get { return this._areButtonEnable; }
            set
            {
                this.Set(() => AreButtonEnable, ref _areButtonEnable, value);
            }
        }
        public string ImageTitleExtension
        {
            get { return this._imageTitleExtension; }
            set { this.Set(() => ImageTitleExtension, ref _imageTitleExtension, value); }
        }
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return this._cloudEntityExtensionDetails; }
            set { this.Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value); }
        }
        public int? MaxAttachmentSizeAllowed
        {
            get { return this._maxAttachmentSizeAllowed; }
            set { this.Set(() => MaxAttachmentSizeAllowed, ref _maxAttachmentSizeAllowed, value); }
        }

        #endregion Public Properties

        #region Events
        //Actions
        public Action OnPhotographUpdated;
        /// <summary>
        /// Called with this row whenever IsCoverPhotograph really changes, so the owner knows which
        /// tile was toggled.
        /// </summary>
        public Action<InspectionDocumentViewModel> CoverPhotographSelectionChanged;
        //Invoking Actions
        private void RaiseOnPhotographUpdated()
        {
            OnPhotographUpdated?.Invoke();
        }
        #endregion Events
        #region RelayCommands

        private RelayCommand _viewPhotographCommand;
        public RelayCommand ViewPhotographCommand
        {
            get
            {
                return _viewPhotographCommand ?? (_viewPhotographCommand = new RelayCommand(ViewPhotograph, CanViewPhotograph));
            }
        }

        private RelayCommand _addPhotographCommand;
        public RelayCommand AddPhotographCommand
        {
            get
            {
                return _addPhotographCommand ?? (_addPhotographCommand = new RelayCommand(AddPhotograph, CanAddPhotograph));
            }
        }

        private RelayCommand _deletePhotographCommand;
        public RelayCommand DeletePhotographCommand
        {
            get
            {
                return _deletePhotographCommand ?? (_deletePhotographCommand = new RelayCommand(DeletePhotograph, CanDeletePhotograph));
            }
        }

        #endregion

        #region Constructor

        public InspectionDocumentViewModel(DocumentDetail entity, INavigationContext context, AttachmentParameters parameters, bool includeInReport, bool isCoverPhotograph, string parentId)
            : base(entity, context, parameters, parentId,false)
        {
            // Fields are set directly and change notifications raised by hand, which bypasses the
            // setters so OnIncludeInReportChanged and CoverPhotographSelectionChanged do not run
            // during construction.
            _includeInReport = includeInReport;
            RaisePropertyChanged(() => IncludeInReport);
            _isCoverPhotograph = isCoverPhotograph;
            RaisePropertyChanged(() => IsCoverPhotograph);
            ParentId = parentId;
        }

        /// <summary>
        /// A row that is neither in the report nor the cover photograph, such as the add tile.
        /// </summary>
        public InspectionDocumentViewModel(DocumentDetail entity, INavigationContext context, AttachmentParameters parameters, string parentId)
            : this(entity, context, parameters, false, false, parentId)
        {
        }

        #endregion


        #region Include or Exclude Image

        /// <summary>
        /// Sends this tile's include flag to the server. AddIsBusy and RemoveIsBusy bracket the
        /// call in finally, so the busy state is undone even on cancellation. Any previous token is
        /// released before a new one is created, so a new request supersedes an older one. If the
        /// call is cancelled, result stays null and the error alert is shown. Success requires at
        /// least one affected record, and then OnPhotographUpdated lets the owner reload.
        /// </summary>
        private async Task IncludeAttachmentInReport()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<InspectionSectionRatingDocument> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.IncludeAttachmentInReport(GetRequest(), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, GetUpdatedMessage());
                RaiseOnPhotographUpdated();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Photograph updation failed.");
            }
        }

        /// <summary>
        /// Builds the success text from the current flag. For example, Title "Bow" with the flag
        /// true gives "'Bow' included in report sucessfully.". A blank title leaves only the
        /// phrase, starting with a space.
        /// </summary>
        private string GetUpdatedMessage()
        {
            string msg = "";
            if (!string.IsNullOrWhiteSpace(Title))
            {
                msg += "'" + Title + "'";
            }
            msg += _includeInReport ? " included in report sucessfully." : " excluded from report sucessfully.";
            return msg;
        }

        /// <summary>
        /// Copies this tile's document fields into the update request. CategoryName fills both
        /// CategoryName and ImageTypeDescription, and Description is sent as FileDescription.
        /// </summary>
        private InspectionSectionRatingDocument GetRequest()
        {
            return new InspectionSectionRatingDocument
            {
                CanRequestDocument = CanRequestDocument,
                CategoryName = CategoryName,
                CloudDocumentStatus = CloudDocumentStatus,
                CloudFileName = CloudFileName,
                CreatedDate = CreatedOn,
                DatId = DatId,
                DctId = DctId,
                DocumentType = DocumentType,
                EttId = EttId,
                FileDescription = Description,
                ImageTypeDescription = CategoryName,
                IncludeInReport = IncludeInReport,
                Originator = Originator,
                SectionName = SectionName,
                SourceId = SourceId,
                SsmId = SsmId,
                ThbId = ThbId,
                Title = Title,
                VesId = VesId,
                VlkId = VlkId,
                VsdId = VsdId,
                VseId = VseId,
                WebAddress = WebAddress
            };
        }
        #endregion

        #region View Photograph

        /// <summary>
        /// Viewing needs both EttId and DatId, the same pair that delete requires.
        /// </summary>
        private bool CanViewPhotograph()
        {
            return !string.IsNullOrWhiteSpace(EttId) && !string.IsNullOrWhiteSpace(DatId);
        }
        private void ViewPhotograph()
        {
            // Nothing happens without a cloud file name or when its extension is not an image
            // type. For example, "deck.PNG" yields ".PNG", which matches ".png" because the
            // comparison ignores case.
            if (!string.IsNullOrWhiteSpace(CloudFileName))
            {
                var extension = Path.GetExtension(CloudFileName);
                if (_imgFilesExtensions != null && _imgFilesExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                {
                    // The view screen gets the tile's identity, captions and accessibility (from
                    // AreButtonEnable), plus attachment parameters keyed by VsdId. These
                    // parameters let that screen replace the file within the same extension and
                    // size limits.
                    var param = new InspectionNavigationParameter
                    {
                        EttId = EttId,
                        ParentId = ParentId,
                        DatId = DatId,
                        IsViewMode = true,
                        CloudFileName = CloudFileName,
                        SectionName = SectionName,
                        ImageName = Title,
                        ImageType = CategoryName,
                        AreAccessible = AreButtonEnable,
                        DctId = DctId,
                        SubModuleId = SsmId,
                        FileName = Title,
                        RequiredToSync = RequiredToSync,
                        Caption = Description,
                        AttachmentParameters = new AttachmentParameters
                        {
                            SourceId = VsdId,
                            VesselId = VesId,
                            IsFinalSave = true,
                            DocumentSubModule = SubModule.Inspections,
                            Category = DocumentCategory.InspectionRating,
                            DctId = DctId,
                            GetThumbnailData = false,
                            EtxId = "GLAS00000133",
                            CloudEntityExtensionDetails= _cloudEntityExtensionDetails,
                            MaxAttachmentSizeInKb = _maxAttachmentSizeAllowed
                        }
                    };
                    // The navigation uses this view model's NavigationContext, so the photograph
                    // opens within the same context as the tile.
                    VMService.ModuleNavigationService.Inspection.NavigateViewSectionPhotograph(NavigationContext, param);
                }
            }
        }
        #endregion

        #region Set CoverPhotograph

        /// <summary>
        /// Invoked only from the IsCoverPhotograph setter after a real change. A null handler is
        /// skipped.
        /// </summary>
        private void OnIsCoverPhotographChanged()
        {
            if (CoverPhotographSelectionChanged != null)
            {
                CoverPhotographSelectionChanged(this);
            }
        }

        /// <summary>
        /// Controls whether the cover checkbox can be used. It writes the field directly, so the
        /// cover hooks are not triggered.
        /// </summary>
        public void SetCoverPhotographEnability(bool isEnable)
        {
            _isCoverPhotographEnable = isEnable;
            RaisePropertyChanged(() => IsCoverPhotographEnable);
        }
        #endregion

        #region Add Photograph

        private bool CanAddPhotograph()
        {
            // Adding is allowed only when the Inspection module security key lookup grants
            // permission.
            return VMService.ModuleService.GetSecurityKey("Inspection", "9D8D8D64-872F-457D-8A2A-0A46592760C7").Permission;
        }
        private void AddPhotograph()
        {
            // A known VsdId means the rating image record already exists, so files can be picked
            // now. Otherwise the record is created first in SaveInspectionSectionRatingPhotograph.
            if (!string.IsNullOrWhiteSpace(VsdId))
            {
                const string fileFilters = "JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif|Portable Network Graphic (*.png)|*.png|Bitmaps (*.bmp)|*.bmp|TIFF files (*.tif;*.tiff)|*.tif;*.tiff|All supported graphics (*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff)|*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff";
                VMService.DialogService.OpenFileDialog(GetDialogParameters(fileFilters), (b, result) =>
                {
                    // b is a nullable result, so cancelling or closing the dialog (false or null)
                    // adds nothing, and neither does an empty selection.
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddPhotographs(VsdId, result.FileNames);
                    }
                });
            }
            else
            {
                // The task is started without being awaited. It shows its own busy state and file
                // dialog once the record exists.
                var t = SaveInspectionSectionRatingPhotograph();
            }
        }
        /// <summary>
        /// Opens the add-attachments screen for the chosen files. The given vsdId becomes SourceId,
        /// so the caller decides which record receives them, either the existing VsdId or the id
        /// just created.
        /// </summary>
        private void AddPhotographs(string vsdId, IEnumerable<string> files)
        {
            AttachmentParameters attachmentParameters = new AttachmentParameters
            {
                SourceId = vsdId,
                IsFinalSave = true,
                VesselId = VesId,
                DocumentSubModule = SubModule.Inspections,
                Category = DocumentCategory.InspectionRating
            };
            if (attachmentParameters != null)
            {
                VMService.ModuleNavigationService.Common.NavigateAddAttachments(NavigationContext, attachmentParameters, files, ParentId, null);
            }
        }

        /// <summary>
        /// Asks the service to create the rating image record from RatingId, SectionId and SdlId,
        /// and then opens a file picker. On cancellation or a failed response nothing is shown. The
        /// busy state is still removed in finally.
        /// </summary>
        private async Task SaveInspectionSectionRatingPhotograph()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<string> response = null;
            InspectionRatingDetailRequest request = new InspectionRatingDetailRequest
            {
                RatingId = RatingId,
                SectionId = SectionId,
                SdlId = SdlId
            };
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionRatingImageDetails(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                // The new record id comes back in Result and is passed straight to AddPhotographs.
                // The VsdId property itself is not assigned here.
                string vsdId = response.Result;
                // This picker offers a narrower set of types than the one in AddPhotograph: jpg,
                // jpeg, png and gif only.
                const string fileFilters = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";
                VMService.DialogService.OpenFileDialog(GetDialogParameters(fileFilters), (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddPhotographs(vsdId, result.FileNames);
                    }
                });
            }
        }
        #endregion

        #region Delete photograph

        private bool CanDeletePhotograph()
        {
            // Same requirement as viewing: both the entity type id and the data id must be present
            // to identify the stored file.
            return !string.IsNullOrWhiteSpace(EttId) && !string.IsNullOrWhiteSpace(DatId);
        }
        private void DeletePhotograph()
        {
            // A cover photograph gets a longer warning, because deleting it leaves the report
            // without a cover until another one is chosen.
            var msg = IsCoverPhotograph ? "The selected photograph is also the cover photograph for the report, if you delete this you need to re select the cover photograph.\nAre you sure you want to delete?" : "Are you sure, you want to delete?";
            VMService.DialogService.Confirm(msg, delete =>
            {
                // A null or false answer converts to false, so only an explicit yes starts the
                // delete. That delete is not awaited.
                if (System.Convert.ToBoolean(delete))
                {
                    var t = DeletePhotographAsync();
                }
            });
        }

        private async Task DeletePhotographAsync()
        {
            // The order matters. The cover link is removed and RefreshCoverPhotograph is broadcast
            // before the document is deleted, and the parent is told to refresh last.
            if (IsCoverPhotograph)
            {
                await DeleteCoverPhotographAsync();
                Messenger.Default.Send(true, "RefreshCoverPhotograph");
            }
            await Delete();
            // The parent listening on ParentId reloads its tiles after the delete.
            Messenger.Default.Send(true, ParentId);
        }

        private async Task DeleteCoverPhotographAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            var coverPhotographDetails = new InspectionSectionRatingDocument
            {
                VesId = VesId,
                SsmId = SsmId,
                DatId = DatId,
                VlkId = VlkId,
                EttId = EttId
            };
            try
            {
                // The server call is made only when both VesId and DatId are present. Otherwise
                // this method just toggles the busy state, and the caller still broadcasts the
                // cover refresh.
                if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(DatId))
                {
                    UpdateResponse<bool> response = await VMService.DataService.VesselServiceCoreAPI.DeleteCoverPhotograph(coverPhotographDetails, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Set Thumbnail

        public void SetThumbnail()
        {
            // The image is rebuilt only when a thumbnail id and non-empty data exist. Otherwise
            // the previous image is kept. The change notification is raised in both cases so
            // bindings re-read the value.
            if (!string.IsNullOrWhiteSpace(ThbId) && ThumbnailData != null && ThumbnailData.Length > 0)
            {
                _thumbnailImage = GetImage();
            }
            RaisePropertyChanged(() => ThumbnailImage);
        }

        /// <summary>
        /// Decodes ThumbnailData into a BitmapImage. OnLoad caching reads the whole stream during
        /// EndInit, so the MemoryStream can be disposed right afterwards. Freeze makes the image
        /// read-only and usable from other threads. If decoding throws, the uninitialized image is
        /// returned as is.
        /// </summary>
        private BitmapImage GetImage()
        {
            var image = new BitmapImage();
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(ThumbnailData))
                {
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = memoryStream;
                    image.EndInit();
                    image.Freeze();
                }
            }
            catch (Exception)
            {
            }

            return image;
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the owner's callbacks and the cached commands so this tile holds no references to
        /// handlers once it is discarded, then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            OnPhotographUpdated = null;
            CoverPhotographSelectionChanged = null;
            _viewPhotographCommand = null;
            _addPhotographCommand = null;
            _deletePhotographCommand = null;
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// A hook run after IncludeInReport really changes. As a partial method without a body
        /// here, the call does nothing unless an implementing declaration exists.
        /// </summary>
        partial void OnIncludeInReportChanged();
    }
}
