using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SalesInvoiceDetails
{
    /// <summary>
    /// Interaction logic for SalesInvoiceMemoDetailView.xaml
    /// </summary>
    public partial class SalesInvoiceMemoDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceMemoDetailView" /> class.
        /// </summary>
        public SalesInvoiceMemoDetailView()
        {
            // InitializeComponent must run before any named element is touched, since the fields
            // such as TextBoxMessage stay null until the XAML is loaded.
            InitializeComponent();
        }
    }
}
