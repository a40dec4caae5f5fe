/*
 * Records a single garbage discharge event that covers several waste categories, each with its own
 * volume, and saves it as one record per category. Refresh, given a vessel menu item and no
 * discharge id, creates a blank shared discharge and hooks its change events. It then sets up
 * attachments and the crew lookup and starts three loads together: the vessel header, the category
 * list for the current discharge method, and the voyage details. Changing the discharge method
 * reloads the categories, changing the start date reloads the voyage details, and volume edits
 * refresh Total. Saving may first ask a manager role to confirm, then validates and copies the
 * shared details into one record per category with a volume. It sends them in bulk, uploads the
 * attachments against each returned discharge id, notifies listeners and closes.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using GalaSoft.MvvmLight.Messaging;
using Data = EvraTo.Contracts.Custom;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using System.ComponentModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    public class AddEditGarbageBulkDischargesViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Navigation parameter kept from Refresh; Save reads its loginUser to decide whether a
        /// confirmation dialog comes before saving.
        /// </summary>
        EnvironmentalManagementParameter param;

        /// <summary>
        /// Taken from the menu item identifier in Refresh and reused for the attachments, crew
        /// lookup, voyage request, header fetch and the new discharge itself.
        /// </summary>
        string _vesselId;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        VesselVoyageResponseViewModel _voyageDetails;
        List<string> _longitudeDirectionList;
        List<string> _latitudeDirectionList;
        /// <summary>
        /// Rebuilt by SetGarbageDischargeTypesAsync, which attaches OnPropertyChange and
        /// OnVolumeChanged to each item; those handlers are detached before every rebuild and in
        /// Cleanup.
        /// </summary>
        SpecialisedObservableCollection<DischargeCategoryViewModel> _categoryList;
        /// <summary>
        /// Shared discharge whose dates, positions, method, port, remarks and certifier are copied
        /// into every per-category record at save time.
        /// </summary>
        GarbageDischargeDetailViewModel _garbageDischarge;
        OnBoardCrewLookupControlViewModel _crewLookup;
        DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Created lazily by SaveCommand; RaiseCommandChanges skips it while it is still null.
        /// </summary>
        RelayCommand _saveCommand;


        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Title and icon start empty; Refresh sets the title at run time, and Initialise fills the
        /// direction lists. Outside design mode the body does nothing.
        /// </summary>
        public AddEditGarbageBulkDischargesViewModel() :
            base(string.Empty, string.Empty, new ResourceIcon(""))
        {
            // Sample values used only to fill the designer preview below.
            const int latitudeDegree = 12;
            const int latitudeMinute = 45;
            const int longitudeDegree = 21;
            const int longitudeMinute = 54;
            const int latitudeVolume = 25;

            if (IsInDesignMode)
            {
                // The direction lists must be filled before the First() calls below, which pick
                // "N" and "E" from them.
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                //Latitude and Longitude Direction
                InitialiseLatitudeLongitudeDirection();

                GarbageDischarge = new GarbageDischargeDetailViewModel(context);
                GarbageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.None;
                GarbageDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                GarbageDischarge.WasteDischarge.StartLatDirection = LatitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.StartLatitudeDeg = latitudeDegree;
                GarbageDischarge.WasteDischarge.StartLatitudeMin = latitudeMinute;
                GarbageDischarge.WasteDischarge.StartLongDirection = LongitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.StartLongitudeDeg = longitudeDegree;
                GarbageDischarge.WasteDischarge.StartLongitudeMin = longitudeMinute;
                GarbageDischarge.WasteDischarge.EndLatDirection = LatitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.EndLatitudeDeg = latitudeDegree;
                GarbageDischarge.WasteDischarge.EndLatitudeMin = latitudeMinute;
                GarbageDischarge.WasteDischarge.EndLongDirection = LongitudeDirectionList.First();
                GarbageDischarge.WasteDischarge.EndLongitudeDeg = longitudeDegree;
                GarbageDischarge.WasteDischarge.EndLongitudeMin = longitudeMinute;
                GarbageDischarge.WasteDischarge.Remarks = "Remarks";
                // Two sample categories of 25 each, so the designer shows a Total of 50.
                CategoryList = new SpecialisedObservableCollection<DischargeCategoryViewModel>(context, new List<DischargeCategoryViewModel>()
                {
                    new DischargeCategoryViewModel(context){ Description = "Food Wastes", Volume = latitudeVolume},
                    new DischargeCategoryViewModel(context){ Description = "Incinerator Ashes", Volume = latitudeVolume},
                });

                // Called with null sender and args only to raise the Total change for the preview;
                // the handler ignores both.
                OnVolumeChanged(null, null);
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the Vessel Header
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the voyage details
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get
            {
                return _voyageDetails;
            }
            set
            {
                Set(() => VoyageDetails, ref _voyageDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the Longitude Direction List 
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }
            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the Latitude Direction List 
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }
            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the CategoryList List 
        /// </summary>
        public SpecialisedObservableCollection<DischargeCategoryViewModel> CategoryList
        {
            get
            {
                return _categoryList;
            }
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
        }

        /// <summary>
        /// Gets or sets the GarbageDischarge
        /// </summary>
        public GarbageDischargeDetailViewModel GarbageDischarge
        {
            get
            {
                return _garbageDischarge;
            }
            set
            {
                Set(() => GarbageDischarge, ref _garbageDischarge, value);
            }
        }
        /// <summary>
        /// Gets or sets the Crew Lookup
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        /// <summary>
        /// Gets total volume 
        /// </summary>
        public decimal? Total
        {
            get
            {
                // The Any check makes the result null, not 0, when no volume is entered, because
                // Sum on decimal? skips nulls and would return 0. Example: volumes 25, null and 10
                // give 35; all null gives null; a null list also gives null.
                return (CategoryList == null || !CategoryList.Any(obj => obj.Volume.HasValue)) ? null : CategoryList.Where(obj => obj.Volume.HasValue).Sum(obj => obj.Volume);
            }
        }

        /// <summary>
        /// Gets or sets the Items
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave only checks that the navigation context is dirty; the real validation
                // runs inside SaveAsync. The button state changes only when RaiseCommandChanges
                // calls RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(() => Save(), () => CanSave()));
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// At run time this fills the N/S and E/W lists; the constructor does the same only in
        /// design mode.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeDirection();
        }

        #region Refresh
        
        /// <summary>
        /// Only the add case is handled: the vessel id must be present and WasteDischargeId blank.
        /// Any other parameter, including one that is not an EnvironmentalManagementParameter,
        /// leaves the view as it was.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            param = parameter as EnvironmentalManagementParameter;
            if (param != null && param.MenuItem != null)
            {
                _vesselId = param.MenuItem.Identifier;
                if (!string.IsNullOrWhiteSpace(_vesselId) && string.IsNullOrWhiteSpace(param.WasteDischargeId))
                {
                    
                    //Update Title
                    Title = $"Add {EnumsHelper.GetDescription(DischargeType.Garbage)}";
 
                    // The discharge must exist first, because the attachments, crew lookup and
                    // category fetch below all read from it.
                    CreateNewGarbageDischargeDetail();

                    if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
                    {
                        //Initialise Items with Parameters
                        InitialiseFileAttachments(_vesselId, GarbageDischarge.WasteDischargeDetail.DischargeId, DischargeType.Garbage);

                        //Bind Crew Lookup
                        BindCrewLookUp();

                        // The category and voyage fetches share this freshly created token; the
                        // vessel header fetch gets none.
                        ReleaseCurrentCancelationToken();
                        CancellationToken token = CreateCurrentCancelationToken();

                        // The combined task is discarded, so Refresh returns before the loads
                        // finish; each load keeps the view busy through AddIsBusy/RemoveIsBusy
                        // while it runs.
                        _ = Task.WhenAll(
                            GetVesselHeaderDetail(_vesselId),
                            SetGarbageDischargeTypesAsync(GarbageDischarge.WasteDischarge.DischargeMethod, token),
                            GetVoyageDetailsAsync(DateTime.Now, token));
                    }
                }
            }
        }
        #endregion Refresh

        #region Tasks

        /// <summary>
        /// The collection is created only once and later calls just refresh it. Its change event is
        /// wired to RaiseCommandChanges, so adding or removing files re-evaluates Save. SourceId
        /// starts as the new discharge's id; UploadAttachments overwrites it for each saved record.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType dischargeType)
        {
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.EnvironmentalManagement,
                    Category = DataServices.Shared.Enumerations.Document.DocumentCategory.WasteDischarge,
                    EtxId = Framework.Common.ViewModel.Utility.ETXConstants.GARBAGE_DISCHARGE
                });
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
            Items.Refresh();
        }

        /// <summary>
        /// Re-queries Save's can-execute before letting the base class raise its own command
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region CanClose
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as "no discharge yet, or everything
        /// idle". Closing is allowed when no discharge was created, or when this view, the
        /// discharge and its waste discharge are all not busy.
        /// </summary>
        public override bool CanClose()
        {
            return GarbageDischarge == null || !IsBusy && GarbageDischarge != null && !GarbageDischarge.IsBusy &&
                    GarbageDischarge.WasteDischarge != null && !GarbageDischarge.WasteDischarge.IsBusy;
        }
        #endregion CanClose

        /// <summary>
        /// IsBusy Changed
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            // Busy state feeds command availability, so every busy change re-queries Save.
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        ///  Fetch Voyage Header
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token = default(CancellationToken))
        {
            // Only cancellation is caught; in that case response stays null and the existing
            // VoyageDetails are kept.
            var request = new EvraTo.Contracts.Custom.EnvironmentalManagement.VesselVoyageRequest()
            {
                SelectedDate = date,
                VesselId = _vesselId
            };
            EvraTo.Contracts.Custom.EnvironmentalManagement.VesselVoyageResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // The old view model is cleaned up before it is replaced, so it does not linger
                // after the swap.
                if (VoyageDetails != null)
                {
                    VoyageDetails.Cleanup();
                    VoyageDetails = null;
                }
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Fetch Voyage Header
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            // Handler for the waste discharge's StartOnlyDateChange. It reloads the voyage details
            // for the new start date, using the token returned by GetCurrentCancellationToken
            // after releasing the previous one.
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                _ = GetVoyageDetailsAsync(GarbageDischarge.WasteDischarge.StartDate, token);
            }

        }


        #endregion Tasks

        private void CreateNewGarbageDischargeDetail()
        {
            // Captured once so all date parts come from the same instant.
            var now = DateTime.Now;
            GarbageDischarge = new GarbageDischargeDetailViewModel(NavigationContext, false);
            if (GarbageDischarge.WasteDischarge != null)
            {
                // Seconds and milliseconds are dropped, so the start time is the current minute;
                // for example 14:37:52.481 becomes 14:37:00.
                GarbageDischarge.WasteDischarge.StartDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 00);
                GarbageDischarge.WasteDischarge.VesselId = _vesselId;
                GarbageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.None;
            }

            // Handlers are attached only after the defaults are set, so assigning DischargeMethod
            // here does not trigger OnPropertyChange and a second category fetch; Refresh starts
            // that fetch itself.
            GarbageDischarge.SetStartMarkDirty();
            if (GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.SetStartMarkDirty();
            }
            // Both the discharge and its waste discharge feed OnPropertyChange, so any edit at
            // either level re-queries Save.
            GarbageDischarge.PropertyChanged += OnPropertyChange;
            if (GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                // Start date changes drive the voyage reload through FetchVoyageDetails; Cleanup
                // removes this subscription.
                GarbageDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
            }
        }

        /// <summary>
        /// Shared by the discharge, the waste discharge and every category item. Each change
        /// re-evaluates Save, and a property named DischargeMethod also reloads the category list.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();

            switch (e.PropertyName)
            {
                case nameof(GarbageDischarge.WasteDischarge.DischargeMethod):
                    OnDischargeMethodChanged();
                    break;
            }
        }

        /// <summary>
        /// Releases the current token and creates a new one before fetching the categories for the
        /// new method.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            _ = SetGarbageDischargeTypesAsync(GarbageDischarge.WasteDischarge.DischargeMethod, token);
        }

        /// <summary>
        /// Fetch Vessel Header Detail
        /// </summary>
        /// <param name="vesselId"></param>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused; only its vessel id changes between
            // refreshes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void InitialiseLatitudeLongitudeDirection()
        {
            // Hemisphere choices bound to the start and end position pickers.
            LatitudeDirectionList = new List<String>() { "N", "S" };
            LongitudeDirectionList = new List<String>() { "E", "W" };

        }
        /// <summary>
        /// Requests only the "Type" categories allowed for the given discharge method, then
        /// rebuilds CategoryList from them.
        /// </summary>
        private async Task SetGarbageDischargeTypesAsync(DischargeMethod dischargeMethod, CancellationToken token = default(CancellationToken))
        {
            AddIsBusy();
            List<EvraTo.Contracts.Custom.EnvironmentalManagement.CategoriesDetail> response = null;
            try
            {
                var request = new EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentCategoryRequest()
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType>() { EnvironmentCategoriesType.Type },
                    DischargeMethod = dischargeMethod

                };

                response = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // If the token was cancelled by the time the call returns, the current list and its
            // subscriptions are left as they are.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Handlers are removed before Cleanup, so the old items no longer raise into this view
            // model.
            if (CategoryList != null)
            {
                CategoryList.ToList().ForEach(category =>
                {
                    category.PropertyChanged -= OnPropertyChange;
                    category.VolumeChanged -= OnVolumeChanged;
                });
                CategoryList.Cleanup();
            }

            // The same collection object is reused after Cleanup; a new one is created only when
            // none exists yet.
            if (CategoryList == null)
            {
                CategoryList = new SpecialisedObservableCollection<DischargeCategoryViewModel>(NavigationContext);
            }

            // On an empty fetch the list stays empty, so no volumes can be entered until a later
            // fetch succeeds.
            if (response != null && response.Any())
            {
                // Only entries whose EncCategory equals the key value of the Type category are
                // kept, each becoming a category with its id and description. The handlers are
                // then attached to every item in the list.
                var encCode = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.Type);
                CategoryList.AddRange(response.Where(obj => obj.EncCategory == encCode).Select(obj => new DischargeCategoryViewModel(obj.EncId, obj.EncDescription, NavigationContext)).ToList());
                CategoryList.ToList().ForEach(category =>
                {
                    category.PropertyChanged += OnPropertyChange;
                    category.VolumeChanged += OnVolumeChanged;
                });

                // Total is raised only when entries arrive.
                RaisePropertyChanged(() => Total);
            }
        }

        /// <summary>
        /// Raised by each category when its volume changes, so Total is recomputed from the current
        /// list.
        /// </summary>
        private void OnVolumeChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => Total);
        }

        /// <summary>
        /// Bind Crew Lookup
        /// </summary>
        private void BindCrewLookUp()
        {
            // A crew entry is pre-selected only when the discharge already names a certifier;
            // otherwise the lookup starts with no selection.
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew = null;
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && !string.IsNullOrWhiteSpace(GarbageDischarge.WasteDischarge.CertifiedBy))
            {
                selectedCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel()
                {
                    CrewId = GarbageDischarge.WasteDischarge.CertifiedBy,
                    FirstName = GarbageDischarge.WasteDischarge.CertifiedByFirstName,
                    LastName = GarbageDischarge.WasteDischarge.CertifiedByLastName
                });
            }
            // The callback writes the chosen crew member back into the discharge; refresh is
            // disabled in the lookup.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedCrew, SelectedCrewChanged, enableRefresh: false);
            CrewLookup.VesselId = _vesselId;
        }

        /// <summary>
        /// Selected Crew Changed
        /// </summary>
        /// <param name="selectedCrewDetails"></param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            // A selection copies the crew id and names into the discharge. A null selection, or
            // one with no entity, clears all three fields so they never disagree.
            if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                GarbageDischarge.WasteDischarge.CertifiedBy = selectedCrewDetails.Entity.CrewId;
                GarbageDischarge.WasteDischarge.CertifiedByFirstName = selectedCrewDetails.Entity.FirstName;
                GarbageDischarge.WasteDischarge.CertifiedByLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (GarbageDischarge != null && GarbageDischarge.WasteDischarge != null)
            {
                GarbageDischarge.WasteDischarge.CertifiedBy = null;
                GarbageDischarge.WasteDischarge.CertifiedByFirstName = null;
                GarbageDischarge.WasteDischarge.CertifiedByLastName = null;
            }
        }

        #region Save
        private void Save()
        {
            // A user whose primary role is the office-manager role must confirm first. Only an OK
            // (a true Value) starts the save; Cancel or a null result does nothing.
            if (param != null && param.loginUser != null && param.loginUser.PrimaryRole.RoleId == EnumsHelper.GetKeyValue(UserSecurityRole._10_Manager_OfficeManager))
            {
                var dialogParameters = new DialogParameters
                {
                    OkButtonContent = "OK",
                    CancelButtonContent = "Cancel",
                    Content = $"The event should be submitted for approval once complete.",
                    Closed = (validuser) =>
                    {
                        if (validuser != null && validuser.Value)
                        {
                            _ = SaveAsync();
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                _ = SaveAsync();
            }
        }
        /// <summary>
        /// Save Details
        /// </summary>
        private async Task SaveAsync()
        {
            // Stays null unless the bulk save runs, so a failed check or a cancellation skips the
            // attachment step.
            DataServices.Shared.Contracts.UpdateResponse<List<EvraTo.Contracts.Custom.EnvironmentalManagement.GarbageDischargeDetail>> response = null;
            AddIsBusy();
            try
            {
                // CanSave is checked again because Save can be reached without the command's state
                // being re-queried. Validation then shows its own alerts.
                if (CanSave() && ValidateDischargeCategoriesAndGarbageDischarge())
                {
                    // Only categories with a volume become records. For example, three categories
                    // with volumes 5, null and 2 give two records, of 5 and 2, that carry the same
                    // shared details.
                    var dischargeCategory = CategoryList.Where(obj => obj.Volume.HasValue).ToList();
                    if (dischargeCategory != null && dischargeCategory.Any())
                    {
                        var garbageDischargeList = dischargeCategory.Select(obj => GetCloneGarbageDischargeDetail(obj.Id, obj.Volume, GarbageDischarge.Entity)).ToList();
                        // If the shared detail is missing, every clone is null and nothing is
                        // sent.
                        if (garbageDischargeList.All(obj => obj != null))
                        {
                            ReleaseCurrentCancelationToken();
                            CancellationToken token = CreateCurrentCancelationToken();
                            response = await VMService.DataService.VesselServiceCoreAPI.SaveGarbageDischargeInBulk(garbageDischargeList, true, token);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // Attachments are uploaded only after a successful save that returned at least one
            // record; otherwise the view stays open with its edits.
            if (response != null && response.OperationSuccess && response.Result != null && response.Result.Any())
            {
                _ = UploadAttachments(response.Result);
            }
        }

        /// <summary>
        /// Upload Attachments
        /// </summary>
        private async Task UploadAttachments(List<EvraTo.Contracts.Custom.EnvironmentalManagement.GarbageDischargeDetail> results)
        {
            // Holds the result of the most recent upload only.
            bool response = false;
            // Without attachments the else branch reports success directly.
            if (Items != null && Items.Any())
            {
                foreach (var result in results)
                {
                    if (result != null && result.WasteDischargeDetail != null && !string.IsNullOrWhiteSpace(result.WasteDischargeDetail.DischargeId))
                    {
                        AddIsBusy();
                        // SourceId is switched to each saved record's id, so the same files are
                        // uploaded once per created discharge; two records mean two uploads.
                        Items.Parameters.SourceId = result.WasteDischargeDetail.DischargeId;
                        try
                        {
                            response = await Items.UploadAttachments(_vesselId, result.WasteDischargeDetail.DischargeId, DataServices.Shared.Enumerations.Document.DocumentCategory.WasteDischarge);
                        }
                        catch (OperationCanceledException)
                        {
                            //Do Nothing
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }
                }
                // Only the result of the last upload is checked; an earlier failure followed by a
                // later success counts as success.
                if (response)
                {
                    // Listeners are told of an insert using the first record's id only.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(results.First().WasteDischargeDetail.DischargeId, DischargeType.Garbage, Common.Messaging.ChangeTypes.Insert));
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");

                    ClearAllIsDirty();
                    ClearIsBusy();
                    Close();
                }
                else
                {
                    // The records are already saved at this point, so the view still clears its
                    // dirty state, notifies and closes despite the failed upload.
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "Garbage records created but attachments could not be uploaded");
                    ClearAllIsDirty();
                    ClearIsBusy();
                    Messenger.Default.Send(new DischargeEntityChangeMessage(results.First().WasteDischargeDetail.DischargeId, DischargeType.Garbage, Common.Messaging.ChangeTypes.Insert));
                    Close();
                }
            }
            else
            {
                // Same close sequence as a successful upload, with an information message added.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Garbage records created successfully");
                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send(new DischargeEntityChangeMessage(results.First().WasteDischargeDetail.DischargeId, DischargeType.Garbage, Common.Messaging.ChangeTypes.Insert));
                Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                Close();
            }
        }

        /// <summary>
        /// Get Clone Garbage Discharge Detail
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="dischargeVolume"></param>
        /// <param name="garbageDetail"></param>
        /// <returns></returns>
        private Contracts.Custom.EnvironmentalManagement.GarbageDischargeDetail GetCloneGarbageDischargeDetail(string categoryId, decimal? dischargeVolume, EvraTo.Contracts.Custom.EnvironmentalManagement.GarbageDischargeDetail garbageDetail)
        {
            // Builds a fresh record per category from the shared waste discharge. No discharge id
            // is copied, so each clone is sent without one. Returns null when the shared detail is
            // missing.
            if (garbageDetail != null && garbageDetail.WasteDischargeDetail != null)
            {
                return new Contracts.Custom.EnvironmentalManagement.GarbageDischargeDetail()
                {
                    CategoryId = categoryId,
                    DischargeVolume = dischargeVolume,
                    WasteDischargeDetail = new Contracts.Custom.EnvironmentalManagement.WasteDischargeDetail()
                    {
                        CertifiedBy = garbageDetail.WasteDischargeDetail.CertifiedBy,
                        DischargeMethod = garbageDetail.WasteDischargeDetail.DischargeMethod,
                        EndDate = garbageDetail.WasteDischargeDetail.EndDate,
                        EndLatDirection = garbageDetail.WasteDischargeDetail.EndLatDirection,
                        EndLatitudeDeg = garbageDetail.WasteDischargeDetail.EndLatitudeDeg,
                        EndLatitudeMin = garbageDetail.WasteDischargeDetail.EndLatitudeMin,
                        EndLongDirection = garbageDetail.WasteDischargeDetail.EndLongDirection,
                        EndLongitudeDeg = garbageDetail.WasteDischargeDetail.EndLongitudeDeg,
                        EndLongitudeMin = garbageDetail.WasteDischargeDetail.EndLongitudeMin,
                        PortId = garbageDetail.WasteDischargeDetail.PortId,
                        Remarks = garbageDetail.WasteDischargeDetail.Remarks,
                        StartDate = garbageDetail.WasteDischargeDetail.StartDate,
                        StartLatDirection = garbageDetail.WasteDischargeDetail.StartLatDirection,
                        StartLatitudeDeg = garbageDetail.WasteDischargeDetail.StartLatitudeDeg,
                        StartLatitudeMin = garbageDetail.WasteDischargeDetail.StartLatitudeMin,
                        StartLongDirection = garbageDetail.WasteDischargeDetail.StartLongDirection,
                        StartLongitudeDeg = garbageDetail.WasteDischargeDetail.StartLongitudeDeg,
                        StartLongitudeMin = garbageDetail.WasteDischargeDetail.StartLongitudeMin,
                        VesselId = garbageDetail.WasteDischargeDetail.VesselId,
                    },
                };
            }
            else { return null; }
        }
        /// <summary>
        /// Can Save 
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Save is enabled only once something in the navigation context is marked dirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }


        /// <summary>
        /// Clears the IsDirty of all properties
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Dirty flags are cleared from the innermost objects outward (discharge, categories,
            // attachments, navigation context, then this view), so closing does not prompt about
            // unsaved changes.
            if (GarbageDischarge != null)
            {
                GarbageDischarge.ClearIsDirty();
                GarbageDischarge.WasteDischarge.ClearIsDirty();
            }
            if (CategoryList != null)
            {
                CategoryList.ToList().ForEach(obj => obj.ClearIsDirty());
                CategoryList.ClearIsDirty();
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
                Items.ClearIsDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            ClearIsDirty();
        }


        #endregion Save 

        #region Validations

        /// <summary>
        /// Validate Discharge Categories And Waste Discharge
        /// </summary>
        /// <returns></returns>
        private bool ValidateDischargeCategoriesAndGarbageDischarge()
        {
            // Starts as false when no category has a volume, and the alert is shown in that case.
            bool validations =CategoryList.Any(obj => obj.Volume.HasValue);
            if (!validations)
            {
                VMService.DialogService.AlertOnUI(MessageType.Critical, "At least single discharge quantity required");
            }
            foreach (DischargeCategoryViewModel viewModel in CategoryList)
            {
                // Validate() comes before && so it always runs, and every category shows its
                // errors even after an earlier one has failed.
                validations = viewModel.Validate() && validations;
            }
            // The shared discharge is validated last, with the same non-short-circuit order.
            validations = GarbageDischarge.Validate() && validations;
            return validations;
        }
        #endregion Validations


        #region Cleanup

        /// <summary>
        /// CleanUp of the ViewModel class
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are detached before each child's Cleanup, so cleaned-up objects cannot call
            // back into this view model.
            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }
            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            if (CategoryList != null)
            {
                CategoryList.ToList().ForEach(category =>
                {
                    category.PropertyChanged -= OnPropertyChange;
                    category.VolumeChanged -= OnVolumeChanged;
                });
                CategoryList.Cleanup();
                CategoryList = null;
            }

            if (GarbageDischarge != null)
            {
                GarbageDischarge.PropertyChanged -= OnPropertyChange;
                if (GarbageDischarge.WasteDischarge != null)
                {
                    GarbageDischarge.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    GarbageDischarge.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }
                GarbageDischarge.Cleanup();
                GarbageDischarge = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }

            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            // The backing field is used directly, so no property change is raised for Items during
            // teardown.
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            // Dropping the command means SaveCommand would build a new one if it were read again.
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion //Cleanup
        #endregion Methods
    }
}
