/*
 * WPF navigation user control whose code-behind has no behaviour of its own beyond loading its
 * XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for EditCrewOpeningBalanceByCrewIdNavigationView_MV.xaml
    /// </summary>
    public partial class EditCrewOpeningBalanceByCrewIdNavigationView_MV : UserControl
    {
        public EditCrewOpeningBalanceByCrewIdNavigationView_MV()
        {
            // Creates the visual tree declared in XAML, and named fields remain null before this
            // call.
            InitializeComponent();
        }
    }
}
