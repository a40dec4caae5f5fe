using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for InvoiceSideDetailsView.xaml
    /// </summary>
    public partial class InvoiceSideDetailsView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the InvoiceSideDetailsView.
        /// </summary>
        public InvoiceSideDetailsView()
        {
            // Builds the side details panel from its XAML. Named elements are only assigned once
            // this call has returned.
            InitializeComponent();
        }

        #endregion
    }
}
