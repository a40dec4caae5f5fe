/*
 * WPF user control whose layout and behavior live in its XAML; the constructor only loads that
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.Attachment
{
    /// <summary>
    /// Interaction logic for AddEditAttachmentDialogView.xaml
    /// </summary>
    public partial class AddEditAttachmentDialogView : UserControl
    {
        public AddEditAttachmentDialogView()
        {
            // Any later constructor code touching named elements belongs after this.
            InitializeComponent();
        }
    }
}
