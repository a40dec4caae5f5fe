/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for CrewPayrollAllotmentSummaryView.xaml
    /// </summary>
    public partial class CrewPayrollAllotmentSummaryView : UserControl
    {
        public CrewPayrollAllotmentSummaryView()
        {
            // Loads the markup, so code placed before this call cannot use named elements.
            InitializeComponent();
        }
    }
}
