/*
 * Code-behind for a WPF user control; its constructor builds the interface declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ExternalBulkAdjustmentSummaryDialogView.xaml
    /// </summary>
    public partial class ExternalBulkAdjustmentSummaryDialogView : UserControl
    {
        public ExternalBulkAdjustmentSummaryDialogView()
        {
            // Creates the child elements from markup; without this call the control has no visible
            // content.
            InitializeComponent();
        }
    }
}
