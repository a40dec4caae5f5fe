/*
 * Code-behind for a WPF dialog user control; all of its content and behavior come from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.Attachment
{
    /// <summary>
    /// Interaction logic for AttachmentEditDialogView.xaml
    /// </summary>
    public partial class AttachmentEditDialogView : UserControl
    {
        public AttachmentEditDialogView()
        {
            // Builds the control's elements from the markup before anything uses them.
            InitializeComponent();
        }
    }
}
