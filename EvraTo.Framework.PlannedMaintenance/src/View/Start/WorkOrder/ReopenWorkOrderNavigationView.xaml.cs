/*
 * Code-behind for a WPF user control with no logic of its own; its constructor builds the elements
 * declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for ReopenWorkOrderNavigationView.xaml
    /// </summary>
    public partial class ReopenWorkOrderNavigationView : UserControl
    {
        public ReopenWorkOrderNavigationView()
        {
            InitializeComponent();
        }
    }
}
