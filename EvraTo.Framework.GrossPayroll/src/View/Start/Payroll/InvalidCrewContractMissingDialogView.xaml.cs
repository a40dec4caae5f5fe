/*
 * WPF user-control code-behind; all layout comes from the paired XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class InvalidCrewContractMissingDialogView : UserControl
    {
        public InvalidCrewContractMissingDialogView()
        {
            // Builds the element tree declared in XAML; skipping it leaves a blank control.
            InitializeComponent();
        }
    }
}
