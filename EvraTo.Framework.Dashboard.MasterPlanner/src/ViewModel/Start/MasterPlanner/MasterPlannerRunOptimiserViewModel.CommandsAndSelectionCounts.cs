/*
 * Holds the command wiring and selection bookkeeping for the run-optimiser screen of the master
 * planner view model. Each command is created lazily on first read and then cached, and most of
 * them route to methods here that recount how many items are ticked in a lookup list. The rank,
 * rank-category, department and experience-category lists are filled asynchronously from the
 * crewing and shared data services. They all share one master rank list (_ranksList), from which
 * FilteredRankList is rebuilt whenever department or rank-category ticks change. Vessel type and
 * solve type choices are written into RunOptimiserRequestDetails, and filter-affecting handlers
 * raise _isFilterChanged so later code can tell that the filters have changed.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Crew;
using MasterPlannerSolveType = EvraTo.DataServices.Shared.Enumerations.Crew.MasterPlannerSolveType;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    /// <summary>
    ///     MasterPlannerRunOptimiserViewModel View Model
    /// </summary>
    public partial class MasterPlannerRunOptimiserViewModel : BaseNavigationViewModel
    {
        #region Constructor

        /// <summary>
        ///     Initialize a new instance of the <see cref="MasterPlannerRunOptimiserViewModel" /> class.
        /// </summary>
        public MasterPlannerRunOptimiserViewModel() : base("Run Optimiser", "Run Optimiser",
            new ResourceIcon("RunOptimiserGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     RankCategorySelectionCommand
        /// </summary>
        public RelayCommand RankCategorySelectionCommand
        {
            get
            {
                // The null-coalescing assignment builds the command only on the first read and
                // stores it in the backing field, so every later read, and every binding, gets the
                // same instance; the other command properties follow the same pattern.
                return _rankCategorySelectionCommand ?? (_rankCategorySelectionCommand =
                           new RelayCommand(SetNumberOfRankCategorySelected));
            }
        }

        /// <summary>
        ///     RankSelectionCommand
        /// </summary>
        public RelayCommand RankSelectionCommand
        {
            get
            {
                return _rankSelectionCommand ?? (_rankSelectionCommand =
                           new RelayCommand(SetNumberOfRankSelected));
            }
        }

        /// <summary>
        ///     CrewPlanningStatusSelectionCommand
        /// </summary>
        public RelayCommand CrewPlanningStatusSelectionCommand
        {
            get
            {
                return _crewPlanningStatusSelectionCommand ?? (_crewPlanningStatusSelectionCommand =
                           new RelayCommand(SetNumberOfCrewPlanningStatusSelected));
            }
        }

        /// <summary>
        /// Gets the SearchUnplannedBerthCommand
        /// </summary>
        public RelayCommand SearchUnplannedBerthCommand
        {
            get
            {
                // CanSearchUnplannedBerth is passed as the CanExecute predicate, so the bound
                // control's enabled state follows that method rather than being fixed.
                return _searchUnplannedBerthCommand ?? (_searchUnplannedBerthCommand =
                           new RelayCommand(SearchUnplannedBerth, CanSearchUnplannedBerth));
            }
        }

        /// <summary>
        /// Gets the RunOptimiserCommand
        /// </summary>
        public RelayCommand RunOptimiserCommand
        {
            get
            {
                // Like the search command, running the optimiser is gated by a CanExecute
                // predicate, here CanRunOptimiser.
                return _runOptimiserCommand ?? (_runOptimiserCommand =
                           new RelayCommand(RunOptimiser, CanRunOptimiser));
            }
        }

        /// <summary>
        ///     Gets the ClearUnplannedBerthsFiltersCommand
        /// </summary>
        public RelayCommand ClearUnplannedBerthsFilters
        {
            get
            {
                return _clearUnplannedBerthsFilters ?? (_clearUnplannedBerthsFilters =
                           new RelayCommand(ClearFilters));
            }
        }

        /// <summary>
        /// Gets the ResetCommand
        /// </summary>
        public RelayCommand ResetCommand
        {
            get
            {
                return _resetCommand ?? (_resetCommand =
                           new RelayCommand(Reset));
            }
        }

        /// <summary>
        ///     Gets the VesslelTypes SelectionCommand
        /// </summary>
        public RelayCommand VesselTypesSelectionCommand
        {
            get
            {
                return _vesselTypesSelectionCommand ?? (_vesselTypesSelectionCommand =
                           new RelayCommand(SelectNumberOfVesselType));
            }
        }

        /// <summary>
        ///     ExperienceRankCategorySelectionCommand
        /// </summary>
        public RelayCommand ExperienceRankCategorySelectionCommand
        {
            get
            {
                return _experienceRankCategorySelectionCommand ?? (_experienceRankCategorySelectionCommand =
                           new RelayCommand(SetNumberOfExperienceRankCategorySelected));
            }
        }

        /// <summary>
        ///     SetSolveTypeCommands
        /// </summary>
        public RelayCommand<MasterPlannerSolveType> SetSolveTypeCommand
        {
            get
            {
                // The generic form passes the command parameter to SetSolveType, so the view must
                // supply a MasterPlannerSolveType value as the parameter.
                return _setSolveTypeCommand ?? (_setSolveTypeCommand =
                           new RelayCommand<MasterPlannerSolveType>(SetSolveType));
            }
        }

        /// <summary>
        /// Gets the BerthCheckUncheckedCommand
        /// </summary>
        public RelayCommand BerthCheckUncheckedCommand
        {
            get
            {
                return _berthCheckUncheckedCommand ?? (_berthCheckUncheckedCommand =
                           new RelayCommand(SetBerthSelection));
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Executes when changing the planning horizon.
        /// </summary>
        private void ChangePlanningHorizon()
        {
            // The horizon is recomputed only when both dates are set and in order, and only when
            // no recomputation is already in progress.
            if (ReliefEndDate != null && ReliefStartDate != null && ReliefStartDate <= ReliefEndDate &&
                !_isChangeDateFilter)
            {
                // _isChangeDateFilter works as a re-entrancy guard: any call that arrives while
                // the horizon is being assigned fails the condition above and does nothing.
                _isChangeDateFilter = true;
                // Whole days between the dates are divided by 7 with integer division: dates 21
                // days apart give 3, and 20 days apart give 2 because the remainder is dropped.
                PlanningHorizonInDays = ((DateTime) ReliefEndDate).Subtract((DateTime) ReliefStartDate).Days / 7;
                _isChangeDateFilter = false;
            }
        }

        /// <summary>
        /// Executes when SelectedVesselType changes.
        /// </summary>
        /// <param name="selectedVesselType">
        /// The SelectedVesselType.
        /// </param>
        private void SetVesselType(VesselPlanningType selectedVesselType)
        {
            // The tree request filters may not exist yet; when they do, they take the new main
            // vessel type.
            if (_treeRequestFilters != null)
            {
                _treeRequestFilters.SelectedVesselMainType = selectedVesselType;
                if (_treeRequestFilters.SelectedVesselTypeList != null)
                {
                    // Specific vessel types chosen under the previous main type are cleared so
                    // they are not carried over to the new one.
                    _treeRequestFilters.SelectedVesselTypeList.Clear();
                }
            }

            if (RunOptimiserRequestDetails != null)
            {
                RunOptimiserRequestDetails.VesselMainType = selectedVesselType;
                // The numeric id comes from the enum's key value via EnumsHelper, not from the
                // enum's underlying integer.
                RunOptimiserRequestDetails.VesselMainTypeId =
                       Convert.ToInt32(EnumsHelper.GetKeyValue(selectedVesselType));
            }

            // For a Commercial vessel type, any ticked crew planning statuses are unticked and the
            // count is recomputed back to zero.
            if (selectedVesselType == VesselPlanningType.Commercial && CrewPlanningStatusList != null)
            {
                if (CrewPlanningStatusList.SelectedItemCount > 0)
                {
                    // ToList takes a snapshot before the ticks are cleared;
                    // SetNumberOfCrewPlanningStatusSelected then brings SelectedItemCount back in
                    // line with the cleared state.
                    CrewPlanningStatusList.ToList().ForEach(x => x.IsSelected = false);
                    SetNumberOfCrewPlanningStatusSelected();
                }
            }

            // As the rank is filtered from vessel type, if vessel type changed then reset the rank and category
            ResetConfigDetails();
            // Lookups are reloaded only after ResetConfigDetails has run, so they are rebuilt for
            // the new vessel type.
            InitLookups();
            // Marks the filters as changed so later code can tell that the current results no
            // longer match them.
            _isFilterChanged = true;
        }

        /// <summary>
        /// Executes the set SolveType.
        /// </summary>
        /// <param name="selectedSolveType">
        /// The selectedSolveType.
        /// </param>
        private void SetSolveType(MasterPlannerSolveType selectedSolveType)
        {
            // IsSolveTypeChange is set for every call but cleared only in the Full branch, so it
            // stays true after choosing Critical or any other type.
            IsSolveTypeChange = true;
            IsCriticalRunSelected = false;
            // A Full solve forces pool adherence on and unticks all crew planning statuses.
            if (selectedSolveType == MasterPlannerSolveType.Full)
            {
                if (RunOptimiserRequestDetails != null && !RunOptimiserRequestDetails.IsIncludePoolAdherance)
                {
                    RunOptimiserRequestDetails.IsIncludePoolAdherance = true;
                }

                if (CrewPlanningStatusList != null && CrewPlanningStatusList.SelectedItemCount > 0)
                {
                    CrewPlanningStatusList.ToList().ForEach(x => x.IsSelected = false);
                    SetNumberOfCrewPlanningStatusSelected();
                }

                // IsSolveTypeChange is cleared only here, once the Full-type adjustments are
                // finished.
                IsSolveTypeChange = false;
            }
            else if (selectedSolveType == MasterPlannerSolveType.Critical)
            {
                // A Critical solve marks the critical run and always turns pool adherence on.
                IsCriticalRunSelected = true;
                RunOptimiserRequestDetails.IsIncludePoolAdherance = true;
            }

            if (RunOptimiserRequestDetails != null)
            {
                // As with the vessel type, the solve type is stored as the integer form of the
                // enum's key value.
                RunOptimiserRequestDetails.SolveType = Convert.ToInt32(EnumsHelper.GetKeyValue(selectedSolveType));
            }
        }

        /// <summary>
        /// Get the departments details.
        /// </summary>
        private async Task GetDepartmentsDetails(CancellationToken token)
        {
            var departmentListTemp = new List<Lookup>();
            // A fresh collection replaces the old one before the fetch, so a cancelled or empty
            // fetch leaves DepartmentsList empty rather than stale.
            DepartmentsList = new SpecialisedObservableCollection<LookupViewModel>();
            // Only active vessel departments are requested, with IsValidSupern explicitly set to
            // false.
            var filter = new DepartmentFilter
            {
                IsValidSupern = false,
                IsActive = true,
                IsVessel=true
            };

            AddIsBusy();
            try
            {
                // Cancellation is caught below, which leaves departmentListTemp as the empty list
                // created above.
                departmentListTemp = await VMService.DataService.SSSharedAPI.GetDepartmentList(filter, true, token);
            }
            catch (OperationCanceledException)
            {
                // nothing to do, thrown when the token is canceled
            }
            // The busy counter taken by AddIsBusy is released here, after the cancellation catch.
            RemoveIsBusy();
            // Each returned Lookup is wrapped in a LookupViewModel carrying the navigation
            // context; nothing is added when the result is null or empty.
            if (departmentListTemp != null && departmentListTemp.Any())
            {
                DepartmentsList.AddRange(departmentListTemp.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Executes when department selection changes.
        /// </summary>
        private void SetNumberOfDepartmentSelected()
        {
            if (DepartmentsList != null)
            {
                // The count is set to zero and then to the number of ticked departments, for
                // example 2 when two of five are ticked.
                DepartmentsList.SelectedItemCount = 0;
                DepartmentsList.SelectedItemCount = DepartmentsList.Where(x => x.IsSelected).Count();
                // With departments ticked, FilteredRankList is rebuilt to hold only ranks whose
                // DepartmentId is among the ticked ids.
                var deptIds = GetSelectedDepartmentIdList();
                if (deptIds != null && deptIds.Any())
                {
                    // Existing ranks and their selection count are dropped first; clearing the
                    // list also discards any rank ticks the user had made.
                    if (FilteredRankList != null && FilteredRankList.Any())
                    {
                        FilteredRankList.SelectedItemCount = 0;
                        FilteredRankList.Clear();
                    }

                    // This rebuild starts from the full _ranksList, not from the current filtered
                    // list, so it replaces any filter the rank-category handler applied instead of
                    // narrowing it.
                    FilteredRankList.AddRange(
                        _ranksList.Where(x => deptIds.Contains(x.DepartmentId)).ToList());
                }
                else
                {
                    // With no department ticked, the full master rank list is restored and the
                    // rank selection count is reset.
                    if (FilteredRankList != null)
                    {
                        FilteredRankList.SelectedItemCount = 0;
                        FilteredRankList.Clear();
                        FilteredRankList.AddRange(_ranksList);
                    }
                }

                // The flag is set whether a filter was applied or removed.
                _isFilterChanged = true;
            }
        }

        /// <summary>
        /// Get the overall ranks.
        /// </summary>
        private async Task GetRankCategorysDetails(CancellationToken token)
        {
            var categoryListTemp = new List<Lookup>();
            // Rank categories and experience rank categories are filled from the same service
            // result but kept as two separate collections.
            RankCategorysList = new SpecialisedObservableCollection<LookupViewModel>();
            ExperienceRankCategoryList = new SpecialisedObservableCollection<LookupViewModel>();

            AddIsBusy();
            try
            {
                categoryListTemp =
                       await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
            }
            catch (OperationCanceledException)
            {
                // nothing to do, thrown when the token is canceled
            }
            finally
            {
                // The finally block releases the busy counter even if the fetch throws something
                // other than a cancellation.
                RemoveIsBusy();
            }

            if (categoryListTemp != null && categoryListTemp.Any())
            {
                RankCategorysList.AddRange(categoryListTemp.Select(x => new LookupViewModel(x, NavigationContext)).ToList
                    ());
                // A second Select builds new LookupViewModel instances, so ticking an item in one
                // list does not tick it in the other.
                ExperienceRankCategoryList.AddRange(categoryListTemp.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }
        
        /// <summary>
        /// Executes when rank category selection changes.
        /// </summary>
        private void SetNumberOfRankCategorySelected()
        {
            if (RankCategorysList != null)
            {
                RankCategorysList.SelectedItemCount = 0;
                // SelectedItemCount ends as the number of ticked rank categories.
                RankCategorysList.SelectedItemCount = RankCategorysList.Where(x => x.IsSelected).Count();

                var rankIds = GetSelectedRankCategoryIdList();
                if (rankIds != null && rankIds.Any())
                {
                    if (FilteredRankList != null && FilteredRankList.Any())
                    {
                        FilteredRankList.SelectedItemCount = 0;
                        FilteredRankList.Clear();
                    }

                    // Ranks are kept when their CrewCategoryId is among the ticked category ids;
                    // like the department handler, this rebuilds from _ranksList and overwrites
                    // the current filtered list.
                    FilteredRankList.AddRange(
                        _ranksList.Where(x => rankIds.Contains(x.CrewCategoryId)).ToList());
                }
                else
                {
                    if (FilteredRankList != null)
                    {
                        FilteredRankList.SelectedItemCount = 0;
                        FilteredRankList.Clear();
                        FilteredRankList.AddRange(_ranksList);
                    }
                }

                _isFilterChanged = true;
            }
        }

        /// <summary>
        /// Executes when Experience rank category selection changes.
        /// </summary>
        private void SetNumberOfExperienceRankCategorySelected()
        {
            if (ExperienceRankCategoryList != null)
            {
                ExperienceRankCategoryList.SelectedItemCount = 0;
                ExperienceRankCategoryList.SelectedItemCount = ExperienceRankCategoryList.Where(x => x.IsSelected).Count();
                // Only one experience category reaches the request details: the first ticked item
                // in list order, or null when none is ticked.
                if (ExperienceRankCategoryList.Any(x => x.IsSelected))
                {
                    // With several categories ticked, FirstOrDefault picks whichever comes
                    // earliest in ExperienceRankCategoryList.
                    RunOptimiserRequestDetails.UpdateAndRaiseSelectedExperienceRankCategory(
                        ExperienceRankCategoryList.FirstOrDefault(x => x.IsSelected));
                }
                else
                {
                    // Passing null clears the experience category held by the request details.
                    RunOptimiserRequestDetails.UpdateAndRaiseSelectedExperienceRankCategory(null);
                }
            }
        }
        
        /// <summary>
        /// Get the overall ranks.
        /// </summary>
        private async Task GetRanksDetails(CancellationToken token)
        {
            var rankListTemp = new List<CrewRank>();

            // _ranksList is the unfiltered master list that the department and rank-category
            // handlers filter from; it is reused and emptied here rather than replaced.
            if (_ranksList == null)
            {
                _ranksList = new List<CrewRankViewModel>();
            }
            else
            {
                _ranksList.Clear();
            }

            // FilteredRankList keeps its instance when it already exists, so bindings to it stay
            // attached while its contents are reloaded.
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
                // The request leaves both the department and rank-category filters null.
                rankListTemp =
                    await
                        VMService.DataService.CrewingDataserviceAPI.GetCrewRanksByCategory(
                            new GetCrewRanksByCategoryRequest
                            {
                                Departments = null,
                                RankCategories = null
                            }, token);
            }
            catch (OperationCanceledException)
            {
                // nothing to do, thrown when the token is canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (rankListTemp != null && rankListTemp.Any())
            {
                // Each CrewRank is wrapped in a CrewRankViewModel once, and the same instances are
                // then shared by the master and filtered lists.
                _ranksList.AddRange(
                    rankListTemp.Select(x => new CrewRankViewModel(x, NavigationContext)).ToList
                        ());

                // Before any department or category filter is applied, the filtered list shows
                // every rank.
                FilteredRankList.AddRange(_ranksList);
            }
        }

        /// <summary>
        /// Executes when rank selection changes.
        /// </summary>
        private void SetNumberOfRankSelected()
        {
            if (FilteredRankList != null)
            {
                FilteredRankList.SelectedItemCount = 0;
                // Only the count is updated; unlike the department and category handlers, the list
                // contents are left alone.
                FilteredRankList.SelectedItemCount = FilteredRankList.Where(x => x.IsSelected).Count();
                _isFilterChanged = true;
            }
        }

        /// <summary>
        /// Executes when vessel type selection changes.
        /// </summary>
        private void SelectNumberOfVesselType()
        {
            if (VesselTypesList != null)
            {
                VesselTypesList.SelectedItemCount = 0;
                // SelectedItemCount ends as the number of ticked vessel types, and the
                // filter-changed flag is raised.
                VesselTypesList.SelectedItemCount = VesselTypesList.Where(x => x.IsSelected).Count();
                _isFilterChanged = true;
            }
        }

        /// <summary>
        /// Get CrewPlanningStatus.
        /// </summary>
        private void GetCrewPlanningStatus()
        {
            // Only enum members whose key value appears in this list become entries in the crew
            // planning status list.
            var validStatus = new List<string>()
            {
                "VSHP00000001",
                "VSHP00000002",
                "VSHP00000011",
                "VSHP00000013"
            };

            var planningStatusListTemp = new List<Lookup>();

            // Every CrewPlanningStatus value is checked, and the key value is compared by its
            // string form against the list above.
            foreach (CrewPlanningStatus crewPlanningStatus in EnumsHelper.GetValues<CrewPlanningStatus>())
            {
                if (validStatus.Contains(EnumsHelper.GetKeyValue(crewPlanningStatus).ToString()))
                {
                    planningStatusListTemp.Add(new Lookup
                    {
                        Identifier = EnumsHelper.GetKeyValue(crewPlanningStatus).ToString(),
                        Description = EnumsHelper.GetDescription(crewPlanningStatus).ToString(),
                        LongDescription = crewPlanningStatus.ToString()
                    });
                }
            }

            // CrewPlanningStatusList is replaced only when at least one status matched; otherwise
            // the previous list, or null, is left in place.
            if (planningStatusListTemp != null && planningStatusListTemp.Any())
            {
                // Each entry uses the key value as Identifier, the enum description as Description
                // and the enum member name as LongDescription.
                CrewPlanningStatusList = new SpecialisedObservableCollection<LookupViewModel>();
                CrewPlanningStatusList.AddRange(
                    planningStatusListTemp.Select(x => new LookupViewModel(x, NavigationContext)).ToList
                        ());
            }
        }

        /// <summary>
        /// Executes when crew planning status selection changes.
        /// </summary>
        private void SetNumberOfCrewPlanningStatusSelected()
        {
            if (CrewPlanningStatusList != null)
            {
                CrewPlanningStatusList.SelectedItemCount = 0;
                // The count is recomputed from the IsSelected flags; the Commercial and Full
                // handlers call this after clearing ticks so the count drops to zero.
                CrewPlanningStatusList.SelectedItemCount = CrewPlanningStatusList.Where(x => x.IsSelected).Count();
            }
        }

        #endregion

        #region Events / event handlers

        /// <summary>
        ///     Handle what happens when the client changes from the SelectedClientListBox
        /// </summary>
        /// <param name="companyResponse">new selected value from the SelectedClientListBox</param>
        private void ClientLookupSelectedItemChanged(BaseScrollItem<CompanySearchResponse> companyResponse)
        {
            if (companyResponse != null && companyResponse.Entity != null)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// Sets search unplanned berth
        /// </summary>
        private async void SearchUnplannedBerth()
        {
            // Clearing the request id and the re-run flag makes the search start fresh instead of
            // continuing a previous optimiser request.
            _requestId = null;
            _isReRunOptimiser = false;
            // The method is async void, so the caller continues at once while the planning cells
            // tree is rebuilt in the background.
            await InitialisePlanningCellsTreeView();
            // RaiseCommandChanges runs only after the tree initialisation has finished.
            RaiseCommandChanges();
        }

        #endregion
    }
}
