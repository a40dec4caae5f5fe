/*
 * WPF user-control code-behind; the constructor only builds the visual tree from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class InvalidCrewContractDetailsDialogView : UserControl
    {
        public InvalidCrewContractDetailsDialogView()
        {
            // Must run before anything reads the control's named XAML elements.
            InitializeComponent();
        }
    }
}
