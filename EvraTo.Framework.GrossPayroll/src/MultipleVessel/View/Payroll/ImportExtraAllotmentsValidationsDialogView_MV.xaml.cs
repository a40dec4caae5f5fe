/*
 * WPF user control with no code-behind logic; everything it displays is declared in its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ImportExtraAllotmentsValidationsDialogView_MV.xaml
    /// </summary>
    public partial class ImportExtraAllotmentsValidationsDialogView_MV : UserControl
    {
        public ImportExtraAllotmentsValidationsDialogView_MV()
        {
            // Builds the control's elements from its XAML; without this call the control renders
            // empty.
            InitializeComponent();
        }
    }
}
