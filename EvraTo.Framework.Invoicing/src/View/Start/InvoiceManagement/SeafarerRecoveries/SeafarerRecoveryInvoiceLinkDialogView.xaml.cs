/*
 * Code-behind for a WPF UserControl that adds no behaviour of its own beyond building itself from
 * its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// Interaction logic for SeafarerRecoveryInvoiceLinkDialogView.xaml
    /// </summary>
    public partial class SeafarerRecoveryInvoiceLinkDialogView : UserControl
    {
        public SeafarerRecoveryInvoiceLinkDialogView()
        {
            // Loads the paired XAML into this instance; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
