using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    /// <summary>
    /// The master planner details shown by the dashboard's start view: the planning cells and the
    /// unplanned berth details with their counts by urgency level.
    /// </summary>
    public class MasterPlannerViewModel : BaseViewModel
    {
        #region Private Members
        private MasterPlannerCollectionViewModel _planningCells;
        private MPDPlanningCellSearchRequest _request;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _runOptimiserCommand;
        private RelayCommand _previousRunsCommand;
        #endregion

        #region Properties
        public MasterPlannerCollectionViewModel PlanningCells
        {
            get
            {
                return _planningCells;
            }

            set
            {
                Set(() => PlanningCells, ref _planningCells, value);
            }
        }

        /// <summary>
        /// Searches again with the current request (ButtonSearch).
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(() => RefreshAsync(_request)));

        /// <summary>
        /// Loads again with a request with no filters (ButtonClear).
        /// </summary>
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(() => RefreshAsync(null)));

        /// <summary>
        /// Opens the run optimiser for the selected planning cells (PathButtonRunOptimiser).
        /// </summary>
        public RelayCommand RunOptimiserCommand => _runOptimiserCommand ?? (_runOptimiserCommand = new RelayCommand(() =>
            VMService.DialogService.ShowInContext("MasterPlannerDashboard", "MasterPlannerRunOptimiserView", new MPDRunOptimiserEntityViewModel { PlanningCellIdList = PlanningCells?.GetSelectedPlanningCellIds() }, NavigationContext)));

        /// <summary>
        /// Opens the optimiser's previous runs (PathButtonPreviousRuns).
        /// </summary>
        public RelayCommand PreviousRunsCommand => _previousRunsCommand ?? (_previousRunsCommand = new RelayCommand(() => VMService.ModuleNavigationService.MasterPlanner.NavigatesToOptimiserResultView(NavigationContext)));
        #endregion

        #region Constructors

        public MasterPlannerViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Replaces the planning cells with a fresh collection and loads the cells and the unplanned
        /// berth details for the given search request (a request with no filters when none is given).
        /// </summary>
        public async Task RefreshAsync(object parameter)
        {
            if (_planningCells != null)
            {
                _planningCells.Cleanup();
            }

            var request = _request = parameter as MPDPlanningCellSearchRequest ?? new MPDPlanningCellSearchRequest();
            var planningCells = PlanningCells = new MasterPlannerCollectionViewModel(NavigationContext);
            planningCells.UpdateRowDetails(request);
            try
            {
                planningCells.InitCollection(await VMService.DataService.CrewingDataserviceAPI.GetMPDPlanningCellDetails(request, GetCurrentCancellationToken()));
            }
            catch (OperationCanceledException)
            {
            }
        }

        #endregion Methods

        #region Overrides
        public override void Cleanup()
        {
            if (_planningCells != null)
            {
                _planningCells.Cleanup();
                _planningCells = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
