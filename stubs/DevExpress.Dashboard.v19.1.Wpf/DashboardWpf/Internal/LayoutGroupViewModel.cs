// Stand-in for the DevExpress WPF dashboard's view model of an unnamed layout group.
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public class LayoutGroupViewModel : BindableBase, ILayoutItemViewModel
    {
        public LayoutGroupViewModel(IBaseDashboardViewModel dashboardViewModel)
        {
            DashboardViewModel = dashboardViewModel;
        }

        public IBaseDashboardViewModel DashboardViewModel { get; private set; }
    }
}
