/*
 * Code-behind for a WPF dialog control; all content and bindings come from its XAML, loaded when
 * the constructor runs.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for OpenPayrollPeriodDialogView.xaml
    /// </summary>
    public partial class OpenPayrollPeriodDialogView : UserControl
    {
        public OpenPayrollPeriodDialogView()
        {
            InitializeComponent();
        }
    }
}
