/*
 * WPF user control code-behind whose only work is loading its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for NonApprovedCrewDetailsDialogView_MV.xaml
    /// </summary>
    public partial class NonApprovedCrewDetailsDialogView_MV : UserControl
    {
        public NonApprovedCrewDetailsDialogView_MV()
        {
            // Builds the XAML element tree; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
