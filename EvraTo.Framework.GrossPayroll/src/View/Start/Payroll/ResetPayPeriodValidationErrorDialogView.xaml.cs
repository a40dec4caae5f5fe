/*
 * Code-behind for a WPF user control whose construction only loads its XAML markup, with no
 * further logic here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ResetPayPeriodValidationErrorDialogView.xaml
    /// </summary>
    public partial class ResetPayPeriodValidationErrorDialogView : UserControl
    {
        public ResetPayPeriodValidationErrorDialogView()
        {
            // Connects the named markup elements to this instance.
            InitializeComponent();
        }
    }
}
