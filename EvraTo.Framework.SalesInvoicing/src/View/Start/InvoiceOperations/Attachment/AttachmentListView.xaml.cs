/*
 * WPF user control code-behind that only loads its XAML, where the whole layout is declared.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.Attachment
{
    /// <summary>
    /// Interaction logic for AttachmentListView.xaml
    /// </summary>
    public partial class AttachmentListView : UserControl
    {
        public AttachmentListView()
        {
            // Creates the declared elements; code referencing them must follow this line.
            InitializeComponent();
        }
    }
}
