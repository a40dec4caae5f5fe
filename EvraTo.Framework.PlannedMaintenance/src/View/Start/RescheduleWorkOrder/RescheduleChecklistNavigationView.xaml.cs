/*
 * Code-behind for a WPF user control; all it does itself is load its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for RescheduleChecklistNavigationView.xaml
    /// </summary>
    public partial class RescheduleChecklistNavigationView : UserControl
    {
        public RescheduleChecklistNavigationView()
        {
            // Creates the elements declared in markup; without it the control renders blank.
            InitializeComponent();
        }
    }
}
