/*
 * Code-behind for a WPF user control that only loads its XAML markup and adds no behavior of its
 * own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BatchProcessing
{
    /// <summary>
    /// Interaction logic for BatchProcessingSummaryDialogView.xaml
    /// </summary>
    public partial class BatchProcessingSummaryDialogView : UserControl
    {
        public BatchProcessingSummaryDialogView()
        {
            // Without this call the markup's elements are never created and the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
