/*
 * Code-behind for a WPF user control that loads its XAML layout and hands a button click on to the
 * invoice details grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Interaction logic for EntityAddEditNonPOInvoiceDialogView.xaml
    /// </summary>
    public partial class EntityAddEditNonPOInvoiceDialogView : UserControl
    {
        public EntityAddEditNonPOInvoiceDialogView()
        {
            this.InitializeComponent();
        }

        private void PathButtonAddNewRow_Click(object sender, RoutedEventArgs e)
        {
            // InvoiceDetailsControlGrid is a field that InitializeComponent sets from the XAML, so
            // this handler relies on the constructor having run first.
            this.InvoiceDetailsControlGrid.AddNewRow();
        }
    }
}
