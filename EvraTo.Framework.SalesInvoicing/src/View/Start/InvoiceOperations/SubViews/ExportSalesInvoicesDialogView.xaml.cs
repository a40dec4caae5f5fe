/*
 * WPF user control whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for ExportSalesInvoicesDialogView.xaml
    /// </summary>
    public partial class ExportSalesInvoicesDialogView : UserControl
    {
        public ExportSalesInvoicesDialogView()
        {
            // Loads the compiled markup; without it the control stays empty.
            this.InitializeComponent();
        }
    }
}
