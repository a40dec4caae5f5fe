using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BatchProcessing
{
    /// <summary>
    /// View of the bacth processing dialog, lists the recent batches that ran and its status/results
    /// </summary>
    public partial class BatchProcessingDialogView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the BatchProcessingDialogView.
        /// </summary>
        public BatchProcessingDialogView()
        {
            // Loads the batch processing dialog's XAML, including the list of recent batches.
            // Named elements are null until this call has run.
            InitializeComponent();
        }

        #endregion
    }
}
