/*
 * WPF user control whose code-behind holds only the standard constructor, leaving all content to
 * its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.Subviews
{
    /// <summary>
    /// Interaction logic for VesConsReverseAndCreditNoteDialogView.xaml
    /// </summary>
    public partial class VesConsReverseAndCreditNoteDialogView : UserControl
    {
        public VesConsReverseAndCreditNoteDialogView()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }
    }
}
