/*
 * Lets a user edit one image in a Telerik image editor dialog and hands the edited copy back to
 * the caller. RefreshAsync must run first: it copies ids, paths and callbacks out of an
 * UploadImageParameter and loads the starting image, either from an in-memory image or from a file
 * path. OpenImage can swap in another file once that file passes CanUploadFiles. SaveImage exports
 * the editor's current image to a uniquely named file in the local Temp directory and checks its
 * size. It then reports the new path and an updated document list to the parent, through the given
 * callbacks or, when those are null, through Messenger messages keyed by the parent id. Cleanup
 * releases the image, editor and commands.
 */
#region Using


using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Media.Imaging;
using Telerik.Windows.Media.Imaging.FormatProviders;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;


#endregion


namespace EvraTo.Framework.Common.Module.ViewModel.ImageViewer
{
    /// <summary>
    /// Dialog for cropping image
    /// </summary>
    public class ImageEditorDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set by RefreshAsync and required by SaveImage; while it is null, saving does nothing.
        /// </summary>
        private UploadImageParameter _parameter;
        private string _parentId,
                      _documentId,
                      _sourceId,
                      _fileName,
                      _fileExtension,
                      _vesselId,
                      _filePath;
        private double? _imageMaxSize = null;
        private string _datId;
        /// <summary>
        /// Full path of the file written by the most recent SaveImage, which is the path passed on
        /// to the parent.
        /// </summary>
        private string _newFilePath;
        private string _ssmId,
                     _dctId;
        /// <summary>
        /// Filter string for the open dialog; when blank, GetDialogParameters falls back to a
        /// JPEG/PNG/GIF filter.
        /// </summary>
        private string _imageFileFilters;
        /// <summary>
        /// Optional callback that receives the new file path; when null, SetImageDetails sends a
        /// Messenger message instead.
        /// </summary>
        public Action<string> RefreshImageDetail;
        /// <summary>
        /// Optional callback that receives the updated document list; when null,
        /// SaveComponentImageDetails sends a Messenger message instead.
        /// </summary>
        public Action<DocumentDetailCollectionViewModel> RefreshItemsDetail;

        #endregion

        #region properties

        /// <summary>
        /// Image shown in the editor; RefreshAsync and AddImageAsync replace it, and Cleanup sets
        /// it to null.
        /// </summary>
        private RadBitmap _image;
        public RadBitmap Image { get { return _image; } set { Set(() => Image, ref _image, value); } }
        /// <summary>
        /// Provider for the editor control; SaveImage casts it to RadImageEditorUI to reach the
        /// edited image.
        /// </summary>
        private IControlInstanceProvider _imageEditorUI;
        public IControlInstanceProvider ImageEditorUI { get { return _imageEditorUI; } set { Set(() => ImageEditorUI, ref _imageEditorUI, value); } }

        /// <summary>
        /// Document list supplied by the caller; SaveImage reads its size limits and
        /// SaveComponentImageDetails edits it in place.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items { get { return _items; } set { Set(() => Items, ref _items, value); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveImageCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveImageCommand
        {
            get
            {
                // Created on first use and cached; Cleanup clears the field so a later access
                // builds a new command.
                return _saveImageCommand ?? (_saveImageCommand =
                    new GalaSoft.MvvmLight.Command.RelayCommand(SaveImage));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _openImageCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand OpenImageCommand
        {
            get
            {
                return _openImageCommand ?? (_openImageCommand =
                    new GalaSoft.MvvmLight.Command.RelayCommand(OpenImage));
            }
        }



        #endregion

        #region constructors

        /// <summary>
        /// Instantiate New ImageEditorDialogViewModel
        /// </summary>
        public ImageEditorDialogViewModel() : base("Image Editor", "Image Editor", new ResourceIcon(string.Empty))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Refresh

        public async override Task RefreshAsync(object parameter)
        {
            // A new provider is created on each refresh, so each editor session starts from a
            // fresh control instance.
            ImageEditorUI = ControlInstanceProvider.GetNewProvider();
            _parameter = parameter as UploadImageParameter;
            if (_parameter != null)
            {

                _fileName = _parameter.ComponentName;
                _sourceId = _parameter.SourceId;
                _parentId = _parameter.ParentId;
                _vesselId = _parameter.VesselId;
                _documentId = _parameter.EttId;
                _datId = _parameter.DatId;
                _filePath = _parameter.FilePath;
                _imageMaxSize = _parameter.MaxSizeAllowed;
                _ssmId = _parameter.SsmId;
                _dctId = _parameter.DctId;
                _imageFileFilters = _parameter.FileFilters;

                // The extension is only known when a file path is supplied; with an in-memory
                // image and no path it stays unset, and SaveImage does nothing until OpenImage
                // loads a file.
                if (!string.IsNullOrWhiteSpace(_filePath))
                {
                    _fileExtension = Path.GetExtension(_filePath);
                }

                // An in-memory image takes priority over the file path; if neither is given, Image
                // keeps its previous value.
                if (_parameter.Image != null)
                {
                    Image = new RadBitmap(_parameter.Image);
                }
                else if (!string.IsNullOrWhiteSpace(_filePath))
                {
                    Image = new RadBitmap(await GetImageAsync(_filePath));
                }

                Items = _parameter.ImageCollection as DocumentDetailCollectionViewModel;
                RefreshImageDetail = _parameter.RefreshImageDetail;
                // The callback is cast to an action taking object, which can then be held as an
                // action taking the document list.
                RefreshItemsDetail = (Action<object>)_parameter.RefreshItemsDetail;
            }
        }

        /// <summary>
        /// using BitmapImage instead of fileName due to file Locked issue
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        private Task<BitmapImage> GetImageAsync(string imagePath)
        {
            // Decoding runs on a thread-pool thread; with the OnLoad cache option the whole file
            // is read during EndInit so no stream on the file stays open, and Freeze lets the
            // bitmap be used from the UI thread that wraps it in a RadBitmap.
            return Task.Run(() =>
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.UriSource = new Uri(imagePath, UriKind.Absolute);
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            });
        }
        #endregion

        #region Save Image

        private void SaveImage()
        {
            var editorUi = ImageEditorUI?.CastInstanceAs<RadImageEditorUI>();
            // Saving needs a refreshed parameter, a known extension and component name, and a live
            // editor control; if any is missing the command does nothing and shows no message.
            if (_parameter != null && !string.IsNullOrWhiteSpace(_fileExtension) && !string.IsNullOrWhiteSpace(_fileName) && editorUi != null)
            {
                var tempFilePath = Path.Combine(Directories.GetLocalDirectory(), "Temp");
                Directories.EnsureDirectoryExists(tempFilePath, VMService.LoggerService);

                // Strips characters not allowed in file names, e.g. a component name "Pump:A/1"
                // becomes "PumpA1".
                _fileName = string.Join("", _fileName.Split(Path.GetInvalidFileNameChars()));

                // Picks a name that does not yet exist in Temp, so an earlier export of the same
                // component is not overwritten.
                _newFilePath = GetAvailableFilePath(Path.Combine(Directories.GetLocalDirectory(), "Temp", _fileName + _fileExtension));

                try
                {
                    // Applies the tool still in progress, such as a pending crop, so the exported
                    // image includes it.
                    editorUi.ImageEditor.CommitTool();

                    // The export format follows the extension of the source file, e.g. ".PNG"
                    // selects the PNG provider after lowering.
                    IImageFormatProvider formatProvider = ImageFormatProviderManager.GetFormatProviderByExtension(_fileExtension.ToLower());

                    using (Stream stream = System.IO.File.Open(_newFilePath, FileMode.OpenOrCreate))
                    {
                        formatProvider.Export(editorUi.ImageEditor.Image, stream);
                    }

                    #region Size Check

                    double? imageSize = null;
                    List<CloudEntityExtensionDetail> extensionDetails = null;
                    //if image max size from parameter is not null
                    if (Items != null && Items.Parameters != null)
                    {
                        // The per-list limit is given in kilobytes; it is converted to megabytes
                        // below.
                        imageSize = Items.Parameters.MaxAttachmentSizeInKb.HasValue ? Convert.ToDouble(Items.Parameters.MaxAttachmentSizeInKb) : null;
                        extensionDetails = Items.Parameters.CloudEntityExtensionDetails;
                    }
                    // Bytes to megabytes: 3,565,158 bytes gives 3.4.
                    var fileSize = new FileInfo(_newFilePath).Length / 1048576.0;

                    // A list limit of 5120 KB becomes 5 MB; without a list limit the global
                    // default is used.
                    var attachmentSize = imageSize.HasValue ? Math.Round(Convert.ToDouble(imageSize.Value) / 1024, 2) : VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                    // A limit configured for the file's extension overrides both, converted from
                    // bytes to MB, e.g. 10,485,760 becomes 10.
                    if (extensionDetails != null && extensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_newFilePath).Extension.ToLower()))
                    {
                        var extension = extensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_newFilePath).Extension.ToLower());
                        if (extension != null)
                        {
                            double size = Math.Round(extension.CteMaxUploadSize / 1048576.0, 2);// file size is in MB
                            attachmentSize = size;
                        }
                    }

                    // Returning here skips SetImageDetails and the steps after it, so the parent
                    // is not told about the exported file and the dialog stays open.
                    if (fileSize > attachmentSize) // image size is in mb and decimal value comes i.e 3.4 MB
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File '{0}' is greater than {1} MB!", _fileName, attachmentSize));
                        return;
                    }

                    // A zero-length export is rejected the same way.
                    if (fileSize <= 0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File '{0}' is a 0 byte file!", _fileName));
                        return;
                    }

                    #endregion
                }
                catch (Exception e)
                {
                    // Any failure while committing, exporting or measuring is only logged; the
                    // dialog stays open and the parent is not notified.
                    VMService.LoggerService.DocumentLog(e.ToString());
                    return;
                }


                // The parent gets the new path first, then the updated document list, and only
                // then is the dialog closed.
                SetImageDetails(_newFilePath);

                SaveComponentImageDetails(_newFilePath);

                CloseAfterSave();
            }
        }

        /// <summary>
        /// To set new image path in parent (viewModel)
        /// </summary>
        /// <param name="newFilePath"></param>
        private void SetImageDetails(string newFilePath)
        {

            // A direct callback wins; otherwise the path is broadcast with a token made of the
            // parent id plus "RefreshImageDetail", so only a listener registered with that token
            // receives it.
            if (RefreshImageDetail != null)
            {
                RefreshImageDetail(newFilePath);
            }
            else
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(newFilePath, _parentId + "RefreshImageDetail");
            }
        }

        /// <summary>
        /// Adding new inserted component Image details like componentName, FilePath etc
        /// </summary>
        /// <param name="filePath"></param>
        private void SaveComponentImageDetails(string filePath)
        {
            if (Items != null)
            {
                // The document being replaced is flagged as deleted rather than removed, so it
                // stays in the list with its id.
                if (!string.IsNullOrWhiteSpace(_documentId))
                {
                    var detailModel = Items.FirstOrDefault(x => x.EttId == _documentId);
                    if (detailModel != null)
                    {
                        detailModel.IsDeleted = true;
                    }
                }

                // Entries without an id have not been saved yet; removing them means at most one
                // unsaved image entry is in the list after the add below.
                if (Items.Any(x => string.IsNullOrWhiteSpace(x.EttId)))
                {
                    Items.RemoveAll(x => string.IsNullOrWhiteSpace(x.EttId));
                }

                // The new entry has no id or cloud name and is marked to sync, so it stands for a
                // new upload of the file at filePath.
                Items.Add(new DocumentDetailViewModel(new DocumentDetail()
                {
                    EttId = null,
                    DatId = null,
                    VesId = _vesselId,
                    SsmId = _ssmId,
                    DctId = _dctId,
                    SourceId = _sourceId,
                    FilePath = filePath,
                    UniqueIdentifier = Guid.Empty,
                    IsDeleted = false,
                    Title = _parameter.ComponentName,
                    CloudFileName = null,
                    RequiredToSync = true
                }, NavigationContext, false));
                // Every entry, not just the new one, is marked dirty.
                Items.ToList().ForEach(x => x.AddIsDirty());

                // As in SetImageDetails, the callback wins over a Messenger message keyed by the
                // parent id.
                if (RefreshItemsDetail != null)
                {
                    RefreshItemsDetail(Items);
                }
                else
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(Items, _parentId + "RefreshItemsDetail");
                }
            }
        }

        /// <summary>
        /// Generate Incremental number,if image with same name exists
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public string GetAvailableFilePath(string filePath)
        {
            // A blank path yields an empty string.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                var extension = Path.GetExtension(filePath);
                string newFilePath = filePath;
                var count = 0;
                string result = string.Empty;
                string newResult = string.Empty;
                // Each pass swaps the previous suffix for the next one: if C:\Temp\Pump.png exists
                // the first pass tries C:\Temp\Pump(1).png, the second replaces "(1).png" with
                // "(2).png", and so on until no file has that path.
                while (System.IO.File.Exists(newFilePath))
                {
                    newResult = result;

                    // result holds the suffix now being tried and newResult the one before it,
                    // which is the text Replace looks for from the second pass on.
                    result = "(" + ++count + ")" + extension;
                    if (count == 1)
                        newFilePath = newFilePath.Replace(extension, result);
                    else
                        newFilePath = newFilePath.Replace(newResult, result);
                }

                return newFilePath;
            }
            return string.Empty;
        }

        #endregion

        #region Open Image
        private void OpenImage()
        {
            var parameters = GetDialogParameters(_imageFileFilters);
            // The callback starts AddImageAsync without awaiting it, so the dialog callback
            // returns before the image is loaded.
            VMService.DialogService.OpenFileDialog(parameters, (b, result) =>
            {
                _ = AddImageAsync(b, result, _imageFileFilters);
            });
        }

        /// <summary>
        /// Returns the file path when the file passes every check, or null after showing all
        /// collected messages in one error alert.
        /// </summary>
        public string CanUploadFiles(string file, string fileFilters)
        {
            var parameters = GetDialogParameters(fileFilters);
            parameters.FileName = file;
            // A non-empty result means the file cannot be used and its text becomes the only
            // message; the type and size checks are then skipped.
            var fileName = parameters.IsFileinUse();

            double? imageSize = null;
            List<CloudEntityExtensionDetail> extensionDetails = null;
            //if image max size from parameter is not null
            if (Items != null && Items.Parameters != null)
            {
                imageSize = Items.Parameters.MaxAttachmentSizeInKb.HasValue ? Convert.ToDouble(Items.Parameters.MaxAttachmentSizeInKb) : null;
                extensionDetails = Items.Parameters.CloudEntityExtensionDetails;
            }

            string validationMessage = "";
            var isValid = true;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                // A wrong type does not stop the size checks, so one alert can list both problems.
                if (!parameters.ValidateSelectedFileForExtension())
                {
                    validationMessage += $"Sorry! File {file} is not an acceptable type." + System.Environment.NewLine;
                    isValid = false;
                }
                var fileSize = new FileInfo(file).Length / 1048576.0;


                // Limits are worked out as in SaveImage: the list limit in KB divided by 1024,
                // else the global default, with a per-extension byte limit taking precedence.
                var attachmentSize = imageSize.HasValue ? Math.Round(Convert.ToDouble(imageSize.Value) / 1024, 2) : VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                if (extensionDetails != null && extensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower()))
                {
                    var extension = extensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower());
                    if (extension != null)
                    {
                        double size = Math.Round(extension.CteMaxUploadSize / 1048576.0, 2);// file size is in MB
                        attachmentSize = size;
                    }
                }


                // Only one size message is added: an oversized file is not also reported as empty.
                if (fileSize > attachmentSize) // image size is in mb and decimal value comes i.e 3.4 MB
                {
                    validationMessage += $"File '{file}' is greater than {attachmentSize} MB!" + System.Environment.NewLine;
                    isValid = false;
                }
                else if (fileSize <= 0)
                {
                    validationMessage += $"Sorry! Size of file {file} is 0 bytes." + System.Environment.NewLine;
                    isValid = false;
                }
            }
            else
            {
                validationMessage += fileName;
                isValid = false;
            }

            if (!string.IsNullOrWhiteSpace(validationMessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, validationMessage.Trim());
            }
            if (isValid)
            {
                return file;
            }
            return null;
        }

        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            // The default filter offers JPEG, PNG and GIF together plus separate JPEG and PNG
            // entries; only one file can be chosen.
            FileDialogParameters parameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png",
                Title = "Open",
                Multiselect = false
            };
            return parameters;
        }

        private async Task AddImageAsync(bool? b, FileDialogParameters result, string imageFileFilters)
        {
            // Runs only when the dialog was confirmed and a file chosen.
            if (b == true && !string.IsNullOrWhiteSpace(result.FileName))
            {
                var validFile = CanUploadFiles(result.FileName, imageFileFilters);
                if (!string.IsNullOrWhiteSpace(validFile))
                {
                    // Path, extension and image are all replaced, so a later SaveImage exports in
                    // the new file's format.
                    _filePath = validFile;
                    _fileExtension = Path.GetExtension(result.FileName);
                    Image = new RadBitmap(await GetImageAsync(result.FileName));
                }
            }
        }


        #endregion

        /// <summary>
        /// Drops the parameter and image, cleans up and releases the editor provider, and clears
        /// the commands so they are rebuilt lazily if the view model is used again.
        /// </summary>
        public override void Cleanup()
        {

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
            _saveImageCommand = null;
            _openImageCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// RefreshAsync and AddImageAsync write these backing fields directly, so the change
        /// notification here only fires when a property is set through its setter.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                RaisePropertyChanged(() => FilePath);
            }
        }

        public string DatId
        {
            get { return _datId; }
            set
            {
                _datId = value;
                RaisePropertyChanged(() => DatId);
            }
        }

        public string SsmId
        {
            get { return _ssmId; }
            set
            {
                _ssmId = value;
                RaisePropertyChanged(() => SsmId);
            }
        }

        public string DctId
        {
            get { return _dctId; }
            set
            {
                _dctId = value;
                RaisePropertyChanged(() => DctId);
            }
        }
    }
}
