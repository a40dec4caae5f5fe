/*
 * Code-behind for a WPF user control with no logic of its own; its constructor only loads the XAML
 * markup through InitializeComponent.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for VesselEarnDeductSummaryNavigationView_MV.xaml
    /// </summary>
    public partial class VesselEarnDeductSummaryNavigationView_MV : UserControl
    {
        public VesselEarnDeductSummaryNavigationView_MV()
        {
            InitializeComponent();
        }
    }
}
