/*
 * Drives a dialog that shows the photographs attached to one inspection section rating, lets the
 * user step through them, and lets them attach new images to a chosen section image type.
 * RefreshAsync reads the navigation parameter, loads the section image types (which decide whether
 * adding is enabled), then loads the images and selects the first. Browsing relies on an integer
 * Index given to each image in load order and the shared _index field, and RaiseCommandChanges
 * re-evaluates the commands after every move. Adding goes through a file dialog and the common
 * add-attachments navigation. A "RefreshAttachments" message keyed by this view's ID reloads the
 * data and records that something was added, which Close reports to the parent under its ParentId.
 */
using EvraTo.Framework.Common.Model.DocumentAPI;
namespace EvraTo.Framework.Inspection.ViewModel.Start.ImageViewer
{
    using DataServices.Shared.Enumerations.Common;
    using DataServices.Shared.Enumerations.Document;
    using Framework.Common.Messaging;
    using Framework.Common.Module.ViewModel.InspectionManager;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Model;
    using Framework.Common.Model.Icons;
    using Framework.Common.Model.VesselDetails;
    using Framework.Common.ModuleNavigation.Common;
    using Framework.Common.ModuleNavigation.Inspection;
    using Framework.Common.ViewModel;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Contracts.Custom.Inspections;

    /// <summary>
    /// View model for the image viewer dialog; it takes its ids from an
    /// InspectionNavigationParameter and must be refreshed with one before it shows anything.
    /// </summary>
    public class InspectionImageViewerViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Message token under which Close sends the _attachmentAdded flag; it comes from the
        /// navigation parameter's ParentId.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Index of the image currently shown. The navigation commands compare it with the smallest
        /// and largest Index in Images, so it must use the numbering that SelectFirstImage assigns.
        /// </summary>
        private int _index;
        private string _vesselId;
        private string _ratingId;
        /// <summary>
        /// Kept so that RefreshDetails can run RefreshAsync again with the same navigation
        /// parameter.
        /// </summary>
        private InspectionNavigationParameter _parameters;
        private string _sectionId;
        /// <summary>
        /// Set to true when a refresh message arrives and never reset afterwards; Close sends its
        /// value to the parent.
        /// </summary>
        private bool _attachmentAdded = false;
        /// <summary>
        /// Copy of ID taken in the constructor. It forms the suffix of the message token and is
        /// passed to the add-attachments navigation.
        /// </summary>
        private readonly string _viewId;
        private string _inspectionId;
        /// <summary>
        /// When true, adding attachments stays disabled whatever the security permission says.
        /// </summary>
        private bool _isViewMode;

        #region Public Properties

        private string _imageName;
        public string ImageName
        {
            get { return _imageName; }
            set { Set(() => ImageName, ref _imageName, value); }
        }

        private SpecialisedObservableCollection<InspectionDocumentViewModel> _images;
        public SpecialisedObservableCollection<InspectionDocumentViewModel> Images
        {
            get
            {
                return _images;
            }

            set
            {
                Set(() => Images, ref _images, value);
            }
        }

        private InspectionDocumentViewModel _selectedImage;
        public InspectionDocumentViewModel SelectedImage
        {
            get
            {
                return _selectedImage;
            }

            set
            {
                // Set returns true only when the value actually changes, so ImageName is updated
                // only then and not when the same image is assigned again.
                if (Set(() => SelectedImage, ref _selectedImage, value))
                {
                    OnSelectedImageChanged();
                }
            }
        }

        private List<InspectionSectionPhotographDetail> _sectionImageTypeList;
        public List<InspectionSectionPhotographDetail> SectionImageTypeList
        {
            get
            {
                return _sectionImageTypeList;
            }

            set
            {
                Set(() => SectionImageTypeList, ref _sectionImageTypeList, value);
            }
        }

        /// <summary>
        /// Has no setter; GetImagesAsync writes the field and raises the property change itself.
        /// </summary>
        private bool _hasAttachments = false;
        public bool HasAttachments
        {
            get
            {
                return _hasAttachments;
            }
        }

        /// <summary>
        /// Calculated in GetSectionImageTypes; it is also the only input to CanAddAttachment.
        /// </summary>
        private bool _enableAddAttachment;
        public bool EnableAddAttachment
        {
            get
            {
                return _enableAddAttachment;
            }
        }

        #endregion 

        #region Public Commands

        private RelayCommand _nextImageCommand;

        public RelayCommand NextImageCommand
        {
            get
            {
                // The command is created on first access. RaiseCommandChanges checks the backing
                // field for null, so a command that was never built is skipped.
                return _nextImageCommand ??
                               (_nextImageCommand = new RelayCommand(
                               () =>
                               {
                                   SelectNextImage();
                               },
                               () =>
                               {
                                   return CanSelectNextImage();
                               }));
            }
        }

        private RelayCommand _previousImageCommand;

        public RelayCommand PreviousImageCommand
        {
            get
            {
                return _previousImageCommand ??
                               (_previousImageCommand = new RelayCommand(
                               () =>
                               {
                                   SelectPreviousImage();
                               },
                               () =>
                               {
                                   return CanSelectPreviousImage();
                               }));
            }
        }

        private RelayCommand<InspectionSectionPhotographDetail> _addAttachmentCommand;

        public RelayCommand<InspectionSectionPhotographDetail> AddAttachmentCommand
        {
            get
            {
                // The parameter is the section image type picked in the view. Only AddAttachment
                // uses it; CanAddAttachment ignores it.
                return _addAttachmentCommand ??
                               (_addAttachmentCommand = new RelayCommand<InspectionSectionPhotographDetail>(selectedSectionImageType =>
                               {
                                   AddAttachment(selectedSectionImageType);
                               }, selectedSectionImageType =>
                               {
                                   return CanAddAttachment(selectedSectionImageType);
                               }));
            }
        }

        private RelayCommand<int> _selectedImageCommand;

        public RelayCommand<int> SelectedImageCommand
        {
            get
            {
                // Has no CanExecute delegate, so it is always enabled. The index comes from the
                // view and is matched against each image's Index.
                return _selectedImageCommand ??
                                        (_selectedImageCommand = new RelayCommand<int>(selectedImageIndex =>
                                        {
                                            ShowSelectedImage(selectedImageIndex);
                                        }));
            }
        }


        #endregion

        #region Constructors

        public InspectionImageViewerViewModel()
            : base("View Images", "View Images dialog view.", (BaseIconViewModel)null)
        {
            _viewId = ID;
            // The token joins "RefreshAttachments" with this view's ID, so only messages sent for
            // this instance reach RefreshDetails. Cleanup unregisters with the same token.
            Messenger.Default.Register(this, "RefreshAttachments" + _viewId, new Action<EntityChangedMessage<DocumentDetailViewModel>>(RefreshDetails));

            // In the designer only an empty collection is assigned so bindings have a target; no
            // data is loaded.
            if (IsInDesignMode)
            {
                Images = new SpecialisedObservableCollection<InspectionDocumentViewModel>();
            }
        }

        #endregion

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Parameters are extracted first because both loads read the ids and the view-mode
            // flag they set.
            ExtractParameters(parameter);

            // The two loads are awaited one after the other. Each begins by releasing the current
            // cancellation token and creating a new one.
            await GetSectionImageTypes();
            await GetImagesAsync();
        }

        /// <summary>
        /// Makes the view re-query CanExecute for browsing and adding after the index or the data
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_nextImageCommand != null)
            {
                _nextImageCommand.RaiseCanExecuteChanged();
            }

            if (_previousImageCommand != null)
            {
                _previousImageCommand.RaiseCanExecuteChanged();
            }

            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Close()
        {
            // Sends the bool with _parentId as the token, so a parent registered for that token
            // learns whether an attachment was added while the dialog was open.
            Messenger.Default.Send(_attachmentAdded, _parentId);
            base.Close();
        }
        #endregion


        #region PrivatE Methods

        private async Task GetImagesAsync()
        {
            // The busy state is paired with RemoveIsBusy in the finally block. It is released on
            // cancellation and also before any other exception propagates.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Stays null when an id is blank or the request is cancelled, which leads to the
            // empty-collection branch below.
            List<InspectionSectionRatingDocument> result = null;
            InspectionRatingDocumentRequest request = new InspectionRatingDocumentRequest()
            {
                VesselId = _vesselId,
                RatingId = new List<string> { _ratingId },
                IsVesselView = IsVesselView,
                VstId = _inspectionId
            };

            try
            {
                // All three ids are required; if any one is blank, the service is not called.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionId) &&
                    !string.IsNullOrWhiteSpace(_ratingId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetInspectionSectionRatingDocument(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty result is treated the same as null.
            if (result != null && result.Any())
            {
                _hasAttachments = true;
                // Each returned rating document is mapped into a DocumentDetail wrapped in an
                // InspectionDocumentViewModel. Its attachment parameters point at the document's
                // SourceId under the Inspection sub-module and the InspectionSectionRatings
                // category. Thumbnail bytes come straight from the result, so GetThumbnailData is
                // false.
                Images = new SpecialisedObservableCollection<InspectionDocumentViewModel>(NavigationContext, (from image in result
                                               select new InspectionDocumentViewModel(new DocumentDetail()
                                               {
                                                   CanRequestDocument = image.CanRequestDocument,
                                                   CategoryName = image.ImageTypeDescription,
                                                   CloudDocumentStatus = image.CloudDocumentStatus,
                                                   CloudFileName = image.CloudFileName,
                                                   CreatedOn = image.CreatedDate.Value,
                                                   DatId = image.DatId,
                                                   DctId = image.DctId,
                                                   Description = image.FileDescription,
                                                   DocumentType = image.DocumentType,
                                                   EttId = image.EttId,
                                                   Originator = image.Originator,
                                                   SsmId = image.SsmId,
                                                   ThbId = image.ThbId,
                                                   Title = image.Title,
                                                   VesId = image.VesId,
                                                   WebAddress = image.WebAddress
                                               }, NavigationContext, new AttachmentParameters
                                               {
                                                   SourceId = image.SourceId,
                                                   DocumentSubModule = SubModule.Inspection,
                                                   Category = DocumentCategory.InspectionSectionRatings,
                                                   GetThumbnailData = false
                                               }, false, false, ID)
                                               {
                                                   ThumbnailData = image.ThbFileData
                                               }));

                // Numbers the new images and selects the first one; this runs only when images
                // were returned.
                SelectFirstImage();
            }
            else
            {
                _hasAttachments = false;
                // Uses an empty collection rather than null, so the ToList call below works and
                // both navigation commands report they cannot execute.
                Images = new SpecialisedObservableCollection<InspectionDocumentViewModel>(NavigationContext);
            }

            // SetThumbnail runs for every image after the collection is assigned; with no images
            // it does nothing.
            Images.ToList().ForEach(photograph => photograph.SetThumbnail());
            RaisePropertyChanged(() => HasAttachments);
        }

        private void SelectFirstImage()
        {
            // With no images nothing is selected and _index keeps its old value, but the commands
            // are still re-evaluated.
            if (Images != null && Images.Any())
            {
                int index = 0;
                // Indexes follow collection order; with three images they become 0, 1 and 2. These
                // are the numbers the navigation commands and SelectedImageCommand look up.
                Images.ToList().ForEach(x => x.Index = index++ );
                SelectedImage = Images.FirstOrDefault();
                SelectedImage.IsSelected = true;
                _index = SelectedImage.Index;
                // Clears IsSelected on every other image so that only the current one is flagged.
                Images.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, so the fields keep their earlier values.
            if (parameter is InspectionNavigationParameter)
            {
                InspectionNavigationParameter param = parameter as InspectionNavigationParameter;
                _parameters = param;
                if (param != null)
                {
                    _parentId = param.ParentId;
                    // Replaces the "View Images" title passed to the base constructor with the
                    // caller's title.
                    Title = param.Title;
                    _ratingId = param.RatingId;
                    _vesselId = param.VesselId;
                    _sectionId = param.SectionId;
                    _inspectionId = param.InspectionId;
                    _isViewMode = param.IsViewMode;
                }
            }
        }

        /// <summary>
        /// Raised when the selected image changed.
        /// </summary>
        private void OnSelectedImageChanged()
        {
            if (SelectedImage != null)
            {
                // When the selection becomes null, ImageName keeps its previous text.
                ImageName = SelectedImage.Title;
            }
        }

        private bool CanSelectNextImage()
        {
            // Example: with images indexed 0 to 2, Next is enabled while _index is 0 or 1 and
            // disabled at 2.
            return Images != null && Images.Any() && _index != Images.Max(x => x.Index);
        }

        private void SelectNextImage()
        {
            // The index is advanced before the lookup; CanSelectNextImage ensures a higher Index
            // exists when the command runs.
            _index++;

            if (Images != null && Images.Any())
            {
                SelectedImage = Images.FirstOrDefault(x => x.Index == _index);
                SelectedImage.IsSelected = true;
                // Deselects every image except the new one, keeping a single flagged selection.
                Images.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
            }

            RaiseCommandChanges();
        }

        private bool CanSelectPreviousImage()
        {
            // Mirrors CanSelectNextImage: with indexes 0 to 2, Previous is disabled only when
            // _index is 0.
            return Images != null && Images.Any() && _index != Images.Min(x => x.Index);
        }

        private void SelectPreviousImage()
        {
            // The index is moved back before the lookup; CanSelectPreviousImage ensures a lower
            // Index exists.
            _index--;

            if (Images != null && Images.Any())
            {
                SelectedImage = Images.FirstOrDefault(x => x.Index == _index);
                SelectedImage.IsSelected = true;
                Images.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the section image types.
        /// </summary>
        private async Task GetSectionImageTypes()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // The request is keyed by the section and rating ids from the navigation
                // parameter.
                GetSectionImageDetailRequest request = new GetSectionImageDetailRequest
                {
                    SectionId = _sectionId,
                    RatingId = _ratingId
                };
                // If the call is cancelled, SectionImageTypeList keeps its previous value.
                SectionImageTypeList = await VMService.DataService.VesselServiceCoreAPI.GetSectionImageDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Adding is enabled only when at least one section image type exists, the module
            // security key grants permission, and the dialog is not in view mode.
            _enableAddAttachment = SectionImageTypeList != null && SectionImageTypeList.Any()
                && VMService.ModuleService.GetSecurityKey("Inspection",
                                                          "9D8D8D64-872F-457D-8A2A-0A46592760C7").Permission && !_isViewMode;
            // The property has no setter, so the change is raised here after writing the field.
            RaisePropertyChanged(() => EnableAddAttachment);
        }

        /// <summary>
        /// Determines whether this instance [can add attachment] the specified selected section image type.
        /// </summary>
        /// <param name="selectedSectionImageType">Type of the selected section image.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can add attachment] the specified selected section image type; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddAttachment(InspectionSectionPhotographDetail selectedSectionImageType)
        {
            // Returns the flag set by the last GetSectionImageTypes, whatever section image type
            // is passed.
            return _enableAddAttachment;
        }

        /// <summary>
        /// Adds the attachment.
        /// </summary>
        /// <param name="selectedSectionImageType">Type of the selected section image.</param>
        private void AddAttachment(InspectionSectionPhotographDetail selectedSectionImageType)
        {
            // A null selection does nothing.
            if (selectedSectionImageType != null)
            {
                // There are two paths. If the image type already has a VsdId, the chosen files are
                // attached to it directly. Otherwise SaveInspectionRatingImage first creates the
                // record and then uses the id it returns.
                if (!string.IsNullOrWhiteSpace(selectedSectionImageType.VsdId))
                {
                    // The filter string alternates a label and its patterns, separated by "|". The
                    // last entry covers every listed format, including GIF.
                    string fileFilters = @"JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif" +
                                "|Portable Network Graphic (*.png)|*.png" +
                                "|Bitmaps (*.bmp)|*.bmp" +
                                "|TIFF files (*.tif;*.tiff)|*.tif;*.tiff" +
                                "|All supported graphics (*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff)" +
                                        "|*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff";

                    FileDialogParameters fileDialogParameters = DocumentDetailViewModel.GetDialogParameters(fileFilters);

                    // b is the dialog outcome; the code continues only when it is true and at
                    // least one file name was returned.
                    VMService.DialogService.OpenFileDialog(fileDialogParameters, (b, result) =>
                    {
                        if (b == true && result.FileNames != null && result.FileNames.Any())
                        {
                            AddAttachments(selectedSectionImageType.VsdId, result.FileNames);
                        }

                    });

                }
                else
                {
                    // Runs without being awaited, so AddAttachment returns before the save and its
                    // file dialog finish.
                    SaveInspectionRatingImage(selectedSectionImageType);
                }
            }
        }

        private void AddAttachments(string vsdId, IEnumerable<string> files)
        {
            // Files are tied to the given VsdId as their source, with final save requested and the
            // current vessel id included.
            AttachmentParameters attachmentNavigationParameter = new AttachmentParameters()
            {
                SourceId = vsdId,
                IsFinalSave = true,
                VesselId = _vesselId,
                DocumentSubModule = SubModule.Inspection,
                Category = DocumentCategory.InspectionSectionRatings
            };

            if (attachmentNavigationParameter != null)
            {                           
                // Passes this view's ID along with the file names to the common add-attachments
                // navigation.
                VMService.ModuleNavigationService.Common.NavigateAddAttachments(NavigationContext, attachmentNavigationParameter, files, _viewId, null);
            }
        }

        /// <summary>
        /// Saves the inspection rating image.
        /// </summary>
        /// <param name="selectedSectionImageType">Type of the selected section image.</param>
        private async Task SaveInspectionRatingImage(InspectionSectionPhotographDetail selectedSectionImageType)
        {
            // Uses the same busy and cancellation-token pattern as the load methods, which
            // replaces the current token.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            DataServices.Shared.Contracts.UpdateResponse<string> response = null;
            // The SdlId of the chosen type, together with the rating and section ids, identifies
            // the record that is saved.
            InspectionRatingDetailRequest request = new InspectionRatingDetailRequest
            {
                RatingId = _ratingId,
                SectionId = _sectionId,
                SdlId = selectedSectionImageType.SdlId
            };

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionRatingImageDetails(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a successful response continues; a failure or cancellation ends without opening
            // a dialog.
            if (response != null && response.OperationSuccess)
            {
                // The id returned by the save becomes the source id for the files that are
                // attached next.
                string vsdId = response.Result;

                // Offers a smaller set of formats than the other path: JPEG, PNG and GIF only.
                string fileFilters = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif" +
                                   "|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg" +
                                   "|Portable Network Graphic (*.png)|*.png";

                FileDialogParameters fileDialogParameters = DocumentDetailViewModel.GetDialogParameters(fileFilters);

                VMService.DialogService.OpenFileDialog(fileDialogParameters, (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddAttachments(vsdId, result.FileNames);
                    }
                });
            }
        }

        /// <summary>
        /// Refreshes the details.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void RefreshDetails(EntityChangedMessage<DocumentDetailViewModel> selectedItem)
        {
            // The flag is set before the reload, so Close reports it even if the reload does not
            // complete. The message contents are not read.
            _attachmentAdded = true;
            // The refresh is started but not awaited; it reloads both the section image types and
            // the images with the stored parameter.
            Task refreshTask = RefreshAsync(_parameters);
        }

        /// <summary>
        /// Shows the selected image.
        /// </summary>
        /// <param name="selectedImageIndex">Index of the selected image.</param>
        private void ShowSelectedImage(int selectedImageIndex)
        {
            // _index is set even when no image has that Index. In that case SelectedImage becomes
            // null and every image is deselected.
            _index = selectedImageIndex;

            if (Images != null && Images.Any())
            {
                SelectedImage = Images.FirstOrDefault(x => x.Index == _index);

                if (SelectedImage != null)
                {
                    SelectedImage.IsSelected = true;
                }

                Images.Where(x => x.Index != _index).ToList().ForEach(y => y.IsSelected = false);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token as the registration in the constructor, so this instance stops
            // receiving refresh messages.
            Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + _viewId, RefreshDetails);

            if (_images != null)
            {
                // The image collection and the selected image are cleaned up and their fields
                // cleared. Bindings that read them afterwards get null.
                _images.Cleanup();
                _images = null;
            }

            if (_selectedImage != null)
            {
                _selectedImage.Cleanup();
                _selectedImage = null;
            }

            // The commands are dropped; if the getters are read again, they build new instances.
            _nextImageCommand = null;
            _previousImageCommand = null;
            _addAttachmentCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
