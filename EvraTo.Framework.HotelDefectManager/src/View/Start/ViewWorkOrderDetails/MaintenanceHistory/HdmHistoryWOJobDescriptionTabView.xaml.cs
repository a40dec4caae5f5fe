/*
 * Code-behind for a WPF user control whose layout, bindings and behavior are declared in its XAML.
 * This part of the class adds no state or logic.
 */
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Interaction logic for HdmHistoryWOJobDescriptionTabView.xaml
    /// </summary>
    public partial class HdmHistoryWOJobDescriptionTabView : UserControl
    {
        public HdmHistoryWOJobDescriptionTabView()
        {
            // Builds the element tree from the markup. No DataContext is set here.
            InitializeComponent();
        }
    }
}
