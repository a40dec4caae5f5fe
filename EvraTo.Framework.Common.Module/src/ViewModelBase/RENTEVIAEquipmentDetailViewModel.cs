/*
 * Backs one equipment-detail row with editable fuel figures and a single cloud-stored image,
 * wrapping the entity so each change marks the row dirty and notifies the view. Construction runs
 * OnInitialised, which registers the two fuel validation rules and picks a header and error texts
 * from EquipmentTypeID. The owner then calls SetData for the vessel and awaits
 * InitializeImageData, which sets the image size cap, loads the attachment collection and, once it
 * refreshes, downloads the first image into RENTEVIAEquipmentImage. Add, edit and delete commands
 * act on that collection through the shared image editor dialog, whose callbacks write back here
 * and raise RaiseExternalChange so the owner learns of edits.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RENTEVIAEquipmentDetailViewModel : BaseEntityWrapper<RENTEVIAEquipmentDetail>
    {
        /// <summary>
        /// Backing values for the command-enable properties further down; only their setters change
        /// them.
        /// </summary>
        private bool _canUploadEquipmentImage;
        private bool _canAddImage;
        private bool _canEditImage;
        private string _componentImageSelectionMessage;
        /// <summary>
        /// Texts returned by the two validation rules; they stay null unless OnInitialised
        /// recognises the equipment type.
        /// </summary>
        private string errorServiceFOMessage;
        private string errorConsumptionMessage;
        /// <summary>
        /// Set by the owner to hear about image changes; RaiseValueChanged invokes it only when it
        /// is not null.
        /// </summary>
        public Action RaiseExternalChange;
        #region Private Variables

        private string _vesselId;
        /// <summary>
        /// Attachment and cloud-entity ids of the first stored image, filled after the collection
        /// refresh and passed to the editor so it works on the existing image.
        /// </summary>
        private string _docAttachmentId;
        private string _imageEttId;
        /// <summary>
        /// Size cap handed to the image editor; InitializeImageData sets it to the global setting,
        /// or to 51200 when that setting is missing or zero.
        /// </summary>
        private long _imageMaxSize;
        private string _renteviaFilePath;
        /// <summary>
        /// Filter string for the add-image dialog; when blank, GetDialogParameters falls back to
        /// its fixed graphics filter.
        /// </summary>
        private string _imageFileFilters;
        private string _headerName;
        private ImageSource _equipmentImage;
        /// <summary>
        /// Path of the current image, either the picked local file or the file name from the cloud
        /// download; EditImage passes it to the editor.
        /// </summary>
        private string _filePath;
        private BitmapImage _renteviaEquipmentImage;
        private DocumentDetailCollectionViewModel _imageCollection;

        #endregion Private Variables

        #region Services

        /// <summary>
        /// Each command is built on first read and cached, so the view always binds the same
        /// instance and RaiseImageCommandChanges can refresh it.
        /// </summary>
        private RelayCommand _uploadEquipmentImageCommand;
        public RelayCommand UploadEquipmentImageCommand
        {
            get
            {
                return _uploadEquipmentImageCommand
                    ?? (_uploadEquipmentImageCommand = new RelayCommand(UploadEquipmentImage, CanUploadEquipmentImage));
            }
        }
        private RelayCommand _addImageCommand;
        public RelayCommand AddImageCommand
        {
            get
            {
                return _addImageCommand
                    ?? (_addImageCommand = new RelayCommand(AddImage, CanAddImage));
            }
        }
        private RelayCommand _editImageCommand;
        public RelayCommand EditImageCommand
        {
            get
            {
                return _editImageCommand
                    ?? (_editImageCommand = new RelayCommand(EditImage, CanEditImage));
            }
        }

        private RelayCommand _deleteImageCommand;
        public RelayCommand DeleteImageCommand
        {
            get
            {
                return _deleteImageCommand
                    ?? (_deleteImageCommand = new RelayCommand(DeleteImage, CanDeleteImage));
            }
        }

        #endregion
        /// <summary>
        /// RateOfConsumption
        /// </summary>
        public decimal? RateOfConsumption
        {
            get => Entity?.RateOfConsumption;
            // Setters follow one pattern: with no entity nothing happens; a changed value is
            // written and marks the row conditionally dirty; change notification fires even when
            // the value is equal.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RateOfConsumption, value))
                    {
                        Entity.RateOfConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RateOfConsumption);
                }
            }
        }

        /// <summary>
        /// ServiceFO
        /// </summary>
        public decimal? ServiceFO
        {
            get => Entity?.ServiceFO;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceFO, value))
                    {
                        Entity.ServiceFO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceFO);
                }
            }
        }

        /// <summary>
        /// IsEquipmentTypeApplicable
        /// </summary>
        public bool? IsEquipmentTypeApplicable
        {
            get => Entity?.IsEquipmentTypeApplicable;
            set
            {
                if (Entity != null)
                {
                    // Besides the usual write, a real change re-notifies ServiceFO and
                    // RateOfConsumption, because both are required only while this flag is true.
                    if (!Equals(Entity.IsEquipmentTypeApplicable, value))
                    {
                        Entity.IsEquipmentTypeApplicable = value;
                        AddConditionalIsDirty();
                        OnIsEquipmentTypeApplicableChanged();
                    }
                    RaisePropertyChanged(() => IsEquipmentTypeApplicable);
                }
            }
        }

        /// <summary>
        /// IsChangeOverApplicable
        /// </summary>
        public bool? IsChangeOverApplicable
        {
            get => Entity?.IsChangeOverApplicable;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsChangeOverApplicable, value))
                    {
                        Entity.IsChangeOverApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChangeOverApplicable);
                }
            }
        }

        /// <summary>
        /// Hours
        /// </summary>
        public decimal? Hours
        {
            get => Entity?.Hours;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hours, value))
                    {
                        Entity.Hours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hours);
                }
            }
        }

        #region Validation

        /// <summary>
        /// CreateValidations
        /// </summary>
        private void CreateValidations()
        {
            // Each rule reads the flag and message fields when it runs, not when it is registered,
            // so messages set later in OnInitialised are still used. For example, ServiceFO null
            // with the flag true returns the FO message; with the flag false or null the rule
            // returns null.
            AddPropertyValidation(() => ServiceFO,
                () =>
                {
                    if (ServiceFO == null && IsEquipmentTypeApplicable == true)
                    {
                        return errorServiceFOMessage;
                    }
                    return null;
                });
            AddPropertyValidation(() => RateOfConsumption,
                () =>
                {
                    if (RateOfConsumption == null && IsEquipmentTypeApplicable == true)
                    {
                        return errorConsumptionMessage;
                    }
                    return null;
                });
        }

        #endregion
        /// <summary>
        /// Picks a local image straight from a system dialog, checks it and shows it as
        /// EquipmentImage without going through the attachment collection.
        /// </summary>
        private void UploadEquipmentImage()
        {
            var file = new OpenFileDialog
            {
                Title = ComponentImageSelectionMessage,
                Filter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png"
            };
            if (file.ShowDialog() == true)
            {
                if (file.FileName != null)
                {
                    // The extension is compared as "*" plus its lower-case form, so "front.PNG"
                    // becomes "*.png" and matches; a file with no extension gives "*" and falls to
                    // the invalid-file alert.
                    string[] fileTypeFilter = { "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp" };
                    string fileExtension = Path.GetExtension(file.FileName);
                    if (fileTypeFilter.Any(s => s.Equals("*" + fileExtension.ToLower())))
                    {
                        var fileInfo = new FileInfo(file.FileName);
                        long length = fileInfo.Length;
                        // Checks run in order and stop at the first failure: empty file, more than
                        // 2,000,000 bytes, then a file name (with extension) longer than 30
                        // characters.
                        if (length == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Image size has to be greater than zero byte");
                            return;
                        }
                        if (length > 2000000)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Image size cannot be greater than 2 MB");
                            return;
                        }
                        if (Path.GetFileName(file.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Image file name length (with file extension) cannot be greater than 30");
                            return;
                        }
                        // Only a file passing all checks is shown; the path is kept and the row is
                        // marked dirty so the save can pick it up.
                        EquipmentImage = new BitmapImage(new Uri(file.FileName));
                        FilePath = file.FileName;
                        AddIsDirty();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid file selected");
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for loading images; the size cap must be set first because the editor calls
        /// made later read it.
        /// </summary>
        public async Task InitializeImageData(CancellationToken token)
        {
            _imageMaxSize = this.VMService.ModuleService?.GlobalSettings == null || this.VMService.ModuleService.GlobalSettings.VesselImageMaxSize == 0
                ? 50 * 1024
                : this.VMService.ModuleService.GlobalSettings.VesselImageMaxSize;
            // Awaits the first refresh of the collection; the image itself is set by the
            // refresh-complete handler.
            await GetImageCollection(token);
        }
        private async Task GetImageCollection(CancellationToken token)
        {
            // The handler is attached after the collection exists, and RefreshItems is awaited so
            // the caller resumes after the load.
            InitialiseImageCollection();

            if (ImageCollection != null)
            {
                ImageCollection.OnRefreshComplete += OnRefreshComplete;
                await ImageCollection.RefreshItems(token);
            }
        }
        private void InitialiseImageCollection()
        {
            // The collection is created once and reused; its SourceId ties the attachments to this
            // row's RENTEVIAEquipmentDetailID, so that id should be set before the first load.
            if (ImageCollection == null)
                ImageCollection = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.RENTEVIAEquipment,
                    Category = DocumentCategory.RENTEVIAEquipment,
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.ImageRelated),
                    EtxId = "GLAS00000242",
                    SourceId = RENTEVIAEquipmentDetailID
                });
        }

        /// <summary>
        /// Event handlers must return void, so this wrapper starts the async work.
        /// </summary>
        private async void OnRefreshComplete()
        {
            await OnComponentImageRefreshCompleteAsync();
        }

        private async Task OnComponentImageRefreshCompleteAsync()
        {
            // Only the first attachment is used as the equipment image; its ids are kept for later
            // edits and its content is downloaded. With no attachments the image is cleared and
            // the row is flagged as needing a new image.
            if (ImageCollection != null && ImageCollection.Any())
            {
                _docAttachmentId = ImageCollection.FirstOrDefault()?.DatId;
                _imageEttId = ImageCollection.FirstOrDefault().EttId;
                await SetComponentImage(_imageEttId);
            }
            else
            {
                RENTEVIAEquipmentImage = null;
                IsNewImage = true;
            }
            // The collection contents and image have changed, so the add, edit and delete commands
            // re-check whether they can run.
            RaiseImageCommandChanges();
        }
        /// <summary>
        /// Only commands that have already been created are refreshed, so a command the view never
        /// bound is not built here.
        /// </summary>
        /// <summary>
        /// Sets the vessel the equipment's images are added, edited and read for.
        /// </summary>
        public void SetData(string vesselId)
        {
            // The vessel id goes to the editor dialog in AddImage and EditImage.
            VesselId = vesselId;
        }

        /// <summary>
        /// Refreshes only commands that have already been built, so a command the view never bound
        /// is not created here.
        /// </summary>
        public void RaiseImageCommandChanges()
        {
            if (_addImageCommand != null)
            {
                _addImageCommand.RaiseCanExecuteChanged();
            }

            if (_editImageCommand != null)
            {
                _editImageCommand.RaiseCanExecuteChanged();
            }

            if (_deleteImageCommand != null)
            {
                _deleteImageCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Downloads one stored document by its cloud-entity id and turns its bytes into the
        /// displayed image.
        /// </summary>
        private async Task SetComponentImage(string ettId)
        {
            var request = new DownloadDocumentRequest()
            {
                EttId = ettId,
                EtxId = "GLAS00000242"
            };

            CloudDocumentData cloudFileDetail = null;
            // Busy is removed in finally, so the busy indicator is cleared whether the download
            // succeeds, is cancelled or throws.
            AddIsBusy();
            // The download uses its own default token, so the token passed to InitializeImageData
            // does not reach this call.
            var cancellationToken = new CancellationToken();
            try
            {
                cloudFileDetail = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentData(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // With no result, after a cancelled call, the current image and path stay as they
            // were; a result without bytes updates only the path.
            if (cloudFileDetail != null)
            {
                _filePath = cloudFileDetail.FileName;
                if (cloudFileDetail.DocumentByteStream != null)
                {
                    RENTEVIAEquipmentImage = SharedFunctions.GetImage(cloudFileDetail.DocumentByteStream);
                }

            }
            // Reached after any download that does not throw, so a stored image counts as existing
            // even when no bytes arrived.
            IsNewImage = false;
        }

        /// <summary>
        /// Opens a file dialog, validates the choice with CanUploadFiles and, if it passes, hands
        /// it to the shared image editor along with this row's ids and the existing image ids.
        /// </summary>
        private void AddImage()
        {
            var parameters = GetDialogParameters(_imageFileFilters);
            VMService.DialogService.OpenFileDialog(parameters, (isok, result) =>
            {
                // A cancelled dialog or blank name does nothing; CanUploadFiles shows its own
                // alerts and returns null for a rejected file.
                if (isok == true && !string.IsNullOrWhiteSpace(result.FileName))
                {
                    string selectedFile = CanUploadFiles(result.FileName, _imageFileFilters);
                    if (!string.IsNullOrWhiteSpace(selectedFile))
                    {
                        // The editor reports back through two callbacks: SetImageAttachment with
                        // the updated collection and RefreshComponentImageDetail with the new
                        // image file.
                        VMService.ModuleNavigationService.Common.NavigateImageEditorDialogView(NavigationContext, new UploadImageParameter
                        {
                            FilePath = result.FileName,
                            VesselId = _vesselId,
                            SourceId = RENTEVIAEquipmentDetailID,
                            ComponentName = HeaderName,
                            ParentId = ID,
                            MaxSizeAllowed = _imageMaxSize,
                            ImageCollection = ImageCollection,
                            EttId = _imageEttId,
                            DatId = _docAttachmentId,
                            SsmId = EnumsHelper.GetKeyValue(SubModule.RENTEVIAEquipment),
                            DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.ImageRelated),
                            FileFilters = _imageFileFilters,
                            RefreshItemsDetail = SetImageAttachment,
                            RefreshImageDetail = RefreshComponentImageDetail
                        });
                    }
                }
            });
        }
        /// <summary>
        /// Builds a dialog filter from the collection's extension details in the "Image" group and
        /// copies those details into the collection parameters. For details PNG/.png and JPEG/.jpg
        /// the filter becomes "PNG|*.png|JPEG|*.jpg|All Files|*.png;*.jpg".
        /// </summary>
        private void GetImageFileFilters()
        {
            var cloudEntityExtensionDetails = ImageCollection.CloudEntityExtensionDetails;
            if (cloudEntityExtensionDetails != null && cloudEntityExtensionDetails.Any())
            {
                var extensionDetails = cloudEntityExtensionDetails.Where(x => x.DetGroupName == "Image");
                if (extensionDetails != null && extensionDetails.Any())
                {
                    var fileFilterTemp = new List<string>();
                    foreach (var newFilter in extensionDetails)
                    {
                        fileFilterTemp.Add("*" + newFilter.DetExtension);
                        // Each pair is appended to the existing field value, so any text already
                        // there is kept in front.
                        _imageFileFilters = _imageFileFilters + newFilter.DetName + "|" + "*" + newFilter.DetExtension + "|";
                    }
                    // Trim removes the trailing separator left by the loop before the combined
                    // entry is added.
                    _imageFileFilters = _imageFileFilters.Trim('|');
                    if (fileFilterTemp != null && fileFilterTemp.Any())
                    {
                        _imageFileFilters = _imageFileFilters + "|" + "All Files" + "|" + string.Join(";", fileFilterTemp);
                    }
                }
                // The parameters and collection lists are cleared and refilled, not replaced, so
                // each ends up holding the same image-group details.
                if (ImageCollection != null && ImageCollection.Parameters != null)
                {
                    if (ImageCollection.Parameters.CloudEntityExtensionDetails == null)
                    {
                        ImageCollection.Parameters.CloudEntityExtensionDetails = new List<CloudEntityExtensionDetail>();
                    }
                    else
                    {
                        ImageCollection.Parameters.CloudEntityExtensionDetails.Clear();
                    }
                    ImageCollection.Parameters.CloudEntityExtensionDetails.AddRange(extensionDetails);
                    if (ImageCollection.CloudEntityExtensionDetails == null)
                    {
                        ImageCollection.CloudEntityExtensionDetails = new List<CloudEntityExtensionDetail>();
                    }
                    else
                    {
                        ImageCollection.CloudEntityExtensionDetails.Clear();
                    }
                    ImageCollection.CloudEntityExtensionDetails.AddRange(ImageCollection.Parameters.CloudEntityExtensionDetails);
                    ImageCollection.Parameters.FileFilter = _imageFileFilters;
                }
            }
        }
        /// <summary>
        /// Returns the file path when every check passes, or null after showing all collected
        /// problems in one warning.
        /// </summary>
        public string CanUploadFiles(string file, string fileFilters)
        {
            var parameters = GetDialogParameters(fileFilters);
            parameters.FileName = file;
            // A file reported as in use skips every other check; its message is the only error.
            string errorFile = parameters.IsFileinUse();
            double? fileSizeLimit = null;
            List<CloudEntityExtensionDetail> extensionDetails = null;
            if (ImageCollection != null && ImageCollection.Parameters != null)
            {
                fileSizeLimit = ImageCollection.Parameters.MaxAttachmentSizeInKb == null ? null : ImageCollection.Parameters.MaxAttachmentSizeInKb.Value;
                extensionDetails = ImageCollection.Parameters.CloudEntityExtensionDetails;
            }

            string errorMessage = "";
            bool isValidFile = true;

            if (string.IsNullOrWhiteSpace(errorFile))
            {
                // An unacceptable extension does not stop the size checks, so one warning can list
                // both problems.
                if (!parameters.ValidateSelectedFileForExtension())
                {
                    errorMessage += string.Format("Sorry! File {0} is not an acceptable type.", file) + Environment.NewLine;
                    isValidFile = false;
                }
                // Size is in megabytes (bytes / 1048576). The default limit is the collection's KB
                // cap / 1024 rounded to two places, e.g. 2048 KB gives 2.00, otherwise the global
                // attachment maximum.
                var size = new FileInfo(file).Length / 1048576d;
                var fileSizeLimitUpper = fileSizeLimit.HasValue ? Math.Round(((double)fileSizeLimit.Value) / 1024, 2) : VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                // An extension-specific limit overrides the default. FileInfo.Extension includes
                // the dot, so a detail matches only when DetExtension does too, e.g. ".png"; its
                // byte limit 5242880 gives 5.00 MB.
                if (extensionDetails != null && extensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(parameters.FileName)).Extension.ToLower()))
                {
                    var detail = extensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(parameters.FileName)).Extension.ToLower());
                    if (detail != null)
                    {
                        double uploadSize = Math.Round(detail.CteMaxUploadSize / 1048576d, 2);
                        fileSizeLimitUpper = uploadSize;
                    }
                }
                // A 3.1 MB file against a 2 MB limit gets the "greater than 2 MB" message; only
                // when within the limit is the zero-byte case checked.
                if (size > fileSizeLimitUpper)
                {
                    errorMessage += string.Format("File '{0}' is greater than {1} MB!", file, fileSizeLimitUpper) + Environment.NewLine;
                    isValidFile = false;
                }
                else if (size <= 0)
                {
                    errorMessage += string.Format("Sorry! Size of file {0} is 0 bytes.", file) + Environment.NewLine;
                    isValidFile = false;
                }
            }
            else
            {
                errorMessage += errorFile;
                isValidFile = false;
            }
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, errorMessage.Trim());
            }
            if (isValidFile)
                return file;
            return null;
        }
        /// <summary>
        /// Single-file dialog settings; a blank filter falls back to the same fixed graphics filter
        /// used by UploadEquipmentImage.
        /// </summary>
        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters)
                           ? fileFilters
                           : "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png",
                Title = "Open",
                Multiselect = false
            };
            return parameters;
        }
        /// <summary>
        /// Opens the editor on the current image with the stored path and ids, so changes apply to
        /// the existing attachment instead of adding one.
        /// </summary>
        private void EditImage()
        {
            VMService.ModuleNavigationService.Common.NavigateImageEditorDialogView(NavigationContext, new UploadImageParameter
            {
                FilePath = _filePath,
                VesselId = _vesselId,
                SourceId = RENTEVIAEquipmentDetailID,
                ComponentName = HeaderName,
                ParentId = ID,
                MaxSizeAllowed = _imageMaxSize,
                ImageCollection = ImageCollection,
                EttId = _imageEttId,
                DatId = _docAttachmentId,
                Image = RENTEVIAEquipmentImage,
                SsmId = EnumsHelper.GetKeyValue(SubModule.RENTEVIAEquipment),
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.ImageRelated),
                FileFilters = _imageFileFilters,
                RefreshItemsDetail = SetImageAttachment,
                RefreshImageDetail = RefreshComponentImageDetail
            });
        }
        /// <summary>
        /// Editor callback with the updated collection; anything other than a non-empty
        /// DocumentDetailCollectionViewModel is ignored.
        /// </summary>
        public void SetImageAttachment(object param)
        {
            if (param == null) return;
            var imageCollection = param as DocumentDetailCollectionViewModel;
            if (imageCollection != null && imageCollection.Any())
            {
                // The first item with a blank EttId is made the selection on this row's own
                // ImageCollection, not on the passed one; the commands are then refreshed and the
                // owner told.
                var firstItem = imageCollection.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.EttId));
                if (firstItem != null)
                {
                    ImageCollection.SelectedItem = firstItem;
                }
                RaiseImageCommandChanges();
                RaiseValueChanged();
            }
        }
        /// <summary>
        /// Delete needs a loaded collection with items, a selected item and a displayed image;
        /// MarkImageDelete relies on the selected item being set.
        /// </summary>
        private bool CanDeleteImage()
        {
            return ImageCollection != null && ImageCollection.Any() && ImageCollection.SelectedItem != null && RENTEVIAEquipmentImage != null;
        }

        /// <summary>
        /// Deleting happens only after the user confirms; declining leaves everything unchanged.
        /// </summary>
        private void DeleteImage()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected item?", confirmed =>
            {
                if (confirmed == true)
                {
                    MarkImageDelete();
                }
            });
        }

        /// <summary>
        /// The item is flagged as deleted, not removed, so the save can act on it; the display is
        /// cleared and the row flagged as needing a new image.
        /// </summary>
        private void MarkImageDelete()
        {
            ImageCollection.SelectedItem.IsDeleted = true;
            RENTEVIAEquipmentImage = null;
            IsNewImage = true;
            AddIsDirty();
            RaiseImageCommandChanges();
            RaiseValueChanged();
        }
        /// <summary>
        /// Editor callback with the saved image file; a blank name is ignored, otherwise the file
        /// is shown, its path kept and the change passed on.
        /// </summary>
        private void RefreshComponentImageDetail(string fileName)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                RENTEVIAEquipmentImage = new BitmapImage(new Uri(fileName));
                _filePath = fileName;
                AddIsDirty();
                RaiseImageCommandChanges();
                RaiseValueChanged();
            }
        }
        private void RaiseValueChanged()
        {
            if (RaiseExternalChange != null)
                RaiseExternalChange();
        }
        /// <summary>
        /// Runs from every constructor after the base sets the entity. Three equipment type ids
        /// each get their own header and texts; any other id leaves all three null, so the
        /// validation rules return null even when the flag is true.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();

            if (EquipmentTypeID == "GLAS00000003")
            {
                HeaderName = "Engine Details";
                errorConsumptionMessage = "Rate Fuel Of Consumption for engine details cannot be blank";
                errorServiceFOMessage = "Service System -FO Quantity for engine details cannot be blank";
            }
            else if (EquipmentTypeID == "GLAS00000004")
            {
                HeaderName = "Generator Details";
                errorConsumptionMessage = "Rate Fuel Of Consumption for generator details cannot be blank";
                errorServiceFOMessage = "Service System -FO Quantity for generator details cannot be blank";
            }
            else if (EquipmentTypeID == "GLAS00000005")
            {
                HeaderName = "Boiler Details";
                errorConsumptionMessage = "Rate Fuel Of Consumption for boiler details cannot be blank";
                errorServiceFOMessage = "Service System -FO Quantity for boiler details cannot be blank";
            }
        }
        private void OnIsEquipmentTypeApplicableChanged()
        {
            RaisePropertyChanged(() => ServiceFO);
            RaisePropertyChanged(() => RateOfConsumption);
        }

        /// <summary>
        /// Also used as the attachment SourceId when the image collection is created.
        /// </summary>
        public string RENTEVIAEquipmentDetailID
        {
            get { return Entity != null ? Entity.RENTEVIAEquipmentDetailID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RENTEVIAEquipmentDetailID, value))
                    {
                        Entity.RENTEVIAEquipmentDetailID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RENTEVIAEquipmentDetailID);
                }
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string HeaderName
        {
            get { return _headerName; }
            set
            {
                _headerName = value;
                RaisePropertyChanged(() => HeaderName);
            }
        }

        public ImageSource EquipmentImage
        {
            get { return _equipmentImage; }
            set
            {
                _equipmentImage = value;
                RaisePropertyChanged(() => EquipmentImage);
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

        /// <summary>
        /// Replacing the collection does not move the refresh handler attached in
        /// GetImageCollection.
        /// </summary>
        public DocumentDetailCollectionViewModel ImageCollection
        {
            get { return _imageCollection; }
            set
            {
                _imageCollection = value;
                RaisePropertyChanged(() => ImageCollection);
            }
        }

        /// <summary>
        /// Read once by OnInitialised; a later change does not update the header or validation
        /// texts.
        /// </summary>
        public string EquipmentTypeID
        {
            get { return Entity != null ? Entity.EquipmentTypeID : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentTypeID, value))
                    {
                        Entity.EquipmentTypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentTypeID);
                }
            }
        }

        /// <summary>
        /// These flags only store and notify; other code decides their values.
        /// </summary>
        public bool CanUploadEquipmentImage
        {
            get { return _canUploadEquipmentImage; }
            set
            {
                _canUploadEquipmentImage = value;
                RaisePropertyChanged(() => CanUploadEquipmentImage);
            }
        }

        public bool CanAddImage
        {
            get { return _canAddImage; }
            set
            {
                _canAddImage = value;
                RaisePropertyChanged(() => CanAddImage);
            }
        }

        public bool CanEditImage
        {
            get { return _canEditImage; }
            set
            {
                _canEditImage = value;
                RaisePropertyChanged(() => CanEditImage);
            }
        }

        public string ComponentImageSelectionMessage
        {
            get { return _componentImageSelectionMessage; }
            set
            {
                _componentImageSelectionMessage = value;
                RaisePropertyChanged(() => ComponentImageSelectionMessage);
            }
        }

        /// <summary>
        /// Displayed image; CanDeleteImage reads it and the editor gets it in EditImage.
        /// </summary>
        public BitmapImage RENTEVIAEquipmentImage
        {
            get { return _renteviaEquipmentImage; }
            set
            {
                _renteviaEquipmentImage = value;
                RaisePropertyChanged(() => RENTEVIAEquipmentImage);
            }
        }

        /// <summary>
        /// Stored on the entity, so a change also marks the row conditionally dirty.
        /// </summary>
        public bool IsNewImage
        {
            get { return Entity != null ? Entity.IsNewImage : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNewImage, value))
                    {
                        Entity.IsNewImage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsNewImage);
                }
            }
        }

        public RENTEVIAEquipmentDetailViewModel(RENTEVIAEquipmentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public RENTEVIAEquipmentDetailViewModel(RENTEVIAEquipmentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
        /// <summary>
        /// Creates a fresh entity for a new row; every constructor ends with OnInitialised.
        /// </summary>
        public RENTEVIAEquipmentDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new RENTEVIAEquipmentDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
