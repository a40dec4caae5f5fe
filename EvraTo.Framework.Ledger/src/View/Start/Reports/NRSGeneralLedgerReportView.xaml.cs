/*
 * Code-behind for a WPF user control; its constructor just initializes the UI defined in markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Reports
{
    public partial class NRSGeneralLedgerReportView : UserControl
    {
        public NRSGeneralLedgerReportView()
        {
            InitializeComponent();
        }
    }
}
