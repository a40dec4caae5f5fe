using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Summary tab view for invoice operations
    /// </summary>
    public partial class InvoiceOperationsSummaryTabView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the InvoiceOperationsSummaryTabView.
        /// </summary>
        public InvoiceOperationsSummaryTabView()
        {
            // Loads the summary tab's XAML. Any constructor logic that touches named controls or
            // resources must be placed after this call.
            InitializeComponent();
        }

        #endregion
    }
}
