/*
 * Code-behind for a WPF user control whose content is defined entirely in its paired XAML.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll {
    using System.Windows.Controls;
    
    
    /// <summary>
    /// ContractualEarningsAndContributionsDialogView
    /// </summary>
    public partial class ContractualEarningsAndContributionsDialogView : UserControl {
        
        public ContractualEarningsAndContributionsDialogView() {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
