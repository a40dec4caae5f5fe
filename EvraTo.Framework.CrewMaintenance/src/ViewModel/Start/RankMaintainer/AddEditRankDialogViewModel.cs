/*
 * Drives a dialog that adds or edits a crew rank. RefreshAsync loads six lookup lists in parallel.
 * It then either wraps a clone of the passed rank for editing or creates a new active rank, and
 * hooks events so the save command, the equivalent-rank list and the contribution group follow the
 * user's edits. The equivalent-rank list is filtered locally from the full rank list by the rank's
 * category and department. While edit values are being restored, _isInitialising widens that
 * filter and stops industry type checkboxes from marking the rank dirty. Save turns the checkboxes
 * into added or cancelled mapping rows, then hands persistence to the rank view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.DtoClasses.CrewRankTypes;
using EvraTo.Framework.Common.Extensions;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer
{
    public class AddEditRankDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// True only while RefreshAsync runs InitialiseLookupValuesForEdit. It lets the rank's
        /// stored equivalent rank stay in the filtered list, and it stops industry type selections
        /// from calling AddIsDirty.
        /// </summary>
        private bool _isInitialising;
        /// <summary>
        /// Every rank returned by a request whose Departments and RankCategories are both null.
        /// UpdateEquivalentRankList filters this list in memory on each category or department
        /// change instead of calling the service again.
        /// </summary>
        private List<Contracts.DtoClasses.CrewRank> _allCrewRanks;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Captured from the edited rank's CrsId before the dropdowns load, because
        /// FetchSeagullEquivalentRanksAsync passes it to the service. It is null when adding a
        /// rank.
        /// </summary>
        private string _requiredSeagullRankId;
        private List<Lookup> _departmentList;
        private List<Lookup> _categoryList;
        private List<Lookup> _apsContributionGroupList;
        private List<Contracts.DtoClasses.CrewRank> _equivalentRankList;
        private CrewRankViewModel _crewRankDetails;
        private RankLookupControlViewModel _upRankLookup;
        private RankLookupControlViewModel _downRankLookup;
        private List<Lookup> _seagullRanksList;
        private Lookup _selectedSeagullRank;
        /// <summary>
        /// Number of checked industry types, recomputed by OnIndustryTypeSelectionChanged after
        /// each toggle.
        /// </summary>
        private int _selectedIndustryCount;
        private List<LookupViewModel> _industryTypeList;
        #endregion Fields

        #region Public Properties

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { this.Set(() => this.DepartmentList, ref this._departmentList, value); }
        }

        public List<Lookup> CategoryList
        {
            get { return _categoryList; }
            set { this.Set(() => this.CategoryList, ref this._categoryList, value); }
        }
        public List<Lookup> ApsContributionGroupList
        {
            get { return _apsContributionGroupList; }
            set { this.Set(() => this.ApsContributionGroupList, ref this._apsContributionGroupList, value); }
        }

        public List<Contracts.DtoClasses.CrewRank> EquivalentRankList
        {
            get { return _equivalentRankList; }
            set { this.Set(() => this.EquivalentRankList, ref this._equivalentRankList, value); }
        }

        public CrewRankViewModel CrewRankDetails
        {
            get { return _crewRankDetails; }
            set { this.Set(() => this.CrewRankDetails, ref this._crewRankDetails, value); }
        }

        public RankLookupControlViewModel UpRankLookup
        {
            get { return _upRankLookup; }
            set { this.Set(() => this.UpRankLookup, ref this._upRankLookup, value); }
        }

        public RankLookupControlViewModel DownRankLookup
        {
            get { return _downRankLookup; }
            set { this.Set(() => this.DownRankLookup, ref this._downRankLookup, value); }
        }

        public List<Lookup> SeagullRanksList
        {
            get { return _seagullRanksList; }
            set { this.Set(() => this.SeagullRanksList, ref this._seagullRanksList, value); }
        }

        public Lookup SelectedSeagullRank
        {
            get { return _selectedSeagullRank; }
            // Only when Set reports a real change is the new item's Identifier copied into
            // CrewRankDetails.CrsId. Choosing null clears CrsId, and nothing is written while
            // CrewRankDetails has not been created yet.
            set
            {
                if (this.Set(() => this.SelectedSeagullRank, ref this._selectedSeagullRank, value))
                {
                    if (CrewRankDetails != null)
                    {
                        CrewRankDetails.CrsId = SelectedSeagullRank?.Identifier;
                    }
                }
            }
        }

        public int SelectedIndustryCount
        {
            get { return _selectedIndustryCount; }
            set { this.Set(() => this.SelectedIndustryCount, ref this._selectedIndustryCount, value); }
        }

        public List<LookupViewModel> IndustryTypeList
        {
            get { return _industryTypeList; }
            set { this.Set(() => IndustryTypeList, ref this._industryTypeList, value); }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. CanSave is re-queried whenever RaiseCommandChanges
                // runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }
        #endregion Public Properties

        #region Ctor
        /// <summary>
        /// The title starts as "Add Rank", and RefreshAsync sets the real one. In the designer
        /// only, a design navigation context and a sample rank are hooked so the view has data to
        /// show.
        /// </summary>
        public AddEditRankDialogViewModel() : base("Add Rank", "Add Rank", new ResourceIcon("RightGeometry"))
        {
            if (this.IsInDesignMode)
            {
                this.HookContext(Common.Services.Default.NavigationContext.DesignContext());

                this.CrewRankDetails = new CrewRankViewModel(this.NavigationContext)
                {
                    RankDescription = "1st Asst.Engineer",
                    RankShortCode = "1st Asst.Engineer",
                    SequenceNumber = 41011160,
                    IsActive = 1,
                    IsValidAppraiser = false,
                    IsWatchKeeping = true,
                    IsTrainee = true,
                    IsValidApplicant = true,
                    IsFamily = false,
                    IsValidSupernumerary = true
                };
            }
        }
        #endregion Ctor

        /// <summary>
        /// The parameter decides the mode. A CrewRankViewModel with an Entity means edit. Any other
        /// non-null value means add, and its ToString becomes the department id. The token is
        /// replaced first so fetches still pending from an earlier refresh are cancelled. The
        /// dropdowns must finish loading before either branch runs, because the department, Seagull
        /// rank, industry type and equivalent rank values are all matched against those lists.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            var vm = parameter as CrewRankViewModel;
            // Stored before FillDropdownsAsync because the Seagull fetch reads this field.
            _requiredSeagullRankId = vm?.Entity?.CrsId;

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            await this.FillDropdownsAsync(token);

            if (vm?.Entity != null)
            {
                // Edits are made on the object returned by GetClone, not on vm.Entity directly.
                var crewRank = vm.Entity.GetClone();

                var deptId = crewRank.DepartmentId;
                // The department list holds only departments that passed the IsActive filter. If
                // the edited rank's department is missing from it, that department is fetched by
                // id and appended so its value can still be shown.
                if (!string.IsNullOrWhiteSpace(deptId) &&
                    DepartmentList != null &&
                    !DepartmentList.Any(x => x.Identifier == deptId))
                {
                    var dept = await this.GetDepartmentByIdAsync(deptId, token);
                    if (dept != null)
                    {
                        this.DepartmentList.Add(new Lookup()
                        {
                            Identifier = dept.DepartmentId,
                            Description = dept.DepartmentName
                        });
                    }
                }

                this.CrewRankDetails = new CrewRankViewModel(crewRank, this.NavigationContext);

                // This flag brackets the restore so the stored equivalent rank survives the first
                // filter and restored checkbox selections do not mark the rank dirty.
                _isInitialising = true;
                InitialiseLookupValuesForEdit(crewRank);
                _isInitialising = false;

                this.Title = "Edit Rank";
            }
            else
            {
                this.Title = "Add Rank";

                this.CrewRankDetails = new CrewRankViewModel(this.NavigationContext)
                {
                    IsActive = 1
                };

                // For a new rank, a non-null parameter pre-selects the department through its
                // ToString value.
                if (parameter != null)
                {
                    this.CrewRankDetails.DepartmentId = parameter.ToString();
                }
            }

            // The dialog closes only when the save reports success through e.Data; a failed save
            // leaves it open.
            CrewRankDetails.SaveExecuted += (sender, e) =>
            {
                if (e.Data)
                {
                    this.CloseAfterSave();
                }
            };

            if (CrewRankDetails != null)
            {
                CrewRankDetails.PropertyChanged += OnCrewRankDetailsPropertyChanged;
                CrewRankDetails.CrewCategoryIdChanged += OnCrewRankCrewCategoryIdChanged;
                CrewRankDetails.DepartmentIdChanged += OnCrewRankDepartmentIdChanged;

                // Building the view model and restoring lookups can flag the rank dirty. Clearing
                // the flag here keeps Save disabled until the user actually changes something.
                if (CrewRankDetails.IsDirty)
                {
                    CrewRankDetails.ClearIsDirty();
                }

                // The lookup controls' displayed selection is seeded from the rank's existing
                // one-up and one-down ranks. A new scroll item is built from the stored id and
                // description.
                if (CrewRankDetails.CrewRankOneUp != null)
                {
                    UpRankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>() { Entity = new SearchCrewRankResponse() {  RankId = CrewRankDetails.RnkIdOneUp, RankDescription = CrewRankDetails.CrewRankOneUp.RnkDescription} } ;
                }

                if (CrewRankDetails.CrewRankOneDown != null)
                {
                    DownRankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse> () { Entity = new SearchCrewRankResponse() { RankId = CrewRankDetails.RnkIdOneDown, RankDescription = CrewRankDetails.CrewRankOneDown.RnkDescription } };
                }
            }
        }

        /// <summary>
        /// A department change re-filters the equivalent ranks, which may clear the chosen
        /// equivalent rank.
        /// </summary>
        private void OnCrewRankDepartmentIdChanged(object sender, EventArgs e)
        {
            if (CrewRankDetails != null && CrewRankDetails.Entity != null)
            {
                this.UpdateEquivalentRankList(CrewRankDetails.Entity);
            }
        }

        /// <summary>
        /// After re-filtering, the category's LookupCode is used to pick a contribution group. For
        /// example, if the chosen category has LookupCode "G1" and ApsContributionGroupList has an
        /// item with Identifier "G1", AliId becomes "G1". If the code is empty or matches no group,
        /// AliId is left as it was.
        /// </summary>
        private void OnCrewRankCrewCategoryIdChanged(object sender, EventArgs e)
        {
            if (CrewRankDetails != null && CrewRankDetails.Entity != null)
            {
                this.UpdateEquivalentRankList(CrewRankDetails.Entity);

                if(!string.IsNullOrEmpty(CrewRankDetails.CrewCategoryId) && CategoryList?.Any(x => string.Equals(x.Identifier, CrewRankDetails.CrewCategoryId) && !string.IsNullOrEmpty(x.LookupCode)) == true)
                {
                    var selectedCategory = CategoryList.First(x => string.Equals(x.Identifier, CrewRankDetails.CrewCategoryId) && !string.IsNullOrEmpty(x.LookupCode));

                    if((ApsContributionGroupList?.Any(x => string.Equals(selectedCategory.LookupCode, x.Identifier)) == true))
                    {
                        CrewRankDetails.AliId = ApsContributionGroupList.First(x => string.Equals(selectedCategory.LookupCode, x.Identifier)).Identifier;
                    }
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            // The save command's CanExecute is refreshed before the base class refreshes its own
            // commands.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Both lookups report selections through the UpRankChanged and DownRankChanged callbacks.
        /// RefreshAsync sets their SelectedItem directly, so they must exist before it runs.
        /// </summary>
        protected override void Initialise()
        {
            this.UpRankLookup = new RankLookupControlViewModel(NavigationContext, UpRankChanged);
            this.DownRankLookup = new RankLookupControlViewModel(NavigationContext, DownRankChanged);
        }

        /// <summary>
        /// Restores the edit-time selections onto the freshly loaded lists. It runs only while
        /// _isInitialising is true.
        /// </summary>
        private void InitialiseLookupValuesForEdit(CrewRank crewRank)
        {
            // For each mapping not marked RimCancelled, the industry type whose Description equals
            // the mapping's IndustryTypeId is checked. Mappings with no matching item are ignored.
            if(crewRank.CrwrankIndustryTypesMappings != null && crewRank.CrwrankIndustryTypesMappings.Any(x => !x.RimCancelled) && IndustryTypeList != null && IndustryTypeList.Any())
            {
                foreach(var industryType in crewRank.CrwrankIndustryTypesMappings.Where(x => !x.RimCancelled))
                {
                    var existingEntity = IndustryTypeList.FirstOrDefault(x => Object.Equals(x.Description, industryType.IndustryTypeId));
                    if(existingEntity != null)
                    {
                        existingEntity.IsSelected = true;
                    }
                }
            }

            // Setting SelectedSeagullRank through the property also writes CrsId back. If no item
            // has the stored Identifier, FirstOrDefault gives null.
            if (SeagullRanksList != null && SeagullRanksList.Any() && crewRank != null && !string.IsNullOrWhiteSpace(crewRank.CrsId))
            {
                SelectedSeagullRank = SeagullRanksList.FirstOrDefault(x => x.Identifier == crewRank.CrsId);
            }

            // This must run before the equivalent rank is selected, because it rebuilds the list
            // that selection is drawn from.
            UpdateEquivalentRankList(crewRank);

            if (EquivalentRankList != null && EquivalentRankList.Any() && crewRank != null && !string.IsNullOrWhiteSpace(crewRank.RnkEquivalentRank) && CrewRankDetails != null)
            {
                CrewRankDetails.SelectedEquivalentRank = EquivalentRankList.FirstOrDefault(x => x.RankId == crewRank.RnkEquivalentRank);
            }
        }

        /// <summary>
        /// A rank is kept if it is the stored equivalent rank while _isInitialising is true, or if
        /// it shares the category and department of crewRank and is not crewRank itself. Example:
        /// rank R1 in category C and department D has equivalent R7 from another category. During
        /// restore R7 is kept. After a later category edit R7 no longer qualifies, so
        /// RnkEquivalentRank and SelectedEquivalentRank are both cleared.
        /// </summary>
        private void UpdateEquivalentRankList(CrewRank crewRank)
        {
            this.EquivalentRankList = null;

            EquivalentRankList = this.EquivalentRankList = _allCrewRanks
                                                                .Where(x => object.Equals(x.RankId, crewRank.RnkEquivalentRank) && this._isInitialising
                                                                            || (object.Equals(x.CrewCategoryId, crewRank.CrewCategoryId) && object.Equals(x.DepartmentId, crewRank.DepartmentId) && !object.Equals(x.RankId, crewRank.RankId))).ToList();

            // When the current equivalent rank is not among the filtered ranks, it is dropped from
            // both the entity and the view model so they stay in step with the list.
            if (EquivalentRankList != null && !EquivalentRankList.Any(x => object.Equals(x.RankId, crewRank.RnkEquivalentRank)))
            {
                crewRank.RnkEquivalentRank = null;
                if (CrewRankDetails != null)
                {
                    CrewRankDetails.SelectedEquivalentRank = null;
                }
            }
        }

        public Task FillDropdownsAsync(CancellationToken token)
        {
            // The six fetches run concurrently. Each one catches only cancellation, so a cancelled
            // fetch leaves its list null or unchanged and WhenAll still completes. Any other
            // exception surfaces to RefreshAsync through the awaited task.
            return Task.WhenAll(new Task[]
            {
                this.FetchDepartmentListAsync(token),
                this.FetchRankCategoryListAsync(token),
                this.FetchSeagullEquivalentRanksAsync(token),
                this.FetchCrewRankListAsync(token),
                this.FetchIndustryTypeListAsync(token),
                this.FetchApsContributionGroupListAsync(token), 
            });
        }

        private async Task FetchApsContributionGroupListAsync(CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, as in every fetch here, so the
            // busy count stays balanced whether the call completes, is cancelled or throws.
            this.AddIsBusy();

            try
            {
                ApsContributionGroupList = await VMService.DataService.SSCrewingAPI.FetchApsContributionGroupList(token);
            }
            catch (OperationCanceledException)
            {
                // Ignoring exception here
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task FetchDepartmentListAsync(CancellationToken token)
        {

            // Only active departments are listed. RefreshAsync adds back an edited rank's
            // department when it is missing from the list.
            var filter = new DepartmentFilter()
            {
                IsActive = true
            };

            this.AddIsBusy();

            try
            {
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(filter, true, token);
            }
            catch (OperationCanceledException)
            {
                // Ignoring exception here
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns null if the call is cancelled, and RefreshAsync then skips adding the
        /// department.
        /// </summary>
        private async Task<DepartmentLight> GetDepartmentByIdAsync(string departmentId, CancellationToken token)
        {
            Contracts.DtoClasses.DepartmentLight departmentLight = null;
            this.AddIsBusy();

            try
            {
                departmentLight = await VMService.DataService.CrewingDataserviceAPI.GetDepartmentById(departmentId, token);
            }
            catch (OperationCanceledException)
            {
                // Ignoring exception here
            }
            finally
            {
                this.RemoveIsBusy();
            }

            return departmentLight;
        }

        private async Task FetchRankCategoryListAsync(CancellationToken token)
        {
            this.AddIsBusy();

            try
            {
                CategoryList = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
            }
            catch (OperationCanceledException)
            {
                // Ignoring exception here
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task FetchSeagullEquivalentRanksAsync(CancellationToken token)
        {
            // The list is cleared before reloading so ranks from a previous refresh are not shown
            // meanwhile. The id captured in RefreshAsync is passed to the service.
            SeagullRanksList = null;
            this.AddIsBusy();
            try
            {
                SeagullRanksList = await VMService.DataService.CrewingDataserviceAPI.GetCrewRanksForSeagull(_requiredSeagullRankId, token);
            }
            catch (OperationCanceledException)
            {
                // Ignoring exception here
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private bool CanSave()
        {
            // Save is enabled only when a rank exists and has unsaved changes. This is re-checked
            // on every property change of the rank through OnCrewRankDetailsPropertyChanged.
            return CrewRankDetails != null && CrewRankDetails.IsDirty;
        }

        private async void Save()
        {
            // The industry mappings are merged only when the rank is valid. Example: existing
            // mappings {A,B} with {B,C} checked give deletedIds {A} and newIds {C}. The list
            // becomes A,B,C with A marked RimCancelled and B and C not. existingIds include rows
            // already cancelled, so re-checking a cancelled type clears its flag instead of adding
            // a duplicate row.
            if (CrewRankDetails.IsValid)
            {
                var model = CrewRankDetails.Entity;
                if (IndustryTypeList != null && IndustryTypeList.Any())
                {
                    if (model.CrwrankIndustryTypesMappings == null)
                    {
                        model.CrwrankIndustryTypesMappings = new List<CrwrankIndustryTypesMapping>();
                    }
                    // Get the currently selected industry type ids
                    var currentIds = IndustryTypeList.Where(x => x.IsSelected).Select(x => x.Description).ToList();

                    // Get the existing industry type ids from the rank mappings
                    var existingIds = model.CrwrankIndustryTypesMappings.Select(x => x.IndustryTypeId).ToList();

                    // create 2 new list containing the delete & inserted new rows
                    var deletedIds = existingIds.Where(x => !currentIds.Contains(x)).ToList();
                    var newIds = currentIds.Where(x => !existingIds.Contains(x)).ToList();

                    //Add only newly found IDs into entity model
                    model.CrwrankIndustryTypesMappings.AddRange(newIds.Select(x => new CrwrankIndustryTypesMapping() { IndustryTypeId = x }));

                    //delineate the data to be deleted and added
                    foreach (var industryType in model.CrwrankIndustryTypesMappings)
                    {
                        industryType.RimCancelled = deletedIds.Contains(industryType.IndustryTypeId);
                    }
                }
            }

            // Busy state wraps the rank's own Save. The SaveExecuted handler attached in
            // RefreshAsync closes the dialog on success.
            this.AddIsBusy();
            await this.CrewRankDetails.Save();
            this.RemoveIsBusy();
        }

        private async Task FetchCrewRankListAsync(CancellationToken token)
        {
            this.AddIsBusy();

            try
            {
                // Both filter fields are null. The result feeds UpdateEquivalentRankList, which
                // reads _allCrewRanks directly.
                this._allCrewRanks = await VMService.DataService.CrewingDataserviceAPI.GetCrewRanksByCategory(new GetCrewRanksByCategoryRequest { Departments = null, RankCategories = null }, token);
            }
            catch (OperationCanceledException)
            {
                // Ignoring exception here
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private void OnCrewRankDetailsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the rank re-evaluates whether Save can run.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Creates CrewRankOneUp before writing the description. A null selection clears the id and
        /// description but keeps the object.
        /// </summary>
        private void UpRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (CrewRankDetails != null)
            {
                if (CrewRankDetails.CrewRankOneUp == null)
                {
                    CrewRankDetails.CrewRankOneUp = new CrewRankOneUp();
                }

                if (selectedItem != null && selectedItem.Entity != null)
                {
                    CrewRankDetails.RnkIdOneUp = selectedItem.Entity.RankId;
                    CrewRankDetails.CrewRankOneUp.RnkDescription = selectedItem.Entity.RankDescription;
                }
                else
                {
                    CrewRankDetails.RnkIdOneUp = null;
                    CrewRankDetails.CrewRankOneUp.RnkDescription = null;
                }
            }
        }

        /// <summary>
        /// Mirrors UpRankChanged. CrewRankOneDown is created in both branches, so it exists whether
        /// a rank was chosen or cleared.
        /// </summary>
        private void DownRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (CrewRankDetails != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    CrewRankDetails.RnkIdOneDown = selectedItem.Entity.RankId;
                    if (CrewRankDetails.CrewRankOneDown == null)
                    {
                        CrewRankDetails.CrewRankOneDown = new CrewRankOneDown();
                    }

                    CrewRankDetails.CrewRankOneDown.RnkDescription = selectedItem.Entity.RankDescription;
                }
                else
                {
                    CrewRankDetails.RnkIdOneDown = null;
                    if (CrewRankDetails.CrewRankOneDown == null)
                    {
                        CrewRankDetails.CrewRankOneDown = new CrewRankOneDown();
                    }

                    CrewRankDetails.CrewRankOneDown.RnkDescription = null;
                }
            }
        }

        private async Task FetchIndustryTypeListAsync(CancellationToken token)
        {
            // IndustryTypeList is nulled during the fetch. Each returned Lookup is wrapped in a
            // LookupViewModel that calls back on selection. If the call is cancelled, response
            // stays null, so IndustryTypeList ends null and both the edit restore and Save skip
            // the industry mappings.
            List<Lookup> response = null;
            IndustryTypeList = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.SSSharedAPI.GetAttributeDefKeyValue(AttributeDefKeyName.IndustryType.GetKeyValue(), token);
            }
            catch (OperationCanceledException)
            {
                // Ignoring exception here
            }
            finally
            {
                this.RemoveIsBusy();
            }
            IndustryTypeList = response?.Select(x => new LookupViewModel(x, this.NavigationContext, OnIndustryTypeSelectionChanged)).ToList();
        }

        private void OnIndustryTypeSelectionChanged(LookupViewModel selectedItem)
        {
            // The count is refreshed on every toggle. The rank is marked dirty only for user
            // toggles, not during the edit restore guarded by _isInitialising.
            SelectedIndustryCount = IndustryTypeList.Count(x => x.IsSelected);
            if (CrewRankDetails != null && !_isInitialising)
            {
                this.CrewRankDetails.AddIsDirty();
            }
        }

        /// <summary>
        /// Releases the command, the rank view model, the cached lists and both lookups with their
        /// selected items before calling the base Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;

            if (_crewRankDetails != null)
            {
                _crewRankDetails.Cleanup();
                _crewRankDetails = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_categoryList != null)
            {
                _categoryList.Clear();
                _categoryList = null;
            }

            if (_equivalentRankList != null)
            {
                _equivalentRankList.Clear();
                _equivalentRankList = null;
            }

            if (_upRankLookup != null)
            {
                if (_upRankLookup.SelectedItem != null)
                {
                    _upRankLookup.SelectedItem.Cleanup();
                    _upRankLookup.SelectedItem = null;
                }

                _upRankLookup.Cleanup();
                _upRankLookup = null;
            }

            if (_downRankLookup != null)
            {
                if (_downRankLookup.SelectedItem != null)
                {
                    _downRankLookup.SelectedItem.Cleanup();
                    _downRankLookup.SelectedItem = null;
                }

                _downRankLookup.Cleanup();
                _downRankLookup = null;
            }

            if (ApsContributionGroupList != null) 
            { 
                ApsContributionGroupList.Clear(); 
                ApsContributionGroupList = null; 
            }

            base.Cleanup();
        }
    }
}
