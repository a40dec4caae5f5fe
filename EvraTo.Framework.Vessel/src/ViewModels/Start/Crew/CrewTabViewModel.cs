/*
 * Backs the crew tab of a vessel dashboard. Refresh first clears dirty flags. GetDetails then
 * loads the lookup lists, accommodations and senior officers concurrently under a new cancellation
 * token, and only after that builds a VesselCrewTabDetailViewModel, because that model takes the
 * master and chief engineer names, the accommodation list and the vessel id from the first phase.
 * Edits anywhere in the detail model tree raise PropertyChanged, which re-queries the Save and
 * Cancel commands; both depend on NavigationContext.IsDirty. A successful save raises SaveExecuted
 * with true, which triggers a full Refresh. Choosing a maker loads its engine types, and choosing
 * an engine type loads its engine category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom.PortPlanning;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    /// <summary>
    ///Dashboard/Start/Crew
    /// </summary>
    public class CrewTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        #region Private , Public Variables
        /// <summary>
        /// True while GetDetails is running. While it is true, the SelectedMaker setter neither
        /// clears the engine type list and category nor starts a fetch.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Senior officer records picked by rank in GetSeniourofficerDetails. GetCrewTabDetail
        /// copies their name and relief due date into the detail model.
        /// </summary>
        private OnboardSeniorOfficer _chiefEng;
        private OnboardSeniorOfficer _masterDetail;
        /// <summary>
        /// Current detail model. GetCrewTabDetail replaces it on every load, and its handlers are
        /// attached there and removed in Cleanup.
        /// </summary>
        private VesselCrewTabDetailViewModel _vesselCrewDetails;
        private List<VesselAccomodationAndCategoryViewModel> _accommodationList;
        private CrewUnionListViewModel _crewUnions;
        /// <summary>
        /// The lookup lists below are fetched only while they are null. They survive repeated
        /// Refresh calls and are reset only by Cleanup.
        /// </summary>
        private List<Lookup> _wageGroupTypeList;
        private List<Lookup> _nationalityList;
        /// <summary>
        /// Holds the same list instance as _nationalityList; GetNationalityList assigns one fetched
        /// list to both.
        /// </summary>
        private List<Lookup> _ratingNationalityList;
        private List<Lookup> _vesselStatusList;
        private List<Lookup> _measurementList;
        private List<Lookup> _makerList;
        private List<Lookup> _engineTypeList;
        private Lookup _selectedMaker;
        private String _engineCategory;
        private Lookup _selectedEngineType;

        /// <summary>
        /// Commands are created lazily by their getters. Cleanup nulls these fields, so the next
        /// access builds a new command.
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand _editCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _listViewCommand;
        #endregion
        #region Public Commands
        public OnboardSeniorOfficer ChiefEng
        {
            get => _chiefEng;
            set => Set(() => ChiefEng, ref _chiefEng, value);
        }

        public OnboardSeniorOfficer MasterDetail
        {
            get => _masterDetail;
            set => Set(() => MasterDetail, ref _masterDetail, value);
        }

        public VesselCrewTabDetailViewModel VesselCrewDetails
        {
            get => _vesselCrewDetails;
            set => Set(() => VesselCrewDetails, ref _vesselCrewDetails, value);
        }

        public List<VesselAccomodationAndCategoryViewModel> AccommodationList
        {
            get => _accommodationList;
            set => Set(() => AccommodationList, ref _accommodationList, value);
        }

        public CrewUnionListViewModel CrewUnions
        {
            get => _crewUnions;
            set => Set(() => CrewUnions, ref _crewUnions, value);
        }

        public List<Lookup> WageGroupTypeList
        {
            get => _wageGroupTypeList;
            set => Set(() => WageGroupTypeList, ref _wageGroupTypeList, value);
        }

        public List<Lookup> NationalityList
        {
            get => _nationalityList;
            set => Set(() => NationalityList, ref _nationalityList, value);
        }

        public List<Lookup> RatingNationalityList
        {
            get => _ratingNationalityList;
            set => Set(() => RatingNationalityList, ref _ratingNationalityList, value);
        }
        public List<Lookup> VesselStatusList
        {
            get => _vesselStatusList;
            set => Set(() => VesselStatusList, ref _vesselStatusList, value);
        }

        public List<Lookup> MeasurementList
        {
            get => _measurementList;
            set => Set(() => MeasurementList, ref _measurementList, value);
        }

        public List<Lookup> MakerList
        {
            get => _makerList;
            set => Set(() => MakerList, ref _makerList, value);
        }

        public List<Lookup> EngineTypeList
        {
            get => _engineTypeList;
            set => Set(() => EngineTypeList, ref _engineTypeList, value);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Get Selected Maker
        /// </summary>
        public Lookup SelectedMaker
        {
            get => _selectedMaker;
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // maker again does nothing.
                if (Set(() => SelectedMaker, ref _selectedMaker, value))
                {
                    // Outside the initial load, a maker change drops the previous engine types and
                    // category, then fetches the types for the new maker.
                    if (!_isInitialLoad)
                    {
                        // Only a non-empty list is cleared here. An empty list stays until
                        // OnSelectedMakerChanged assigns its result.
                        if ((EngineTypeList != null) && EngineTypeList.Any())
                        {
                            EngineTypeList.Clear();
                            EngineTypeList = null;
                        }

                        EngineCategory = null;
                        if (SelectedMaker != null)
                        {
                            // The returned task is not awaited, so the setter returns before
                            // EngineTypeList is filled.
                            OnSelectedMakerChanged(SelectedMaker.Identifier);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Get EngineCategory
        /// </summary>
        public String EngineCategory
        {
            get => _engineCategory;
            set => Set(() => EngineCategory, ref _engineCategory, value);
        }
        /// <summary>
        /// Get Selected EngineType
        /// </summary>
        public Lookup SelectedEngineType
        {
            get => _selectedEngineType;
            set
            {
                // A new engine type starts a category fetch; clearing the selection to null clears
                // EngineCategory immediately.
                if (Set(() => SelectedEngineType, ref _selectedEngineType, value))
                {
                    if (SelectedEngineType != null)
                    {
                        // Not awaited; EngineCategory updates when the fetch completes.
                        OnSelectedEngineTypeChanged(SelectedEngineType.Identifier);
                    }
                    else
                    {
                        EngineCategory = null;
                    }
                }
            }
        }
        /// <summary>
        /// Command for save
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        /// <summary>
        ///  comand for Edit
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }
        /// <summary>
        /// Command for Cancel
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                       ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        /// <summary>
        ///  Command for list view 
        /// </summary>
        public RelayCommand ListViewCommand
        {
            get
            {
                return _listViewCommand
                    ?? (_listViewCommand = new RelayCommand(NavigateToList, CanNavigateToList));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        public CrewTabViewModel(INavigationContext navigationContext) : base(navigationContext, "CREW", false)
        {

        }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public CrewTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            // The design-time constructor uses a design navigation context and loads an empty
            // vessel preview.
            Refresh(new VesselPreviewViewModel());
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Method to Refresh
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            // Dirty flags are cleared before reloading so that Save and Cancel start from a clean
            // state.
            ClearAllIsDirty();

            if (parameter != null)
            {
                // CrewUnions is built once, using the Id of the first non-null parameter, and is
                // reused on later refreshes.
                if (CrewUnions == null)
                {
                    CrewUnions = new CrewUnionListViewModel(this.NavigationContext, parameter.Id);
                }
            }
            CrewUnions.Refresh();
            // Not awaited; Refresh returns while the loads are still running.
            GetDetails();
        }
        /// <summary>
        /// Method to Edit Vessel datails
        /// </summary>
        private void Edit()
        {
            // Uses the same condition as CanEdit, so the dialog opens only once the crew details
            // carry a non-blank VesId.
            if (_vesselCrewDetails != null && !string.IsNullOrWhiteSpace(_vesselCrewDetails.VesId))
            {
                VMService.ModuleNavigationService.Vessel.NavigateCOBConfigurationDialog(NavigationContext, _vesselCrewDetails.VesId);
            }
        }
        /// <summary>
        /// Method To Check Edit
        /// </summary>
        /// <returns></returns>
        private bool CanEdit()
        {
            return _vesselCrewDetails != null && !string.IsNullOrWhiteSpace(_vesselCrewDetails.VesId);
        }

        /// <summary>
        /// Method To Check List View
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateToList()
        {
            return Parameter != null;
        }

        /// <summary>
        /// Method to Navigate List View
        /// </summary>
        private void NavigateToList()
        {
            // Parameter is non-null here because CanNavigateToList guards this command.
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToCrewManagement(NavigationContext, new PortPlanningOnboardParameters() { VesselId = Parameter.Id });
        }

        /// <summary>
        /// Method for Selected Maker changed
        /// </summary>
        /// <param name="SelectedMaker"></param>
        /// <returns></returns>
        private async Task OnSelectedMakerChanged(string SelectedMaker)
        {
            // Stays null if the fetch is cancelled. The assignment after the finally block then
            // sets EngineTypeList to null.
            List<Lookup> engineTypeList = null;

            AddIsBusy();
            try
            {
                // Only OperationCanceledException is swallowed below; any other exception leaves
                // this task faulted.
                engineTypeList = await VMService.DataService.VesselServiceCoreAPI.VesselMEType(SelectedMaker, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
            finally
            {
                RemoveIsBusy();
            }
            EngineTypeList = engineTypeList;
        }
        /// <summary>
        /// Method for Engine Type ChangeD
        /// </summary>
        /// <param name="SelectedType"></param>
        /// <returns></returns>
        private async Task OnSelectedEngineTypeChanged(string SelectedType)
        {
            AddIsBusy();
            try
            {
                // If the request is cancelled, EngineCategory keeps its previous value.
                EngineCategory = await VMService.DataService.CrewingDataserviceAPI.GetEngineCategoryByMmcId(SelectedType, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Method to Get details
        /// </summary>
        /// <returns></returns>
        private async Task GetDetails()
        {
            // Set before any loading starts and cleared only after the detail model is built, so
            // maker assignments made during the load do not cascade.
            _isInitialLoad = true;

            // Replaces the current token with a new one. Loaders that call
            // GetCurrentCancellationToken themselves, such as the accommodation and crew detail
            // loads, pick up this token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // The seven first-phase loads run concurrently; each one pairs its own AddIsBusy with
            // RemoveIsBusy.
            await Task.WhenAll(GetWageGroupTypeList(token), GetAccommodationList(), GetNationalityList(token),
                          GetVesselStatusList(token), GetUnitMeasurements(token), GetEngineMakerList(token), GetSeniourofficerDetails(token));

            // Runs only after the first phase because it reads MasterDetail, ChiefEng and
            // AccommodationList, which that phase fills.
            await Task.WhenAll(GetCrewTabDetail());

            _isInitialLoad = false;

            // Re-evaluates Save and Cancel once the new model and its dirty tracking are in place.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Method to get Senoir Officer details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetSeniourofficerDetails(CancellationToken token)
        {
            List<OnboardSeniorOfficer> crewdetail = null;

            // Without a parameter entity no fetch happens, but the officer fields are still
            // cleared below.
            if (Parameter != null && Parameter.Entity != null)
            {
                AddIsBusy();
                try
                {
                    crewdetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(Parameter.Entity.Id, token);
                }
                catch (OperationCanceledException)
                {
                    // NOOP
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Clearing before assigning means a vessel with no officer records does not keep the
            // previous vessel's master or chief engineer.
            CleanUpMasterDetails();
            CleanUpChiefEng();

            if (crewdetail != null && crewdetail.Any())
            {
                // Matches the rank key from EnumsHelper. When several records share a rank the
                // first wins; when none match the property becomes null.
                MasterDetail = crewdetail.FirstOrDefault(obj => obj.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master));
                ChiefEng = crewdetail.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer));
            }
        }
        /// <summary>
        /// Method to get Accomodation
        /// </summary>
        /// <returns></returns>
        private async Task GetAccommodationList()
        {
            List<VesselAccomodationAndCategory> accommodationList = null;
            AddIsBusy();
            try
            {
                // Reads the current token rather than taking one as a parameter.
                accommodationList = await VMService.DataService.VesselServiceCoreAPI.GetVesAccomodationAndCategory(Parameter.Id, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled fetch leaves accommodationList null, so the previous AccommodationList
            // is kept.
            if (accommodationList != null)
            {
                // Each DTO is wrapped in its own view model that shares this tab's navigation
                // context.
                AccommodationList = new List<VesselAccomodationAndCategoryViewModel>(accommodationList.Select(x => new VesselAccomodationAndCategoryViewModel(x, NavigationContext, true)));
            }
        }
        /// <summary>
        /// Method to get Crew Details
        /// </summary>
        /// <returns></returns>
        private async Task GetCrewTabDetail()
        {
            VesselCrewTabDetail crewDetails = null;

            AddIsBusy();
            try
            {
                // Stays null if the request is cancelled, and then the empty placeholder model
                // below remains in use.
                crewDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewTabDetail(Parameter.Id, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
            finally
            {
                RemoveIsBusy();
            }

            // The outgoing model is cleared of dirty state and cleaned up before it is replaced.
            if (VesselCrewDetails != null)
            {
                VesselCrewDetails.ClearIsDirty();
                VesselCrewDetails.Cleanup();
            }

            // An empty model is assigned first, so VesselCrewDetails is non-null even when the
            // fetch returns nothing or is cancelled.
            VesselCrewDetails = new VesselCrewTabDetailViewModel(new VesselCrewTabDetail(), NavigationContext, false);
            
            if (crewDetails != null)
            {
                // We need to call Maker changed to bind the MakerType list
                await OnSelectedMakerChanged(crewDetails.VesselCharacteristic.EdtId);
                // Built after the awaited engine type load, so EngineTypeList already holds the
                // types for the saved maker.
                VesselCrewDetails = new VesselCrewTabDetailViewModel(crewDetails, NavigationContext, false);
            }

            if (VesselCrewDetails != null)
            {
                // Handlers are attached to each new model and removed again in Cleanup.
                VesselCrewDetails.PropertyChanged += VesselCrewDetails_PropertyChanged;
                VesselCrewDetails.SaveExecuted += VesselCrewDetails_SaveExecuted;

                // The officer fields are reset first. A vessel without a master or chief engineer
                // then shows blanks rather than values carried over in the DTO.
                VesselCrewDetails.VesselMaster = null;
                VesselCrewDetails.VesselMasterReliefDueDate = null;
                VesselCrewDetails.VesselCheifEngineer = null;
                VesselCrewDetails.VesselCheifEngineerReliefDueDate = null;
                // The detail model shares this tab's list instance rather than holding a copy.
                VesselCrewDetails.AccommodationList = this.AccommodationList;
                VesselCrewDetails.VesId = Parameter.Id;
                if (MasterDetail != null)
                {
                    VesselCrewDetails.VesselMaster = MasterDetail.FullName;
                    VesselCrewDetails.VesselMasterReliefDueDate = MasterDetail.ReliefDueDate;
                }
                if (ChiefEng != null)
                {
                    VesselCrewDetails.VesselCheifEngineer = ChiefEng.FullName;
                    VesselCrewDetails.VesselCheifEngineerReliefDueDate = ChiefEng.ReliefDueDate;
                }

                // Guarantees the entity has at least one VesSafetyInfo entry; an empty or null
                // list is replaced with a single new item.
                if (VesselCrewDetails?.Entity != null && (VesselCrewDetails.Entity.VesSafetyInfos == null || !VesselCrewDetails.Entity.VesSafetyInfos.Any()))
                {
                    VesselCrewDetails.Entity.VesSafetyInfos = new List<VesSafetyInfo> { new VesSafetyInfo() };
                }
                if (VesselCrewDetails.VesselExtraDetail != null)
                {
                    // Edits in the nested extra and characteristic sections also re-query the
                    // tab's commands, through the same handler.
                    VesselCrewDetails.VesselExtraDetail.PropertyChanged += VesselCrewDetails_PropertyChanged;
                    VesselCrewDetails.VesselExtraDetail.SetStartMarkDirty();
                }
                if (VesselCrewDetails.VesselCharacteristicDetail != null)
                {
                    VesselCrewDetails.VesselCharacteristicDetail.PropertyChanged += VesselCrewDetails_PropertyChanged;
                    VesselCrewDetails.VesselCharacteristicDetail.SetStartMarkDirty();
                }
                if (VesselCrewDetails.AccommodationList != null && VesselCrewDetails.AccommodationList.Any())
                {
                    // Each accommodation item is hooked individually, so an edit in any row
                    // re-evaluates Save and Cancel.
                    VesselCrewDetails.AccommodationList.ForEach(x => x.PropertyChanged += VesselCrewDetails_PropertyChanged);
                }

                // Runs after every value above has been copied into the model.
                VesselCrewDetails.SetStartMarkDirty();
            }
        }
        /// <summary>
        /// Method to call save when save executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VesselCrewDetails_SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Only a true payload triggers a reload; a null argument or false is ignored.
            if (e != null && e.Data)
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Method to call When some section in crew tab is edited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VesselCrewDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change in the detail tree re-queries Save and Cancel, whose state
            // depends on NavigationContext.IsDirty.
            RaiseCommandChanges();
        }
        /// <summary>
        ///  Method to Raise make dirty
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Null checks are needed because the commands are created lazily and nulled in
            // Cleanup. Edit and ListView are not re-queried here.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Method To Check Cancel action
        /// </summary>
        /// <returns></returns>
        private bool CanCancel()
        {
            // Uses the same condition as CanSave: a parameter is present and the navigation
            // context reports unsaved changes.
            return Parameter != null && NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Method to Cancel
        /// </summary>
        private void Cancel()
        {
            // Resets the busy state and dirty flags, then reloads from the data service, which
            // replaces the edited detail model with a fresh one.
            ClearIsBusy();
            ClearAllIsDirty();
            Refresh(Parameter);
        }
        /// <summary>
        /// Method to Clear ISDirty
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Nested sections are cleared first, then this view model and the navigation context,
            // which CanSave and CanCancel read.
            if (VesselCrewDetails != null)
            {
                if (VesselCrewDetails.VesselCharacteristicDetail != null)
                {
                    VesselCrewDetails.VesselCharacteristicDetail.PropertyChanged -= null;
                    VesselCrewDetails.VesselCharacteristicDetail.ClearIsDirty();
                }

                if (VesselCrewDetails.VesselExtraDetail != null)
                {
                    VesselCrewDetails.VesselExtraDetail.PropertyChanged -= null;
                    VesselCrewDetails.VesselExtraDetail.ClearIsDirty();
                }

                if (VesselCrewDetails.AccommodationList != null)
                {
                    VesselCrewDetails.AccommodationList.ForEach(x => x.PropertyChanged -= null);
                    VesselCrewDetails.AccommodationList.ForEach(x => x.ClearIsDirty());
                }

                VesselCrewDetails.PropertyChanged -= null;
                VesselCrewDetails.ClearIsDirty();
            }

            // Each crew union entry has its dirty state cleared as well.
            if (CrewUnions != null && CrewUnions.Any())
            {
                CrewUnions.ToList().ForEach(x => x.ClearIsDirty());
            }

            ClearIsDirty();
            // Clearing the navigation context is what disables Save and Cancel once their
            // CanExecute is re-queried.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }
        /// <summary>
        /// Method To Check Save action
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Enabled only while the navigation context reports changes. For example, after
            // Refresh clears the flags, Save stays disabled until an edit marks the context dirty.
            return Parameter != null && NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Method to Save 
        /// </summary>
        private void Save()
        {
            // Saving starts only when the detail model validates. The reload happens later,
            // through VesselCrewDetails_SaveExecuted, when the model raises SaveExecuted with
            // true.
            if (VesselCrewDetails != null && VesselCrewDetails.Validate())
            {
                // Not awaited; busy state is tracked inside SaveCrewDetails.
                SaveCrewDetails();
            }
        }
        /// <summary>
        /// method to safe crew data
        /// </summary>
        /// <returns></returns>
        private async Task SaveCrewDetails()
        {
            AddIsBusy();
            try
            {
                // The detail model performs the actual persistence. Only cancellation is swallowed
                // here.
                await VesselCrewDetails.Save();
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Method to get Engine MakerList
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetEngineMakerList(CancellationToken token)
        {
            // Fetched only once. A cancelled request leaves MakerList null, so the next Refresh
            // tries again.
            if (MakerList == null)
            {
                AddIsBusy();
                try
                {
                    MakerList = await VMService.DataService.VesselServiceCoreAPI.VesselMEMaker(token);
                }
                catch (OperationCanceledException)
                {
                    // NOOP
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// method to get Measurement Details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetUnitMeasurements(CancellationToken token)
        {
            // Follows the same fetch-once pattern as the maker list, using the shared token from
            // GetDetails.
            if (MeasurementList == null)
            {
                AddIsBusy();
                try
                {
                    MeasurementList = await VMService.DataService.VesselServiceCoreAPI.VesselMEPowerUnit(token);
                }
                catch (OperationCanceledException)
                {
                    // NOOP
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Method to Get Wages Group Typ
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetWageGroupTypeList(CancellationToken token)
        {
            // Fetch-once: an existing list is reused across refreshes.
            if (WageGroupTypeList == null)
            {
                AddIsBusy();
                try
                {
                    WageGroupTypeList = await VMService.DataService.CrewingDataserviceAPI.GetVesselWageGroupTypes(token);
                }
                catch (OperationCanceledException)
                {
                    // NOOP
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Metho to Get Vessel Status
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVesselStatusList(CancellationToken token)
        {
            // Fetch-once, filled from the crew service company lookup.
            if (VesselStatusList == null)
            {
                AddIsBusy();
                try
                {
                    VesselStatusList = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewServiceCompany(token);
                }
                catch (OperationCanceledException)
                {
                    // NOOP
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Metho to get Nationality
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetNationalityList(CancellationToken token)
        {
            // Refetches if either list is null, then assigns the one result to both properties.
            if (NationalityList == null || RatingNationalityList == null)
            {
                List<Lookup> nationalityList = null;

                AddIsBusy();
                try
                {
                    nationalityList = await VMService.DataService.VesselServiceCoreAPI.GetVesselEthnicGroup(token);
                }
                catch (OperationCanceledException)
                {
                    // NOOP
                }
                finally
                {
                    RemoveIsBusy();
                }

                // On cancellation both lists keep their previous values.
                if (nationalityList != null)
                {
                    NationalityList = nationalityList;
                    RatingNationalityList = nationalityList;
                }
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// CleanUp
        /// </summary>
        public override void Cleanup()
        {
            // Teardown order: clear the officers, detach this tab's handlers from the detail tree,
            // clean up the detail model, then drop the lookup lists, selections, unions and
            // commands.
            CleanUpMasterDetails();
            CleanUpChiefEng();

            if (VesselCrewDetails != null)
            {
                // Removes exactly the handlers that GetCrewTabDetail attached, so the old model no
                // longer calls back into this tab.
                VesselCrewDetails.PropertyChanged -= VesselCrewDetails_PropertyChanged;
                VesselCrewDetails.SaveExecuted -= VesselCrewDetails_SaveExecuted;

                if (VesselCrewDetails.VesselCharacteristicDetail != null)
                {
                    VesselCrewDetails.VesselCharacteristicDetail.PropertyChanged -= VesselCrewDetails_PropertyChanged;
                }

                if (VesselCrewDetails.VesselExtraDetail != null)
                {
                    VesselCrewDetails.VesselExtraDetail.PropertyChanged -= VesselCrewDetails_PropertyChanged;
                }
                if (VesselCrewDetails.AccommodationList != null)
                {
                    if (VesselCrewDetails.AccommodationList.Any())
                    {
                        VesselCrewDetails.AccommodationList.ForEach(x => x.PropertyChanged -= VesselCrewDetails_PropertyChanged);
                    }
                }
                // The detail model is cleaned up after its handlers are detached and is then
                // released.
                VesselCrewDetails.Cleanup();
                VesselCrewDetails = null;
            }

            if (WageGroupTypeList != null)
            {
                WageGroupTypeList.Clear();
                WageGroupTypeList = null;
            }

            if (AccommodationList != null)
            {
                AccommodationList.Clear();
                AccommodationList = null;
            }

            if (NationalityList != null)
            {
                // NationalityList and RatingNationalityList share one instance, so the list is
                // cleared through both references.
                NationalityList.Clear();
                NationalityList = null;
            }

            if (RatingNationalityList != null)
            {
                RatingNationalityList.Clear();
                RatingNationalityList = null;
            }

            if (VesselStatusList != null)
            {
                VesselStatusList.Clear();
                VesselStatusList = null;
            }

            if (MeasurementList != null)
            {
                MeasurementList.Clear();
                MeasurementList = null;
            }

            if (MakerList != null)
            {
                MakerList.Clear();
                MakerList = null;
            }

            if (EngineTypeList != null)
            {
                EngineTypeList.Clear();
                EngineTypeList = null;
            }

            if (SelectedMaker != null)
            {
                // With _isInitialLoad false, the setter also clears EngineCategory. No fetch
                // starts because the new value is null.
                SelectedMaker = null;
            }

            if (CrewUnions != null)
            {
                // The union list has its own Cleanup, called before the reference is dropped.
                CrewUnions.Cleanup();
                CrewUnions = null;
            }

            // Nulled command fields are rebuilt lazily on next access. _editCommand is not reset
            // here.
            _saveCommand = null;
            _cancelCommand = null;
            _listViewCommand = null;

            // Base cleanup runs last, after everything owned by this tab has been released.
            base.Cleanup();
        }
        /// <summary>
        /// Method to release Master
        /// </summary>
        private void CleanUpMasterDetails()
        {
            // Assigning null through the property raises change notification, so bound views clear
            // the master details.
            if (MasterDetail != null)
            {
                MasterDetail = null;
            }
        }
        /// <summary>
        /// Method to Release ChiefEngineer
        /// </summary>
        private void CleanUpChiefEng()
        {
            // Same as CleanUpMasterDetails, for the chief engineer record.
            if (ChiefEng != null)
            {
                ChiefEng = null;
            }
        }
        #endregion

    }
}
