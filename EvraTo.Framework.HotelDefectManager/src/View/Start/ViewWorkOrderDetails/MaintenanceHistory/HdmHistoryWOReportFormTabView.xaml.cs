/*
 * Code-behind for a WPF user control for a report-form tab in the history view. This part of the
 * class has no fields or handlers, so its content is defined by the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Interaction logic for HdmHistoryWOReportFormTabView.xaml
    /// </summary>
    public partial class HdmHistoryWOReportFormTabView : UserControl
    {
        public HdmHistoryWOReportFormTabView()
        {
            // Creates and connects the elements declared in the markup.
            InitializeComponent();
        }
    }
}
