/*
 * Code-behind for a WPF user control whose only work is building its XAML-declared layout on
 * construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for CrewSummaryStartView_MV.xaml
    /// </summary>
    public partial class CrewSummaryStartView_MV : UserControl
    {
        public CrewSummaryStartView_MV()
        {
            // Without this call, the elements declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
