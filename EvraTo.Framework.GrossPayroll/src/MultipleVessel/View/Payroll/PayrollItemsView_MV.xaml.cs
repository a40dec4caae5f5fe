/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollItemsView_MV.xaml
    /// </summary>
    public partial class PayrollItemsView_MV : UserControl
    {
        public PayrollItemsView_MV()
        {
            // Creates the elements declared in XAML.
            InitializeComponent();
        }
    }
}
