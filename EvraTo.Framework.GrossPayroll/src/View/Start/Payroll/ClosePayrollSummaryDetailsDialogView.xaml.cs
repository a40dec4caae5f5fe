/*
 * WPF user control with a public parameterless constructor, so XAML or templates can create it
 * directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ClosePayrollSummaryDetailsDialogView.xaml
    /// </summary>
    public partial class ClosePayrollSummaryDetailsDialogView : UserControl
    {
        public ClosePayrollSummaryDetailsDialogView()
        {
            // Applies the paired XAML layout to this instance.
            InitializeComponent();
        }
    }
}
