using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SalesInvoiceDetails
{
    /// <summary>
    /// Interaction logic for SalesInvoiceMemoTabView.xaml
    /// </summary>
    public partial class SalesInvoiceMemoTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceMemoTabView" /> class.
        /// </summary>
        public SalesInvoiceMemoTabView()
        {
            // Named elements such as GridViewMemoList and ContentPresenterMemoDetails exist only
            // after InitializeComponent has loaded the paired XAML.
            InitializeComponent();
        }
    }
}
