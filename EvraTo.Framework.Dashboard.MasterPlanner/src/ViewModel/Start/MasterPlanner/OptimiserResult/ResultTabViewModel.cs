/*
 * Shows the result of one optimiser run, fetched by its request id: a list of planning cell
 * summaries, a cost factor summary with a total row, a year list and budget figures. Refresh
 * drives the loading, cancelling any earlier load and awaiting the planning cells before the cost
 * factors. Cell selection is kept in step between the all-cells flag, the
 * ResultSummaryCollectionViewModel and the selected-cell list, which in turn gates the details-tab
 * command. A messenger registration made in the constructor lets a discard message reload the tab,
 * and Cleanup undoes that registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Culture;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    public class ResultTabViewModel : TabItemViewModel<OptimiserRunDetailViewModel>
    {
        #region Local Varaible

        private int _currentYear;
        /// <summary>
        /// Holds the run id taken from the Refresh parameter, or an empty string when the parameter
        /// is null; both fetch methods skip the service call when it is blank.
        /// </summary>
        private string _requestId;
        /// <summary>
        /// Called with the selected planning cell ids when the details-tab command runs; nothing
        /// happens while no handler is attached.
        /// </summary>
        public Action<List<string>> OnNavigateSelectionChanged;
        /// <summary>
        /// Raised after every change to the selected cell list, whether it comes from a single cell
        /// or from the all-cells flag.
        /// </summary>
        public Action OnPlanningCellSelectedChanged;

        #endregion

        #region Properties

        private AllVesselLookupControlViewModel _allVesselLookup;
        public AllVesselLookupControlViewModel AllVesselLookup
        {
            get { return _allVesselLookup; }
            set { Set(() => this.AllVesselLookup, ref _allVesselLookup, value); }
        }

        private SpecialisedObservableCollection<CrewOptimiserResultPlanningCellSummaryViewModel> _planningCellDetailSummaryList;
        public SpecialisedObservableCollection<CrewOptimiserResultPlanningCellSummaryViewModel> PlanningCellDetailSummaryList
        {
            get { return _planningCellDetailSummaryList; }
            set { Set(() => PlanningCellDetailSummaryList, ref _planningCellDetailSummaryList, value); }
        }
        private ResultSummaryCollectionViewModel _optimiserResultCollectionDetails;
        public ResultSummaryCollectionViewModel OptimiserResultCollectionDetails
        {
            get { return _optimiserResultCollectionDetails; }
            set { Set(() => OptimiserResultCollectionDetails, ref _optimiserResultCollectionDetails, value); }
        }

        private List<int> _vesselBudgetSummaryYearList;
        public List<int> VesselBudgetSummaryYearList
        {
            get { return _vesselBudgetSummaryYearList; }
            set { Set(() => VesselBudgetSummaryYearList, ref _vesselBudgetSummaryYearList, value); }
        }

        private int _selectedYear;
        public int SelectedYear
        {
            get { return _selectedYear; }
            set { Set(() => this.SelectedYear, ref _selectedYear, value); }
        }

        private List<Data.DummyVesselDetailsEntity> _vesselDetailsList;
        public List<Data.DummyVesselDetailsEntity> VesselDetailsList
        {
            get { return _vesselDetailsList; }
            set { Set(() => VesselDetailsList, ref _vesselDetailsList, value); }
        }

        private bool _isAllCellsSelected;
        public bool IsAllCellsSelected
        {
            get
            {
                return _isAllCellsSelected;
            }
            // Every assignment, even of the value already held, pushes the flag to all cells,
            // because the return value of Set is ignored. Code that only needs to report the flag
            // must write the backing field instead, as OnSelectionChanged does.
            set
            {
                Set(() => IsAllCellsSelected, ref _isAllCellsSelected, value);
                IsAllPlanningCellSelectedChanged();
            }
        }

        private List<string> _selectedPlanningCell;
        public List<string> SelectedPlanningCell
        {
            get
            {
                return _selectedPlanningCell;
            }
            set
            {
                Set(() => SelectedPlanningCell, ref _selectedPlanningCell, value);
            }
        }

        private int _relieverCount;
        public int RelieverCount
        {
            get { return _relieverCount; }
            set { Set(() => RelieverCount, ref _relieverCount, value); }
        }

        private int _recruitmentCount;
        public int RecruitmentCount
        {
            get { return _recruitmentCount; }
            set { Set(() => RecruitmentCount, ref _recruitmentCount, value); }
        }

        private SpecialisedObservableCollection<OptResultCostFactorSummaryViewModel> _costFactorSummary;
        public SpecialisedObservableCollection<OptResultCostFactorSummaryViewModel> CostFactorSummary
        {
            get { return _costFactorSummary; }
            set { Set(() => CostFactorSummary, ref _costFactorSummary, value); }
        }

        private double _budgetedValue;
        public double BudgetedValue
        {
            get { return _budgetedValue; }
            set { Set(() => BudgetedValue, ref _budgetedValue, value); }
        }

        private double _actualValue;
        public double ActualValue
        {
            get { return _actualValue; }
            set { Set(() => ActualValue, ref _actualValue, value); }
        }

        private double _proposedValue;
        public double ProposedValue
        {
            get { return _proposedValue; }
            set { Set(() => ProposedValue, ref _proposedValue, value); }
        }

        private double _maximumValue;
        public double MaximumValue
        {
            get { return _maximumValue; }
            set { Set(() => MaximumValue, ref _maximumValue, value); }
        }

        private RelayCommand _navigateToDetailsTabCommand;
        public RelayCommand NavigateToDetailsTabCommand
        {
            get
            {
                // Created on first read, so the getter never returns null. Whether it can execute
                // is only re-evaluated when RaiseCommandChanges is called after a selection
                // change.
                return _navigateToDetailsTabCommand ?? (_navigateToDetailsTabCommand = new RelayCommand(NavigateToDetailsTab, CanNavigateToDetailsTab));
            }
        }

        private RelayCommand<string> _navigateToPlanningManagerCommand;
        public RelayCommand<string> NavigateToPlanningManagerCommand
        {
            get
            {
                return _navigateToPlanningManagerCommand ?? (_navigateToPlanningManagerCommand = new RelayCommand<string>(NavigateToPlanningManagerDashboard));
            }
        }
        #endregion

        #region constructor

        public ResultTabViewModel(INavigationContext navigationContext) : base(navigationContext, "RESULT", false)
        {
            // The registration keys on the "PublishDiscardToken" token with a bool payload, and it
            // lives until Cleanup unregisters it. Without that, the messenger would keep calling
            // OnPublishDiscard on a discarded tab.
            Messenger.Default.Register<bool>(this, "PublishDiscardToken", OnPublishDiscard);
        }

        public ResultTabViewModel(): base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty, false)
        {
            // Only fills in a sample vessel for the designer and loads no data at run time.
            if (IsInDesignMode)
            {
                AllVesselLookup = new AllVesselLookupControlViewModel(NavigationContext, null, false);
                AllVesselLookup.SelectedItem = new BaseScrollItem<VesselDetails>(new VesselDetails { VesselId = "DEMO00000001", VesselName = "SAMPLE VESSEL" });
            }
        }

        #endregion

        #region Method External

        /// <summary>
        /// Async void, so callers cannot await it, and it may run again while an earlier load is
        /// still pending. Releasing and recreating the cancellation token cancels the earlier load,
        /// whose fetch then ends with a null or empty result.
        /// </summary>
        public async override void Refresh(OptimiserRunDetailViewModel parameter)
        {
            // Set before the reload so that, when an earlier result collection exists, every one
            // of its cells is deselected and the selected list and command state are reset.
            IsAllCellsSelected = false;

            if (parameter != null)
            {
                _requestId = parameter.RequestId;
                PlanningCellDetailSummaryList = new SpecialisedObservableCollection<CrewOptimiserResultPlanningCellSummaryViewModel>();
                CostFactorSummary = new SpecialisedObservableCollection<OptResultCostFactorSummaryViewModel>();
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // Awaited in sequence on the same token, so the cost factor summary is only
                // requested once the planning cells have loaded or been cancelled.
                await GetPlanningCellByRequestId(token);
                await GetResultCostFactorSumary(token);
                AllVesselLookup = new AllVesselLookupControlViewModel(NavigationContext, null, false);

                VesselDetailsList = new List<Data.DummyVesselDetailsEntity>
                {
                    new Data.DummyVesselDetailsEntity(),
                    new Data.DummyVesselDetailsEntity(),
                };

                _currentYear = DateTime.Today.Year;
                var availableYears = new List<int>();
                // Six passes, so for a current year Y the list holds Y, Y-1 down to Y-5, newest
                // first, and SelectedYear becomes Y. The field ends the loop six below Y.
                for (int i = 0; i <= 5; i++)
                {
                    availableYears.Add(_currentYear--);
                }
                VesselBudgetSummaryYearList = availableYears;
                SelectedYear = VesselBudgetSummaryYearList.FirstOrDefault();
                BudgetsummaryCalculation();
            }
            else
            {
                _requestId = string.Empty;
            }
            // Runs on both branches, after all awaited loading on the non-null path.
            base.Refresh(parameter);
        }
        #endregion

        #region Method Internal

        private void RaiseCommandChanges()
        {
            // Tells bound controls to call CanNavigateToDetailsTab again, so the button enables as
            // soon as one cell is selected and disables when none are.
            if (NavigateToDetailsTabCommand != null)
            {
                NavigateToDetailsTabCommand.RaiseCanExecuteChanged();
            }
        }
        
      
        /// <summary>
        /// Loads the planning cell summaries for the current request id and rebuilds the selection
        /// collection. A cancelled call leaves the result null, and the busy count is always
        /// released in the finally block.
        /// </summary>
        private async Task GetPlanningCellByRequestId(CancellationToken token)
        {
            if(!string.IsNullOrWhiteSpace(_requestId))
            {
                AddIsBusy();
                List<CrewOptimiserResultPlanningCellSummary> tempResultList = null;
                try
                {
                    tempResultList = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewOptimiserResultPlanningCellSummary(_requestId, token);
                }
                catch(OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Both collections are cleared after the await, so a load that returns nothing or
                // is cancelled leaves the lists empty rather than showing old rows.
                if (this.PlanningCellDetailSummaryList != null)
                {
                    this.PlanningCellDetailSummaryList.Clear();
                }

                if (this.OptimiserResultCollectionDetails != null)
                {
                    this.OptimiserResultCollectionDetails.Clear();
                }

                if (tempResultList != null && tempResultList.Any())
                {
                    PlanningCellDetailSummaryList.AddRange(tempResultList.Select(x => new CrewOptimiserResultPlanningCellSummaryViewModel(x, NavigationContext, false)).ToList());
                    // A new selection collection is only built when results exist. With an empty
                    // result the old, cleared instance stays in place, still wired to
                    // OnSelectionChanged.
                    this.OptimiserResultCollectionDetails = new ResultSummaryCollectionViewModel(tempResultList, _requestId) { OnSelectionChanged = OnSelectionChanged };
                }
            }
        }

        /// <summary>
        /// Runs when a single cell is toggled inside the result collection. It recomputes the
        /// all-cells flag from the cells themselves.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (_optimiserResultCollectionDetails != null)
            {
                // Writes the backing field and raises the notification by hand. Going through the
                // IsAllCellsSelected setter would push the flag back onto every cell and overwrite
                // a partial selection.
                _isAllCellsSelected = _optimiserResultCollectionDetails.CheckIsAllPlanningCellSelected();
                RaisePropertyChanged(() => IsAllCellsSelected);

                _selectedPlanningCell = _optimiserResultCollectionDetails.GetSelectedPlanningCell();
                RaisePropertyChanged(() => SelectedPlanningCell);
                PlanningcellSelectedChange();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Pushes the all-cells flag onto every cell, then reads the resulting selection back. The
        /// same notify, callback and command steps follow as in OnSelectionChanged.
        /// </summary>
        private void IsAllPlanningCellSelectedChanged()
        {
            if (OptimiserResultCollectionDetails != null)
            {
                OptimiserResultCollectionDetails.ChangePlanningCellSelection(_isAllCellsSelected);

                _selectedPlanningCell = _optimiserResultCollectionDetails.GetSelectedPlanningCell();
                RaisePropertyChanged(() => SelectedPlanningCell);

                PlanningcellSelectedChange();
                RaiseCommandChanges();
            }
        }

        private bool CanNavigateToDetailsTab()
        {
            // False for both a null list and an empty list, so the details tab opens only with at
            // least one chosen cell.
            return ((SelectedPlanningCell != null) && (SelectedPlanningCell.Any()));
        }

        private void NavigateToDetailsTab()
        {
            if(OnNavigateSelectionChanged !=null)
            {
                OnNavigateSelectionChanged(SelectedPlanningCell);
            }
        }

        private void PlanningcellSelectedChange()
        {
            if (OnPlanningCellSelectedChanged != null)
            {
                OnPlanningCellSelectedChanged();
            }
        }

        private void BudgetsummaryCalculation()
        {
            // Values fixed here. MaximumValue is the larger of budgeted and actual plus proposed:
            // 0.96 + 1.01 = 1.97, which exceeds 1.8, so it becomes 1.97.
            BudgetedValue = 1.8;
            ActualValue = 0.96;
            ProposedValue = 1.01;
            MaximumValue = ((ActualValue + ProposedValue) > BudgetedValue) ? (ActualValue + ProposedValue) : BudgetedValue;
        }

        /// <summary>
        /// Clears the old rows and then loads the cost factor rows for the current request id. When
        /// any rows arrive, it appends a synthetic "Total" row.
        /// </summary>
        private async Task GetResultCostFactorSumary(CancellationToken token)
        {
            if (CostFactorSummary != null && CostFactorSummary.Any())
            {
                this.CostFactorSummary.Clear();
            }

            if (!string.IsNullOrEmpty(_requestId))
            {
                // Starts as an empty list, so a cancelled call leaves it empty and no rows or
                // total row are added.
                List<OptResultCostFactorSummary> tempCostFactorSummary = new List<OptResultCostFactorSummary>();
                AddIsBusy();
                try
                {
                    tempCostFactorSummary = await this.VMService.DataService.CrewingDataserviceAPI.GetOptResultCostFactorSummary(_requestId, null, token);
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();

                if (tempCostFactorSummary != null && tempCostFactorSummary.Any())
                {
                    CostFactorSummary.AddRange(tempCostFactorSummary.Select(x => new OptResultCostFactorSummaryViewModel(x,NavigationContext, false)).ToList());

                    // The initializer sums are evaluated before Add runs, so the total covers only
                    // the service rows and never itself. For example, rows with 3 and 4 relievers
                    // give a total of 7.
                    this.CostFactorSummary.Add(new OptResultCostFactorSummaryViewModel(this.NavigationContext, false)
                    {
                        CategoryShortCode = "Total",
                        CategoryDescription = "Total",
                        NoOfRelievers = CostFactorSummary.Select(x => x.NoOfRelievers).Sum(),
                        TotalTravelCost = Convert.ToDecimal(CostFactorSummary.Select(x => x.TotalTravelCost).Sum()),
                        TotalWages = Convert.ToDecimal(CostFactorSummary.Select(x => x.TotalWages).Sum())
                    });
                }
            }
        }

        /// <summary>
        /// Reloads with the tab's current Parameter only when the message carries true. A false
        /// message is ignored.
        /// </summary>
        private void OnPublishDiscard(bool isRefresh)
        {
            if (isRefresh)
            {
                Refresh(Parameter);
            }
        }
        /// <summary>
        /// Navigate to the planning manager dashboard
        /// </summary>
        private void NavigateToPlanningManagerDashboard(string planningCellId)
        {
            // A blank or whitespace id is ignored, so nothing is opened for a cell without an id.
            if (!string.IsNullOrWhiteSpace(planningCellId))
            {
                VMService.ModuleNavigationService.PlanningManagerDashboard.NavigatesToPlanningManagerView(NavigationContext, planningCellId);
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Unregisters from the messenger first, so no discard message can start a Refresh while
        /// the fields below are being cleared and nulled.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "PublishDiscardToken", OnPublishDiscard);
            if (_allVesselLookup != null)
            {
                _allVesselLookup.Cleanup();
                _allVesselLookup = null;
            }
            if (_planningCellDetailSummaryList != null)
            {
                _planningCellDetailSummaryList.Clear();
                _planningCellDetailSummaryList = null;
            }
            if (_optimiserResultCollectionDetails != null)
            {
                // The child collections clean up their items before themselves, and the cost
                // factor list is also emptied before its reference is dropped.
                _optimiserResultCollectionDetails.CleanupItems();
                _optimiserResultCollectionDetails.Cleanup();
                _optimiserResultCollectionDetails = null;
            }
            if (_vesselBudgetSummaryYearList != null)
            {
                _vesselBudgetSummaryYearList.Clear();
                _vesselBudgetSummaryYearList = null;
            }
            if (_vesselDetailsList != null)
            {
                _vesselDetailsList.Clear();
                _vesselDetailsList = null;
            }
            if (_selectedPlanningCell != null)
            {
                _selectedPlanningCell.Clear();
                _selectedPlanningCell = null;
            }
            if (_costFactorSummary != null)
            {
                _costFactorSummary.CleanupItems();
                _costFactorSummary.Cleanup();
                _costFactorSummary.Clear();
                _costFactorSummary = null;
            }

            // Dropping the commands and callback delegates releases whatever handlers and targets
            // they hold. Base cleanup runs last, after this class's own state is gone.
            _navigateToDetailsTabCommand = null;
            OnNavigateSelectionChanged = null;
            OnPlanningCellSelectedChanged = null;
            _navigateToPlanningManagerCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
