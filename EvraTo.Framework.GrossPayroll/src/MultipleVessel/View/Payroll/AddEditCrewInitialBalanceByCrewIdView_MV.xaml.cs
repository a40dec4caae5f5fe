/*
 * Backs a WPF user control whose visuals come from paired XAML; the constructor only loads them.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AddEditCrewInitialBalanceByCrewIdView_MV.xaml
    /// </summary>
    public partial class AddEditCrewInitialBalanceByCrewIdView_MV : UserControl
    {
        public AddEditCrewInitialBalanceByCrewIdView_MV()
        {
            // Any code added to this constructor belongs after this call, once the XAML elements
            // exist.
            this.InitializeComponent();
        }
    }
}
