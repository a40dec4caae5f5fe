/*
 * Shows the details of one optimiser run. Given the run's request id, it loads the run's planning
 * cells, a cost factor summary per category with a total row at the end, and, for the selected
 * planning cells, a scrollable list of vessel results whose recruitment, reliever, unplanned-berth
 * and slot counts it totals. A change in planning cell selection reloads the vessel list. When
 * that load completes, the first vessel is picked, and its id together with the selected year
 * drives a budget fetch that sets the travel and wages totals (actual plus proposed) and the
 * progress-bar maxima. The publish and discard commands build a request from the checked vessels,
 * call the crewing data service, broadcast the outcome through the MVVM Light messenger and rerun
 * Refresh with the current parameter. Refresh marks the tab as unfinished until its loads return,
 * so UpdateSelectedItems can hold back auto-selection until then.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Model = EvraTo.Framework.Common.Model;
using MasterPlannerSolveType = EvraTo.DataServices.Shared.Enumerations.Crew.MasterPlannerSolveType;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Holds one run's results at a time. Refresh captures _requestId and _solveTypeId, and the
    /// loaders, the command guards and the publish and discard requests read them until the next
    /// Refresh replaces them.
    /// </summary>
    public class DetailsTabViewModel : TabItemViewModel<OptimiserRunDetailViewModel>
    {
        #region fields

        /// <summary>
        /// Used only in Initialise, as a counter that counts down from the current calendar year.
        /// After Initialise it holds six less than that year.
        /// </summary>
        private int _currentYear;

        /// <summary>
        /// Request id of the run being shown. It is empty when Refresh gets no parameter or a blank
        /// id, and the loaders and the berth navigation skip their service calls while it is empty.
        /// </summary>
        private string _requestId;

        /// <summary>
        /// The planning cell ids.
        /// </summary>
        private List<string> _planningCellIds;

        /// <summary>
        /// The optimised result.
        /// </summary>
        private PublishOptimiserResultRequest _optimiserResultRequest;

        /// <summary>
        /// Set in the Refresh event to identify optimiser is called from Plan or Solve.
        /// </summary>
        private int _solveTypeId;

        /// <summary>
        /// To know whether selected datarow is called before Refresh event is complete or not.
        /// </summary>
        private bool _isInitializing;

        // #18552
        /// <summary>
        /// Total travel proposed cost
        /// </summary>
        private double _travelProposedValue;

        /// <summary>
        /// Total wages proposed cost
        /// </summary>
        private double _wagesProposedValue;

        /// <summary>
        /// Actual wages cost from the budget summary plus the selected vessel's proposed wages. It
        /// is set only when a wages budget entry is found.
        /// </summary>
        private double _wagesTotal;
        /// <summary>
        /// Actual travel cost from the budget summary plus the selected vessel's proposed travel
        /// cost. It is set only when a travel budget entry is found.
        /// </summary>
        private double _travelTotal;

        /// <summary>
        /// Upper bound for the travel progress bar: the larger of TravelTotal and the budgeted
        /// travel cost, so the bar's scale holds both values.
        /// </summary>
        private double _maximumValueForTravel;

        /// <summary>
        /// Upper bound for the wages progress bar, built from WagesTotal and the wages budget by
        /// the same rule as travel.
        /// </summary>
        private double _maximumValueForWages;

        /// <summary>
        /// Sum of RecruitmentCount over the loaded vessel rows. CalculateSummaryCount resets it to
        /// zero when the list is null or empty.
        /// </summary>
        private decimal _totalRecruitmentCount;

        /// <summary>
        /// Sum of RelieverCount over the loaded vessel rows, kept by CalculateSummaryCount.
        /// </summary>
        private decimal _totalRelieverCount;

        /// <summary>
        /// Sum of UnplannedBerthCount over the loaded vessel rows, kept by CalculateSummaryCount.
        /// </summary>
        private decimal _totalUnplannedBerthCount;

        /// <summary>
        /// Sum of SlotCount over the loaded vessel rows, kept by CalculateSummaryCount.
        /// </summary>
        private decimal _totalSlotCount;

        /// <summary>
        /// List of planning cells.
        /// </summary>
        private SpecialisedObservableCollection<OptimiserRunPlanningCellDetailViewModel> _resultPlanningCellList;

        /// <summary>
        /// Planning cells selected in the grid. GetResultVesselDetails reads it to decide whose
        /// vessels to load. SetPlanningCellListAsync may replace the whole instance instead of
        /// editing it, and the property change raised by this setter is what signals the swap.
        /// </summary>
        private ObservableCollection<OptimiserRunPlanningCellDetailViewModel> _selectedItems;

        /// <summary>
        /// The selected planning cell.
        /// </summary>
        private OptimiserRunPlanningCellDetailViewModel _selectedPlanningCell;

        /// <summary>
        /// The result vessel details list.
        /// </summary>
        private VesselDetailScrollCollectionViewModel _resultVesselDetailsList;

        /// <summary>
        /// All vessel lookup control.
        /// </summary>
        private AllVesselLookupControlViewModel _allVesselLookup;

        /// <summary>
        /// The vessel.
        /// </summary>
        private VesselDetails _selectedVessel;

        /// <summary>
        /// The budget summary year list.
        /// </summary>
        private List<int> _resultDetailsTabBudgetSummaryYearList;

        /// <summary>
        /// The selected year.
        /// </summary>
        private int _selectedYear;

        /// <summary>
        /// The selected vessel id.
        /// </summary>
        private string _selectedVesselId;

        /// <summary>
        /// The budget cost summary.
        /// </summary>
        private CrewBudgetActualAccountSummary _travelCostSummary;

        /// <summary>
        /// The budget cost summary.
        /// </summary>
        private CrewBudgetActualAccountSummary _wagesCostSummary;

        /// <summary>
        /// The result cost factor summary.
        /// </summary>
        private SpecialisedObservableCollection<OptResultCostFactorSummaryViewModel> _costFactorSummary;

        /// <summary>
        /// The navigate to solve berth command.
        /// </summary>
        private RelayCommand<OptimiserVesselDetailResponseViewModel> _navigateToSolveBerthCommand;

        /// <summary>
        /// The publish select command.
        /// </summary>
        private RelayCommand _publishSelectCommand;

        /// <summary>
        /// The discard select command.
        /// </summary>
        private RelayCommand _discardSelectCommand;

        /// <summary>
        /// The selection updated command.
        /// </summary>
        private RelayCommand _selectionUpdatedCommand;

        #endregion fields

        /// <summary>
        /// Gets or sets the list of planning cells to auto apply the selection of planning cells.
        /// </summary>
        public List<string> AutoSelectPlanningCells { get; set; }

        #region properties

        /// <summary>
        /// Gets or sets the total travel proposed cost.
        /// </summary>
        public double TravelProposedValue
        {
            get
            {
                return _travelProposedValue;
            }
            set
            {
                Set(() => TravelProposedValue, ref _travelProposedValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the total wages proposed cost.
        /// </summary>
        public double WagesProposedValue
        {
            get
            {
                return _wagesProposedValue;
            }
            set
            {
                Set(() => WagesProposedValue, ref _wagesProposedValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the total wages cost.
        /// </summary>
        public double WagesTotal
        {
            get
            {
                return _wagesTotal;
            }
            set
            {
                Set(() => WagesTotal, ref _wagesTotal, value);
            }
        }

        /// <summary>
        /// Gets or sets the total travel cost.
        /// </summary>
        public double TravelTotal
        {
            get
            {
                return _travelTotal;
            }
            set
            {
                Set(() => TravelTotal, ref _travelTotal, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for travel.
        /// </summary>
        public double MaximumValueForTravel
        {
            get
            {
                return _maximumValueForTravel;
            }
            set
            {
                Set(() => MaximumValueForTravel, ref _maximumValueForTravel, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for wages.
        /// </summary>
        public double MaximumValueForWages
        {
            get
            {
                return _maximumValueForWages;
            }
            set
            {
                Set(() => MaximumValueForWages, ref _maximumValueForWages, value);
            }
        }

        /// <summary>
        /// In this class only CalculateSummaryCount writes this value. Set raises the change
        /// notification only when the value differs.
        /// </summary>
        public decimal TotalRecruitmentCount
        {
            get
            {
                return _totalRecruitmentCount;
            }
            set
            {
                Set(() => TotalRecruitmentCount, ref _totalRecruitmentCount, value);
            }
        }

        public decimal TotalRelieverCount
        {
            get
            {
                return _totalRelieverCount;
            }
            set
            {
                Set(() => TotalRelieverCount, ref _totalRelieverCount, value);
            }
        }

        public decimal TotalUnplannedBerthCount
        {
            get
            {
                return _totalUnplannedBerthCount;
            }
            set
            {
                Set(() => TotalUnplannedBerthCount, ref _totalUnplannedBerthCount, value);
            }
        }

        public decimal TotalSlotCount
        {
            get
            {
                return _totalSlotCount;
            }
            set
            {
                Set(() => TotalSlotCount, ref _totalSlotCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the list of planning cells in the result.
        /// </summary>
        public SpecialisedObservableCollection<OptimiserRunPlanningCellDetailViewModel> ResultPlanningCellList
        {
            get
            {
                return _resultPlanningCellList;
            }
            set
            {
                Set(() => ResultPlanningCellList, ref _resultPlanningCellList, value);
            }
        }

        public ObservableCollection<OptimiserRunPlanningCellDetailViewModel> SelectedItems
        {
            get
            {
                return _selectedItems;
            }
            set
            {
                Set(() => SelectedItems, ref _selectedItems, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected plannign cell.
        /// </summary>
        public OptimiserRunPlanningCellDetailViewModel SelectedPlanningCell
        {
            get
            {
                return _selectedPlanningCell;
            }
            set
            {
                // Only a real change of cell reloads the vessel details. Assigning the same cell
                // again leaves the vessel list as it is.
                if (Set(() => SelectedPlanningCell, ref _selectedPlanningCell, value))
                {
                    GetResultVesselDetails();
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of vessel details from scrollcollection.
        /// </summary>
        public VesselDetailScrollCollectionViewModel ResultVesselDetailsList
        {
            get
            {
                return _resultVesselDetailsList;
            }
            set
            {
                Set(() => ResultVesselDetailsList, ref _resultVesselDetailsList, value);
            }
        }

        /// <summary>
        /// Gets or sets the all vessel lookup control view model.
        /// </summary>
        public AllVesselLookupControlViewModel AllVesselLookup
        {
            get
            {
                return _allVesselLookup;
            }
            set
            {
                Set(() => AllVesselLookup, ref _allVesselLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the Selected Vessel.
        /// </summary>
        public VesselDetails SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// The budget summary year list.
        /// </summary>
        public List<int> ResultDetailsTabBudgetSummaryYearList
        {
            get
            {
                return _resultDetailsTabBudgetSummaryYearList;
            }
            set
            {
                Set(() => ResultDetailsTabBudgetSummaryYearList, ref _resultDetailsTabBudgetSummaryYearList, value);
            }
        }

        /// <summary>
        /// The selected year.
        /// </summary>
        public int SelectedYear
        {
            get
            {
                return _selectedYear;
            }
            set
            {
                // A changed year refetches the budget figures for the selected vessel.
                // SetCostValuesToProgressBars makes no service call while no vessel id is set, as
                // during Initialise.
                if (Set(() => SelectedYear, ref _selectedYear, value))
                {
                    SetCostValuesToProgressBars();
                }
            }
        }

        /// <summary>
        /// The selected vessel id.
        /// </summary>
        public string SelectedVesselId
        {
            get
            {
                return _selectedVesselId;
            }
            set
            {
                Set(() => SelectedVesselId, ref _selectedVesselId, value);
                // Unlike SelectedYear, the refetch runs on every non-null assignment, even when
                // the id is unchanged, so each completed vessel list load refreshes the costs.
                // Assigning null starts no fetch and keeps the earlier cost figures.
                if (SelectedVesselId != null)
                {
                    SetCostValuesToProgressBars();
                }
            }
        }

        /// <summary>
        /// Gets or sets the travel cost summary.
        /// </summary>
        public CrewBudgetActualAccountSummary TravelCostSummary
        {
            get
            {
                return _travelCostSummary;
            }
            set
            {
                Set(() => TravelCostSummary, ref _travelCostSummary, value);
            }
        }

        /// <summary>
        /// Gets or sets the wages cost summary.
        /// </summary>
        public CrewBudgetActualAccountSummary WagesCostSummary
        {
            get
            {
                return _wagesCostSummary;
            }
            set
            {
                Set(() => WagesCostSummary, ref _wagesCostSummary, value);
            }
        }

        /// <summary>
        ///  Gets or sets the result cost factor summary.
        /// </summary>
        public SpecialisedObservableCollection<OptResultCostFactorSummaryViewModel> CostFactorSummary
        {
            get
            {
                return _costFactorSummary;
            }
            set
            {
                Set(() => CostFactorSummary, ref _costFactorSummary, value);
            }
        }

        /// <summary>
        /// Gets or sets the Command to navigate to solved Berth Detail.
        /// </summary>
        public RelayCommand<OptimiserVesselDetailResponseViewModel> NavigateToSolvedBerthCommand
        {
            get
            {
                // Created on first access and then cached. The command has no CanExecute, so the
                // check inside NavigateTosolvedBerthDetail is the only guard.
                return _navigateToSolveBerthCommand ?? (_navigateToSolveBerthCommand = new RelayCommand<OptimiserVesselDetailResponseViewModel>(NavigateTosolvedBerthDetail));
            }
        }

        /// <summary>
        /// Gets or sets the publish select command.
        /// </summary>
        public RelayCommand PublishSelectCommand
        {
            get
            {
                // Created on first access. CanPublishSelect is queried again when
                // RaisecommandChanges raises CanExecuteChanged, which happens after a vessel
                // selection and after the vessel list finishes loading.
                return _publishSelectCommand ?? (_publishSelectCommand = new RelayCommand(PublishSelect, CanPublishSelect));
            }
        }

        /// <summary>
        /// Gets or sets the discard select command.
        /// </summary>
        public RelayCommand DiscardSelectCommand
        {
            get
            {
                // Created on first access, with the same enabling rule and re-query points as the
                // publish command.
                return _discardSelectCommand ?? (_discardSelectCommand = new RelayCommand(DiscardSelect, CanDiscardSelect));
            }
        }

        /// <summary>
        /// Gets or sets the selection updated command.
        /// </summary>
        public RelayCommand SelectionUpdatedCommand
        {
            get
            {
                // Has no CanExecute guard, so each call rebuilds the vessel list from the current
                // SelectedItems.
                return _selectionUpdatedCommand ?? (_selectionUpdatedCommand = new RelayCommand(OnSelectionUpdated));
            }
        }

        #endregion properties

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailsTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public DetailsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "DETAILS")
        {
        }

        /// <summary>
        /// Constructor for the designer: it uses a design navigation context and an empty tab
        /// title, and it fills sample rows only when IsInDesignMode is true. Outside the designer
        /// every collection stays null until Initialise runs.
        /// </summary>
        public DetailsTabViewModel() : base(NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
                ResultPlanningCellList = new SpecialisedObservableCollection<OptimiserRunPlanningCellDetailViewModel>()
                {
                    new OptimiserRunPlanningCellDetailViewModel
                    {
                        PlanningCellId = "MIGI00000002",
                        PlanningCellDescription = "ATHENS_CARGO_PLAN_2",
                        UserDisplayName = "DOE, Jane",
                        VesselCount = 5,
                    },
                };

                AllVesselLookup = new AllVesselLookupControlViewModel(NavigationContext)
                {
                    SelectedItem = new BaseScrollItem<VesselDetails>(
                        new VesselDetails
                        {
                            VesselId = "GLAS00001548",
                            VesselName = "PHOENIX BETA",
                        }),
                };
            }
        }

        #endregion ctor

        #region methods

        #region public

        /// <summary>
        /// Method to initialize control properties.
        /// </summary>
        public override void Initialise()
        {
            // Creates each collection that the loaders later add to without null checks, so
            // Initialise has to run before Refresh or before any selection change.
            ResultPlanningCellList = new SpecialisedObservableCollection<OptimiserRunPlanningCellDetailViewModel>();
            CostFactorSummary = new SpecialisedObservableCollection<OptResultCostFactorSummaryViewModel>();
            _planningCellIds = new List<string>();
            // Each vessel selection in the list re-evaluates the publish and discard commands
            // through OnSelected. GetResultVesselDetails attaches the same callback when it
            // replaces this list.
            ResultVesselDetailsList = new VesselDetailScrollCollectionViewModel(NavigationContext) { OnSelected = () => RaisecommandChanges() };
            // Picks made in the lookup reach OnSelectedVesselChanged, which updates only
            // SelectedVessel. They do not touch SelectedVesselId or the budget figures.
            AllVesselLookup = new AllVesselLookupControlViewModel(NavigationContext, OnSelectedVesselChanged);

            // Builds six years in descending order, starting at the current one. For a current
            // year Y the list is Y, Y-1, Y-2, Y-3, Y-4, Y-5, because the loop runs for i from 0
            // through 5 and decrements the counter after each add.
            _currentYear = DateTime.Today.Year;
            var currentYearList = new List<int>();
            for (int i = 0; i <= 5; i++)
            {
                currentYearList.Add(_currentYear--);
            }

            this.ResultDetailsTabBudgetSummaryYearList = currentYearList;
            // The first entry is the current year. Changing SelectedYear from its initial zero
            // raises its change, but with no vessel id set yet this only puts empty cost summaries
            // in place.
            this.SelectedYear = ResultDetailsTabBudgetSummaryYearList.FirstOrDefault();
            // Starts empty; SetPlanningCellListAsync selects cells into it when the first run
            // loads.
            this.SelectedItems = new ObservableCollection<OptimiserRunPlanningCellDetailViewModel>();
        }

        /// <summary>
        /// Init or refresh when the tab item get selected
        /// </summary>
        /// <param name="parameter">Parameters have to pass from parent view</param>
        public override async void Refresh(OptimiserRunDetailViewModel parameter)
        {
            // Since this initialization change (this refresh) happens when user selects a result row (which will pass the parameter), set the state variable to not-initialized.
            // It is later set to completion when validation is complete.
            _isInitializing = false;

            // Proceed with the ReRun processing.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.RequestId))
            {
                // Both values stay in place until the next Refresh. _solveTypeId decides whether
                // publish and discard can be enabled.
                _requestId = parameter.RequestId;
                _solveTypeId = parameter.SolveType;

                // Releases the current cancellation token and creates a fresh one, so both loads
                // below run on a new token rather than one left over from an earlier request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The cost factor summary that follows filters by _planningCellIds, and only
                // GetResultVesselDetails updates those ids. Loading the planning cell list here
                // does not change them.
                await SetPlanningCellListAsync(token);
                await SetResultCostFactorSumaryAsync(token);
            }
            else
            {
                // No usable request: the run state is emptied and the cell list cleared. The cost
                // factor summary and the vessel list are left as they were.
                _requestId = string.Empty;
                _solveTypeId = 0;
                ResultPlanningCellList.Clear();
            }

            // ReRun has been processed, set the state variable back to initalized.
            _isInitializing = true;
        }

        /// <summary>
        /// Applies AutoSelectPlanningCells to the loaded cells, but only after a Refresh has run to
        /// its end; before that, and while a Refresh is still awaiting its loads, it returns
        /// without changes. When the list has entries, the current selection is cleared first, so
        /// if no ids match, nothing stays selected. The list is then emptied so the same ids are
        /// not applied twice, and matched cells are added to the existing SelectedItems instance.
        /// </summary>
        public void UpdateSelectedItems()
        {
            if (!_isInitializing)
                return;

            // Apply auto selection of planning cells based on the tag indicator.
            if (AutoSelectPlanningCells != null && AutoSelectPlanningCells.Any())
            {
                EnsureSelectedItemsEmpty();

                if (ResultPlanningCellList != null && ResultPlanningCellList.Any())
                {
                    foreach (var item in ResultPlanningCellList.Where(cell => AutoSelectPlanningCells.Contains(cell.PlanningCellId)).ToList())
                    {
                        SelectedItems.Add(item);
                    }
                }

                AutoSelectPlanningCells.Clear();
            }
        }

        /// <summary>
        /// Ensures SelectedItems is an empty, non-null collection. A null one is replaced through
        /// the property, so its change notification fires, while an existing one is cleared in
        /// place and keeps its instance.
        /// </summary>
        private void EnsureSelectedItemsEmpty()
        {
            if (SelectedItems == null)
            {
                SelectedItems = new ObservableCollection<OptimiserRunPlanningCellDetailViewModel>();
            }

            if (SelectedItems != null)
            {
                SelectedItems.Clear();
            }
        }

        #endregion public

        #region private

        /// <summary>
        /// The raisecommand changes.
        /// </summary>
        private void RaisecommandChanges()
        {
            // Both commands are created only when first read, so either may still be null here.
            // Re-querying only the existing ones avoids creating commands just to notify them.
            if (_publishSelectCommand != null)
            {
                _publishSelectCommand.RaiseCanExecuteChanged();
            }

            if (_discardSelectCommand != null)
            {
                _discardSelectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The set planning cell list async.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task SetPlanningCellListAsync(CancellationToken token)
        {
            if (ResultPlanningCellList != null && ResultPlanningCellList.Any())
            {
                ResultPlanningCellList.Reset();
            }

            // With no request id nothing is fetched, and the selection is left unchanged.
            if (!string.IsNullOrEmpty(_requestId))
            {
                var tempCellList = new List<OptimiserRunPlanningCellDetail>();

                // AddIsBusy is paired with the RemoveIsBusy in finally even when the call is
                // cancelled. A swallowed cancellation leaves tempCellList as the empty list
                // created above, so no rows are added.
                AddIsBusy();
                try
                {
                    tempCellList = await VMService.DataService.CrewingDataserviceAPI.GetOptRunDetailByRequestId(_requestId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (tempCellList != null && tempCellList.Any())
                {
                    // Each service row is wrapped in a view model that shares this tab's
                    // navigation context, and all rows are added as one range.
                    ResultPlanningCellList.AddRange(tempCellList.Select(x => new OptimiserRunPlanningCellDetailViewModel(x, NavigationContext)).ToList());
                }

                // The previous selection is dropped before a new one is chosen, so cells from an
                // earlier run never stay selected.
                EnsureSelectedItemsEmpty();

                // Apply auto selection of planning cells based on the tag indicator.
                if (AutoSelectPlanningCells != null && AutoSelectPlanningCells.Any() && ResultPlanningCellList != null && ResultPlanningCellList.Any())
                {
                    // Auto-selection takes precedence over the default. Cells whose ids are listed
                    // become a new SelectedItems instance, and the list is emptied so that
                    // UpdateSelectedItems later finds it empty. If no id matches, the new
                    // collection is empty.
                    SelectedItems = new ObservableCollection<OptimiserRunPlanningCellDetailViewModel>(ResultPlanningCellList.Where(cell => AutoSelectPlanningCells.Contains(cell.PlanningCellId)).ToList());
                    AutoSelectPlanningCells.Clear();
                }
                else if (ResultPlanningCellList != null && ResultPlanningCellList.Any())
                {
                    // Otherwise the first loaded cell is selected by default. An empty result
                    // leaves the selection empty.
                    SelectedItems.Add(ResultPlanningCellList.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// The get result vessel details.
        /// </summary>
        private void GetResultVesselDetails()
        {
            if (ResultVesselDetailsList != null && ResultVesselDetailsList.Any())
            {
                // A populated vessel list is cleaned up and replaced by a new instance with the
                // same OnSelected callback rather than cleared. An empty list is reused as it is.
                ResultVesselDetailsList.Cleanup();
                ResultVesselDetailsList = new VesselDetailScrollCollectionViewModel(NavigationContext) { OnSelected = () => RaisecommandChanges() };
            }

            // Runs after any replacement, so the totals drop to zero while the new list loads.
            // RefreshComplete recalculates them once the rows arrive.
            CalculateSummaryCount();

            // Ids are taken from every selected cell, in selection order. With no selection the
            // field becomes null, which also makes the next cost factor summary load skip its
            // fetch.
            _planningCellIds = (ResultPlanningCellList == null || SelectedItems == null || !SelectedItems.Any())
                ? null
                : SelectedItems.Select(cell => cell.PlanningCellId).ToList();

            if (_planningCellIds != null && _planningCellIds.Any() && !string.IsNullOrEmpty(_requestId))
            {
                // The vessel list loads the rows of all selected cells in this run, and
                // RefreshComplete is attached as the completion callback of the list instance just
                // built or reused above.
                this.ResultVesselDetailsList.SetVesselDetailsParamater(_planningCellIds, _requestId);
                this.ResultVesselDetailsList.Refresh();
                this.ResultVesselDetailsList.OnRefreshComplete = RefreshComplete;
            }
        }

        /// <summary>
        /// Runs when the vessel list finishes loading. If any row has a PublishDiscardCount above
        /// zero, the list's select-all flag is set. The first row's vessel id then becomes
        /// SelectedVesselId, which starts the budget fetch; an empty list gives null and no fetch.
        /// Totals and command states are recomputed last, from the loaded rows.
        /// </summary>
        private void RefreshComplete()
        {
            if (ResultVesselDetailsList != null && ResultVesselDetailsList.Any(vesselDetail => vesselDetail.PublishDiscardCount > 0))
            {
                ResultVesselDetailsList.IsSelectAllVessel = true;
            }

            SelectedVesselId = ResultVesselDetailsList.Select(vesselDetail => vesselDetail.VesselId).FirstOrDefault();

            CalculateSummaryCount();

            RaisecommandChanges();
        }
        /// <summary>
        /// The calculate summary count.
        /// </summary>
        private void CalculateSummaryCount()
        {
            // Each total is the sum of that count over all loaded rows. For example, two rows with
            // RecruitmentCount 1 and 3 give TotalRecruitmentCount 4. A null or empty list sets all
            // four totals to zero.
            if (ResultVesselDetailsList != null && ResultVesselDetailsList.Any())
            {
                this.TotalRecruitmentCount = ResultVesselDetailsList.Sum(x => x.RecruitmentCount);
                this.TotalRelieverCount = ResultVesselDetailsList.Sum(x => x.RelieverCount);
                this.TotalUnplannedBerthCount = ResultVesselDetailsList.Sum(x => x.UnplannedBerthCount);
                this.TotalSlotCount = ResultVesselDetailsList.Sum(x => x.SlotCount);
            }
            else
            {
                this.TotalRecruitmentCount = 0;
                this.TotalRelieverCount = 0;
                this.TotalUnplannedBerthCount = 0;
                this.TotalSlotCount = 0;
            }
        }

        /// <summary>
        /// The on selected vessel changed.
        /// </summary>
        /// <param name="selectedItem">
        /// The selected item.
        /// </param>
        private void OnSelectedVesselChanged(BaseScrollItem<VesselDetails> selectedItem)
        {
            // A null pick clears SelectedVessel. The lookup selection is kept apart from the
            // vessel result list and from SelectedVesselId.
            SelectedVessel = selectedItem?.Entity;
        }

        /// <summary>
        /// Opens the solved berth detail dialog for one vessel row of the current run, passing that
        /// row's vessel id and planning cell id. Nothing happens when there is no request id or no
        /// row.
        /// </summary>
        private void NavigateTosolvedBerthDetail(OptimiserVesselDetailResponseViewModel details)
        {
            if (!string.IsNullOrWhiteSpace(this._requestId) && details != null)
            {
                VMService.ModuleNavigationService.MasterPlanner.NavigatesToSolvedBerthDetailDialogView(this.NavigationContext, this._requestId, details.VesselId, details.PlanningCellId);
            }
        }

        /// <summary>
        /// Discard is enabled when at least one vessel row is checked and the run's solve type is
        /// not Solve. The Solve key value is converted to an int before it is compared with
        /// _solveTypeId, so results of a Solve run can be neither published nor discarded from this
        /// tab.
        /// </summary>
        private bool CanDiscardSelect()
        {
            return (ResultVesselDetailsList != null && ResultVesselDetailsList.ToList().Any(x => x.IsVesselSelected))
&& _solveTypeId != Convert.ToInt32(EnumsHelper.GetKeyValue(MasterPlannerSolveType.Solve));
        }

        /// <summary>
        /// The discard select.
        /// </summary>
        private void DiscardSelect()
        {
            // The request is built from the vessels checked at click time, then the discard starts
            // without being awaited, so the command returns at once. Unlike publish, no
            // eligibility check runs first.
            GetOptimiserResultRequestFilter(OptimiserPublishDiscardStatus.Discard);
            var task = DiscardSelectedResult();
        }

        /// <summary>
        /// Uses the same rule as CanDiscardSelect: at least one checked vessel and a run that is
        /// not of the Solve type.
        /// </summary>
        private bool CanPublishSelect()
        {
            return (ResultVesselDetailsList != null && ResultVesselDetailsList.ToList().Any(x => x.IsVesselSelected))
              && _solveTypeId != Convert.ToInt32(EnumsHelper.GetKeyValue(MasterPlannerSolveType.Solve));
        }

        /// <summary>
        /// The publish select.
        /// </summary>
        private void PublishSelect()
        {
            // Starts without being awaited. The eligibility check and the publish then run in
            // order inside PublishOptimiserAsync.
            var task = PublishOptimiserAsync();
        }

        /// <summary>
        /// Checks whether the selected result can be published and, if allowed, publishes it.
        /// </summary>
        private async Task PublishOptimiserAsync()
        {
            // Releases the current token and reads the current one. The same token is then passed
            // to both the eligibility check and the publish call.
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();

            // The request is built with the publish flag before the check, so the check and the
            // publish send the same vessel and cell lists.
            GetOptimiserResultRequestFilter(OptimiserPublishDiscardStatus.Publish);

            if (await GetCanPublishOptimiserAsync(cancelToken))
            {
                await PublishSelectedResult(cancelToken);
            }
            else
            {
                // A false answer, which is also what a cancelled check returns, shows this
                // information alert and publishes nothing.
                VMService.DialogService.AlertOnUI(Model.MessageType.Information, $"Selected seafarer's active status is not valid for planning. Please change this to unrestricted status in order to plan. \n(e.g.Vacation, Applicant.etc.)");
            }
        }

        /// <summary>
        /// Builds the publish/discard request for the selected vessels.
        /// </summary>
        private void GetOptimiserResultRequestFilter(OptimiserPublishDiscardStatus status)
        {
            if (_optimiserResultRequest != null)
            {
                _optimiserResultRequest = null;
            }

            // Any earlier request is replaced. VesselIds and PlanningCellIds come from the same
            // filter over the same rows, so entry i of each list belongs to the same vessel row;
            // two checked rows give two vessel ids and their two matching cell ids. With no vessel
            // list, both lists are null.
            _optimiserResultRequest = new PublishOptimiserResultRequest
            {
                RequestId = _requestId,
                VesselIds = ResultVesselDetailsList != null ? ResultVesselDetailsList.Where(x => x.IsVesselSelected).Select(x => x.VesselId).ToList() : null,
                PlanningCellIds = ResultVesselDetailsList != null ? ResultVesselDetailsList.Where(x => x.IsVesselSelected).Select(x => x.PlanningCellId).ToList() : null,
                IsCalledForPublish = status == OptimiserPublishDiscardStatus.Publish
            };
        }

        /// <summary>
        /// Get the boolean from the crew service if current optimiser data can be published.
        /// </summary>
        private async Task<bool> GetCanPublishOptimiserAsync(CancellationToken token)
        {
            // Defaults to false, so a missing request or a cancelled call counts as not
            // publishable.
            var canPublish = false;

            if (_optimiserResultRequest != null)
            {
                AddIsBusy();
                try
                {
                    canPublish = await VMService.DataService.CrewingDataserviceAPI.CanPublishOptimiser(_optimiserResultRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return canPublish;
        }

        /// <summary>
        /// The publish selected result.
        /// </summary>
        private async Task PublishSelectedResult(CancellationToken token)
        {
            // Sends the request built in PublishOptimiserAsync. A cancelled call leaves
            // publishResult false and ends in the already-executed message.
            if (this._optimiserResultRequest != null)
            {
                var publishResult = false;

                AddIsBusy();
                try
                {
                    publishResult = await VMService.DataService.CrewingDataserviceAPI.PublishOptimiserResult(_optimiserResultRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (publishResult)
                {
                    VMService.DialogService.AlertOnUI(Model.MessageType.Success, $"Selected vessel/s published successfully.");

                    // #24227 Publish Popup Message
                    if (Parameter != null && Object.Equals(Parameter.RunType.ToString(), EnumsHelper.GetKeyValue(VesselPlanningType.Plan)))
                    {
                        // Shown only when the run's RunType, as text, equals the key value of
                        // VesselPlanningType.Plan.
                        VMService.DialogService.Alert($"Please note any recruitment suggested rows in the solution, will not be displayed against TBA slots.");
                    }

                    // Sends the success flag with the PublishDiscardToken token to messenger
                    // recipients registered for a bool with that token. Refresh is async void, so
                    // this method does not wait for the reload of the same run.
                    Messenger.Default.Send(publishResult, "PublishDiscardToken");

                    Refresh(Parameter);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Model.MessageType.Information, $"Action requested is already executed. Kindly refresh.");
                }
            }
        }

        /// <summary>
        /// The discard selected result.
        /// </summary>
        private async Task DiscardSelectedResult()
        {
            if (this._optimiserResultRequest != null)
            {
                var discardResult = false;

                AddIsBusy();
                try
                {
                    // Uses the current token without releasing it first, unlike the publish path.
                    discardResult = await VMService.DataService.CrewingDataserviceAPI.DiscardOptimiserResult(_optimiserResultRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (discardResult)
                {
                    VMService.DialogService.AlertOnUI(Model.MessageType.Success, $"Selected vessel/s discarded successfully.");

                    // Sends the same broadcast and starts the same unawaited reload as after a
                    // successful publish.
                    Messenger.Default.Send(discardResult, "PublishDiscardToken");

                    Refresh(Parameter);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Model.MessageType.Information, $"Action requested is already executed. Kindly refresh.");
                }
            }
        }

        /// <summary>
        /// The set result cost factor summary async.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task SetResultCostFactorSumaryAsync(CancellationToken token)
        {
            // The previous summary is cleared first, so a run with no request id or no selected
            // cells shows an empty summary.
            if (CostFactorSummary != null && CostFactorSummary.Any())
            {
                CostFactorSummary.Clear();
            }

            // Filters by _planningCellIds as GetResultVesselDetails last set them, not by the cell
            // list Refresh just loaded.
            if (!string.IsNullOrEmpty(this._requestId) && this._planningCellIds != null && this._planningCellIds.Any())
            {
                var tempCostFactorSummary = new List<OptResultCostFactorSummary>();
                this.AddIsBusy();
                try
                {
                    tempCostFactorSummary =
                        await
                        this.VMService.DataService.CrewingDataserviceAPI.GetOptResultCostFactorSummary(this._requestId, this._planningCellIds, token);
                }
                catch (OperationCanceledException)
                {
                }

                this.RemoveIsBusy();

                if (tempCostFactorSummary != null && tempCostFactorSummary.Any())
                {
                    // Service rows are added before the total row is built. The object initializer
                    // runs before Add, so its sums cover only the service rows. For rows with 2
                    // and 3 relievers and travel costs 100 and 250, the Total row shows 5
                    // relievers and a travel cost of 350.
                    CostFactorSummary.AddRange(tempCostFactorSummary.Select(x => new OptResultCostFactorSummaryViewModel(x, NavigationContext)).ToList());

                    // Add Total row at the end
                    CostFactorSummary.Add(new OptResultCostFactorSummaryViewModel(NavigationContext)
                    {
                        CategoryShortCode = "Total",
                        CategoryDescription = "Total",
                        NoOfRelievers = CostFactorSummary.Sum(x => x.NoOfRelievers),
                        TotalTravelCost = Convert.ToDecimal(CostFactorSummary.Sum(x => x.TotalTravelCost)),
                        TotalWages = Convert.ToDecimal(CostFactorSummary.Sum(x => x.TotalWages)),
                    });
                }
            }
        }

        /// <summary>
        /// The set cost values to progress bars.
        /// </summary>
        private void SetCostValuesToProgressBars()
        {
            // Both summaries are replaced with empty objects before the fetch starts, so the
            // previous vessel's or year's budget is gone while the new one loads. The fetch itself
            // is not awaited.
            TravelCostSummary = new CrewBudgetActualAccountSummary();
            WagesCostSummary = new CrewBudgetActualAccountSummary();

            var taskProgressBar = SetTravelAndWagesCostsAsync();
        }

        /// <summary>
        /// The set travel and wages costs async.
        /// </summary>
        private async Task SetTravelAndWagesCostsAsync()
        {
            // Only a non-blank vessel id leads to a fetch. Otherwise the empty summaries stay, and
            // the totals and maxima keep their earlier values.
            if (!string.IsNullOrWhiteSpace(SelectedVesselId))
            {
                // As in Refresh, the current token is released and a new one is created for this
                // fetch.
                ReleaseCurrentCancelationToken();

                List<CrewBudgetActualAccountSummary> crewBudgetSummary = null;

                AddIsBusy();

                try
                {
                    crewBudgetSummary = await VMService.DataService.CrewingDataserviceAPI.GetCrewBudgetActualAccountSummary(
                        SelectedVesselId,
                        SelectedYear,
                        CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (ResultVesselDetailsList != null && ResultVesselDetailsList.Any() && !string.IsNullOrWhiteSpace(SelectedVesselId))
                {
                    // Proposed values are the TravelCost and WageCost of the first loaded row
                    // whose vessel id matches. They are set before the budget check, so they
                    // update even when no budget summary comes back.
                    TravelProposedValue = (double)ResultVesselDetailsList.Where(vesselDetail => Equals(vesselDetail.VesselId, SelectedVesselId)).Select(vesselDetail => vesselDetail.TravelCost).FirstOrDefault();
                    WagesProposedValue = (double)ResultVesselDetailsList.Where(vesselDetail => Equals(vesselDetail.VesselId, SelectedVesselId)).Select(vesselDetail => vesselDetail.WageCost).FirstOrDefault();
                }

                if (crewBudgetSummary != null && crewBudgetSummary.Any())
                {
                    // Picks the entries whose SummaryAccountType matches the Travel and Wages
                    // names of OPTBudgetCostTypes. A missing entry gives null, which leaves that
                    // total and maximum unchanged.
                    TravelCostSummary = crewBudgetSummary.Where(summary => Equals(summary.SummaryAccountType, OPTBudgetCostTypes.Travel.ToString())).FirstOrDefault();
                    WagesCostSummary = crewBudgetSummary.Where(summary => Equals(summary.SummaryAccountType, OPTBudgetCostTypes.Wages.ToString())).FirstOrDefault();

                    if (this.TravelCostSummary != null)
                    {
                        // The total adds the proposed cost to the actual cost, with a missing
                        // actual counting as zero, and the maximum is the larger of the total and
                        // the budget. With actual 800, proposed 300 and budget 1000, the total is
                        // 1100 and the maximum 1100; with a budget of 1500 the maximum is 1500.
                        this.TravelTotal = this.TravelCostSummary.TotalActualCost.GetValueOrDefault() + this.TravelProposedValue;

                        this.MaximumValueForTravel = Math.Max(this.TravelTotal, this.TravelCostSummary.TotalBudgetCost.GetValueOrDefault());
                    }

                    if (this.WagesCostSummary != null)
                    {
                        // Wages follow the same rule as travel: actual plus proposed, with the
                        // maximum taken against the wages budget.
                        this.WagesTotal = this.WagesCostSummary.TotalActualCost.GetValueOrDefault() + this.WagesProposedValue;

                        this.MaximumValueForWages = Math.Max(this.WagesTotal, this.WagesCostSummary.TotalBudgetCost.GetValueOrDefault());
                    }
                }
            }
        }

        /// <summary>
        /// The on selection updated.
        /// </summary>
        private void OnSelectionUpdated()
        {
            // Rebuilds the vessel list from the current SelectedItems, whatever
            // SelectedPlanningCell holds.
            GetResultVesselDetails();
        }

        #endregion private

        /// <summary>
        /// Cleans up child view models and drops references. Items in SelectedItems get their own
        /// Cleanup before the collection is emptied. SelectedVesselId is set to null through its
        /// setter, whose null guard means no budget fetch starts, and the cost summaries are nulled
        /// through their properties so change notifications fire. The base Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            #region fields

            if (this._resultPlanningCellList != null)
            {
                this._resultPlanningCellList.Cleanup();
                this._resultPlanningCellList = null;
            }

            if (this._resultVesselDetailsList != null)
            {
                this._resultVesselDetailsList.Cleanup();
                this._resultVesselDetailsList = null;
            }

            if (this._selectedPlanningCell != null)
            {
                this._selectedPlanningCell.Cleanup();
                this._selectedPlanningCell = null;
            }

            if (this._allVesselLookup != null)
            {
                this._allVesselLookup.Cleanup();
                this._allVesselLookup = null;
            }

            if (this._selectedVessel != null)
            {
                this._selectedVessel = null;
            }

            if (this._resultDetailsTabBudgetSummaryYearList != null)
            {
                this._resultDetailsTabBudgetSummaryYearList.Clear();
                this._resultDetailsTabBudgetSummaryYearList = null;
            }

            if (this._planningCellIds != null)
            {
                this._planningCellIds.Clear();
                this._planningCellIds = null;
            }

            if (this._optimiserResultRequest != null)
            {
                this._optimiserResultRequest = null;
            }

            if (this._costFactorSummary != null)
            {
                this._costFactorSummary.Cleanup();
                this._costFactorSummary = null;
            }

            if (this.SelectedItems != null)
            {
                this.SelectedItems.ToList().ForEach(x => x.Cleanup());
                this.SelectedItems.Clear();
                this.SelectedItems = null;
            }

            _navigateToSolveBerthCommand = null;
            _publishSelectCommand = null;
            _discardSelectCommand = null;
            this.SelectedVesselId = null;
            this.TravelCostSummary = null;
            this.WagesCostSummary = null;
            #endregion fields

            base.Cleanup();
        }

        #endregion methods
    }
}
