/*
 * Code-behind for a WPF user control with no logic of its own, only the loading of its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntityInterCompanySettlement
{
    /// <summary>
    /// Interaction logic for LedgerInterCompanySettlementStartView.xaml
    /// </summary>
    public partial class LedgerInterCompanySettlementStartView : UserControl
    {
        public LedgerInterCompanySettlementStartView()
        {
            // Named elements in the markup stay null until this call returns.
            InitializeComponent();
        }
    }
}
