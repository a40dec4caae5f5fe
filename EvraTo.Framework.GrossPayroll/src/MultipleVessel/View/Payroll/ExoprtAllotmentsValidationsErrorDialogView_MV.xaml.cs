/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ExoprtAllotmentsValidationsErrorDialogView_MV.xaml
    /// </summary>
    public partial class ExoprtAllotmentsValidationsErrorDialogView_MV : UserControl
    {
        public ExoprtAllotmentsValidationsErrorDialogView_MV()
        {
            // Builds the elements declared in the markup; without this call the control would show
            // nothing.
            InitializeComponent();
        }
    }
}
