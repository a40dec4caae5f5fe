/*
 * Code-behind for a WPF user control whose whole layout and behaviour come from its paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for EditPayrollStaticInputNavigationView_MV.xaml
    /// </summary>
    public partial class EditPayrollStaticInputNavigationView_MV : UserControl
    {
        public EditPayrollStaticInputNavigationView_MV()
        {
            // Loads the paired markup and builds the control's elements, so it must run before
            // anything touches them.
            InitializeComponent();
        }
    }
}
