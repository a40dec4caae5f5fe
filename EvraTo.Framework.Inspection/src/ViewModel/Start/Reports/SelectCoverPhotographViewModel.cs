/*
 * Lets a user pick an existing inspection report photograph as the cover, or upload a new one, and
 * then reports the outcome to the parent screen. RefreshAsync reads the navigation parameter, then
 * builds or reuses a CommonPhotographViewModel limited to the inspection report image type and
 * listens to its section and cover-photo events. A chosen photograph is stored and the commands
 * are re-evaluated. Saving maps that photograph to an InspectionSectionRatingDocument and posts
 * it; on success it messages the parent and closes. Adding opens a file dialog and navigates to
 * the section photograph view, and a later EntityChangedMessage on the token registered in the
 * constructor is forwarded to the parent before closing.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Document;
using System.IO;
using System.Linq;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    /// <summary>
    /// Presents the view model that contains the collection of the Select Cover Photograph 
    /// for Inspection Report and logic for handling events such as select cover photograph
    /// and saving cover photograph.
    /// </summary>
    public class SelectCoverPhotographViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Parent screen identifier taken from the navigation parameter; it forms part of the
        /// messenger tokens used to notify the parent after a save or an attachment change.
        /// </summary>
        private string _parentId;
        private int _index;
        private string _vesselId;
        private string _ratingId;
        private string _sectionId;

        private string _viewId;
        private string _inspectionId;

        private InspectionNavigationParameter _parameters;

        /// <summary>
        /// Photograph last reported by the photograph list; it is null until one is chosen, and its
        /// DatId decides whether the save command can run.
        /// </summary>
        private InspectionDocumentViewModel _selectedCoverPhotograph;

        /// <summary>
        /// Allowed file types from the navigation parameter; when non-empty they replace the
        /// built-in image filter of the open-file dialog.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        private SpecialisedObservableCollection<InspectionSectionPhotographDetailViewModel> _sectionImageTypeList;

        /// <summary>
        /// Backs both EnableAddAttachment and CanAddNewCoverPhoto, and is also passed on as
        /// AreAccessible to the upload screen.
        /// </summary>
        private bool _enableAddAttachment;

        private CommonPhotographViewModel _photographs;

        private RelayCommand _saveCoverPhotographCommand;

        private RelayCommand _addNewPhotographCommand;
        #endregion Private Variables

        /// <summary>
        /// Gets or sets the value of Image Type list.
        /// </summary>
        /// <value>
        /// The Image Type For the Reports.
        /// </value>
        public SpecialisedObservableCollection<InspectionSectionPhotographDetailViewModel> SectionImageTypeList
        {
            get { return _sectionImageTypeList; }
            set { Set(() => SectionImageTypeList, ref _sectionImageTypeList, value); }
        }

        /// <summary>
        /// Gets the value of flag which indicates whether user can upload the file or not.
        /// </summary>
        /// <value>
        /// The flag which indicates whether user can upload the file or not.
        /// </value>
        public bool EnableAddAttachment
        {
            get
            {
                return _enableAddAttachment;
            }
        }

        /// <summary>
        /// Gets or sets the value of list of Photographs.
        /// </summary>
        /// <value>
        /// The list of photographs.
        /// </value>
        public CommonPhotographViewModel Photographs
        {
            get { return _photographs; }
            set
            {
                Set(() => Photographs, ref _photographs, value);
            }
        }

        /// <summary>
        /// Action to be performed on save cover photograph.
        /// </summary>
        /// <value>Value of save cover photograph.</value>
        public RelayCommand SaveCoverPhotographCommand
        {
            get
            {
                // Created lazily on first read, so RaiseCommandChanges reading this property
                // creates the command even if no binding has done so yet.
                return _saveCoverPhotographCommand
                    ?? (_saveCoverPhotographCommand = new RelayCommand(SaveCoverPhotograph, CanSaveCoverPhotograph));
            }
        }
        
        /// <summary>
        /// The action to add new cover photograph from the parent screen.
        /// </summary>
        /// <value>
        /// The value of the Add New Cover Photograph.
        /// </value>
        public RelayCommand AddNewPhotographCommand
        {
            get
            {
                return _addNewPhotographCommand
                    ?? ( _addNewPhotographCommand = new RelayCommand(AddNewCoverPhoto, CanAddNewCoverPhoto) );
            }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectCoverPhotographViewModel"/> class.
        /// </summary>
        public SelectCoverPhotographViewModel()
            : base("Select Cover Photograph",
                "Select Cover Photograph", null)
        {
            // Listens for document change messages on a token built from this instance's ID, the
            // same ID passed as ParentId in AddNewCoverPhotograph; Cleanup must unregister with
            // the identical token.
            Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + ID, SaveNewCoverPhotograph);
        }
        #endregion Constructor

        #region Public Functions
        /// <summary>
        /// Refreshes the current screen.
        /// </summary>
        /// <param name="parameter"><see cref="InspectionNavigationParameter"/> object.</param>
        /// <returns><see cref="Task"/> object.</returns>
        public override Task RefreshAsync(object parameter)
        {
            // Order matters: the vessel, inspection and file-type fields must be set before the
            // photograph list is built from them and before the commands re-check their
            // conditions.
            ExtractNavigationParameters(parameter);
            GetInspectionReportPhotographs();
            RaiseCommandChanges();
            
            return base.RefreshAsync(parameter);
        }
        /// <summary>
        /// To invoke the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCoverPhotographCommand != null)
            {
                SaveCoverPhotographCommand.RaiseCanExecuteChanged();
            }
            // Checks the field, not the property, so the add command is only re-evaluated once
            // something has already created it.
            if (_addNewPhotographCommand != null)
            {
                _addNewPhotographCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// To extract the parameters.
        /// </summary>
        /// <param name="parameters">The value of the <see cref="InspectionNavigationParameter" />.</param>
        private void ExtractNavigationParameters(object parameters)
        {
            // A parameter of any other type leaves every previously extracted value in place.
            _parameters = parameters as InspectionNavigationParameter;
            if (_parameters != null)
            {
                _vesselId = _parameters.VesselId;
                _inspectionId = _parameters.InspectionId;
                _parentId = _parameters.ParentId;
                // A null AreAccessible counts as false, which disables adding new photographs.
                _enableAddAttachment = _parameters.AreAccessible.GetValueOrDefault();
                _cloudEntityExtensionDetails = _parameters.CloudEntityExtensionDetails;
            }
        }

        /// <summary>
        /// To get inspection report photographs.
        /// </summary>
        private void GetInspectionReportPhotographs()
        {
            // Only images of the inspection report type are listed.
            List<string> imageTypes = new List<string>
            {
                EnumsHelper.GetKeyValue(InspectionReportAttribute.InspectionReport)
            };
            // The list is built once per instance; later refreshes reuse it with the vessel and
            // inspection ids from the first build and only call Refresh.
            if (Photographs == null)
            {
                Photographs = new CommonPhotographViewModel(NavigationContext, _vesselId, _inspectionId, imageTypes, false);
            }
            // Section changes supply the section and rating ids, and cover selection supplies the
            // save command's condition.
            Photographs.SelectedSectionChanged += OnSelectedSectionChanged;
            Photographs.CoverPhotgraphSelected += OnCoverPhotographSelected;
            Photographs.Refresh();
        }

        private void OnSelectedSectionChanged(InspectionRatingDetailViewModel selectedSection)
        {
            if (selectedSection != null)
            {
                // A null selection is ignored, so the previous section and rating ids remain.
                _sectionId = selectedSection.SecId;
                _ratingId = selectedSection.VisId;
            }
        }

        private void OnCoverPhotographSelected(InspectionDocumentViewModel selectedCoverPhotograph)
        {
            _selectedCoverPhotograph = selectedCoverPhotograph;
            // Re-evaluates the save command so the button reflects whether the new choice has a
            // DatId.
            RaiseCommandChanges();
        }

        private bool CanSaveCoverPhotograph()
        {
            // A blank or whitespace DatId counts as missing; for example, a photograph whose DatId
            // is " " cannot be saved.
            return _selectedCoverPhotograph != null && !string.IsNullOrWhiteSpace(_selectedCoverPhotograph.DatId);
        }

        private void SaveCoverPhotograph()
        {
            // Starts the save and returns at once; busy state, alerts and closing are handled
            // inside SaveCoverPhotographAsync.
            var task = SaveCoverPhotographAsync();
        }

        private InspectionSectionRatingDocument GetRequest(InspectionDocumentViewModel selectedPhotograph)
        {
            // Copies the selected photograph's fields across, with these exceptions: CreatedOn,
            // Description and CategoryName are renamed, and CategoryName fills both CategoryName
            // and ImageTypeDescription. VlkId is fixed to the inspection report key, and VstId
            // takes this screen's inspection id rather than a value from the photograph.
            return new InspectionSectionRatingDocument
            {
                CanRequestDocument = selectedPhotograph.CanRequestDocument,
                CategoryName = selectedPhotograph.CategoryName,
                CloudDocumentStatus = selectedPhotograph.CloudDocumentStatus,
                CloudFileName = selectedPhotograph.CloudFileName,
                CreatedDate = selectedPhotograph.CreatedOn,
                DatId = selectedPhotograph.DatId,
                DctId = selectedPhotograph.DctId,
                DocumentType = selectedPhotograph.DocumentType,
                EttId = selectedPhotograph.EttId,
                FileDescription = selectedPhotograph.Description,
                ImageTypeDescription = selectedPhotograph.CategoryName,
                IsCoverPhotograph = selectedPhotograph.IsCoverPhotograph,
                Originator = selectedPhotograph.Originator,
                SectionName = selectedPhotograph.SectionName,
                SourceId = selectedPhotograph.SourceId,
                SsmId = selectedPhotograph.SsmId,
                ThbId = selectedPhotograph.ThbId,
                Title = selectedPhotograph.Title,
                VesId = selectedPhotograph.VesId,
                VlkId = EnumsHelper.GetKeyValue(InspectionReportAttribute.InspectionReport),
                VsdId = selectedPhotograph.VsdId,
                VseId = selectedPhotograph.VseId,
                VstId = _inspectionId
            };
        }

        /// <summary>
        /// Asynchronously saves the selected cover photograph.
        /// </summary>
        /// <returns>The object of <see cref="Task" /> operation.</returns>
        private async Task SaveCoverPhotographAsync()
        {
            AddIsBusy();
            // The token of any earlier pending request is released before a new token is created
            // for this call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<InspectionSectionRatingDocument> result = null;
            try
            {
                // Besides the command's DatId check, VesId must also be present; otherwise no
                // request is sent, result stays null and the error alert below is shown.
                if (_selectedCoverPhotograph != null && !string.IsNullOrWhiteSpace(_selectedCoverPhotograph.VesId)
                    && !string.IsNullOrWhiteSpace(_selectedCoverPhotograph.DatId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveCoverPhotograph(GetRequest(_selectedCoverPhotograph), token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on every exit from the try block, including cancellation, so the busy
                // indicator is cleared.
                RemoveIsBusy();
            }

            // A cancelled call leaves result null, so cancellation ends in the same failure alert
            // as an unsuccessful response.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Cover Photograph saved successfully.");
                // Tells the parent to reload its cover photograph, using a token formed from
                // _parentId followed by the fixed suffix.
                Messenger.Default.Send(result.OperationSuccess, _parentId + "RefreshCoverPhotograph");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Save Cover Photograph failed.");
            }
        }

        /// <summary>
        /// To check whether the Add New Cover Photograph action can be performed.
        /// </summary>
        /// <returns>returns the value of can perform the Add New Cover Photograph action or not.</returns>
        private bool CanAddNewCoverPhoto()
        {
            // Reflects AreAccessible as read on the last refresh.
            return _enableAddAttachment;
        }

        /// <summary>
        /// To perform add new cover photograph action.
        /// </summary>
        private void AddNewCoverPhoto()
        {
            string filter = null;

            // Builds name and pattern pairs: details ("JPEG", ".jpg") and ("PNG", ".png") give
            // "JPEG|*.jpg|PNG|*.png|", and the trim then removes the trailing bar.
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                {
                    filter += item.DetName + "|*" + item.DetExtension + "|";
                }
                filter = filter.Trim('|');
            }

            // Without an inspection id no dialog opens, since that id becomes the SourceId of the
            // new attachment.
            if (!string.IsNullOrWhiteSpace(_inspectionId))
            {
                FileDialogParameters parameters = new FileDialogParameters(true)
                {
                    Filter = !string.IsNullOrWhiteSpace(filter) ? filter : @"JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif|" +
                        "Portable Network Graphic (*.png)|*.png|"
                        + "Bitmaps (*.bmp)|*.bmp|TIFF files (*.tif;*.tiff)|*.tif;*.tiff|" +
                        "All supported graphics (*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff)" +
                        "|*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff",
                    Title = "Open",
                    Multiselect = false
                };

                // Halving the number of bar-separated segments gives the number of name and
                // pattern pairs. The default filter splits into 10 segments, giving 5, which is
                // the last pair (all supported graphics) when the index counts from one.
                parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
                VMService.DialogService.OpenFileDialog(parameters, (bool? b, FileDialogParameters result) =>
                {
                    // Only an explicit true result with a non-blank file name continues; a false
                    // or null result does nothing.
                    if (b == true && !string.IsNullOrWhiteSpace(result.FileName))
                    {
                        AddNewCoverPhotograph(_inspectionId, result.FileName);
                    }
                });
            }
        }

        /// <summary>
        /// Method to add new cover photograph.
        /// </summary>
        /// <param name="inspectionId">Specifies the inspection ID (GUID) value.</param>
        /// <param name="fileName">Specifies the file name.</param>
        private void AddNewCoverPhotograph(string inspectionId, string fileName)
        {
            // For C:\Photos\deck.jpg, FileName and ImageName become deck.jpg while FilePath keeps
            // the full path. ParentId is this instance's ID, which matches the messenger token
            // registered in the constructor.
            var parameter = new InspectionNavigationParameter
            {
                ParentId = ID,
                IsViewMode = false,
                FileName = Path.GetFileName(fileName),
                ImageName = Path.GetFileName(fileName),
                IsNewImage = true,
                FilePath = fileName,
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.InspectionReportCloud),
                SubModuleId = EnumsHelper.GetKeyValue(SubModule.Inspection),
                AreAccessible = _enableAddAttachment,
                IsCoverImage = true,
                AttachmentParameters = new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters
                {
                    SourceId = inspectionId,
                    VesselId = _vesselId,
                    IsFinalSave = true,
                    DocumentSubModule = SubModule.Inspection,
                    Category = DocumentCategory.InspectionReport,
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.InspectionReportCloud),
                    GetThumbnailData = false,
                    EtxId = "GLAS00000137",
                    CloudEntityExtensionDetails = _cloudEntityExtensionDetails
                }
            };
            // Nothing is saved here; this only opens the section photograph screen with the
            // prepared parameter.
            VMService.ModuleNavigationService.Inspection.NavigateViewSectionPhotograph(NavigationContext, parameter);

        }

        /// <summary>
        /// Saves a new cover photograph.
        /// </summary>
        /// <param name="selectedItem">Specifies a change of data document.</param>
        private void SaveNewCoverPhotograph(EntityChangedMessage<DocumentDetailViewModel> selectedItem)
        {
            if (selectedItem != null)
            {
                // Forwards the same message to the parent on its RefreshAttachments token and then
                // closes; a null message is ignored.
                Messenger.Default.Send(selectedItem, "RefreshAttachments" + _parentId);
                CloseAfterSave();
            }
        }

        #endregion Private Functions

        #region Cleanup
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Removing the registration requires the same token that the constructor used.
            Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + ID, SaveNewCoverPhotograph);

            #region Variables

            if (_parameters != null)
            {
                _parameters = null;
            }

            if (_selectedCoverPhotograph != null)
            {
                // The selected photograph is cleaned up along with this screen.
                _selectedCoverPhotograph.Cleanup();
                _selectedCoverPhotograph = null;
            }

            if (Photographs != null)
            {
                // The handlers are detached before the list is cleaned up, so the list no longer
                // calls back into this instance.
                Photographs.CoverPhotgraphSelected -= OnCoverPhotographSelected;
                Photographs.SelectedSectionChanged -= OnSelectedSectionChanged;
                Photographs.Cleanup();
                Photographs = null;
            }

            if (SectionImageTypeList != null)
            {
                SectionImageTypeList.Cleanup();
                SectionImageTypeList = null;
            }

            #endregion private variables

            #region Relaycommand

            // Clearing the fields makes the lazy getters build fresh commands if they are read
            // again.
            _saveCoverPhotographCommand = null;

            _addNewPhotographCommand = null;
            #endregion Relaycommand
            
            // Base cleanup runs last, after this screen's own resources are released.
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
