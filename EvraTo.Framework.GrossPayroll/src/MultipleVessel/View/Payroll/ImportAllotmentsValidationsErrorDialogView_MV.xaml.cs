/*
 * Code-behind for a WPF user control defined wholly by its XAML markup.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ImportAllotmentsValidationsErrorDialogView_MV.xaml
    /// </summary>
    public partial class ImportAllotmentsValidationsErrorDialogView_MV : UserControl
    {
        /// <summary>
        /// Takes no arguments, so XAML and other code can create the control directly.
        /// </summary>
        public ImportAllotmentsValidationsErrorDialogView_MV()
        {
            // Builds the declared controls; named elements can be used only after this call.
            this.InitializeComponent();
        }
    }
}
