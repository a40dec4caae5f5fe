using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for CrewPayrollAllotmentSummaryView_MV.xaml.
    /// </summary>
    public partial class CrewPayrollAllotmentSummaryView_MV : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewPayrollAllotmentSummaryView_MV"/> class.
        /// </summary>
        public CrewPayrollAllotmentSummaryView_MV()
        {
            // Loads the XAML and sets the named fields. The allotment grid is the one named
            // GridViewEarnings, and it is null until this runs.
            InitializeComponent();
        }
    }
}
