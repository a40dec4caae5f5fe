/*
 * WPF user control code-behind whose only work is loading the layout declared in its XAML.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for CreateEntitySalesInvoiceMemoDialogView.xaml
    /// </summary>
    public partial class CreateEntitySalesInvoiceMemoDialogView : UserControl
    {
        public CreateEntitySalesInvoiceMemoDialogView()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
