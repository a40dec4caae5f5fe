/*
 * Backs a WPF user control defined in paired XAML and contributes no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AddAdjustmentNavigateDialogView_MV.xaml
    /// </summary>
    public partial class AddAdjustmentNavigateDialogView_MV : UserControl
    {
        public AddAdjustmentNavigateDialogView_MV()
        {
            // InitializeComponent must run first in the constructor so the markup's elements exist
            // before any use.
            this.InitializeComponent();
        }
    }
}
