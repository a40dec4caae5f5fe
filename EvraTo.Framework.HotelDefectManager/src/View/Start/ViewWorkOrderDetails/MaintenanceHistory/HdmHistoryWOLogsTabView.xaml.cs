/*
 * Code-behind for a WPF user control. Construction only loads its XAML, and the constructor
 * assigns no view model.
 */
using System.Windows.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory;
namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Interaction logic for HdmHistoryWOLogsTabView.xaml
    /// </summary>
    public partial class HdmHistoryWOLogsTabView : UserControl
    {
        public HdmHistoryWOLogsTabView()
        {
            // Loads the markup before the control is used.
            InitializeComponent();
        }
    }
}
