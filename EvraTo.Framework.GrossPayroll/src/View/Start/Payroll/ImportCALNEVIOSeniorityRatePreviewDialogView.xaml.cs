/*
 * WPF code-behind that only loads the control's XAML-declared layout.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    using System.Windows.Controls;

    public partial class ImportCALNEVIOSeniorityRatePreviewDialogView : UserControl
    {
        public ImportCALNEVIOSeniorityRatePreviewDialogView()
        {
            // Without this call the control would render empty.
            this.InitializeComponent();
        }
    }
}
