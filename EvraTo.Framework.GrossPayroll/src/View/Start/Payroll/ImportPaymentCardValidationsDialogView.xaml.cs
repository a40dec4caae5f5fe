/*
 * WPF user-control code-behind whose only work is loading its XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class ImportPaymentCardValidationsDialogView : UserControl
    {
        public ImportPaymentCardValidationsDialogView()
        {
            // Without this call the control stays empty and named elements remain null.
            InitializeComponent();
        }
    }
}
