/*
 * Drives the add/edit screen for a crew cell (crew pool). Initialise creates an empty detail view
 * model, starts loading the pool types and hooks detail changes to re-evaluate the save command.
 * RefreshAsync then reads the navigation parameter to choose add or edit mode, copies an existing
 * summary into the detail, loads offices and marks the starting state for dirty tracking.
 * RefreshAsync dereferences CrewPoolDetail without a null check on the add path, so it relies on
 * Initialise having run first. Save validates, blocks deactivating a cell that still has vessels,
 * sends a contract built from the detail and the selected office, then clears dirty flags,
 * broadcasts the change and closes.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Modularity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration
{
    public class AddCrewPoolDetailViewModel : BaseNavigationViewModel
    {
        private List<Lookup> _crewPoolTypeList;
        public List<Lookup> CrewPoolTypeList
        {

            get => _crewPoolTypeList;
            set => Set(() => CrewPoolTypeList, ref _crewPoolTypeList, value);
        }
        private CrewPoolDetailViewModel _crewPoolDetail;
        public CrewPoolDetailViewModel CrewPoolDetail
        {

            get => _crewPoolDetail;
            set => Set(() => CrewPoolDetail, ref _crewPoolDetail, value);
        }
        private CrewPoolSummaryViewModel _crewPoolToEdit;
        public CrewPoolSummaryViewModel CrewPoolToEdit
        {

            get => _crewPoolToEdit;
            set => Set(() => CrewPoolToEdit, ref _crewPoolToEdit, value);
        }
        /// <summary>
        /// True in edit mode. It decides whether CrewPoolId is sent on save, which success message
        /// is shown and whether an office is preselected after loading.
        /// </summary>
        private bool _canEditCrewPool;

        public bool CanEditCrewPool
        {

            get => _canEditCrewPool;
            set => Set(() => CanEditCrewPool, ref _canEditCrewPool, value);
        }
        private bool _isSelectedVesselsDelete;
        public bool IsSelectedVesselsDelete
        {

            get => _isSelectedVesselsDelete;
            set => Set(() => IsSelectedVesselsDelete, ref _isSelectedVesselsDelete, value);
        }

        private List<CompanySearchResponse> _offices;
        public List<CompanySearchResponse> Offices
        {

            get => _offices;
            set => Set(() => Offices, ref _offices, value);
        }
        /// <summary>
        /// The setter calls OnSelectedOfficeChanged only when Set reports a real change. GetOffices
        /// writes the field directly to skip that step.
        /// </summary>
        private CompanySearchResponse _selectedOffice;
        public CompanySearchResponse SelectedOffice
        {

            get => _selectedOffice;
            set
            {
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    OnSelectedOfficeChanged();
                }
            }
        }
        private RelayCommand _saveCommand;
        

        /// <summary>
        /// Validation rules are registered here, before any data is loaded. In design mode, sample
        /// detail data fills the bound view.
        /// </summary>
        public AddCrewPoolDetailViewModel() : base("Add Crew Cell", "Add Crew Cell", new ResourceIcon("RightGeometry"))
        {
            CreateValidations();

            if (IsInDesignMode)
            {
                CrewPoolDetail = new CrewPoolDetailViewModel(new global::EvraTo.Contracts.Custom.Crew.CrewPoolDetail()
                {
                    CrewPoolId = "GLAS00000001",
                    CrewPoolDescription = "MNL_OFFSHORE",
                    SiteName = "EvraTo MANILA",
                    CrewPoolType = Convert.ToInt32(EnumsHelper.GetKeyValue(CrewPoolType.Offshore))
                }, NavigationContext);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {

                // Created once on first access. CanSave is checked again each time
                // RaiseCommandChanges calls RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        protected override void Initialise()
        {
            // Starts from an empty contract. In edit mode, RefreshAsync later copies the edited
            // cell's values into it.
            CrewPoolDetail = new CrewPoolDetailViewModel(new global::EvraTo.Contracts.Custom.Crew.CrewPoolDetail(), NavigationContext, false);
            // GetCrewPoolType is async void, so Initialise continues without waiting for the type
            // list.
            GetCrewPoolType();
            // Any property change on the detail re-queries the save command, because whether save
            // is enabled depends on the dirty state.
            CrewPoolDetail.PropertyChanged += CrewPoolDetail_PropertyChanged;
            base.Initialise();
        }


        private void CrewPoolDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        
        public override async Task RefreshAsync(object parameter)
        {

            // A non-null parameter means edit mode. It is cast with 'as', so a parameter of
            // another type reaches the summary view model as null.
            if (parameter != null)
            {
                var tempCrewPoolSummary = parameter as global::EvraTo.Contracts.Custom.Crew.CrewPoolSummary;
                CrewPoolToEdit = new CrewPoolSummaryViewModel(tempCrewPoolSummary, NavigationContext, false);
                if (CrewPoolToEdit != null)
                {
                    CanEditCrewPool = true;
                    Title = "Edit Crew Cell";
                    
                    if(CrewPoolDetail !=null)
                    {
                        EditCrewPoolDetails();
                    }     
                }
            }
            else
            {
                // A new cell starts out active.
                CanEditCrewPool = false;
                CrewPoolDetail.IsCrewPoolActive = true;
            }
            
            // Offices load after the edit values are copied, so the preselection in GetOffices can
            // match the detail's SiteId. SetStartMarkDirty runs last, after all loaded values are
            // in place.
            await GetOffices();
            CrewPoolDetail.SetStartMarkDirty();
        }

        public override bool Validate()
        {
            // Both validations always run, because the detail is validated first and base.Validate
            // (which holds the office rule) is then evaluated unconditionally.
            var modelValidationPassed = true;
            if(CrewPoolDetail != null)
            {
                modelValidationPassed = CrewPoolDetail.Validate();
            }
            return base.Validate() && modelValidationPassed;
        }
        #region "GETTING DATA"

        private async Task GetOffices()
        {
            AddIsBusy();
            // Replaces the current cancelation token. A cancelled request is swallowed, which
            // leaves Offices unchanged.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                Offices = await VMService.DataService.CrewingDataserviceAPI.GetGlobalSiteOffices(GetOfficeRequest(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only in edit mode. For example, if the detail's SiteId is "X" and one office has
            // CompanyId "X", that office is selected. The change is raised by hand so
            // OnSelectedOfficeChanged does not rewrite a SiteId that already matches.
            if (CanEditCrewPool && _crewPoolDetail != null && _offices != null && _offices.Any(office => office.CompanyId == _crewPoolDetail.SiteId))
            {
                _selectedOffice = _offices.FirstOrDefault(office => office.CompanyId == _crewPoolDetail.SiteId);
                RaisePropertyChanged(() => SelectedOffice);
            }
        }

        /// <summary>
        /// Asks for three company types. RequiredCompanyId carries the edited cell's SiteId, or
        /// null when adding.
        /// </summary>
        private global::EvraTo.Contracts.Custom.Crew.CrewOfficeSearchRequest GetOfficeRequest()
        {
            return new global::EvraTo.Contracts.Custom.Crew.CrewOfficeSearchRequest()
            {
                GlobalSiteCompanyTypes = new List<string>()
                {EnumsHelper.GetKeyValue(GlobalSiteCompanyType.GlobalSite),EnumsHelper.GetKeyValue(GlobalSiteCompanyType.OperatedManaged),EnumsHelper.GetKeyValue(GlobalSiteCompanyType.Managed)},
                IsGlobalSiteNotRequired = true,
                RequiredCompanyId = _crewPoolToEdit != null ? _crewPoolToEdit.SiteId : null
            };
        }
        /// <summary>
        /// Save is enabled only while the navigation context exists and is dirty.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Runs only if validation passes. If an existing cell is being set inactive while it still
        /// has vessels (for example NumberOfVessels = 3), an alert is shown instead of saving, and
        /// closing that alert closes the screen without saving.
        /// </summary>
        private async void Save()
        {
            if (Validate())
            {
                if (CrewPoolDetail != null && CrewPoolToEdit != null && !CrewPoolDetail.IsCrewPoolActive && CrewPoolToEdit.NumberOfVessels != 0)
                {
                    var dialogParameters = new DialogParameters
                    {
                        Content = "Please un-assign all vessels from the cell before de-activating.",
                        OkButtonContent = "Ok",
                        Closed = returnValue => CloseAfterSave()
                    };
                    VMService.DialogService.Alert(dialogParameters);
                }
                else
                {
                    await SaveAfterConfirmation();
                }
            }
            
        }
        private async Task SaveAfterConfirmation()
        {
            
            
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // This default response is kept if CrewPoolDetail is null or the call is cancelled. In
            // those cases the outcome depends on its OperationSuccess.
            var response = new UpdateResponse<global::EvraTo.Contracts.Custom.Crew.CrewPoolDetail>();
            if (CrewPoolDetail != null)
            {
                var portDetail = new global::EvraTo.Contracts.Custom.Crew.CrewPoolDetail()
                {
                    // CrewPoolType is parsed from the selected Lookup identifier string with
                    // Convert.ToInt32. A null identifier gives 0, and non-numeric text throws.
                    // CrewPoolId is sent only in edit mode, and the site comes from the selected
                    // office.
                    CrewPoolDescription = CrewPoolDetail.CrewPoolDescription,
                    CrewPoolType = System.Convert.ToInt32(CrewPoolDetail.SelectedCrewPoolType),
                    SiteId = _selectedOffice != null ? _selectedOffice.CompanyId : null,
                    SiteName = _selectedOffice != null ? _selectedOffice.CompanyName : null,
                    IsCrewPoolActive = CrewPoolDetail.IsCrewPoolActive,
                    CrewPoolId = !CanEditCrewPool ? null : CrewPoolDetail.CrewPoolId,
                    PoolEmailAddress=CrewPoolDetail.PoolEmailAddress,
                    TeamsEmailAddress=CrewPoolDetail.TeamsEmailAddress
                };

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.CrewingDataserviceAPI.SaveCrewPoolDetail(portDetail, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    // Any other failure sets the response to null, which leads to the error alert
                    // below.
                    response = null;
                }
                // Released in a finally block, so any outcome of the save lowers the busy counter.
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (response != null && response.OperationSuccess)
            {
                if (CanEditCrewPool)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew cell updated successfully!");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew cell added successfully!");
                }
                // Dirty flags are cleared only when a parent context exists. Both the parent and
                // this context are cleared.
                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                    NavigationContext.ClearIsDirty();
                }

                // The message is sent with ChangeTypes.Update for both add and edit. It is tagged
                // with the navigation context ID, or an empty string when there is no context.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<global::EvraTo.Contracts.Custom.Crew.CrewPoolDetail>(response.Result, ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : String.Empty));
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Sorry! Adding crew cell has been failed.");
            }
        }
        

        /// <summary>
        /// Keeps the detail's SiteId in step with the user's office choice. Clearing the office
        /// clears SiteId.
        /// </summary>
        private void OnSelectedOfficeChanged()
        {
            if (CrewPoolDetail != null)
            {
                CrewPoolDetail.SiteId = _selectedOffice != null ? _selectedOffice.CompanyId : null;
            }
        }

        #endregion
        #region "VALIDATION RULES"
        private void CreateValidations()
        {
            // The rule returns an error text when no office is chosen. An empty string counts as
            // valid.
            this.AddPropertyValidation(() => SelectedOffice,
                                    () => SelectedOffice == null ? "Office cannot be blank." : string.Empty);
        }
        #endregion
        #region "UTITILY FUNCTIONS"

        /// <summary>
        /// SelectedCrewPoolType is set from the int type as a string, matching the Identifier
        /// format built in GetCrewPoolType (Id.ToString()), so the selection lines up with the list
        /// entries.
        /// </summary>
        private void EditCrewPoolDetails()
        {
            CrewPoolDetail.CrewPoolDescription = CrewPoolToEdit.CrewPoolDescription;
            CrewPoolDetail.SelectedCrewPoolType = CrewPoolToEdit.CrewPoolType.ToString();
            CrewPoolDetail.CrewPoolId = CrewPoolToEdit.CrewPoolId;
            CrewPoolDetail.SiteName = CrewPoolToEdit.SiteName;
            CrewPoolDetail.IsCrewPoolActive = CrewPoolToEdit.Entity.IsActive;
            CrewPoolDetail.PropertyChanged += CrewPoolDetail_PropertyChanged;
            CrewPoolDetail.SiteId = CrewPoolToEdit.SiteId;
            CrewPoolDetail.PoolEmailAddress = CrewPoolToEdit.PoolEmailAddress;
            CrewPoolDetail.TeamsEmailAddress = CrewPoolToEdit.TeamsEmailAddress;
        }

        /// <summary>
        /// Uses a default CancellationToken, so this request is not tied to the token that
        /// ReleaseCurrentCancelationToken manages.
        /// </summary>
        private async void GetCrewPoolType()
        {
            ReleaseCurrentCancelationToken();
            var token = new System.Threading.CancellationToken();

            List<CrewPoolTypeDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.GetCrewPoolType(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Leaves out the entry whose Id is 4. If the result is null, CrewPoolTypeList
                // keeps its previous value.
                CrewPoolTypeList = result.Where(x=> !(x.Id == 4)).Select(x => new Lookup() { Identifier = x.Id.ToString(), Description = x.Description }).ToList();
            }
        }
        #endregion
        #region "CLEANUP"
        /// <summary>
        /// Child view models are cleaned up before their references are dropped. Offices, the
        /// selected office and the command are cleared through their fields, so no change
        /// notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewPoolTypeList != null)
            {
                CrewPoolTypeList.Clear();
                CrewPoolTypeList = null;
            }
            if (CrewPoolDetail != null)
            {
                CrewPoolDetail.Cleanup();
                CrewPoolDetail = null;
            }
            if (CrewPoolToEdit != null)
            {
                CrewPoolToEdit.Cleanup();
                CrewPoolToEdit = null;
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
        #endregion
    }
}
