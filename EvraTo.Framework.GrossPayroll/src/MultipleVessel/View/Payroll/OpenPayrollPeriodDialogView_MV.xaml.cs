/*
 * Code-behind that only loads this WPF control's XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for OpenPayrollPeriodDialogView_MV.xaml
    /// </summary>
    public partial class OpenPayrollPeriodDialogView_MV : UserControl
    {
        public OpenPayrollPeriodDialogView_MV()
        {
            // Generated loader; it must run before any named element is read.
            InitializeComponent();
        }
    }
}
