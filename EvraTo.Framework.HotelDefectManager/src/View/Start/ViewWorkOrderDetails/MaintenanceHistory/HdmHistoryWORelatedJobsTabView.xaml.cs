/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory;
namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Interaction logic for HdmHistoryWORelatedJobsTabView.xaml
    /// </summary>
    public partial class HdmHistoryWORelatedJobsTabView : UserControl
    {
        public HdmHistoryWORelatedJobsTabView()
        {
            // Because no DataContext is set here, any binding source must come from the markup or
            // from the parent element.
            InitializeComponent();
        }
    }
}
