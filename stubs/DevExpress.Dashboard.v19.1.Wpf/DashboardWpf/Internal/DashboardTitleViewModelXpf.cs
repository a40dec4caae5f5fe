// Stand-in for the DevExpress WPF dashboard's title view model: the title text and the master filter values shown beside it.
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public class DashboardTitleViewModelXpf : BindableBase
    {
        private object _masterFilterValues;

        public DashboardTitleViewModelXpf(IBaseDashboardViewModel dashboardViewModel, DashboardTitleViewModel titleViewModel)
        {
            DashboardViewModel = dashboardViewModel;
            Title = titleViewModel == null ? null : titleViewModel.Text;
        }

        public IBaseDashboardViewModel DashboardViewModel { get; private set; }

        public string Title { get; private set; }

        /// <summary>
        /// A single value, a list of TitleMasterFilterValue, or null.
        /// </summary>
        public object MasterFilterValues
        {
            get { return _masterFilterValues; }
            set
            {
                _masterFilterValues = value;
                RaisePropertyChanged(nameof(MasterFilterValues));
            }
        }
    }
}
