/*
 * Code-behind for a WPF user control; everything it shows is declared in the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AddExtraCrewDialogView_MV.xaml
    /// </summary>
    public partial class AddExtraCrewDialogView_MV : UserControl
    {
        public AddExtraCrewDialogView_MV()
        {
            // Must run before named XAML elements are touched, as they're created here.
            InitializeComponent();
        }
    }
}
