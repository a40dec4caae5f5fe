/*
 * A WPF user control with empty code-behind, so changes to its appearance belong in the XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ContractualEarningsAndContributionsDialogView_MV.xaml
    /// </summary>
    public partial class ContractualEarningsAndContributionsDialogView_MV : UserControl
    {
        public ContractualEarningsAndContributionsDialogView_MV()
        {
            // Loads that markup into this instance.
            InitializeComponent();
        }
    }
}
