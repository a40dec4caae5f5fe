using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for BasicLineItemsDialogView.xaml
    /// </summary>
    public partial class BasicLineItemsDialogView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BasicLineItemsDialogView()
        {
            // InitializeComponent loads the XAML and creates the named elements, so it must run
            // before any code touches them.
            InitializeComponent();
        }
    }
}
