/*
 * WPF user control whose layout comes entirely from its paired XAML markup, with no added logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for CrewSummaryDialogView.xaml
    /// </summary>
    public partial class CrewSummaryDialogView : UserControl
    {
        public CrewSummaryDialogView()
        {
            // Loads the XAML-declared elements; named fields stay null until this call runs.
            InitializeComponent();
        }
    }
    
}
