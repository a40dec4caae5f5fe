/*
 * WPF user control for navigation whose code-behind holds no state and only turns its XAML into a
 * visual tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for EditCrewOpeningBalanceNavigationView_MV.xaml
    /// </summary>
    public partial class EditCrewOpeningBalanceNavigationView_MV : UserControl
    {
        public EditCrewOpeningBalanceNavigationView_MV()
        {
            // Loads the markup, so keep any added initialisation after this line.
            InitializeComponent();
        }
    }
}
