using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for CopyInvoiceWithAuxiliaryDialogView.xaml
    /// </summary>
    public partial class CopyInvoiceWithAuxiliaryDialogView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CopyInvoiceWithAuxiliaryDialogView()
        {
            // InitializeComponent builds the checkbox and buttons from the XAML, so it must run
            // first.
            InitializeComponent();
        }
    }
}
