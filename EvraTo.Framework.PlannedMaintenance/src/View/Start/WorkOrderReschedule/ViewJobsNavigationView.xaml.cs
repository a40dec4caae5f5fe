/*
 * WPF user control with no code of its own beyond loading its XAML markup when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    /// <summary>
    /// Interaction logic for ViewJobsNavigationView.xaml
    /// </summary>
    public partial class ViewJobsNavigationView : System.Windows.Controls.UserControl
    {
        public ViewJobsNavigationView()
        {
            // Builds the XAML content and connects its named elements to this instance.
            InitializeComponent();
        }
    }
}
