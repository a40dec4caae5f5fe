using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for CrewSummaryDialogView_MV.xaml.
    /// </summary>
    public partial class CrewSummaryDialogView_MV : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewSummaryDialogView_MV"/> class.
        /// </summary>
        public CrewSummaryDialogView_MV()
        {
            // Loads the XAML. The six grids and their total Run elements exist as fields only
            // after this call returns.
            InitializeComponent();
        }
    }
}
