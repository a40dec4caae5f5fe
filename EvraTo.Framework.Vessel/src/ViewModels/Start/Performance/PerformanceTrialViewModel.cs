/*
 * Hosts the "TRIALS" sub-tab. For each vessel refresh it builds a new PerformanceListViewModel and
 * carries the selected trial id over from the old list. When the list handles a
 * "RefreshTrialIdToken" message, it calls OnSelectedTrailUpdated, which copies the list's
 * SelectedTrialId into _selectedTrailId. The next Refresh cleans up the old list, creates a new
 * one seeded with that id, loads it and clears the stored id.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class PerformanceTrialViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        /// <summary>
        /// Kept across list rebuilds and used up by the next Refresh.
        /// </summary>
        private string _selectedTrailId;

        #region Public Properties

        private PerformanceListViewModel _performanceList;
        public PerformanceListViewModel PerformanceList
        {
            get { return _performanceList; }
            set { Set(() => PerformanceList, ref _performanceList, value); }
        }
        #endregion

        public PerformanceTrialViewModel(INavigationContext navigationContext)
            : base(navigationContext, "TRIALS")
        {
        }

        #region Private Methods


        private void OnSelectedTrailUpdated()
        {
            if (PerformanceList != null)
            {
                _selectedTrailId = PerformanceList.SelectedTrialId;
            }
        }

        protected void Reset()
        {
            CleanupViewModel();
        }

        #endregion
        #region Overridable Methods 

        public override void Refresh(VesselPreviewViewModel parameter)
        {
            AddIsBusy();

            // A null parameter leaves the current list as it is and only toggles the busy state.
            if (parameter != null)
            {
                //Clean it up
                Reset();
                                
                //Start it
                PerformanceList = new PerformanceListViewModel(NavigationContext);
                PerformanceList.Parameter = parameter;
                PerformanceList.SelectedTrialId = _selectedTrailId;

                //Event Handler
                PerformanceList.SelectedTrialUpdated += OnSelectedTrailUpdated;
                PerformanceList.Refresh();
                // Cleared after being handed to the new list, so a later refresh with no new
                // message selects the first row.
                _selectedTrailId = null;

            }

            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            CleanupViewModel();

            base.Cleanup();
        }
        #endregion

        #region Private Methods

        private void CleanupViewModel()
        {

            if (PerformanceList != null)
            {
                // Rows are cleaned up before the list itself, whose Cleanup also unregisters its
                // message handler.
                PerformanceList.CleanupItems();
                PerformanceList.Cleanup();
                PerformanceList = null;
            }

        }

        #endregion
    }
}
