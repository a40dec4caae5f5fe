/*
 * Code-behind for a WPF user control that holds no logic beyond loading its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollItemsView_NS.xaml
    /// </summary>
    public partial class PayrollItemsView_NS : UserControl
    {

        public PayrollItemsView_NS()
        {
            // Code placed before this call cannot reach elements declared in the XAML.
            InitializeComponent();
        }

    }
}
