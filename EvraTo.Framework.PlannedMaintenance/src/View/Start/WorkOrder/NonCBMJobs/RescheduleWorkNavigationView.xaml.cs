/*
 * Code-behind for a WPF UserControl whose only code is a constructor that loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.NonCBMJobs
{
    /// <summary>
    /// Interaction logic for RescheduleWorkNavigationView.xaml
    /// </summary>
    public partial class RescheduleWorkNavigationView : UserControl
    {
        public RescheduleWorkNavigationView()
        {
            // Must run before any element named in the XAML is used from code.
            InitializeComponent();
        }
    }
}
