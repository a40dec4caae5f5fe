/*
 * Drives a screen for viewing and editing expected crew wages per rank for one nationality.
 * RefreshAsync loads departments, rank categories, ranks and nationalities in parallel under one
 * cancellation token. Ticking departments or rank categories rebuilds the visible rank list from
 * the cached full rank list. Search sends the chosen departments, categories, ranks and
 * nationality, and fills ExpectedWagesList with the rows that come back. Save sends only the
 * edited rows, then runs the search again. Command enable states are refreshed through
 * RaiseCommandChanges whenever the selection, the results or the navigation context's dirty flag
 * change.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpectedWagesMaintainer
{
    public class CrewExpectedWagesMaintainerViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Full, unfiltered rank list from the last refresh. FilteredRankList is always rebuilt
        /// from this cache, so changing a filter never calls the server.
        /// </summary>
        private List<Contracts.DtoClasses.CrewRank> _rankList;
        private SpecialisedObservableCollection<LookupViewModel> _departmentList;
        private SpecialisedObservableCollection<LookupViewModel> _rankCategoryList;
        private SpecialisedObservableCollection<CrewRankViewModel> _filteredRankList;
        private List<Lookup> _nationalityList;
        /// <summary>
        /// Nationality picked in the UI. It can change after a search, so it is kept apart from
        /// _searchedNationality.
        /// </summary>
        private Lookup _selectedNationality;
        /// <summary>
        /// Nationality the current ExpectedWagesList was loaded for. Save stamps it on every row,
        /// so edits go to that nationality even if the picker has since moved.
        /// </summary>
        private Lookup _searchedNationality;
        private ExpectedWagesCollectionViewModel _crewExpectedWagesCostList;
        private RelayCommand _deptCheckUnchecked;
        private RelayCommand _rankCatCheckUnchecked;
        private RelayCommand _rankCheckUnchecked;
        private RelayCommand _searchCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _cancelCommand;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<LookupViewModel> DepartmentList
        {
            get => _departmentList;
            set => Set(() => DepartmentList, ref _departmentList, value);
        }

        public SpecialisedObservableCollection<LookupViewModel> RankCategoryList
        {
            get => _rankCategoryList;
            set => Set(() => RankCategoryList, ref _rankCategoryList, value);
        }

        public SpecialisedObservableCollection<CrewRankViewModel> FilteredRankList
        {
            get => _filteredRankList;
            set => Set(() => FilteredRankList, ref _filteredRankList, value);
        }

        public List<Lookup> NationalityList
        {
            get => _nationalityList;
            set => Set(() => NationalityList, ref _nationalityList, value);
        }

        public Lookup SelectedNationality
        {
            get => _selectedNationality;
            set
            {
                Set(() => SelectedNationality, ref _selectedNationality, value);
                // Search depends on the nationality, so command states are re-evaluated on every
                // change.
                RaiseCommandChanges();
            }
        }

        public ExpectedWagesCollectionViewModel ExpectedWagesList
        {
            get => _crewExpectedWagesCostList;
            set => Set(() => ExpectedWagesList, ref _crewExpectedWagesCostList, value);
        }

        /// <summary>
        /// Commands are created lazily on first binding. Until then RaiseCommandChanges skips them.
        /// </summary>
        public RelayCommand DeptCheckUnchecked => _deptCheckUnchecked ?? (_deptCheckUnchecked = new RelayCommand(SetNumberOfDepartmentSelected));

        public RelayCommand RankCatCheckUnchecked => _rankCatCheckUnchecked ?? (_rankCatCheckUnchecked = new RelayCommand(SetNumberOfRankCatSelected));

        public RelayCommand RankCheckUnchecked => _rankCheckUnchecked ?? (_rankCheckUnchecked = new RelayCommand(SetNumberOfRankSelected));

        /// <summary>
        /// Search is enabled only once a nationality with a non-blank description is chosen.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(ClearExpectedWages));

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));

        #endregion

        #region Constructor

        public CrewExpectedWagesMaintainerViewModel() : base("Expected Wages", "Expected Wages", new ResourceIcon("CreateAdvanceGeometry"))
        {
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Runs when a department box is ticked or unticked. It recounts the selected departments
        /// and replaces the rank list with ranks in the selected departments, or with all ranks
        /// when none are ticked. Rank selections are lost because new rank view models are created.
        /// </summary>
        private void SetNumberOfDepartmentSelected()
        {
            if (DepartmentList != null)
            {
                DepartmentList.SelectedItemCount = 0;
                DepartmentList.SelectedItemCount = DepartmentList.Where(x => x.IsSelected).Count();
                List<string> deptIds = GetSelectedDepartmentIds();
                if (FilteredRankList != null)
                {
                    FilteredRankList.SelectedItemCount = 0;
                    FilteredRankList.Reset();
                    // Example: departments A and B ticked gives ranks whose DepartmentId is A or
                    // B. Unticking both gives the full list. The rank-category filter is ignored
                    // here, so the rank list follows whichever filter changed last.
                    FilteredRankList.AddRange(deptIds != null && deptIds.Any() ? GetRankList(x => deptIds.Contains(x.DepartmentId)) : GetRankList());
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Same pattern as the department handler, but it filters ranks by CrewCategoryId against
        /// the ticked rank categories. Any department filter applied before is replaced, not
        /// combined.
        /// </summary>
        private void SetNumberOfRankCatSelected()
        {
            RankCategoryList.SelectedItemCount = 0;
            RankCategoryList.SelectedItemCount = RankCategoryList.Where(x => x.IsSelected).Count();
            List<string> rankCatIds = GetSelectedRankCategoryIds();
            if (FilteredRankList != null)
            {
                FilteredRankList.SelectedItemCount = 0;
                FilteredRankList.Reset();
                FilteredRankList.AddRange(rankCatIds != null && rankCatIds.Any() ? GetRankList(x => rankCatIds.Contains(x.CrewCategoryId)) : GetRankList());
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Only recounts the ticked ranks. The list itself is left as it is.
        /// </summary>
        private void SetNumberOfRankSelected()
        {
            if (FilteredRankList != null)
            {
                FilteredRankList.SelectedItemCount = 0;
                FilteredRankList.SelectedItemCount = FilteredRankList.Where(x => x.IsSelected).Count();
            }
        }
        /// <summary>
        /// Replaces DepartmentList with an empty collection before the call, so the view shows no
        /// departments while loading. A cancelled load leaves it empty.
        /// </summary>
        private async Task GetDepartmentsDetails(CancellationToken token)
        {
            List<Lookup> departmentListTemp = new List<Lookup>();
            DepartmentList = new SpecialisedObservableCollection<LookupViewModel>();
            // Asks only for active vessel departments. IsValidSupern is sent as false as it
            // stands.
            DepartmentFilter filter = new DepartmentFilter { IsValidSupern = false, IsActive = true, IsVessel = true };
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even when the call throws.
            AddIsBusy();
            try
            {
                departmentListTemp = await VMService.DataService.SSSharedAPI.GetDepartmentList(filter, cancellationToken: token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (departmentListTemp != null && departmentListTemp.Any())
            {
                DepartmentList.AddRange(departmentListTemp.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Loads rank categories the same way departments are loaded. The collection is recreated
        /// empty first, and a cancelled call leaves it empty.
        /// </summary>
        private async Task GetRankCategorysDetails(CancellationToken token)
        {
            List<Lookup> categoryListTemp = new List<Lookup>();

            RankCategoryList = new SpecialisedObservableCollection<LookupViewModel>();

            //Get categories details
            AddIsBusy();
            try
            {
                categoryListTemp = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (categoryListTemp != null && categoryListTemp.Any())
            {
                RankCategoryList.AddRange(categoryListTemp.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }
        /// <summary>
        /// Reuses or creates both the rank cache and FilteredRankList, clears them, then loads
        /// every rank. The null categories and departments in the request mean no filter is
        /// applied. If the call is cancelled, the assignment never happens and both stay empty.
        /// </summary>
        private async Task GetRanksDetails(CancellationToken token)
        {
            List<Contracts.DtoClasses.CrewRank> rankListTemp = new List<Contracts.DtoClasses.CrewRank>();

            if (_rankList == null)
            {
                _rankList = new List<Contracts.DtoClasses.CrewRank>();
            }
            else
            {
                _rankList.Clear();
            }

            if (FilteredRankList == null)
            {
                FilteredRankList = new SpecialisedObservableCollection<CrewRankViewModel>();
            }
            else
            {
                FilteredRankList.Clear();
            }

            AddIsBusy();
            try
            {
                _rankList = await VMService.DataService.CrewingDataserviceAPI.GetCrewRanksByCategory(new GetCrewRanksByCategoryRequest() { RankCategories = null, Departments = null }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_rankList != null && _rankList.Any())
            {
                FilteredRankList.AddRange(GetRankList());
            }
        }
        /// <summary>
        /// Wraps cached ranks in new view models, optionally filtered. It returns null when the
        /// cache is null, for example after Cleanup.
        /// </summary>
        private List<CrewRankViewModel> GetRankList(Func<Contracts.DtoClasses.CrewRank, bool> rankFilter = null)
        {
            return rankFilter == null ? _rankList?.Select(x => new CrewRankViewModel(x, NavigationContext)).ToList() : _rankList?.Where(rankFilter).Select(x => new CrewRankViewModel(x, NavigationContext)).ToList();
        }
        /// <summary>
        /// Loads all nationalities and then moves the preferred ones to the front, in the order
        /// PreferredNationalities enumerates them. No busy indicator is raised for this call.
        /// </summary>
        private async Task GetNationalityData(CancellationToken token)
        {
            if (NationalityList != null && NationalityList.Any())
            {
                NationalityList.Clear();
                NationalityList = null;
            }

            if (NationalityList == null)
            {
                NationalityList = new List<Lookup>();
            }

            //FIll nationality data
            List<Lookup> allNationalities = null;
            try
            {
                allNationalities = await VMService.DataService.CrewingDataserviceAPI.GetNationality(token);
            }
            catch (OperationCanceledException) { }

            if (allNationalities != null)
            {
                int count = 0;
                // count is the next insert position. With two preferred values P1 and P2, P1 is
                // placed at index 0 and P2 at index 1, and the server's entries with the same
                // identifiers are removed first, so neither appears twice. A preferred value
                // missing from the server list is still inserted, using the enum's own
                // description.
                foreach (PreferredNationalities x in EnumsHelper.GetValues<PreferredNationalities>())
                {
                    Lookup existingNationality = allNationalities.Where(nat => string.Equals(nat.Identifier, EnumsHelper.GetKeyValue<PreferredNationalities>(x))).FirstOrDefault();
                    if (existingNationality != null)
                    {
                        allNationalities.Remove(existingNationality);
                    }
                    allNationalities.Insert(count++, new Lookup { Identifier = EnumsHelper.GetKeyValue<PreferredNationalities>(x), Description = EnumsHelper.GetDescription<PreferredNationalities>(x) });
                }

                // The list is only assigned once reordering is complete. A cancelled call leaves
                // the empty list created above.
                NationalityList = allNationalities;
            }
        }

        /// <summary>
        /// With unsaved edits in the navigation context, the user must confirm before the reload
        /// discards them. The confirmed reload is fire-and-forget inside the dialog callback.
        /// </summary>
        private async void Search()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm(context: "All the changes will be lost. Do you want to continue?", onCompleted: (obj) =>
                {
                    if (obj.HasValue && obj.Value) _ = GetExpectedWagesCost();
                });
            }
            else
                await GetExpectedWagesCost();
        }
        private bool CanSearch()
        {
            return SelectedNationality != null && !string.IsNullOrWhiteSpace(SelectedNationality.Description);
        }

        private async void Save()
        {
            // Only rows marked dirty are sent, and every row takes the nationality the list was
            // loaded for. With no edits this still calls the save with an empty list.
            bool successful = await SaveExpectedWagesCostDetailsAsync(ExpectedWagesList.Where(cost => cost.IsDirty).Select(cost => new CrewExpectedWagesResponse
            {
                CEWId = cost.CEWId,
                RankId = cost.RankId,
                NatId = _searchedNationality?.Identifier,
                ExpectedWages = cost.ExpectedWages
            }).ToList());
            if (successful)
            {
                ExpectedWagesList?.Cleanup();
                Search();
            }
        }

        private async Task<bool> SaveExpectedWagesCostDetailsAsync(List<CrewExpectedWagesResponse> changedCrewExpectedWagesCost)
        {
            bool result = false;
            try
            {
                AddIsBusy();
                if (changedCrewExpectedWagesCost != null)
                {
                    result = await VMService.DataService.CrewingDataserviceAPI.SaveExpectedWageDetails(changedCrewExpectedWagesCost, CreateCurrentCancelationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
                // The message is shown from the finally block, so a failed call also shows the
                // error alert. A cancelled or false save shows the same alert.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Crew Expected change cost details saved successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Crew Expected change cost details cannot be saved.");
                }
            }
            return result;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so Save is enabled when any loaded row is dirty, or
        /// when the view model's own IsDirty is set, even with no list loaded.
        /// </summary>
        private bool CanSave() => ExpectedWagesList != null && ExpectedWagesList.Any(x => x.IsDirty) || IsDirty;

        /// <summary>
        /// Resets the screen only when there are no unsaved row edits. Otherwise it does nothing
        /// and gives no prompt.
        /// </summary>
        private void ClearExpectedWages()
        {
            if (ExpectedWagesList == null || !ExpectedWagesList.Any(x => x.IsDirty))
            {
                ExpectedWagesList = null;

                if (DepartmentList != null && DepartmentList.Any())
                {
                    DepartmentList.SelectedItemCount = 0;
                    // ToList takes a snapshot, so setting IsSelected cannot disturb enumeration of
                    // the observable collection.
                    DepartmentList.ToList().ForEach(x => x.IsSelected = false);
                }
                if (RankCategoryList != null && RankCategoryList.Any())
                {
                    RankCategoryList.SelectedItemCount = 0;
                    RankCategoryList.ToList().ForEach(x => x.IsSelected = false);
                }
                if (FilteredRankList != null && FilteredRankList.Any())
                {
                    FilteredRankList.SelectedItemCount = 0;
                    FilteredRankList.ToList().ForEach(x => x.IsSelected = false);
                    FilteredRankList.Reset();
                    // The rank list is rebuilt unfiltered, because all department and category
                    // ticks have just been cleared.
                    FilteredRankList.AddRange(GetRankList());
                }

                // Setting this to null also disables Search through the property setter's
                // RaiseCommandChanges.
                SelectedNationality = null;
            }
        }

        private bool IsSelectedDepartmentExists()
        {
            return DepartmentList != null && DepartmentList.Any(x => x.IsSelected);
        }

        private bool IsSelectedRankCategoryExists()
        {
            return RankCategoryList != null && RankCategoryList.Any(x => x.IsSelected);
        }

        private bool IsSelectedRankExists()
        {
            return FilteredRankList != null && FilteredRankList.Any(x => x.IsSelected);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Notifies only commands that already exist, so this never creates them. The base class
        /// then raises its own notifications.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_clearCommand != null)
            {
                _clearCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion
        #region Event Handler
        /// <summary>
        /// Keeps Save and the other commands in step with edits made anywhere in the navigation
        /// context.
        /// </summary>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the search request from the current ticks. Each list is empty when nothing is
        /// ticked, and null when its source collection is null.
        /// </summary>
        private CrewExpectedWagesRequest GetSelectedRanksDepAndCategory()
        {
            return new CrewExpectedWagesRequest()
            {
                DepartmentID = GetSelectedDepartmentIds(),
                RankCategoryID = GetSelectedRankCategoryIds(),
                RankID = GetSelectedRankIds(),
                NationalityID = SelectedNationality?.Identifier,
            };
        }

        /// <summary>
        /// Cleans up the old result rows before the request goes out. The nationality is captured
        /// before the await, so _searchedNationality matches the request even if the picker changes
        /// while the call runs.
        /// </summary>
        private async Task GetExpectedWagesCost()
        {
            if (ExpectedWagesList != null)
            {
                ExpectedWagesList?.Cleanup();
            }

            var request = GetSelectedRanksDepAndCategory();
            Lookup searchedNationality = SelectedNationality;
            List<CrewExpectedWagesResponse> expectedWagesCostDetails = null;
            AddIsBusy();
            try
            {
                expectedWagesCostDetails = await VMService.DataService.CrewingDataserviceAPI.GetExpectedWagesDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves the result null. In that case _searchedNationality and
            // ExpectedWagesList keep their earlier references.
            if (expectedWagesCostDetails != null)
            {
                _searchedNationality = searchedNationality;
                // A new collection is created for each result set, bound to the navigation context
                // so row edits can mark it dirty.
                ExpectedWagesList = new ExpectedWagesCollectionViewModel(NavigationContext);
                ExpectedWagesList.InitCollection(expectedWagesCostDetails);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Cancel reloads from the server through Search, so the dirty-changes confirmation applies
        /// here too.
        /// </summary>
        private void Cancel()
        {
            Search();
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Starts with an empty Lookup as the selection, which CanSearch rejects while its
        /// Description is blank. It also subscribes to dirty changes, and Cleanup removes that
        /// subscription.
        /// </summary>
        protected override void Initialise()
        {
            FilteredRankList = new SpecialisedObservableCollection<CrewRankViewModel>();
            SelectedNationality = new Lookup();
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }
        }

        /// <summary>
        /// Releases the previous token before creating a new one, then starts all four loads
        /// together on the same token. Each load catches OperationCanceledException itself, so
        /// WhenAll does not fault on cancellation.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetDepartmentsDetails(token), GetRankCategorysDetails(token), GetRanksDetails(token), GetNationalityData(token));
        }

        private List<string> GetSelectedDepartmentIds() => DepartmentList?.Where(dept => dept.IsSelected)?.Select(dept => dept.Identifier)?.ToList();

        private List<string> GetSelectedRankCategoryIds() => RankCategoryList?.Where(dept => dept.IsSelected)?.Select(dept => dept.Identifier)?.ToList();

        /// <summary>
        /// Ranks are identified by RankId, while departments and categories use Identifier.
        /// </summary>
        private List<string> GetSelectedRankIds() => FilteredRankList?.Where(dept => dept.IsSelected)?.Select(dept => dept.RankId)?.ToList();

        /// <summary>
        /// Unsubscribes from the navigation context first, then cleans up and nulls every
        /// collection. After this, GetRankList returns null and the commands are rebuilt on next
        /// access.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;

            }
            if (DepartmentList != null)
            {
                DepartmentList.Cleanup();
                DepartmentList = null;
            }
            if (RankCategoryList != null)
            {
                RankCategoryList.Cleanup();
                RankCategoryList = null;
            }
            if (_rankList != null)
            {
                _rankList.Clear();
                _rankList = null;
            }
            if (FilteredRankList != null)
            {
                FilteredRankList.Cleanup();
                FilteredRankList = null;
            }
            if (NationalityList != null)
            {
                NationalityList.Clear();
                NationalityList = null;
            }
            if (SelectedNationality != null)
            {
                SelectedNationality = null;
            }
            if (ExpectedWagesList != null)
            {
                ExpectedWagesList.Cleanup();
                ExpectedWagesList = null;
            }
            _deptCheckUnchecked = null;
            _rankCheckUnchecked = null;
            _rankCheckUnchecked = null;
            _saveCommand = null;
            _clearCommand = null;
        }
        #endregion
    }
}
