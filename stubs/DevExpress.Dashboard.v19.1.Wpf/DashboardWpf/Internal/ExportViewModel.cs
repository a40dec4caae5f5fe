// Stand-in for the DevExpress WPF dashboard's export view model: what is exported and in which format. The options dialog is not part of the stand-in.
using DevExpress.DashboardCommon;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public class ExportViewModel : BindableBase
    {
        public ExportViewModel(IDashboardInteractivityItemProvider dashboardViewModel)
        {
            DashboardViewModel = dashboardViewModel;
        }

        public IDashboardInteractivityItemProvider DashboardViewModel { get; private set; }

        public BaseViewModelXpf ElementModel { get; set; }

        public DashboardExportFormat ExportFormat { get; set; }

        /// <summary>
        /// Shows the export options of the element. There is no options window in the stand-in.
        /// </summary>
        public void ShowOptions()
        {
        }
    }
}
