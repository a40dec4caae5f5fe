/*
 * WPF user control whose content is defined in XAML; the code-behind only loads that markup.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll {
    
    
    /// <summary>
    /// CrewSummaryStartView
    /// </summary>
    public partial class CrewSummaryStartView : System.Windows.Controls.UserControl {
        
        public CrewSummaryStartView() {
            // Builds the XAML element tree, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
