using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    /// <summary>
    /// View model for grading one defect's vessel operational index: loads the vessel header, the
    /// grade options and any existing grade, lets exactly one grade be selected, and blocks closing
    /// until a save has run or an existing grade was loaded for update or view.
    /// </summary>
    public class VesselOperationalIndexViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// The on save (which will get fired after successfull save)
        /// </summary>
        private Action _onSave;

        /// <summary>
        /// The vessel id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The primary key identifier
        /// </summary>
        private string _sourcePkId;

        /// <summary>
        /// The module identifier
        /// </summary>
        private string _moduleId;

        /// <summary>
        /// The could close
        /// </summary>
        private bool _canClose;

        /// <summary>
        /// The vessel Operational Index rating detail
        /// </summary>
        private VoiRatingDetailResponse _voiRatingDetail;

        /// <summary>
        /// The vessel header detail
        /// </summary>
        private VesselPreviewViewModel _vesselHeaderDetail;

        /// <summary>
        /// The template view model
        /// </summary>
        private BaseViewModel _templateViewModel;

        /// <summary>
        /// The vessel operational index ratings list
        /// </summary>
        private SpecialisedObservableCollection<VoiRatingResponseViewModel> _voiRatingsList;

        /// <summary>
        /// The comments
        /// </summary>
        private string _comments;

        /// <summary>
        /// The is view mode
        /// </summary>
        private bool _isViewMode;

        /// <summary>
        /// The vessel operational index header note
        /// </summary>
        private string _voiHeaderNote;

        /// <summary>
        /// The vessel operational index header note description
        /// </summary>
        private string _voiHeaderNoteDescription;

        /// <summary>
        /// The is update voi
        /// </summary>
        private bool _isUpdateVoi;

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// The navigate vessel command
        /// </summary>
        private RelayCommand _navigateVesselCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets the template view model.
        /// </summary>
        /// <value>
        /// The template view model.
        /// </value>
        public BaseViewModel TemplateViewModel
        {
            get { return _templateViewModel; }
        }

        /// <summary>
        /// Gets or sets the vessel operational index ratings list.
        /// </summary>
        /// <value>
        /// The vessel operational index ratings list.
        /// </value>
        public SpecialisedObservableCollection<VoiRatingResponseViewModel> VoiRatingsList
        {
            get { return _voiRatingsList; }
            set { Set(() => VoiRatingsList, ref _voiRatingsList, value); }
        }

        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>
        /// The comments.
        /// </value>
        public string Comments
        {
            get { return _comments; }
            set { Set(() => Comments, ref _comments, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is view mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is view mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsViewMode
        {
            get { return _isViewMode; }
        }

        /// <summary>
        /// Gets the vessel operational index header note.
        /// </summary>
        /// <value>
        /// The vessel operational index header note.
        /// </value>
        public string VoiHeaderNote
        {
            get { return _voiHeaderNote; }
        }

        /// <summary>
        /// Gets the vessel operational index header note description.
        /// </summary>
        /// <value>
        /// The vessel operational index header note description.
        /// </value>
        public string VoiHeaderNoteDescription
        {
            get { return _voiHeaderNoteDescription; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is update voi.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is update voi; otherwise, <c>false</c>.
        /// </value>
        public bool IsUpdateVoi
        {
            get { return _isUpdateVoi; }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Save runs only while CanSave holds, so callers must invoke RaiseCommandChanges
                // after a selection changes; OnRatingSelected does this.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Gets the navigate vessel command.
        /// </summary>
        /// <value>
        /// The navigate vessel command.
        /// </value>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselOperationalIndexViewModel" /> class.
        /// </summary>
        public VesselOperationalIndexViewModel() : base("Update VOI", "Update VOI")
        {
            // Header notes are fixed text, so they are set once here rather than on each refresh.
            SetHeaderNotes();
            AddValidations();
        }

        #endregion

        #region Public Methods        

        /// <summary>
        /// Refreshes the async.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public async override Task RefreshAsync(object parameter)
        {
            // Parameters must be read before the loads start, because GetPreviousVOIRatingAsync
            // checks the mode flags and ids taken from them.
            ExtractParamters(parameter);

            //Fire these tasks in parallel
            ReleaseCurrentCancelationToken();
            // Releasing the previous token first means a second refresh cancels the loads still
            // running from the first.
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                // All three loads swallow their own cancellation, so WhenAll finishes normally
                // after a cancel and the code below still runs with whatever was loaded.
                await Task.WhenAll(
                    GetVesselHeaderDetailAsync(token),
                    GetVOIRatingsListAsync(token),
                    GetPreviousVOIRatingAsync(token)
                  );
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            // Preselecting the stored grade needs both the grade list and the stored detail, so it
            // has to wait until every parallel load has finished. A new grade leaves _canClose
            // false, so the screen cannot be closed until Save has run.
            if (_isUpdateVoi || _isViewMode)
            {
                _canClose = true;
                SetPreviousVOIRating();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raise if command state changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// override can close, as we need this disabled to close 
        /// Always close only after save
        /// </summary>
        /// <returns>
        /// Boolean value
        /// </returns>
        public override bool CanClose()
        {
            // False for a new grade until SaveAsync completes, whether or not that save succeeded.
            return _canClose;
        }

        /// <summary>
        /// Validates the overridden method for VOI ratings
        /// </summary>
        /// <returns>
        /// Boolean value
        /// </returns>
        public override bool Validate()
        {
            var canSave = true;
            // With no selection this check passes and only the base validation applies; CanSave
            // already blocks Save in that case.
            if (VoiRatingsList != null && VoiRatingsList.Any(x => x.IsSelected))
            {
                VoiRatingResponseViewModel selectedItem = VoiRatingsList != null ? VoiRatingsList.FirstOrDefault(x => x.IsSelected) : null;
                // Grades run from 1 (highest impact) to 5, so a value of 3 or less marks a severe
                // grade, and those need a comment. Example: a grade of 2 with blank or
                // whitespace-only comments is refused with an error alert.
                if (selectedItem != null && selectedItem.RatingValue <= 3)
                {
                    if (string.IsNullOrWhiteSpace(Comments))
                    {
                        canSave = false;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Kindly add comment when Defect VOI rating is 3 or less than 3");
                    }
                }
            }
            return canSave && base.Validate();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the header notes.
        /// </summary>
        private void SetHeaderNotes()
        {
            _voiHeaderNote = "The VOI for the defect must be selected from the options displayed. Review the description, select the relevant grade and add comments.";
            RaisePropertyChanged(() => VoiHeaderNote);

            _voiHeaderNoteDescription = "The Vessel Operational Index (VOI) is a way of categorising the impact of a defect with a grade from 1 to 5, where 1 has the highest impact on vessel operation and 5 has the least.\nOnce saved, the VOI can only be modified by Senior Ranks onboard or by the Technical Superintendent and should be closely monitored in the office.";
            RaisePropertyChanged(() => VoiHeaderNoteDescription);
        }

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => Comments,
                () =>
                {
                    // This property rule applies only in update mode, where any grade needs a
                    // comment. A new grade needs one only when it is 3 or lower, which Validate
                    // checks.
                    if (_isUpdateVoi && string.IsNullOrWhiteSpace(Comments))
                        return "Comments cannot be blank.";
                    else return null;
                });
        }

        /// <summary>
        /// Extracts the paramters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParamters(object parameter)
        {
            // Any other parameter type leaves every field unchanged, including the ids, which may
            // then be null for the loads.
            if (parameter is CommonViewNavigationParameter param)
            {
                _vesselId = param.VesselId;
                _moduleId = param.ModuleId;
                _sourcePkId = param.SourcePrimaryKeyId;
                _onSave = param.OnSaveAction;
                _templateViewModel = param.TemplateViewModel;
                RaisePropertyChanged(() => TemplateViewModel);
                _isViewMode = param.IsViewMode;
                RaisePropertyChanged(() => IsViewMode);
                _isUpdateVoi = param.IsEditMode;
                RaisePropertyChanged(() => IsUpdateVoi);
            }
        }

        /// <summary>
        /// Get VesselHeaderDetail Async
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetVesselHeaderDetailAsync(System.Threading.CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;

            try
            {
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            if (vesselDetail != null)
            {
                // A failed or cancelled load still sets an empty header model, so bindings never
                // see null after a refresh.
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Gets the voi ratings list.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetVOIRatingsListAsync(System.Threading.CancellationToken token)
        {
            List<VoiRatingResponse> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetVoiRatings(token);
            }
            catch (OperationCanceledException)
            { }
            if (result != null && result.Any())
            {
                // Each item reports a selection through OnRatingSelected, which keeps the
                // selection down to a single grade.
                VoiRatingsList = new SpecialisedObservableCollection<VoiRatingResponseViewModel>(NavigationContext, result.Select(x => new VoiRatingResponseViewModel(x, NavigationContext) { OnSelected = OnRatingSelected }));
            }
            else
            {
                VoiRatingsList = new SpecialisedObservableCollection<VoiRatingResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Gets the previous voi rating.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetPreviousVOIRatingAsync(System.Threading.CancellationToken token)
        {
            try
            {
                // The stored grade is fetched only for update or view, and only when all three
                // keys are present; otherwise _voiRatingDetail keeps its current value.
                if ((_isUpdateVoi || _isViewMode) && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_sourcePkId) && !string.IsNullOrWhiteSpace(_moduleId))
                {
                    VoiRatingDetailRequest request = new VoiRatingDetailRequest() { SourceId = _sourcePkId, VesselId = _vesselId, VlkModuleId = _moduleId };
                    _voiRatingDetail = await VMService.DataService.SSMarineAPI.GetVoiRatingBySourceId(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Sets the previous voi rating.
        /// </summary>
        private void SetPreviousVOIRating()
        {
            if (_voiRatingDetail != null && !string.IsNullOrWhiteSpace(_voiRatingDetail.RatingId) && VoiRatingsList != null && VoiRatingsList.Any())
            {
                // When the stored RatingId is not in the loaded list, nothing is selected, but the
                // stored comments are still shown.
                VoiRatingResponseViewModel currentRatingModel = VoiRatingsList.FirstOrDefault(x => string.Equals(x.VrmId, _voiRatingDetail.RatingId));
                if (currentRatingModel != null)
                {
                    currentRatingModel.IsSelected = true;
                }
                Comments = _voiRatingDetail.Comments;
            }
        }

        /// <summary>
        /// Ons the rating selected.
        /// </summary>
        /// <param name="selectedratingId">The selectedrating identifier.</param>
        private void OnRatingSelected(string selectedratingId)
        {
            if (VoiRatingsList != null && VoiRatingsList.Any())
            {
                if (VoiRatingsList.Any(r => r.IsSelected))
                {
                    // SetIsSelected is used for the others, so clearing them does not re-enter
                    // this callback. Example: choosing grade 4 while grade 2 is selected clears
                    // grade 2 and leaves only grade 4.
                    VoiRatingsList.Where(r => r.IsSelected && !string.Equals(r.VrmId, selectedratingId)).ToList().ForEach(r => r.SetIsSelected(false));
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [ can save ].
        /// </summary>
        private bool CanSave()
        {
            // Requires exactly one selection; zero, or more than one during a transition, disables
            // Save.
            return VoiRatingsList != null && VoiRatingsList.Count(x => x.IsSelected) == 1;
        }

        /// <summary>
        /// Save
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                string selectedRatingId = null;
                VoiRatingResponseViewModel selectedItem = VoiRatingsList != null ? VoiRatingsList.FirstOrDefault(x => x.IsSelected) : null;
                if (selectedItem != null)
                {
                    selectedRatingId = selectedItem.VrmId;
                }

                // The task is started without being awaited; SaveAsync reports its own outcome
                // through alerts and closes the view itself.
                var saveTask = SaveAsync(selectedRatingId);
            }
        }

        /// <summary>
        /// Save Async
        /// </summary>
        /// <param name="selectedRatingId">The selected rating identifier.</param>
        private async Task SaveAsync(string selectedRatingId)
        {
            UpdateResponse<VoiRatingDetailResponse> result = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            // A new record starts in the Open status. An existing record keeps its ids and status,
            // and only its grade and comments change.
            if (_voiRatingDetail == null)
            {
                _voiRatingDetail = new VoiRatingDetailResponse()
                {
                    VesselId = _vesselId,
                    VlkModuleId = _moduleId,
                    RatingId = selectedRatingId,
                    SourceId = _sourcePkId,
                    StatusId = EnumsHelper.GetKeyValue(VOIStatus.Open),
                    Comments = !string.IsNullOrWhiteSpace(Comments) ? Comments : null
                };
            }
            else
            {
                _voiRatingDetail.RatingId = selectedRatingId;
                // Whitespace-only comments are sent as null.
                _voiRatingDetail.Comments = !string.IsNullOrWhiteSpace(Comments) ? Comments : null;
            }

            AddIsBusy();
            try
            {
                // With no selected grade nothing is sent, result stays null, and the failure alert
                // is shown.
                if (!string.IsNullOrWhiteSpace(selectedRatingId) && _voiRatingDetail != null)
                {
                    result = await VMService.DataService.SSMarineAPI.SaveVoiRating(_voiRatingDetail, token);
                }
            }
            catch (OperationCanceledException)
            { }
            catch (Exception)
            { }
            finally { RemoveIsBusy(); }

            // Cancellation also leaves result null, so a cancelled save is reported as a failure.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel operational index details saved successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save vessel operational index details.");
            }

            //Call on save to update back the data
            _onSave?.Invoke();
            //End : Call on save to update back the data
            _canClose = true;
            // OnSave runs and the view closes after both success and failure, so the caller's data
            // is refreshed either way.
            CloseAfterSave();
        }

        /// <summary>
        /// Navigates the vessel.
        /// </summary>
        private void NavigateVessel()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }

        /// <summary>
        /// For Garbage Collection to occur propertly, commands should also be nullified
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up and released before base cleanup; the commands and
            // the callback are also released.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_templateViewModel != null)
            {
                _templateViewModel.Cleanup();
                _templateViewModel = null;
            }
            if (_voiRatingsList != null)
            {
                _voiRatingsList.Cleanup();
                _voiRatingsList = null;
            }

            if (_voiRatingDetail != null)
            {
                //Nothing to clean exceprt null'ing
                _voiRatingDetail = null;
            }
            _saveCommand = null;
            _navigateVesselCommand = null;
            _onSave = null;
            base.Cleanup();
        }

        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }

}
