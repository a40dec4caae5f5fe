using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    public partial class SalesInvoicePreviewDocumentView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the SalesInvoicePreviewDocumentView.
        /// </summary>
        public SalesInvoicePreviewDocumentView()
        {
            // Builds the preview view from its XAML. Its content is defined entirely in markup and
            // bindings.
            InitializeComponent();
        }
        #endregion
    }
}
