/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for RescheduleWorkOrderNavigationView.xaml
    /// </summary>
    public partial class RescheduleWorkOrderNavigationView : UserControl
    {
        public RescheduleWorkOrderNavigationView()
        {
            InitializeComponent();
        }
    }
}
