/*
 * Code-behind for a WPF user control; the constructor only loads the XAML layout, with no bindings
 * or logic set in code.
 */
using EvraTo.Framework.Common.Services;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using Telerik.Windows.Controls;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll
{
    public partial class PayrollStartView_NS : UserControl
    {
        public PayrollStartView_NS()
        {
            InitializeComponent();
        }
    }
}
