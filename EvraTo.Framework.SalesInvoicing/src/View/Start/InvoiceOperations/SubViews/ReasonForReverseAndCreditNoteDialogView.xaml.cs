/*
 * WPF user control with no code-behind logic; all of its content is declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for ReasonForReverseAndCreditNoteDialogView.xaml
    /// </summary>
    public partial class ReasonForReverseAndCreditNoteDialogView : UserControl
    {
        public ReasonForReverseAndCreditNoteDialogView()
        {
            // Builds the element tree from the compiled markup.
            this.InitializeComponent();
        }
    }
}
