using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction Logic For GenerateBatchProcessingDialogView
    /// </summary>
    public partial class GenerateBatchProcessingDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="GenerateBatchProcessingDialogView"/>.
        /// </summary>
        public GenerateBatchProcessingDialogView()
        {
            // Creates the date pickers, batch number box and batch grid from the XAML; search and
            // refresh handlers need these fields set first.
            this.InitializeComponent();
        }
    }
}
