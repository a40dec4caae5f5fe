/*
 * Holds the WPF code-behind for a navigation user control, whose only work is loading the layout
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Code-behind for VesselEarnDeductSummaryNavigationView
    /// </summary>
    public partial class VesselEarnDeductSummaryNavigationView : UserControl
    {
        public VesselEarnDeductSummaryNavigationView()
        {
            // Builds the control from its XAML markup; named elements defined there exist only
            // after this call.
            InitializeComponent();
        }
    }
}
