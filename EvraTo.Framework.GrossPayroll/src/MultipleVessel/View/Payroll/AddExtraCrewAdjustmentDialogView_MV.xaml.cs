/*
 * Code-behind for a WPF user control that adds no logic of its own beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AddExtraCrewAdjustmentDialogView_MV.xaml
    /// </summary>
    public partial class AddExtraCrewAdjustmentDialogView_MV : UserControl
    {
        public AddExtraCrewAdjustmentDialogView_MV()
        {
            // Builds the element tree from XAML; nothing else runs in construction.
            InitializeComponent();
        }
    }
}
