/*
 * A WPF user control whose constructor only loads its XAML layout; it has no other code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction logic for GenerateBatchSummaryDialogView.xaml
    /// </summary>
    public partial class GenerateInvoiceSummaryDialogView : UserControl
    {
        public GenerateInvoiceSummaryDialogView()
        {
            // Loads the XAML markup and connects its named elements, so it must precede any use of
            // them.
            InitializeComponent();
        }
    }

}
