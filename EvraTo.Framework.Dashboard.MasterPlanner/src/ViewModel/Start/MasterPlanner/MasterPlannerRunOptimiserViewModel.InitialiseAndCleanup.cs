/*
 * Sets up, loads and tears down the run-optimiser screen's view model. Initialise builds empty
 * collections and filter holders, registers the date validation rules, picks default planning and
 * solve types and sets both dates to today. RefreshAsync swaps in a new cancellation token and
 * starts eleven lookup and template loads in parallel. After they finish it builds the
 * historical-experience choices and optimiser parameters, then applies the navigation parameter:
 * either a search entity with dates, rank categories and planning cells, or a dictionary carrying
 * a request id and re-run flag. It ends by building lookups and the planning-cell tree and
 * refreshing command states. Cleanup undoes all of this by unhooking the tree event, releasing
 * every collection and dropping commands and selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Unity;
using System.Windows;
using System.Threading;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Common;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Crew;
using MasterPlannerSolveType = EvraTo.DataServices.Shared.Enumerations.Crew.MasterPlannerSolveType;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    public partial class MasterPlannerRunOptimiserViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Rebuilds the two-entry historical experience list and selects its first entry. The first
        /// label uses OptimiserVesselTypeExpMonthValue, so a value of 6 gives "Last 6 Months".
        /// RefreshAsync calls this after its parallel loads, so the label shows whatever that
        /// property holds at that point.
        /// </summary>
        private void GetHistoricalExperienceType()
        {
            if (HistoricalExpTypeList != null && HistoricalExpTypeList.Any())
            {
                // Clear empties the old list instance itself, so any other holder of that instance
                // also sees it empty before the property is replaced.
                HistoricalExpTypeList.Clear();
            }

            HistoricalExpTypeList = new List<Lookup>
            {
                new Lookup() { Identifier = "ConsiderLastXMonths", Description = string.Format("Last {0} Months", OptimiserVesselTypeExpMonthValue) },
                new Lookup() { Identifier = "ConsiderAll", Description = "OverAll" }
            };

            // With the two entries just built this selects "ConsiderLastXMonths". The null branch
            // applies only if the property hands back nothing.
            SelectedHistoricalExpType = HistoricalExpTypeList != null && HistoricalExpTypeList.Any()
                                        ? HistoricalExpTypeList.FirstOrDefault().Identifier
                                        : null;
        }

        #region Initialisation
        protected override void Initialise()
        {
            // The rules are registered before the dates are assigned at the end of this method, so
            // they are already present when those properties are first set.
            AddValidations();
            VesselTypesList = new SpecialisedObservableCollection<LookupViewModel>();
            _allVesselTypesList = new SpecialisedObservableCollection<LookupViewModel>();

            //DataFilteration
            _treeRequestFilters = new UnplannedTreeSelectedFiltersViewModel
            {
                BerthTypeList = new System.Collections.Generic.List<string>(),
                SelectedDepartmentList = new System.Collections.Generic.List<string>(),
                SelectedRankCategoryList = new System.Collections.Generic.List<string>(),
                SelectedRankList = new System.Collections.Generic.List<string>(),
                SelectedVesselTypeList = new System.Collections.Generic.List<string>()
            };

            CombineExperienceTemplateList = new List<CrewMaintainerTemplateResponse>();
            ReliefRuleTemplateList = new List<CrewMaintainerTemplateResponse>();
            // Defaults shown before any loaded configuration or navigation parameter changes them.
            VesGenTypeEnum = VesselPlanningType.PossibleReliefs;
            SolveTypeEnum = MasterPlannerSolveType.BestEfficientSolution;

            GetCrewPlanningStatus();

            CompanyLookupParameters lookupParameters = new CompanyLookupParameters();
            lookupParameters.CompanyTypes = new List<CompanyTypeEnum>
                                                                    {
                                                                        CompanyTypeEnum.Fleet,
                                                                        CompanyTypeEnum.Office,
                                                                        CompanyTypeEnum.PortagentOffice
                                                                    };

            // DateTime.Today has Local kind; marking it Unspecified stops later serialisation or
            // conversion from treating the date as a local time with an offset. ReliefStartDate
            // gets the same treatment below.
            MobilisationDate = DateTime.SpecifyKind(System.DateTime.Today, DateTimeKind.Unspecified);
            ReliefStartDate = DateTime.SpecifyKind(System.DateTime.Today, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The token from an earlier refresh is released before a new one is created, so the
            // loads below use only the fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Starts empty on every refresh and is replaced only when the parameter is a search
            // entity.
            _selectedPlanningCellId = new List<string>();

            // A new configuration object is created on each refresh, so values from a previous run
            // are not carried over unless SetReloadConfigurationAsync restores them.
            RunOptimiserRequestDetails = new OptimiserConfigurationViewModel(this.NavigationContext, false);

            GetOverridingOptionList();

            GetOverridingBerthAttributeOptionList();

            // All loads share one token. SetRunOptimiserDefaultValueDetailsAsync swallows
            // cancellation and so completes normally. Any other exception from a task is rethrown
            // by the await and skips the rest of this refresh.
            await Task.WhenAll(
                                GetDepartmentsDetails(token),
                                GetRankCategorysDetails(token),
                                GetRanksDetails(token),
                                GetVesselTypes(token),
                                GetBerthTypeList(token),
                                GetBerthAttributeTreeDetails(token),
                                SetRunOptimiserDefaultValueDetailsAsync(token),
                                SetReliefRuleTemplateAsync(token),
                                SetCombineExperienceTemplateAsync(token),
                                SetCombinedExpOilMatrixTypesAsync(token),
                                InitialiseGlobalSettings(token));

            // Runs only after the parallel loads have finished.
            GetHistoricalExperienceType();

            InitialiseOptimiserParameters();

            // Cleared on each refresh so a request id from an earlier dictionary parameter does
            // not linger when the new parameter has none.
            _requestId = string.Empty;
            if (parameter != null)
            {
                if (parameter is MPDRunOptimiserEntityViewModel runOptimiserSearchEntity)
                {
                    ReliefStartDate = runOptimiserSearchEntity.FromDate;
                    ReliefEndDate = runOptimiserSearchEntity.ToDate;
                    // Zero or a negative value leaves the horizon null instead of storing a
                    // meaningless number.
                    PlanningHorizonInDays = runOptimiserSearchEntity.PlanningHorizonInWeeks > 0 ? runOptimiserSearchEntity.PlanningHorizonInWeeks : default(int?);
                    if (RankCategorysList != null && RankCategorysList.Any() && runOptimiserSearchEntity.RankCategoryIdList != null && runOptimiserSearchEntity.RankCategoryIdList.Any())
                    {
                        // Only matching categories are set to selected; the others keep whatever
                        // state the load gave them. The selected count is then recomputed from the
                        // list.
                        RankCategorysList.Where(x => runOptimiserSearchEntity.RankCategoryIdList.Contains(x.Identifier)).ToList().ForEach(x => x.IsSelected = true);
                        SetNumberOfRankCategorySelected();
                    }

                    // Applying the entity's values counts as the starting filter state, so the
                    // flag is reset after the selections above.
                    _isFilterChanged = false;

                    _selectedPlanningCellId = runOptimiserSearchEntity.PlanningCellIdList;
                }
                else if (parameter is Dictionary<string, object>)
                {
                    // Each key is optional. A missing "IsOptimiserreRun" leaves _isReRunOptimiser
                    // at its previous value instead of resetting it.
                    var paramDict = parameter as Dictionary<string, object>;
                    if (paramDict.ContainsKey("OptimiserRequestId"))
                    {
                        _requestId = Convert.ToString(paramDict["OptimiserRequestId"]);
                    }
                    if (paramDict.ContainsKey("IsOptimiserreRun"))
                    {
                        _isReRunOptimiser = Convert.ToBoolean(paramDict["IsOptimiserreRun"]);
                    }
                    // Runs after _requestId and _isReRunOptimiser are set so the reload can use
                    // both.
                    await SetReloadConfigurationAsync(token);
                }
            }

            // Lookups and the planning-cell tree are built after the parameter is applied, so
            // _selectedPlanningCellId from a search entity is already in place.
            InitLookups();
            await InitialisePlanningCellsTreeView();
            RaiseCommandChanges();

            if (RunOptimiserRequestDetails != null)
            {
                // Set last, so it holds true even if a reloaded configuration set it otherwise.
                RunOptimiserRequestDetails.IsIncludePoolAdherance = true;
            }
        }
        #endregion Initialisation

        #region Commands

        /// <summary>
        /// Asks each non-null command to re-query CanExecute so bound controls update their enabled
        /// state, then hands on to the base class for its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (DepartmentSelectionCommand != null)
            {
                DepartmentSelectionCommand.RaiseCanExecuteChanged();
            }

            if (RankCategorySelectionCommand != null)
            {
                RankCategorySelectionCommand.RaiseCanExecuteChanged();
            }

            if (RankSelectionCommand != null)
            {
                RankSelectionCommand.RaiseCanExecuteChanged();
            }

            if (SearchUnplannedBerthCommand != null)
            {
                SearchUnplannedBerthCommand.RaiseCanExecuteChanged();
            }

            if (RunOptimiserCommand != null)
            {
                RunOptimiserCommand.RaiseCanExecuteChanged();
            }

            if (ExperienceRankCategorySelectionCommand != null)
            {
                ExperienceRankCategorySelectionCommand.RaiseCanExecuteChanged();
            }

            if (BerthCheckUncheckedCommand != null)
            {
                BerthCheckUncheckedCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion Commands

        #region DataHandles
        /// <summary>
        /// Stores the default values in _defaultValueDetails, which Cleanup later clears. The busy
        /// counter is always decremented in finally. Cancellation is swallowed and leaves the
        /// previous value in place; other failures propagate to the Task.WhenAll in RefreshAsync.
        /// </summary>
        private async Task SetRunOptimiserDefaultValueDetailsAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _defaultValueDetails = await VMService.DataService.CrewingDataserviceAPI.GetRunOptimiserDefaultValueDetails(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Maps each value of T to the key text EnumsHelper gives for it. A T that is not an enum
        /// makes Enum.GetValues throw. An enum with two names sharing one value makes ToDictionary
        /// throw on the duplicate key.
        /// </summary>
        public static Dictionary<T, string> GetDictionaryByEnum<T>() where T : struct, IConvertible
        {
            return Enum.GetValues(typeof(T))
            .OfType<T>()
            .ToDictionary(obj => obj, obj => EnumsHelper.GetKeyValue<T>(obj));
        }

        #endregion


        #region Validations

        /// <summary>
        /// Each rule returns an empty string when valid or a message when not.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => this.ReliefStartDate, () =>
            {
                string errorMessage = string.Empty;
                if (ReliefStartDate == null)
                {
                    errorMessage = "Relief start date cannot be blank.";
                }
                // Comparing with a null date gives false, so this check fires only when both dates
                // are set. For example, a start of the 10th with an end of the 5th gives this
                // message. If the start date is null, this comparison is false and the blank-date
                // message stays.
                if (ReliefStartDate > ReliefEndDate)
                {
                    errorMessage = "Relief start date cannot greater than relief end date.";
                }
                return errorMessage;
            });

            // Add property validation for property ReliefEndDate
            AddPropertyValidation(() => this.ReliefEndDate, () =>
            {
                // Only the blank case is checked here; the start-before-end rule lives on
                // ReliefStartDate alone.
                string errorMessage = string.Empty;
                if (ReliefEndDate == null)
                {
                    errorMessage = "Relief end date cannot be blank.";
                }
                return errorMessage;
            });

            // Add property validation for property MobilisationDate
            AddPropertyValidation(() => this.MobilisationDate, () =>
            {
                string errorMessage = string.Empty;
                if (MobilisationDate == null)
                {
                    errorMessage = "Mobilisation date cannot be blank.";
                }
                return errorMessage;
            });
        }
        #endregion Validations

        /// <summary>
        /// Releases everything the view model holds. The tree event is unhooked first because the
        /// tree reference is set to null further down, after which the handler could no longer be
        /// removed.
        /// </summary>
        public override void Cleanup()
        {
            //Unsubscribe the event --MPDR-4136 
            if (UnplannedBerthTreeDetails != null)
            {
                UnplannedBerthTreeDetails.IsSelectedChanged -= OnUnplannedBerthTreeDetailsIsSelectedChanged;
            }

            if (DepartmentsList != null)
            {
                DepartmentsList.CleanupItems();
                DepartmentsList.Cleanup();
                DepartmentsList = null;
            }

            if (_ranksList != null)
            {
                // A plain list, so each rank is cleaned individually before the list is emptied.
                _ranksList.ForEach(rank => rank.Cleanup());
                _ranksList.Clear();
                _ranksList = null;
            }

            if (_filteredRankList != null)
            {
                _filteredRankList.CleanupItems();
                _filteredRankList.Cleanup();
                _filteredRankList = null;
            }

            if (RankCategorysList != null)
            {
                RankCategorysList.CleanupItems();
                RankCategorysList.Cleanup();
                RankCategorysList = null;
            }

            if (CrewPlanningStatusList != null)
            {
                CrewPlanningStatusList.CleanupItems();
                CrewPlanningStatusList.Cleanup();
                CrewPlanningStatusList = null;
            }

            if (UnplannedBerthTreeDetails != null)
            {
                UnplannedBerthTreeDetails.CleanupItems();
                UnplannedBerthTreeDetails.Cleanup();
                UnplannedBerthTreeDetails = null;
            }

            if (RunOptimiserRequestDetails != null)
            {
                RunOptimiserRequestDetails.Cleanup();
                RunOptimiserRequestDetails = null;
            }
            if (_treeRequestFilters != null)
            {
                _treeRequestFilters.Cleanup();
                _treeRequestFilters = null;
            }

            if (VesselTypesList != null)
            {
                VesselTypesList.CleanupItems();
                VesselTypesList.Cleanup();
                VesselTypesList = null;
            }
            if (_allVesselTypesList != null)
            {
                _allVesselTypesList.CleanupItems();
                _allVesselTypesList.Cleanup();
                _allVesselTypesList = null;
            }

            if (ExperienceRankCategoryList != null)
            {
                ExperienceRankCategoryList.CleanupItems();
                ExperienceRankCategoryList.Cleanup();
                ExperienceRankCategoryList = null;
            }

            // Option lists and selections are cleared and set to null so no items or chosen values
            // stay referenced by this instance.
            if (OverridingOptionList != null)
            {
                OverridingOptionList.Clear();
                OverridingOptionList = null;
            }

            if (SelectedExperienceOverridingOption != null)
            {
                SelectedExperienceOverridingOption = null;
            }

            if (_selectedPlanningCellId != null)
            {
                _selectedPlanningCellId.Clear();
                _selectedPlanningCellId = null;
            }

            if (BerthAttributeListDetails != null)
            {
                BerthAttributeListDetails.Clear();
                BerthAttributeListDetails = null;
            }

            if (_attributeIdByEnum != null)
            {
                _attributeIdByEnum.Clear();
                _attributeIdByEnum = null;
            }

            if (_defaultValueDetails != null)
            {
                _defaultValueDetails.Clear();
                _defaultValueDetails = null;
            }

            // Dropping the command fields releases their references to this view model's handlers.
            _experienceRankCategorySelectionCommand = null;
            _departmentSelectionCommand = null;
            _rankCategorySelectionCommand = null;
            _rankSelectionCommand = null;
            _searchUnplannedBerthCommand = null;
            _crewPlanningStatusSelectionCommand = null;
            _runOptimiserCommand = null;
            _setSolveTypeCommand = null;

            _runOptimiserCommand = null;
            _clearUnplannedBerthsFilters = null;
            _resetCommand = null;
            _runOptimiserCommand = null;
            _vesselTypesSelectionCommand = null;
            // Reset so a reused instance does not start with the optimiser flag still set.
            _includeOptimiser = false;

            if (CombinedExpOilMatrixTypes != null)
            {
                CombinedExpOilMatrixTypes.Clear();
                CombinedExpOilMatrixTypes = null;
            }

            if (SelectedDocLeadTimeOption != null)
                SelectedDocLeadTimeOption = null;

            if (SelectedReliefRuleOption != null)
                SelectedReliefRuleOption = null;

            if (SelectedCombineExperienceOption != null)
                SelectedCombineExperienceOption = null;

            if (SelectedCombineExperienceOilMatrix != null)
                SelectedCombineExperienceOilMatrix = null;

            // The template lists were created in Initialise and are released here together with
            // their selected entries.
            if (ReliefRuleTemplateList != null)
            {
                ReliefRuleTemplateList.Clear();
                ReliefRuleTemplateList = null;
            }

            if (CombineExperienceTemplateList != null)
            {
                CombineExperienceTemplateList.Clear();
                CombineExperienceTemplateList = null;
            }

            if (SelectedReliefRuleTemplate != null)
            {
                SelectedReliefRuleTemplate = null;
            }

            if (SelectedCombineExperienceTemplate != null)
            {
                SelectedCombineExperienceTemplate = null;
            }

            if (HistoricalExpTypeList != null)
            {
                HistoricalExpTypeList.Clear();
                HistoricalExpTypeList = null;
            }
        }
    }
}
