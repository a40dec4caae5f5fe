/*
 * Drives a dialog that either creates or edits a HOB group (a crew pool) and saves it through the
 * crewing data service. Initialise must run first, because it builds HOBGroupDetail. RefreshAsync
 * runs next and relies on that: a non-null parameter starts edit mode and copies the existing
 * values, while a null one sets defaults for a new group. It then loads the offices and marks the
 * detail's starting state. The selected office is mirrored into HOBGroupDetail.SiteId. On save,
 * the data is validated, sent, reported to the user, broadcast as an EntityChangedMessage and the
 * dialog closes.
 */
namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;

    public class AddEditHOBGroupDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Summary of the group being edited, set only in edit mode; its SiteId also feeds
        /// RequiredCompanyId in the office search.
        /// </summary>
        private CrewPoolSummaryViewModel _hobGroupToEdit;
        /// <summary>
        /// Set to true only when RefreshAsync receives a parameter; it chooses the "updated" rather
        /// than the "added" success message.
        /// </summary>
        private bool _isInEditMode;
        private CrewPoolDetailViewModel _hobGroupDetail;
        private List<CompanySearchResponse> _offices;
        private CompanySearchResponse _selectedOffice;

        private RelayCommand _saveCommand;
        public CrewPoolDetailViewModel HOBGroupDetail
        {
            get => _hobGroupDetail;
            set => Set(() => HOBGroupDetail, ref _hobGroupDetail, value);
        }
        public List<CompanySearchResponse> Offices
        {
            get => _offices;
            set => Set(() => Offices, ref _offices, value);
        }
        public CompanySearchResponse SelectedOffice
        {
            get => _selectedOffice;
            set
            {
                // OnSelectedOfficeChanged runs only when Set reports a real change, so assigning
                // the same office again leaves SiteId alone.
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    OnSelectedOfficeChanged();
                }
            }
        }
        public RelayCommand SaveCommand
        {
            // Created lazily on first read; RaiseCommandChanges re-queries CanSave only once the
            // command exists.
            get => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        }

        public AddEditHOBGroupDialogViewModel()
             : base(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Get Offices.
        /// </summary>
        /// <returns>task.</returns>
        private async Task GetOffices()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            try
            {
                // If the call is cancelled, the exception is swallowed and Offices keeps its
                // previous value; RemoveIsBusy still runs in the finally block.
                Offices = await this.VMService.DataService.CrewingDataserviceAPI.GetGlobalSiteOffices(GetOfficeRequest(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Preselects the office matching the detail's SiteId, writing the field and raising
            // the change by hand so OnSelectedOfficeChanged is skipped. Example: SiteId X with X
            // among the offices selects that office; if nothing matches, the selection stays as it
            // was.
            if (_hobGroupDetail != null && _offices != null)
            {
                if (_offices.Any(office => office.CompanyId == _hobGroupDetail.SiteId))
                {
                    _selectedOffice = _offices.FirstOrDefault(office => office.CompanyId == _hobGroupDetail.SiteId);
                    RaisePropertyChanged(() => SelectedOffice);
                }
            }
        }

        /// <summary>
        /// Get Office Request.
        /// </summary>
        /// <returns>office search request.</returns>
        private CrewOfficeSearchRequest GetOfficeRequest()
        {
            // Asks for the Owner, Manager and Technical site-company types; in edit mode
            // RequiredCompanyId carries the edited group's SiteId, otherwise it is null.
            return new CrewOfficeSearchRequest
            {
                GlobalSiteCompanyTypes = new List<string> { EnumsHelper.GetKeyValue(GlobalSiteCompanyType.Owner), EnumsHelper.GetKeyValue(GlobalSiteCompanyType.Manager), EnumsHelper.GetKeyValue(GlobalSiteCompanyType.Technical) },
                IsGlobalSiteNotRequired = true,
                RequiredCompanyId = this._hobGroupToEdit != null ? this._hobGroupToEdit.SiteId : null,
            };
        }

        /// <summary>
        /// Can Save.
        /// </summary>
        /// <returns>bool.</returns>
        private bool CanSave()
        {
            // Save is enabled only when a navigation context exists and reports itself dirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save.
        /// </summary>
        private async void Save()
        {
            // Nothing is sent when validation fails.
            if (this.Validate())
            {
                await this.SaveAfterConfirmation();
            }
        }

        /// <summary>
        /// Save after validate.
        /// </summary>
        /// <returns>task.</returns>
        private async Task SaveAfterConfirmation()
        {
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            // If HOBGroupDetail is null or the call is cancelled, this default instance reaches
            // the success check below unchanged.
            UpdateResponse<CrewPoolDetail> response = new UpdateResponse<CrewPoolDetail>();
            if (this.HOBGroupDetail != null)
            {
                // CrewPoolType is always the CrewReport key converted to Int16; SiteId and
                // SiteName come from the selected office, and the other fields are copied from
                // HOBGroupDetail.
                CrewPoolDetail crewPoolDetail = new CrewPoolDetail
                {
                    CrewPoolDescription = this.HOBGroupDetail.CrewPoolDescription,
                    CrewPoolType = Convert.ToInt16(EnumsHelper.GetKeyValue(HOBSystem.CrewReport)),
                    SiteId = _selectedOffice != null ? _selectedOffice.CompanyId : null,
                    SiteName = _selectedOffice != null ? _selectedOffice.CompanyName : null,
                    IsCrewPoolActive = HOBGroupDetail.IsCrewPoolActive,
                    CrewPoolId = HOBGroupDetail.CrewPoolId,
                    PoolEmailAddress = HOBGroupDetail.PoolEmailAddress,
                    TeamsEmailAddress = HOBGroupDetail.TeamsEmailAddress,
                };
                this.AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.CrewingDataserviceAPI.SaveHobGroupDetails(crewPoolDetail, token);
                }
                catch (OperationCanceledException)
                {
                }

                this.RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                if (_isInEditMode)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "HOB group details updated successfully.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "HOB group details added successfully.");
                }

                // The dirty flags on the parent and on this context are cleared only when a parent
                // context exists.
                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                    NavigationContext.ClearIsDirty();
                }

                // Notify that the HOB group was saved.
                Messenger.Default.Send(new EntityChangedMessage<CrewPoolDetail>(response.Result, ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : string.Empty), "HOBGroupSaveDetailsToken");

                // Runs after the message is sent, so listeners receive the saved result before the
                // dialog closes.
                this.CloseAfterSave();
            }
            else
            {
                // Reached for a null response, for OperationSuccess false, and for the cancelled
                // and no-detail paths.
                this.VMService.DialogService.AlertOnUI(MessageType.Failed, "Failed to save HOB Group details.");
            }
        }

        /// <summary>
        /// office select change.
        /// </summary>
        private void OnSelectedOfficeChanged()
        {
            if (HOBGroupDetail != null)
            {
                // Keeps the detail's SiteId in step with the selection; clearing the selection
                // sets it to null.
                HOBGroupDetail.SiteId = _selectedOffice != null ? _selectedOffice.CompanyId : null;
            }
        }

        /// <summary>
        /// Create Validations.
        /// </summary>
        private void CreateValidations()
        {
            // The rule returns a message when no office is chosen and an empty string otherwise.
            this.AddPropertyValidation(() => SelectedOffice, () => SelectedOffice == null ? "Office cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Edit crew pool details.
        /// </summary>
        private void EditCrewPoolDetails()
        {
            // Copies the summary's values into the detail; the active flag comes from the
            // summary's Entity.IsActive.
            this.HOBGroupDetail.CrewPoolDescription = _hobGroupToEdit.CrewPoolDescription;
            this.HOBGroupDetail.CrewPoolId = _hobGroupToEdit.CrewPoolId;
            this.HOBGroupDetail.SiteName = _hobGroupToEdit.SiteName;
            this.HOBGroupDetail.IsCrewPoolActive = _hobGroupToEdit.Entity.IsActive;
            this.HOBGroupDetail.PropertyChanged += HOBGroupDetail_PropertyChanged;
            this.HOBGroupDetail.SiteId = _hobGroupToEdit.SiteId;
            this.HOBGroupDetail.PoolEmailAddress = _hobGroupToEdit.PoolEmailAddress;
            this.HOBGroupDetail.TeamsEmailAddress = _hobGroupToEdit.TeamsEmailAddress;
        }

        /// <summary>
        /// Hob group detail property change.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">object.</param>
        private void HOBGroupDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any edit to the detail re-evaluates whether Save can run.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise.
        /// </summary>
        protected override void Initialise()
        {
            // The detail wraps an empty CrewPoolDetail and shares this NavigationContext; the
            // subscription makes its edits refresh SaveCommand, and validations are registered
            // before base initialisation.
            this.HOBGroupDetail = new CrewPoolDetailViewModel(new CrewPoolDetail(), this.NavigationContext, false);
            this.HOBGroupDetail.PropertyChanged += HOBGroupDetail_PropertyChanged;
            this.CreateValidations();
            base.Initialise();
        }

        /// <summary>
        /// Raise command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Guards against the command not yet having been created by its lazy getter.
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refresh.
        /// </summary>
        /// <param name="parameter">object.</param>
        /// <returns>task.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A non-null parameter means edit mode and is cast to CrewPoolSummary with as.
            if (parameter != null)
            {
                // Edit mode.
                CrewPoolSummary tempCrewPoolSummary = parameter as CrewPoolSummary;
                _hobGroupToEdit = new CrewPoolSummaryViewModel(tempCrewPoolSummary, this.NavigationContext);
                if (_hobGroupToEdit != null)
                {
                    this.Title = "Edit HOB Group";
                    _isInEditMode = true;
                    if (HOBGroupDetail != null)
                    {
                        this.EditCrewPoolDetails();
                    }
                }
            }
            else
            {
                this.Title = "Add HOB Group";
                HOBGroupDetail.IsCrewPoolActive = true;
            }
            // Offices load after the edit values are copied, so the existing SiteId can preselect
            // an office.
            await this.GetOffices();
            HOBGroupDetail.SelectedCrewPoolType = EnumsHelper.GetDescription(HOBSystem.CrewReport);

            // Called last, after every value is filled in.
            this.HOBGroupDetail.SetStartMarkDirty();
        }

        /// <summary>
        /// Validate.
        /// </summary>
        /// <returns>boolean.</returns>
        public override bool Validate()
        {
            // A null detail counts as valid; otherwise both validations run, because the detail is
            // checked before base.Validate is evaluated.
            bool hobDetailsDetailsValidationSuccess = true;

            if (this.HOBGroupDetail != null)
            {
                hobDetailsDetailsValidationSuccess = this.HOBGroupDetail.Validate();
            }

            return (base.Validate() && hobDetailsDetailsValidationSuccess);
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Child view-models are cleaned up and every reference is dropped before base cleanup.
            if (this.HOBGroupDetail != null)
            {
                this.HOBGroupDetail.Cleanup();
                this.HOBGroupDetail = null;
            }
            if (_hobGroupToEdit != null)
            {
                _hobGroupToEdit.Cleanup();
                _hobGroupToEdit = null;
            }
            if (_offices != null)
            {
                _offices.Clear();
                _offices = null;
            }
            _selectedOffice = null;
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
