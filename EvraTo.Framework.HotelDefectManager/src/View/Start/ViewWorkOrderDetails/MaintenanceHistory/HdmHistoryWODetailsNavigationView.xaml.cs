/*
 * Code-behind whose base type comes from the root element of its XAML, as this partial declares
 * none.
 */
using System.Windows;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Interaction logic for HdmHistoryWODetailsNavigationView.xaml
    /// </summary>
    public partial class HdmHistoryWODetailsNavigationView
    {
        public HdmHistoryWODetailsNavigationView()
        {
            // Loads the XAML content.
            InitializeComponent();
        }
    }
}
