using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for InvoiceOperationsHistoryTabView.xaml
    /// </summary>
    public partial class InvoiceOperationsHistoryTabView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the InvoiceOperationsHistoryTabView.
        /// </summary>
        public InvoiceOperationsHistoryTabView()
        {
            // Builds the history tab from its XAML. This view has no code of its own, so all its
            // behaviour comes from markup and bindings.
            InitializeComponent();
        }

        #endregion
    }
}
