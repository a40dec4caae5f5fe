/*
 * WPF user control with no code-behind logic; its content comes wholly from the XAML loaded in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for RescheduleHoursRequestTabView.xaml
    /// </summary>
    public partial class RescheduleHoursRequestTabView : UserControl
    {
        public RescheduleHoursRequestTabView()
        {
            // Without this call the control would show nothing, since the class adds no content of
            // its own.
            InitializeComponent();
        }
    }
}
