/*
 * Holds the WPF user control whose layout and elements are all defined in paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    public partial class SeafarerRecoveryAuditLogsDialogView : UserControl
    {
        public SeafarerRecoveryAuditLogsDialogView()
        {
            // Any code added here that touches named elements must come after this call.
            InitializeComponent();
        }
    }
}
