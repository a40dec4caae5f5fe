/*
 * Code-behind for a WPF dialog user control whose content is defined wholly in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.Attachment
{
    /// <summary>
    /// Interaction logic for AddAttachmentDialogView
    /// </summary>
    public partial class AddAttachmentDialogView : UserControl
    {
        public AddAttachmentDialogView()
        {
            // Loads the markup; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
