/*
 * Builds a WPF user control whose content and layout come entirely from markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary> Code-behind for PayrollStartView.xaml </summary>
    public partial class PayrollStartView : UserControl
    {
        public PayrollStartView()
        {
            InitializeComponent();
        }
    }
}
