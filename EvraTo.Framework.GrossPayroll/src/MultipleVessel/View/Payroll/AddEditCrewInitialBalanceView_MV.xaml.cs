/*
 * Code-behind for a WPF user control whose layout and behavior come entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AddEditCrewInitialBalanceView_MV.xaml
    /// </summary>
    public partial class AddEditCrewInitialBalanceView_MV : UserControl
    {
        public AddEditCrewInitialBalanceView_MV()
        { 
            // Loads the XAML-defined content; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
