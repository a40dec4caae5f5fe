/*
 * Code-behind for a WPF user control; this partial class joins the XAML-generated half and adds no
 * behavior.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for DisapproveEntityInvoiceDialogView.xaml
    /// </summary>
    public partial class DisapproveEntityInvoiceDialogView : UserControl
    {
        public DisapproveEntityInvoiceDialogView()
        {
            // Builds the control's visual tree from the XAML.
            InitializeComponent();
        }
    }
}
