/*
 * WPF user control code-behind whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollListDetailsView_NS.xaml
    /// </summary>
    public partial class PayrollListDetailsView_NS : UserControl
    {
        public PayrollListDetailsView_NS()
        {
            // Builds the XAML-declared elements; named controls are null until this runs.
            InitializeComponent();
        }
    }
}
