/*
 * Shows and edits one inspection photograph. RefreshAsync copies the navigation parameter into
 * fields and fetches a transfer-to-office status. It then shows the image, downloaded from the
 * cloud store in view mode or for an existing image, otherwise decoded from a local file.
 * OpenImage size-checks a newly picked file through CanUploadFiles and decodes it with its
 * orientation applied. SaveImage exports the editor's picture to disk and passes the path to
 * SaveSectionPhotograph or SaveCoverPhotograph, which delete the old document, save the new one
 * and close the screen. The commands read the fields that RefreshAsync fills, so they rely on it
 * having run first.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.Windows.Media.Imaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.DictionaryResource.Common.Icons;
using Telerik.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using FileDialogParameters = EvraTo.Framework.Common.Model.FileDialogParameters;

namespace EvraTo.Framework.Inspection.ViewModel.Start.ImageViewer
{
    public class ViewSectionPhotographViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Kept so Cleanup can drop the reference. Every other identifier field below is copied out
        /// of it once, in ExtractNavigationParameters.
        /// </summary>
        private InspectionNavigationParameter _parameter;
        private string _parentId;
        /// <summary>
        /// A non-empty value means an existing stored document. SaveImage and the save methods then
        /// treat the save as replacing that document rather than adding one.
        /// </summary>
        private string _ettId;
        private string _datId;
        private string _fileName;
        /// <summary>
        /// Includes the leading dot, as returned by Path.GetExtension (".jpg"). SaveImage uses it
        /// to pick the export format.
        /// </summary>
        private string _fileExtension;
        private string _cloudFileName;
        private string _vesselId;
        private string _filePath;
        /// <summary>
        /// True when the shown image comes from a local file rather than the cloud store. OpenImage
        /// sets it, which makes SaveImage write to _filePath instead of a Temp copy.
        /// </summary>
        private bool _isNewImage;
        private int _documentMaxSize;
        private string _subModuleId;
        private string _dctId;
        private string _sourceId;
        private AttachmentParameters _attachmentParameters;
        private DocumentCategory _documentCategory;

        /// <summary>
        /// Set only by the Caption setter. Paths that write _caption directly do not set it.
        /// </summary>
        private bool _isCaptionChanged;
        private bool _isNewImageAdded;
        /// <summary>
        /// Limit in kilobytes. When present it overrides both the global default and the
        /// per-extension limits in CanUploadFiles.
        /// </summary>
        private int? _maxAttachmentSizeAllowed;

        /// <summary>
        /// Per-extension upload limits with sizes in bytes. CanUploadFiles consults them only when
        /// _maxAttachmentSizeAllowed is null.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        #endregion

        #region Properties

        /// <summary>
        /// Image shown in the viewer. It is built from a frozen BitmapImage, either downloaded or
        /// decoded locally.
        /// </summary>
        private RadBitmap _image;
        public RadBitmap Image
        {
            get { return _image; }
            set { Set(() => Image, ref _image, value); }
        }

        /// <summary>
        /// Provider for the image editor control. RefreshAsync creates a fresh one each time, and
        /// SaveImage casts it to RadImageEditorUI to reach the edited picture.
        /// </summary>
        private IControlInstanceProvider _imageEditorUI;
        public IControlInstanceProvider ImageEditorUI
        {
            get { return _imageEditorUI; }
            set { Set(() => ImageEditorUI, ref _imageEditorUI, value); }
        }

        /// <summary>
        /// Documents queued for deletion or saving. It is created lazily by the save methods and is
        /// null until the first save.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
        }

        private string _sectionName;
        public string SectionName
        {
            get { return _sectionName; }
        }

        private string _imageName;
        public string ImageName
        {
            get { return _imageName; }
        }

        private string _categoryName;
        public string CategoryName
        {
            get { return _categoryName; }
        }

        /// <summary>
        /// Set in ExtractNavigationParameters and cleared by EditImage.
        /// </summary>
        private bool _areButtonEnable;
        public bool AreButtonEnable
        {
            get { return _areButtonEnable; }
            set { Set(() => AreButtonEnable, ref _areButtonEnable, value); }
        }

        private bool _isCoverImage;
        public bool IsCoverImage
        {
            get { return _isCoverImage; }
        }

        /// <summary>
        /// Passed to the new document on save. SetVesselProfile may overwrite it outside view mode.
        /// </summary>
        private bool _requiredToSync;
        public bool RequiredToSync
        {
            get { return _requiredToSync; }
            set { Set(() => RequiredToSync, ref _requiredToSync, value); }
        }

        /// <summary>
        /// Starts as true and changes only in SetVesselProfile, which raises its change
        /// notification.
        /// </summary>
        private bool _isTransferToOfficeEnabled = true;
        public bool IsTransferToOfficeEnabled
        {
            get { return _isTransferToOfficeEnabled; }
        }

        private string _caption;
        public string Caption
        {
            get { return _caption; }
            set
            {
                // MvvmLight's Set returns true only when the value actually changed, so assigning
                // the same text leaves _isCaptionChanged untouched.
                if (Set(() => Caption, ref _caption, value))
                {
                    _isCaptionChanged = true;
                }
            }
        }

        private bool _hasCaption;
        public bool HasCaption
        {
            get { return _hasCaption; }
        }

        #endregion

        #region Commands

        private RelayCommand _saveImageCommand;
        public RelayCommand SaveImageCommand
        {
            // Each command is created on first access. Cleanup nulls the backing fields, so a
            // later access builds a new command.
            get { return _saveImageCommand ?? (_saveImageCommand = new RelayCommand(SaveImage)); }
        }

        private RelayCommand _openImageCommand;
        public RelayCommand OpenImageCommand
        {
            get { return _openImageCommand ?? (_openImageCommand = new RelayCommand(OpenImage)); }
        }

        private RelayCommand _editPhotographCommand;
        public RelayCommand EditPhotographCommand
        {
            get { return _editPhotographCommand ?? (_editPhotographCommand = new RelayCommand(EditImage)); }
        }

        private RelayCommand _updateCaptionCommand;
        public RelayCommand UpdateCaptionCommand
        {
            get { return _updateCaptionCommand ?? (_updateCaptionCommand = new RelayCommand(UpdateCaption)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSectionPhotographViewModel"/> class.
        /// </summary>
        public ViewSectionPhotographViewModel()
            : base("Photograph", "Photograph", new ResourceIcon(FrameworkIconNames.VesselProfileIcon))
        {
            // Fills the view with fixed sample values so the designer has something to render.
            // Nothing here runs at run time.
            if (IsInDesignMode)
            {
                HookContext(NavigationContext.DesignContext());
                _imageName = "Hull Deck 1";
                _sectionName = "Bow Portside";
                _categoryName = "Vessel Markings";
                _isViewMode = true;
                Image = new RadBitmap(new BitmapImage(new Uri("C:/SampleUser/CBM images/Hull Image 1.jpg", UriKind.RelativeOrAbsolute)));
            }
        }

        #endregion

        #region Methods
        
        #region Overrides

        /// <summary>
        /// Order matters. SetVesselProfile reads IsViewMode and the status that
        /// GetVesselAttachmentProfile stores, so both of those must follow
        /// ExtractNavigationParameters. The image is fetched last, from the cloud store in view
        /// mode or for an existing image, otherwise from _filePath.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // A new editor provider on every refresh means edits from an earlier visit are not
            // carried over.
            ImageEditorUI = ControlInstanceProvider.GetNewProvider();
            ExtractNavigationParameters(parameter);
            await GetVesselAttachmentProfile(CreateCurrentCancelationToken());
            if (_attachmentParameters != null)
            {
                SetVesselProfile(_attachmentParameters.TransferToOfficeStatus);
            }
            if (IsViewMode || !_isNewImage)
            {
                await GetSectionPhotograph();
            }
            else
            {
                // A new image whose path is empty or points to no file leaves Image unchanged,
                // without showing any error.
                if (!string.IsNullOrWhiteSpace(_filePath) && File.Exists(_filePath))
                {
                    Image = new RadBitmap(await GetImageAsync(_filePath));
                }
            }
        }

        /// <summary>
        /// When the parameter is not an InspectionNavigationParameter, nothing is changed and the
        /// fields keep their previous values. Read-only properties are assigned through their
        /// backing fields, so each needs its own RaisePropertyChanged call.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            _parameter = parameter as InspectionNavigationParameter;
            if (_parameter != null)
            {
                _ettId = _parameter.EttId;
                _datId = _parameter.DatId;
                _parentId = _parameter.ParentId;
                _filePath = _parameter.FilePath;
                _fileName = _parameter.FileName;
                _cloudFileName = _parameter.CloudFileName;
                _isNewImage = _parameter.IsNewImage;
                _documentMaxSize = _parameter.DocumentMaxSize;
                _dctId = _parameter.DctId;
                _subModuleId = _parameter.SubModuleId;

                _isViewMode = _parameter.IsViewMode;
                RaisePropertyChanged(() => IsViewMode);

                _sectionName = _parameter.SectionName;
                RaisePropertyChanged(() => SectionName);

                _imageName = _parameter.ImageName;
                RaisePropertyChanged(() => ImageName);

                _categoryName = _parameter.ImageType;
                RaisePropertyChanged(() => CategoryName);

                // The extension comes from the local file name first and from the cloud name only
                // if that yields none. For example, FileName "deck" and CloudFileName "x.png" give
                // ".png".
                if (!string.IsNullOrWhiteSpace(_fileName))
                {
                    _fileExtension = Path.GetExtension(_fileName);
                }
                if (string.IsNullOrWhiteSpace(_fileExtension) && !string.IsNullOrWhiteSpace(_cloudFileName))
                {
                    _fileExtension = Path.GetExtension(_cloudFileName);
                }

                if (_parameter.AttachmentParameters != null)
                {
                    _attachmentParameters = _parameter.AttachmentParameters;
                    _vesselId = _parameter.AttachmentParameters.VesselId;
                    _sourceId = _parameter.AttachmentParameters.SourceId;
                    _documentCategory = _parameter.AttachmentParameters.Category;
                    _maxAttachmentSizeAllowed = _parameter.AttachmentParameters.MaxAttachmentSizeInKb;
                    _cloudEntityExtensionDetails = _parameter.AttachmentParameters.CloudEntityExtensionDetails;
                }

                _isCoverImage = _parameter.IsCoverImage;
                RaisePropertyChanged(() => IsCoverImage);

                RequiredToSync = _parameter.RequiredToSync;
                // True only in view mode and when AreAccessible is not false. In edit mode it is
                // always false.
                AreButtonEnable = (IsViewMode ? _parameter.AreAccessible == false ? false : true : false);

                // Written to the field rather than through the setter, so loading a caption does
                // not count as a caption change.
                _caption = _parameter.Caption;
                RaisePropertyChanged(() => Caption);

                _hasCaption = !string.IsNullOrWhiteSpace(Caption);
                RaisePropertyChanged(() => HasCaption);
            }
        }

        /// <summary>
        /// Orientation is read synchronously on the calling thread, and then the pixels are decoded
        /// on a pool thread. OnLoad reads the whole file during EndInit, so the file is not held
        /// open afterwards. Freeze makes the bitmap usable from the UI thread that awaits the
        /// result.
        /// </summary>
        private Task<BitmapImage> GetImageAsync(string imagePath)
        {
            var rotation = GetImageMeatadata(imagePath);
            return Task.Run(() =>
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.UriSource = new Uri(imagePath, UriKind.Absolute);
                bitmapImage.Rotation = rotation;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            });
        }

        /// <summary>
        /// Returns the rotation implied by the image's orientation metadata. DelayCreation lets the
        /// frame expose its metadata without decoding pixels. Any value other than the three
        /// handled cases, a missing tag, or any exception while reading gives Rotate0.
        /// </summary>
        private Rotation GetImageMeatadata(string filename)
        {
            var rotation = Rotation.Rotate0;
            const string Query = "System.Photo.Orientation";
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BitmapFrame frame = BitmapFrame.Create(fs, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    BitmapMetadata meta = frame.Metadata as BitmapMetadata;
                    if (meta != null && meta.ContainsQuery(Query))
                    {
                        var orientationValue = meta.GetQuery(Query);
                        // value = 1 , we will not rotate the image
                        if (orientationValue != null)
                        {
                            // The metadata value is unboxed as ushort. A value stored as any other
                            // type throws, and the catch then returns Rotate0.
                            switch ((ushort)orientationValue)
                            {
                                case 0x0006: // rotate 90
                                    rotation = Rotation.Rotate90;
                                    break;

                                case 0x0003: // rotate 180
                                    rotation = Rotation.Rotate180;
                                    break;

                                case 0x0008: // rotate 270
                                    rotation = Rotation.Rotate270;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { }
            return rotation;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Works only when an editor instance exists; otherwise it does nothing. An existing stored
        /// image is exported to a uniquely named file under the local Temp folder, so the
        /// downloaded original is not written over. A new image is exported straight back to
        /// _filePath.
        /// </summary>
        private void SaveImage()
        {
            var imageEditorUI = ImageEditorUI?.CastInstanceAs<RadImageEditorUI>();
            string imagePath = null;
            if (ImageEditorUI != null && imageEditorUI != null)
            {
                imagePath = _filePath;
                if (!string.IsNullOrWhiteSpace(_ettId) && !_isNewImage)
                {
                    Directories.EnsureDirectoryExists(Path.Combine(Directories.GetLocalDirectory(), "Temp"), VMService.LoggerService);
                    // The name is _fileName plus _fileExtension. For example, "deck.jpg" with
                    // ".jpg" becomes "deck.jpg.jpg" before GetAvailableFilePath makes it unique.
                    imagePath = GetAvailableFilePath(Path.Combine(Directories.GetLocalDirectory(), "Temp", _fileName + _fileExtension));
                }
                try
                {
                    // Applies any edit tool still in progress, so its change is part of the
                    // exported image.
                    imageEditorUI.ImageEditor.CommitTool();
                    // The export format follows the original extension, not the picked path; a
                    // null or unknown extension throws here, is logged, and the save is abandoned.
                    var format = Telerik.Windows.Media.Imaging.FormatProviders.ImageFormatProviderManager.GetFormatProviderByExtension(_fileExtension.ToLower());
                    // Create truncates any existing file, so no old tail bytes remain after
                    // exporting a smaller image over a larger one.
                    using (var stream = File.Open(imagePath, FileMode.Create))
                    {
                        format.Export(imageEditorUI.ImageEditor.Image, stream);
                    }
                }
                catch (Exception ex)
                {
                    // On failure nothing is uploaded and the screen stays open.
                    VMService.LoggerService.DocumentLog(ex.ToString());
                    return;
                }
                // The save task is started without being awaited, so SaveImage returns while the
                // upload continues.
                if (_isCoverImage)
                {
                    var task = SaveCoverPhotograph(imagePath);
                }
                else
                {
                    var task = SaveSectionPhotograph(imagePath);
                }
            }
        }

        /// <summary>
        /// When _ettId is set, the old document is queued with IsDeleted and the new file is queued
        /// after it. The loop therefore deletes before it saves, in insertion order. Items left
        /// from an earlier save are processed again as well. Cancellation ends the loop quietly.
        /// The screen then notifies listeners registered with the _parentId token and closes.
        /// </summary>
        private async Task SaveSectionPhotograph(string filePath)
        {
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, _attachmentParameters);
            }
            if (!string.IsNullOrWhiteSpace(_ettId))
            {
                Items.Add(new DocumentDetailViewModel(new DocumentDetail
                {
                    EttId = _ettId,
                    DatId = _datId,
                    VesId = _vesselId,
                    SsmId = _subModuleId,
                    DctId = _dctId,
                    SourceId = _sourceId,
                    FilePath = filePath,
                    UniqueIdentifier = Guid.Empty,
                    IsDeleted = true,
                    Title = _fileName,
                }, NavigationContext, _attachmentParameters, _parentId));
                Items.Add(new DocumentDetailViewModel(NavigationContext, _attachmentParameters, filePath, _parentId) { RequiredToSync = RequiredToSync, Description = _caption });
            }
            else
            {
                Items.Add(new DocumentDetailViewModel(NavigationContext, _attachmentParameters, filePath, _parentId) { RequiredToSync = RequiredToSync, Description = _caption });
            }
            // Never reassigned, so the block below runs once the loop ends or is cancelled.
            bool response = true;
            AddIsBusy();
            try
            {
                foreach (var item in Items)
                {
                    // Each item is marked dirty before Delete or Save, so it is handled as
                    // changed.
                    item.AddIsDirty();
                    if (item.IsDeleted)
                    {
                        await item.Delete();
                    }
                    else
                    {
                        await item.Save();
                    }
                }
            }
            catch (TaskCanceledException) { }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response)
            {
                // Sends true to recipients registered on the _parentId token.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Same flow as SaveSectionPhotograph, with two differences: the old document's SourceId is
        /// the vessel id, and no messenger notification is sent before closing.
        /// </summary>
        private async Task SaveCoverPhotograph(string filePath)
        {
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, _attachmentParameters);
            }
            if (!string.IsNullOrWhiteSpace(_ettId))
            {
                Items.Add(new DocumentDetailViewModel(new DocumentDetail
                {
                    EttId = _ettId,
                    DatId = _datId,
                    VesId = _vesselId,
                    SsmId = _subModuleId,
                    DctId = _dctId,
                    SourceId = _vesselId,
                    FilePath = filePath,
                    UniqueIdentifier = Guid.Empty,
                    IsDeleted = true,
                    Title = _fileName,
                }, NavigationContext, _attachmentParameters, _parentId));
                Items.Add(new DocumentDetailViewModel(NavigationContext, _attachmentParameters, filePath, _parentId) { RequiredToSync = RequiredToSync, Description = _caption });
            }
            else
            {
                // Uses the _filePath field. In this branch _ettId is empty, so SaveImage passed
                // _filePath as filePath and the two values are the same.
                Items.Add(new DocumentDetailViewModel(NavigationContext, _attachmentParameters, _filePath, _parentId) { RequiredToSync = RequiredToSync, Description = _caption });
            }
            bool response = true;
            AddIsBusy();
            try
            {
                foreach (var item in Items)
                {
                    item.AddIsDirty();
                    if (item.IsDeleted)
                    {
                        await item.Delete();
                    }
                    else
                    {
                        await item.Save();
                    }
                }
            }
            catch (TaskCanceledException) { }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response)
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Appends a counter before the extension until no file exists at the path. For example, if
        /// "C:\T\a.jpg" exists the result is "C:\T\a(1).jpg". If that exists too, "(1).jpg" is
        /// replaced by "(2).jpg". An empty or whitespace path returns an empty string.
        /// </summary>
        public string GetAvailableFilePath(string filePath)
        {
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                string extension = Path.GetExtension(filePath);
                string newPath = filePath;
                int fileCount = 0;
                string oldFileName = string.Empty;
                string newFileName = string.Empty;
                // The loop ends as soon as a candidate path does not exist, so a free name is
                // returned unchanged.
                while (File.Exists(newPath))
                {
                    newFileName = "(" + ++fileCount + ")" + extension;
                    if (fileCount == 1)
                        newPath = newPath.Replace(extension, newFileName);
                    else
                        newPath = newPath.Replace(oldFileName, newFileName);
                    oldFileName = newFileName;
                }
                return newPath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Replaces the current cancellation token before downloading, so this request gets a fresh
        /// token.
        /// </summary>
        private async Task GetSectionPhotograph()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new CloudDocumentDownloadRequest
            {
                Identifier = _ettId,
                DocumentCategory = _documentCategory,
                DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().FirstOrDefault(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(_cloudFileName))
            };
            try
            {
                // Cancellation is swallowed and leaves the previous Image in place. Other
                // exceptions propagate to RefreshAsync.
                Image = new RadBitmap(await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, token));
            }
            catch (TaskCanceledException) { }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The callback accepts only a confirmed dialog result with a non-empty file name. It then
        /// checks the file's size through CanUploadFiles. Only an accepted file replaces the image
        /// details and is decoded.
        /// </summary>
        private void OpenImage()
        {
            var fileFilters = "JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif|Portable Network Graphic (*.png)|*.png|Bitmaps (*.bmp)|*.bmp|TIFF files (*.tif;*.tiff)|*.tif;*.tiff|All supported graphics (*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff)|*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff";
            VMService.DialogService.OpenFileDialog(GetDialogParameters(fileFilters), (b, result) =>
            {
                if (b == true && !string.IsNullOrWhiteSpace(result.FileName))
                {
                    var filesCanUpload = CanUploadFiles(new List<string> { result.FileName }, fileFilters);
                    if (filesCanUpload != null && filesCanUpload.Any())
                    {
                        var fileName = filesCanUpload.FirstOrDefault();
                        // Marking the image as new sends a later SaveImage to this picked path
                        // rather than to a Temp copy.
                        _isNewImage = true;
                        _imageName = Path.GetFileName(fileName);
                        RaisePropertyChanged(() => ImageName);
                        _fileExtension = Path.GetExtension(fileName);
                        _filePath = fileName;
                        _fileName = Path.GetFileName(_filePath);
                        // The decode runs without being awaited, so the callback returns before
                        // Image is replaced.
                        var task = OpenPhotographAsync(fileName);
                    }
                }
            });
        }
        /// <summary>
        /// Returns null after an alert when more than 10 files are given. Otherwise it returns the
        /// files that passed and shows one combined alert listing each rejection. A non-empty
        /// IsFileinUse result counts as an error message.
        /// </summary>
        private List<string> CanUploadFiles(IEnumerable<string> files, string fileFilters)
        {
            var parameters = GetDialogParameters(fileFilters);
            parameters.FileNames = files.ToArray();
            string errorMessage = "";
            var canUploadFiles = new List<string>();
            if (files.Count() <= 10)
            {
                foreach (var file in files)
                {
                    var canUploadFile = true;
                    parameters.FileName = file;
                    var fileParameters = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileParameters))
                    {
                        // Bytes to megabytes. For example, 3,145,728 bytes gives 3.0.
                        var fileSizeInMB = new System.IO.FileInfo(file).Length / (1024.0 * 1024.0);
                        // The kilobyte limit becomes megabytes rounded to two places; for example,
                        // 5120 KB becomes 5.0. Without it, the global default applies.
                        var moduleMaxAttachmentSize = _maxAttachmentSizeAllowed != null ? Math.Round(_maxAttachmentSizeAllowed.Value / 1024.0, 2) : VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                        // Extensions are compared without regard to case, and both include the
                        // leading dot. Entries with no extension are skipped.
                        if (_maxAttachmentSizeAllowed == null && _cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(parameters.FileName).Extension.ToLower()))
                        {
                            var cloudEntityExtensionDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(parameters.FileName).Extension.ToLower());
                            if (cloudEntityExtensionDetail != null)
                            {
                                // The per-extension limit is in bytes. For example, 10,485,760
                                // becomes 10.0 MB and replaces the default for this file.
                                var extensionMaxAttachmentSize = Math.Round(cloudEntityExtensionDetail.CteMaxUploadSize / (1024.0 * 1024.0), 2);
                                moduleMaxAttachmentSize = extensionMaxAttachmentSize;
                            }
                        }
                        // A file exactly at the limit passes. Empty files are rejected separately
                        // below.
                        if (fileSizeInMB > moduleMaxAttachmentSize)
                        {
                            errorMessage += $"File '{file}' is greater than {moduleMaxAttachmentSize} MB!" + Environment.NewLine;
                            canUploadFile = false;
                        }
                        else if (fileSizeInMB <= 0)
                        {
                            errorMessage += $"Sorry! Size of file {file} is 0 bytes." + Environment.NewLine;
                            canUploadFile = false;
                        }
                    }
                    else
                    {
                        errorMessage += fileParameters;
                        canUploadFile = false;
                    }
                    if (canUploadFile)
                    {
                        canUploadFiles.Add(file);
                    }
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Sorry! You can upload only up to 10 files at a time.");
                return null;
            }
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, errorMessage.Trim());
            }

            return canUploadFiles;
        }

        /// <summary>
        /// When no filter string is given, a general document filter list is used instead. Multiple
        /// selection is turned off.
        /// </summary>
        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "Text Files (.txt)|*.txt" +
                 "|Pdf Files (*.pdf)|*.pdf" +
                 "|bmp files (.bmp)|*.bmp" +
                 "|png files (.png)|*.png" +
                 "|CSV Files (.csv)|*.csv" +
                 "|GIF Files (.gif)|*.gif" +
                 "|JPEG Files (.jpeg)|*.jpeg" +
                 "|JPG Files (.jpg)|*.jpg" +
                 "|Excel Files (.xlsx)|*.xlsx" +
                 "|Word Document Files (.docx)|*.docx" +
                 "|Word Document Files (.doc)|*.doc" +
                 "|Excel Files (.xls)|*.xls " +
                 "|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.ppt;*.pptx",
                Title = "Open",
                Multiselect = false,
            };
            // Counts description and pattern pairs. The image filters split into 10 parts, which
            // gives 5: the position, counting from one, of the last filter.
            parameters.FilterIndex = (parameters.Filter.Split(new char[] { '|' }).Length / 2);
            return parameters;
        }

        private async Task OpenPhotographAsync(string fileName)
        {
            Image = new RadBitmap(await GetImageAsync(fileName));
        }

        /// <summary>
        /// Switches to edit mode and recomputes the sync defaults, since SetVesselProfile changes
        /// RequiredToSync only outside view mode.
        /// </summary>
        private void EditImage()
        {
            _isViewMode = false;
            RaisePropertyChanged(() => IsViewMode);
            // Because _isViewMode was just cleared, this evaluates to false in every case, so the
            // buttons turn off on entering edit.
            AreButtonEnable = (AreButtonEnable == true ? _isViewMode == false ? false : true : false);

            if (_attachmentParameters != null)
            {
                SetVesselProfile(_attachmentParameters.TransferToOfficeStatus);
            }
        }

        /// <summary>
        /// Writes the fetched status into _attachmentParameters. When the view is not a vessel view
        /// or has no vessel id, it writes null. Cancellation also leaves the status null.
        /// </summary>
        private async Task GetVesselAttachmentProfile(CancellationToken token)
        {
            if (_attachmentParameters != null)
            {
                int? status = null;
                if (IsVesselView && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    AddIsBusy();
                    try
                    {
                        status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                    }
                    catch (TaskCanceledException) { }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                _attachmentParameters.TransferToOfficeStatus = status;
            }
        }

        /// <summary>
        /// In a vessel view, status 1 disables transfer and forces syncing, status 2 enables
        /// transfer without syncing, and status 3 disables both. Null or any other status changes
        /// nothing. Outside a vessel view, syncing is forced. RequiredToSync is changed only
        /// outside view mode.
        /// </summary>
        private void SetVesselProfile(int? vesselProfileStatus)
        {
            if (IsVesselView)
            {
                if (vesselProfileStatus != null)
                {
                    if (vesselProfileStatus == 1)
                    {
                        _isTransferToOfficeEnabled = false;
                        if (!IsViewMode)
                        {
                            RequiredToSync = true;
                        }
                    }
                    else if (vesselProfileStatus == 2)
                    {
                        _isTransferToOfficeEnabled = true;
                        if (!IsViewMode)
                        {
                            RequiredToSync = false;
                        }
                    }
                    else if (vesselProfileStatus == 3)
                    {
                        _isTransferToOfficeEnabled = false;
                        if (!IsViewMode)
                        {
                            RequiredToSync = false;
                        }
                    }
                }
            }
            else
            {
                if (!IsViewMode)
                {
                    RequiredToSync = true;
                }
            }
            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }

        /// <summary>
        /// Opens the caption editor and passes UpdateImageCaption as the callback that receives the
        /// new text.
        /// </summary>
        private void UpdateCaption()
        {
            VMService.ModuleNavigationService.Inspection.NavigateUpdateCaption(NavigationContext, new InspectionNavigationParameter
            {
                Caption = _caption,
                OnCaptionChanged = UpdateImageCaption
            });
        }

        /// <summary>
        /// Writes the field directly and bypasses the Caption setter, so _isCaptionChanged is not
        /// set here.
        /// </summary>
        private void UpdateImageCaption(string caption)
        {
            _caption = caption;
            RaisePropertyChanged(() => Caption);
            _hasCaption = !string.IsNullOrWhiteSpace(Caption);
            RaisePropertyChanged(() => HasCaption);
        }

        #endregion
        
        #region Cleanup

        /// <summary>
        /// Dirty flags are cleared before the collection is cleaned up. Command fields are nulled
        /// so any later access builds new commands, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_parameter != null)
            {
                _parameter = null;
            }
            if (ImageEditorUI != null)
            {
                ImageEditorUI.Cleanup();
                ImageEditorUI = null;
            }
            if (Items != null)
            {
                Items.ToList().ForEach(x => x.RemoveIsDirty());
                Items.Cleanup();
                Items = null;
            }
            if (_image != null)
            {
                _image = null;
            }

            _saveImageCommand = null;
            _openImageCommand = null;
            _editPhotographCommand = null;
            _updateCaptionCommand = null;

            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
