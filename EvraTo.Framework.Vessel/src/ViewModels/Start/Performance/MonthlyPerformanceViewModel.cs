/*
 * A tab that hosts a MonthlyPerformanceListViewModel for one vessel. Each Refresh with a non-null
 * vessel tears down the previous list by clearing its items and calling its Cleanup. It then
 * builds a new list with that vessel as Parameter and starts the new list's load. A null vessel
 * leaves the current list in place. Cleanup uses the same teardown before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MonthlyPerformanceViewModel : TabItemViewModel<VesselPreviewViewModel>
    {

        private MonthlyPerformanceListViewModel _monthlyPerformanceList;

        public MonthlyPerformanceListViewModel MonthlyPerformanceList
        {
            get => _monthlyPerformanceList;
            set => Set(() => MonthlyPerformanceList, ref _monthlyPerformanceList, value);
        }

        public MonthlyPerformanceViewModel(INavigationContext navigationContext)
            : base(navigationContext, "MONTHLY PERFORMANCE")
        {
        }

        protected void Reset()
        {
            CleanupViewModel();
        }


        public override void Refresh(VesselPreviewViewModel parameter)
        {
            AddIsBusy();

            if (parameter != null)
            {
                // The old list is cleaned up first, so its "RefreshMonthlyPerformanceToken"
                // registration is removed before the new list registers on the same token.
                // Otherwise both lists would answer the same message.
                Reset();

                MonthlyPerformanceList = new MonthlyPerformanceListViewModel(NavigationContext);
                // Parameter is assigned before Refresh, because the list's load reads the vessel
                // from it.
                MonthlyPerformanceList.Parameter = parameter;
                MonthlyPerformanceList.Refresh();
            }

            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            CleanupViewModel();
            base.Cleanup();
        }

        private void CleanupViewModel()
        {
            if (MonthlyPerformanceList != null)
            {
                // Items are cleaned up before the list's own Cleanup. Setting the property to null
                // afterwards makes repeated calls do nothing.
                MonthlyPerformanceList.CleanupItems();
                MonthlyPerformanceList.Cleanup();
                MonthlyPerformanceList = null;
            }
        }
    }
}
