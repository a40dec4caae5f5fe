// Stand-in for the DevExpress WPF dashboard's parameters view model: edited values of the dashboard's parameters.
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public class ParametersViewModel : BindableBase
    {
        private readonly IDashboardInteractivityItemProvider _dashboardViewModel;
        private List<ParameterViewModel> _itemViewModels;

        public ParametersViewModel(IDashboardInteractivityItemProvider dashboardViewModel)
        {
            _dashboardViewModel = dashboardViewModel;
        }

        /// <summary>
        /// One editor per parameter of the current dashboard; empty without a dashboard.
        /// </summary>
        public IEnumerable<ParameterViewModel> ItemViewModels
        {
            get
            {
                if (_itemViewModels == null)
                    Reset();
                return _itemViewModels;
            }
        }

        /// <summary>
        /// Sets every editor back to its parameter's value.
        /// </summary>
        public void Reset()
        {
            DashboardCommon.Dashboard dashboard = GetDashboard();
            _itemViewModels = dashboard == null ? new List<ParameterViewModel>() : dashboard.Parameters.Select(p => new ParameterViewModel(p)).ToList();
            RaisePropertyChanged(nameof(ItemViewModels));
        }

        /// <summary>
        /// True when there is a dashboard to write the values to.
        /// </summary>
        public bool CanApply()
        {
            return GetDashboard() != null;
        }

        /// <summary>
        /// Writes the edited values into the dashboard's parameters.
        /// </summary>
        public void Apply()
        {
            foreach (ParameterViewModel item in ItemViewModels)
                item.Parameter.Value = item.Value;
        }

        private DashboardCommon.Dashboard GetDashboard()
        {
            return _dashboardViewModel == null || _dashboardViewModel.DashboardControl == null ? null : _dashboardViewModel.DashboardControl.Dashboard;
        }
    }
}
