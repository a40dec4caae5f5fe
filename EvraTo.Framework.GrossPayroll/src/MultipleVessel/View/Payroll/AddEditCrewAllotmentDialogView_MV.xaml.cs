/*
 * Backs a WPF user control built from paired XAML, with construction as its only code.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AddEditCrewAllotmentDialogView_MV.xaml
    /// </summary>
    public partial class AddEditCrewAllotmentDialogView_MV : UserControl
    {
        public AddEditCrewAllotmentDialogView_MV()
        {
            // Builds the control's elements and named fields from the XAML at construction time.
            this.InitializeComponent();
        }
    }
}
