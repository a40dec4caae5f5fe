/*
 * Code-behind for a WPF user control; construction only loads the XAML layout, with no extra
 * logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollItemsView.xaml
    /// </summary>
    public partial class PayrollItemsView : UserControl
    {
        public PayrollItemsView()
        {
            InitializeComponent();
        }
    }
}
