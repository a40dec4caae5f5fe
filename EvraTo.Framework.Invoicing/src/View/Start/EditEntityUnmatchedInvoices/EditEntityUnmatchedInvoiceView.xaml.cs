/*
 * Code-behind for a XAML user control; the constructor only loads the markup that defines its
 * layout and bindings.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EditEntityUnmatchedInvoices
{
    /// <summary>
    /// Interaction logic for EditEntityUnmatchedInvoiceView.xaml
    /// </summary>
    public partial class EditEntityUnmatchedInvoiceView : UserControl
    {
        public EditEntityUnmatchedInvoiceView()
        {
            // Builds the XAML content; named elements cannot be accessed until it has run.
            InitializeComponent();
        }
    }
}
