/*
 * WPF user-control code-behind; its constructor only loads the XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class InvalidCrewServicesDialogView : UserControl
    {
        public InvalidCrewServicesDialogView()
        {
            // Skipping this call would leave the control empty and its named fields null.
            InitializeComponent();
        }
    }
}
