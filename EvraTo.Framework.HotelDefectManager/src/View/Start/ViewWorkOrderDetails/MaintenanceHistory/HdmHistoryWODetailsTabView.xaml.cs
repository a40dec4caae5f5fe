/*
 * Code-behind for a WPF user control that shows one tab of a work order's maintenance history. The
 * constructor only loads the control's XAML markup, so the layout and bindings are declared in
 * that markup.
 */
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.NonCBMJobs;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    /// <summary>
    /// Interaction logic for HdmHistoryWODetailsTabView.xaml
    /// </summary>
    public partial class HdmHistoryWODetailsTabView : UserControl
    {
        public HdmHistoryWODetailsTabView()
        {
            // This must run before anything uses the named elements, which stay null until the
            // markup is loaded.
            InitializeComponent();
        }
    }
}
