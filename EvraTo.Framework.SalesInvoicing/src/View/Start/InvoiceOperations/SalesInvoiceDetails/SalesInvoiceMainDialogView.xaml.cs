/*
 * WPF user control code-behind with no logic of its own; its layout comes from the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SalesInvoiceDetails
{
    /// <summary>
    /// Interaction logic for SalesInvoiceMainDialogView.xaml
    /// </summary>
    public partial class SalesInvoiceMainDialogView : UserControl
    {
        public SalesInvoiceMainDialogView()
        {
            // Builds the control's visual tree from the markup before anything can use it.
            InitializeComponent();
        }
    }
}
