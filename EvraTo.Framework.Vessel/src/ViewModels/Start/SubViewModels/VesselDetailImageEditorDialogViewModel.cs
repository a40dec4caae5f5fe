/*
 * Loads a vessel photograph into a Telerik image editor and uploads the edited result as the
 * vessel's photograph attachment. The image can come from a local file path in the navigation
 * parameter, from the cloud document store for an existing image, or from a file the user picks
 * through OpenImage. RefreshAsync must run first: it creates the editor provider, stores the
 * VesselListParameter and builds the Items attachment collection that OpenImage and
 * SaveVesselDetailImage rely on. Whichever load path succeeds sets _fileName and _fileExtension,
 * and SaveImage does nothing until both are set. Saving exports to a temp file and queues
 * attachment entries in Items, then uploads them, notifies the parent on success and closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Media.Imaging;
using Telerik.Windows.Media.Imaging.FormatProviders;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels
{
    /// <summary>
    /// Description:	This class is used to manage vessel image.
    /// </summary>
    public class VesselDetailImageEditorDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel List Parameter to get details and track navigation.
        /// </summary>
        VesselListParameter _parameter;

        /// <summary>
        /// Description:	Property to handle ParentId.
        /// </summary>        
        private string _parentId;

        /// <summary>
        /// Is only used for the edit vessel to get Vessel image.
        /// This will be used for Updating the existing Vessel image.
        /// </summary>
        private string _documentId;

        /// <summary>
        /// Is only used for the edit vessel to get Vessel image.
        /// This will be used for deleting the existing Vessel image.
        /// </summary>        
        private string _docAttachmentId;

        /// <summary>
        /// Is used to get and set FileName.
        /// </summary>
        private string _fileName;

        /// <summary>
        /// Is used to get and set FileExtension.
        /// </summary>
        private string _fileExtension;

        /// <summary>
        /// Is used to get and set CloudFileName.
        /// </summary>
        private string _cloudFileName;

        /// <summary>
        /// Is used to get and set CloudEntityExtensionDetails.
        /// </summary>
        List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        /// <summary>
        /// Is used to get and set FileFilters.
        /// </summary>
        private string _fileFilters;

        /// <summary>
        /// Is used to get and set Image.
        /// </summary>
        private RadBitmap _image;

        /// <summary>
        /// This Method is used to get and set RadBitmap.
        /// </summary>
        public RadBitmap Image
        {
            get { return _image; }
            set { Set(() => Image, ref _image, value); }
        }

        /// <summary>
        /// This Method is used to get and set IControlInstanceProvider of RadImageEditorUI.
        /// </summary>
        private IControlInstanceProvider _imageEditorUI;
        public IControlInstanceProvider ImageEditorUI
        {
            get { return _imageEditorUI; }
            set { Set(() => ImageEditorUI, ref _imageEditorUI, value); }
        }

        /// <summary>
        /// This Method is used to get and set the attachment items.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// This Method is command for saving the vessel image.
        /// </summary>
        private RelayCommand _saveImageCommand;
        public RelayCommand SaveImageCommand
        {
            // The command is created on first access and reused; Cleanup nulls the field, so a
            // later access builds a new one.
            get { return _saveImageCommand ?? (_saveImageCommand = new RelayCommand(SaveImage)); }
        }

        /// <summary>
        /// This Method is command for opening a vessel image.
        /// </summary>
        private RelayCommand _openImageCommand;
        public RelayCommand OpenImageCommand
        {
            get { return _openImageCommand ?? (_openImageCommand = new RelayCommand(OpenImage)); }
        }

        /// <summary>
        /// This method is used to initialized.
        /// </summary>
        public VesselDetailImageEditorDialogViewModel()
            : base("Vessel Image", "Vessel Image", new ResourceIcon(string.Empty))
        {
            // A design-time navigation context is hooked only in the designer; at runtime the
            // constructor only sets the title and an empty icon.
            if (IsInDesignMode)
            {
                this.HookContext(NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// This method is used to Refresh Data.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // The provider is replaced on every refresh; SaveImage later casts it to
            // RadImageEditorUI to read the edited image.
            ImageEditorUI = ControlInstanceProvider.GetNewProvider();
            // The parameter is kept for the dialog's lifetime; saving and file selection read
            // VesselId, VesselName, ParentId and DocAttachmentId from it.
            _parameter = parameter as VesselListParameter;
            // Items is built only once and reused across refreshes; only Cleanup disposes and
            // nulls it.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = _parameter.VesselId,
                    IsFinalSave = true,
                    VesselId = _parameter.VesselId,
                    DocumentSubModule = SubModule.Vessel,
                    Category = DocumentCategory.VESSEL_PHOTOGRAPH,
                    EtxId = "GLAS00000134",
                    ShowSuccessMessage = false
                });
            }
            // Awaited on every refresh before any image loads, including refreshes that reuse an
            // existing Items.
            await Items.GetModuleDetailForAttachment();

            // Three cases are checked in order: a local file path was passed, an existing image is
            // being edited (IsNewImage false), or a new image starts empty. A FilePath of only
            // spaces still enters this first branch, fails the inner check and loads nothing, and
            // the cloud branch is not tried.
            if (_parameter?.FilePath != null && _parameter.FilePath.Any())
            {
                _parentId = _parameter.ParentId;
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.FilePath) && File.Exists(_parameter.FilePath))
                {
                    // The temp file is named after the vessel, not the source file, so saving
                    // writes "<VesselName><extension>".
                    _fileName = _parameter.VesselName;
                    // The extension keeps its leading dot, e.g. ".png". SaveImage uses it for the
                    // temp file name and to choose the export format.
                    _fileExtension = Path.GetExtension(_parameter.FilePath);
                    Image = new RadBitmap(await GetImageAsync(_parameter.FilePath));
                }
            }
            else if (_parameter != null && !_parameter.IsNewImage)
            {
                _parentId = _parameter.ParentId;
                _documentId = _parameter.DocumentId;
                _docAttachmentId = _parameter.DocAttachmentId;
                // The current token is released and a new one made, so the fetch below runs under
                // a token that belongs to this refresh.
                this.ReleaseCurrentCancelationToken();
                var cancellationToken = this.CreateCurrentCancelationToken();
                await GetVesselImageDetail(_parameter.VesselId, cancellationToken);
            }
            else if (_parameter != null)
            {
                // A new image with no file keeps only the parent id, so on a first refresh
                // _fileName stays null and SaveImage exits early until a file is opened.
                _parentId = _parameter.ParentId;
            }
        }

        /// <summary>
        /// This method is used to get image.
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        private Task<BitmapImage> GetImageAsync(string imagePath)
        {
            // Decoding runs on a thread-pool thread so the UI is not blocked while a large image
            // loads.
            return Task.Run(() =>
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new Uri(imagePath, UriKind.Absolute);
                // OnLoad reads the whole file during EndInit, so the file is not held open after
                // the bitmap is built.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                // Freezing is required because the bitmap is created off the UI thread but is used
                // by the UI thread.
                bitmap.Freeze();
                return bitmap;
            });
        }

        /// <summary>
        /// Method to save the edited image of the vessel to a temporary file and upload it.
        /// </summary>
        private void SaveImage()
        {
            // With no provider, or if any check below fails, nothing is saved and no message is
            // shown.
            RadImageEditorUI imageEditorUI = ImageEditorUI != null ? ImageEditorUI.CastInstanceAs<RadImageEditorUI>() : null;
            // An image must have been loaded by a path that set both _fileName and _fileExtension.
            if (_parameter != null && !string.IsNullOrWhiteSpace(_fileExtension) && !string.IsNullOrWhiteSpace(_fileName) && imageEditorUI != null)
            {
                Directories.EnsureDirectoryExists(Path.Combine(Directories.GetLocalDirectory(), "Temp"), VMService.LoggerService);
                // The chosen path does not exist yet. For example, if Temp\Aurora.png exists,
                // Temp\Aurora(1).png is used.
                var filePath = GetAvailableFilePath(Path.Combine(Directories.GetLocalDirectory(), "Temp", _fileName + _fileExtension));
                try
                {
                    // Any tool still in progress is applied, so its change is part of the exported
                    // image.
                    imageEditorUI.ImageEditor.CommitTool();
                    // The provider is chosen from the loaded file's extension, so the export keeps
                    // the source format.
                    IImageFormatProvider imageFormatProvider = ImageFormatProviderManager.GetFormatProviderByExtension(_fileExtension);
                    using (Stream outputStream = File.Open(filePath, FileMode.OpenOrCreate))
                    {
                        imageFormatProvider.Export(imageEditorUI.ImageEditor.Image, outputStream);
                    }
                }
                catch (Exception ex)
                {
                    // Export failures are only logged: the user sees no message, no upload happens
                    // and the dialog stays open.
                    VMService.LoggerService.DocumentLog(ex.ToString());
                    return;
                }
                // This runs only when the export above succeeded. The returned task is not awaited, so
                // SaveImage returns before the upload finishes.
                var result = SaveVesselDetailImage(filePath);
            }
        }

        /// <summary>
        /// This method is used to SaveVesselImageDetail.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private async Task SaveVesselDetailImage(string filePath)
        {
            // This stays false if the upload is cancelled, so no success alert or parent message
            // follows, but the dialog still closes.
            var response = false;
            // With an existing attachment id, two entries are queued: one for the new temp file
            // and one marking the stored document deleted. Otherwise only the new entry is added.
            if (!string.IsNullOrWhiteSpace(_parameter.DocAttachmentId))
            {
                // The new entry has no document or attachment ids, and its FilePath points at the
                // exported temp file.
                Items.Add(new DocumentDetailViewModel(new DocumentDetail()
                {
                    EttId = null,
                    DatId = null,
                    VesId = _parameter.VesselId,
                    SsmId = SubModule.Vessel.GetKeyValue(),
                    DctId = DocumentCategoryType.VESSEL_PHOTOGRAPH.GetKeyValue(),
                    SourceId = _parameter.VesselId,
                    FilePath = filePath,
                    UniqueIdentifier = Guid.Empty,
                    IsDeleted = false,
                    Title = _parameter.VesselName
                }, NavigationContext, false));
                // The deletion entry carries the ids stored by RefreshAsync's edit branch and the
                // cloud name found by GetVesselImageDetail.
                Items.Add(new DocumentDetailViewModel(new DocumentDetail()
                {
                    EttId = _documentId,
                    DatId = _docAttachmentId,
                    VesId = _parameter.VesselId,
                    SsmId = SubModule.Vessel.GetKeyValue(),
                    DctId = DocumentCategoryType.VESSEL_PHOTOGRAPH.GetKeyValue(),
                    SourceId = _parameter.VesselId,
                    FilePath = filePath,
                    UniqueIdentifier = Guid.Empty,
                    IsDeleted = true,
                    Title = _parameter.VesselName,
                    CloudFileName = !string.IsNullOrWhiteSpace(_cloudFileName) ? _cloudFileName : null
                }, NavigationContext, false));
            }
            else
            {
                // No stored attachment, so only the new file is queued. It carries _cloudFileName
                // if an earlier cloud load set one.
                Items.Add(new DocumentDetailViewModel(new DocumentDetail()
                {
                    EttId = null,
                    DatId = null,
                    VesId = _parameter.VesselId,
                    SsmId = SubModule.Vessel.GetKeyValue(),
                    DctId = DocumentCategoryType.VESSEL_PHOTOGRAPH.GetKeyValue(),
                    SourceId = _parameter.VesselId,
                    FilePath = filePath,
                    UniqueIdentifier = Guid.Empty,
                    IsDeleted = false,
                    Title = _parameter.VesselName,
                    CloudFileName = !string.IsNullOrWhiteSpace(_cloudFileName) ? _cloudFileName : null
                }, NavigationContext, false));
            }

            // Every item in Items is marked dirty, including entries left from earlier saves in
            // the same collection.
            Items.ToList().ForEach(x => x.AddIsDirty());
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();
            // The busy flag is cleared in the finally block whether the upload succeeds, is
            // cancelled or throws.
            this.AddIsBusy();
            try
            {
                // VesselId is passed as both leading arguments. Only a true result triggers the
                // success alert and the parent message.
                response = await Items.UploadAttachments(_parameter.VesselId, _parameter.VesselId, DocumentCategory.VESSEL_PHOTOGRAPH, null);
            }
            catch (OperationCanceledException o) { }
            finally { this.RemoveIsBusy(); }
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel Image saved successfully.");
                // The message uses _parentId as its token, so only recipients registered under
                // that token receive it.
                Messenger.Default.Send<bool>(true, _parentId);
            }
            // This runs after success, failure or cancellation. An exception other than
            // cancellation leaves the method before this line, and the dialog stays open.
            this.CloseAfterSave();
        }

        /// <summary>
        /// This method is used to proved valid filename if exist.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public string GetAvailableFilePath(string filePath)
        {
            // An empty or whitespace path returns an empty string.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                string extension = Path.GetExtension(filePath);
                string actualFilePath = filePath;
                int count = 0;
                string oldCount = string.Empty;
                string newCount = string.Empty;
                // Worked example: for C:\Temp\Aurora.png, the first loop turns ".png" into
                // "(1).png". If Aurora(1).png also exists, "(1).png" becomes "(2).png", and so on
                // until a free name is found.
                while (File.Exists(actualFilePath))
                {
                    newCount = $"({++count}){extension}";
                    if (count == 1)
                        actualFilePath = actualFilePath.Replace(extension, newCount);
                    else
                        actualFilePath = actualFilePath.Replace(oldCount, newCount);
                    // The last suffix is remembered so the next round swaps it instead of adding a
                    // second one.
                    oldCount = newCount;
                }
                return actualFilePath;
            }
            return string.Empty;
        }

        /// <summary>
        /// This method is used to Get VesselImage Details from ssmdocument.
        /// </summary>
        private async Task GetVesselImageDetail(string vesselId, CancellationToken cancellationToken)
        {
            // The typed null gives the variable the List type the API returns.
            var response = (List<DocumentDetail>)null;
            this.AddIsBusy();
            try
            {
                // The query matches the vessel submodule, the photograph category and the vessel
                // id as the source.
                response = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest()
                {
                    SsmId = SubModule.Vessel.GetKeyValue(),
                    DctId = DocumentCategoryType.VESSEL_PHOTOGRAPH.GetKeyValue(),
                    SourceId = vesselId
                }, cancellationToken);
            }
            catch (OperationCanceledException o) { }
            finally { this.RemoveIsBusy(); }
            // Only the first returned document is used. If none comes back, no image loads and
            // _fileName stays unset, so saving is blocked.
            if (response != null && response.Any())
            {
                _fileName = _parameter.VesselName;
                // The extension comes from the stored cloud name and later picks the export
                // format.
                _fileExtension = Path.GetExtension(response.FirstOrDefault().CloudFileName);
                // The cloud name is kept so saving can attach it to the deletion entry for this
                // image.
                _cloudFileName = response.FirstOrDefault().CloudFileName;
                CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest();
                // The document's EttId is the identifier used to download it.
                request.Identifier = response.FirstOrDefault().EttId;
                request.DocumentCategory = DocumentCategory.VESSEL_PHOTOGRAPH;
                // The file type is the enum value whose key equals the dotted extension. If none
                // matches, FirstOrDefault gives the enum's default value.
                request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(response.FirstOrDefault().CloudFileName)).FirstOrDefault();
                this.AddIsBusy();
                try
                {
                    // The returned entity is cast to BitmapImage before it is wrapped for the
                    // editor.
                    Image = new RadBitmap((BitmapImage)await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, cancellationToken));
                }
                catch (OperationCanceledException o) { }
                finally { this.RemoveIsBusy(); }
            }
        }

        /// <summary>
        /// This method open File Dialog.
        /// </summary>
        private void OpenImage()
        {
            // The filter string is rebuilt on each open. If no image extensions are known, it
            // stays null and GetDialogParameters uses its built-in filter.
            _fileFilters = null;
            List<string> extensions = null;
            if (Items != null)
            {
                // The extension details are copied into a field so CanUploadFiles can apply
                // per-extension size limits.
                _cloudEntityExtensionDetails = Items.CloudEntityExtensionDetails;
            }
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                // Only entries in the "Image" group become filters.
                var group = _cloudEntityExtensionDetails.Where(x => x.DetGroupName == "Image");
                if (group != null && group.Any())
                {
                    extensions = new List<string>();
                    foreach (var _cloudEntityExtensionDetail in group)
                    {
                        extensions.Add("*" + _cloudEntityExtensionDetail.DetExtension);
                        // Worked example: ("JPEG", ".jpg") and ("PNG", ".png") build
                        // "JPEG|*.jpg|PNG|*.png|". Trimming gives "JPEG|*.jpg|PNG|*.png", then
                        // "|All Files|*.jpg;*.png" is appended.
                        _fileFilters += _cloudEntityExtensionDetail.DetName + "|*" + _cloudEntityExtensionDetail.DetExtension + "|";
                    }
                    _fileFilters = _fileFilters.Trim('|');
                    if (extensions != null && extensions.Any())
                    {
                        _fileFilters += "|All Files|" + string.Join(";", extensions);
                    }
                }
            }
            FileDialogParameters fileDialogParameters = GetDialogParameters(_fileFilters);
            // OnFileSelected receives the dialog result.
            this.VMService.DialogService.OpenFileDialog(fileDialogParameters, OnFileSelected);
        }

        /// <summary>
        /// Handles the result of the file dialog.
        /// </summary>
        /// <param name="isSelected"></param>
        /// <param name="result"></param>
        private void OnFileSelected(bool? isSelected, FileDialogParameters result)
        {
            // The task is not awaited, so the callback returns at once and the image appears when
            // loading finishes.
            var task = OnFileSelectedAsync(isSelected, result);
        }
        /// <summary>
        /// Loads the selected file into the editor when it is valid.
        /// </summary>
        /// <param name="isSelected"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private async Task OnFileSelectedAsync(bool? isSelected, FileDialogParameters result)
        {
            // Only a confirmed selection with a non-blank file name is checked.
            if (isSelected == true && !string.IsNullOrWhiteSpace(result.FileName))
            {
                // The file is validated against the same filter string the dialog used.
                var validFiles = CanUploadFiles(new List<string>() { result.FileName }, _fileFilters);
                if (validFiles != null && validFiles.Any())
                {
                    // As with the other load paths, the vessel name replaces the picked file's
                    // name for the later temp file.
                    _fileName = _parameter.VesselName;
                    _fileExtension = Path.GetExtension(result.FileName);
                    Image = new RadBitmap(await GetImageAsync(result.FileName));
                }
            }
        }

        /// <summary>
        /// This method is used to get Dialog Parameters.
        /// </summary>
        /// <param name="fileFilters"></param>
        /// <returns></returns>
        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            FileDialogParameters fileDialogParameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png",
                Title = "Select Vessel Image",
                Multiselect = false,
            };
            // Splitting on '|' gives two segments per filter, so this is the filter count. For
            // example, both the default string and the built example have 6 segments, giving 3.
            fileDialogParameters.FilterIndex = fileDialogParameters.Filter.Split('|').Length / 2;
            return fileDialogParameters;
        }

        /// <summary>
        /// This method is used to CanUploadFiles.
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        private List<string> CanUploadFiles(IEnumerable<string> files, string fileFilters)
        {
            // The same dialog parameters are rebuilt so extension validation uses the same filter.
            FileDialogParameters parameters = GetDialogParameters(fileFilters);
            parameters.FileNames = files.ToArray();
            string errorMessage = "";
            List<string> validFiles = new List<string>();
            // More than one file shows an info alert and returns null; callers treat null like an
            // empty result.
            if (files.Count() <= 1)
            {
                foreach (string file in files)
                {
                    bool fileIsValid = true;
                    parameters.FileName = file;
                    // A non-empty result is an error text, which is appended to the message as it
                    // is.
                    var IsfileInUse = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(IsfileInUse))
                    {
                        if (!parameters.ValidateSelectedFileForExtension())
                        {
                            errorMessage += $"File {file} is not a acceptable type!" + Environment.NewLine;
                            fileIsValid = false;
                        }
                        // The size is in megabytes, e.g. 3,145,728 bytes gives 3.0.
                        var length = new FileInfo(file).Length / (1024.0 * 1024.0);
                        // The global default limit applies unless an extension entry for this file
                        // overrides it.
                        var attachmentMaxSize = this.VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower()))
                        {
                            var _extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower());
                            if (_extension != null)
                            {
                                // The entry's CteMaxUploadSize is divided by 1024² and rounded to
                                // two places, e.g. 5,242,880 gives 5.0.
                                attachmentMaxSize = Math.Round((_extension.CteMaxUploadSize / (1024.0 * 1024.0)), 2);
                            }
                        }
                        // The size is checked even after an extension failure, so one file can add
                        // several messages. A zero-byte file is rejected too.
                        if (length > attachmentMaxSize)
                        {
                            errorMessage += $"File '{file}' is greater than {attachmentMaxSize} MB!" + Environment.NewLine;
                            fileIsValid = false;
                        }
                        else if (length <= 0)
                        {
                            errorMessage += $"Sorry! Size of file {file} is 0 bytes." + Environment.NewLine;
                            fileIsValid = false;
                        }
                    }
                    else
                    {
                        errorMessage += IsfileInUse;
                        fileIsValid = false;
                    }

                    if (fileIsValid)
                    {
                        validFiles.Add(file);
                    }
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "You can upload only one vessel image.");
                return null;
            }

            // All collected messages are shown together in one alert after the loop.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, errorMessage.Trim());
            }
            return validFiles;
        }

        /// <summary>
        /// This method is used to Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup drops the parameter, image, editor provider and attachment collection, then
            // the commands, and calls the base cleanup last.
            if (_parameter != null)
            {
                _parameter = null;
            }
            Image = null;
            if (ImageEditorUI != null)
            {
                ImageEditorUI.Cleanup();
                ImageEditorUI = null;
            }
            if (Items != null)
            {
                // Each item is marked not dirty before the collection is cleaned up and released.
                Items.ToList().ForEach(x => x.RemoveIsDirty());
                Items.Cleanup();
                Items = null;
            }
            // Nulling the command fields makes the command properties create new commands if the
            // view model is used again.
            _saveImageCommand = null;
            _openImageCommand = null;
            base.Cleanup();
        }
    }
}
