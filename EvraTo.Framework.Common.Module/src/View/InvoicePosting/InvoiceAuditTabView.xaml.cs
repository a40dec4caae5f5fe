using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.InvoicePosting
{
    /// <summary>
    /// Interaction logic for InvoiceAuditTabView.xaml
    /// </summary>
    public partial class InvoiceAuditTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceAuditTabView"/> class.
        /// </summary>
        public InvoiceAuditTabView()
        {
            // Loads the markup; the audit count Run sits between fixed text Runs, forming the
            // header text.
            InitializeComponent();
        }
    }
}
