/*
 * Backs a WPF user control whose content and bindings are declared entirely in its paired XAML
 * file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AddEditCrewAccumulatorDetailsDialogView_MV.xaml
    /// </summary>
    public partial class AddEditCrewAccumulatorDetailsDialogView_MV : UserControl
    {
        public AddEditCrewAccumulatorDetailsDialogView_MV()
        {
            // Builds the visual tree from the XAML; without this call the control renders empty.
            this.InitializeComponent();
        }
    }
}
