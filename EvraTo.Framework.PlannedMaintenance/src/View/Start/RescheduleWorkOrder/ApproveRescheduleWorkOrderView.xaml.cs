/*
 * Code-behind for a WPF user control; all of its layout and behaviour come from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for ApproveRescheduleWorkOrderView.xaml
    /// </summary>
    public partial class ApproveRescheduleWorkOrderView : UserControl
    {
        public ApproveRescheduleWorkOrderView()
        {
            // Builds the control's visual tree from that markup.
            InitializeComponent();
        }
    }
}
