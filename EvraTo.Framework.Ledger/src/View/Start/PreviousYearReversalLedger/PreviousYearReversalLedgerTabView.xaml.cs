/*
 * WPF user control; its constructor builds the control from its XAML markup and does nothing more.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PreviousYearReversalLedger
{
    // PreviousYearReversalLedgerTabView
    public partial class PreviousYearReversalLedgerTabView : UserControl
    {
        public PreviousYearReversalLedgerTabView()
        {
            InitializeComponent();
        }
    }
}
