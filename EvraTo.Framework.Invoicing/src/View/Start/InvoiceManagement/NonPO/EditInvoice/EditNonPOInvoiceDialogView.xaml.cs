/*
 * Code-behind for the non-PO invoice edit dialog, whose add-row button hands off to the details
 * grid control's AddNewRow to start an insert.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogView : UserControl
    {
        public EditNonPOInvoiceDialogView()
        {
            InitializeComponent();
        }

        private void PathButtonAddNewRow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            InvoiceDetailsControlGrid.AddNewRow();
        }
    }
}
