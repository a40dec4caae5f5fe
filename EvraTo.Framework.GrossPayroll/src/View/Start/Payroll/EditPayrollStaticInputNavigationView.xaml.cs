/*
 * Code-behind for a WPF user control whose visual layout is declared in its paired XAML markup.
 */
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for EditPayrollStaticInputNavigationView.xaml
    /// </summary>
    public partial class EditPayrollStaticInputNavigationView : UserControl
    {
        public EditPayrollStaticInputNavigationView()
        {
            // Loads the XAML layout and binds its named elements; without this call the control
            // renders empty.
            InitializeComponent();
        }
    }
}
