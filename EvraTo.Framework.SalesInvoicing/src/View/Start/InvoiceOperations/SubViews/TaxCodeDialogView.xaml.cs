using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for TaxCodeDialogView.xaml
    /// </summary>
    public partial class TaxCodeDialogView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the TaxCodeDialogView.
        /// </summary>
        public TaxCodeDialogView()
        {
            // Builds the tax code dialog from its XAML. All of its behaviour comes from markup and
            // bindings.
            InitializeComponent();
        }

        #endregion
    }
}
