/*
 * Code-behind for a WPF user control whose layout and bindings come from its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for ReopenRescheduleNavigationView.xaml
    /// </summary>
    public partial class ReopenRescheduleNavigationView : UserControl
    {
        public ReopenRescheduleNavigationView()
        {
            // Must run first in the constructor so the markup's elements exist.
            InitializeComponent();
        }
    }
}
