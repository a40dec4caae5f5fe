using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.ReverseLedger
{
    /// <summary>
    /// Interaction logic for ReverseLedgerTabView.xaml
    /// </summary>
    public partial class ReverseLedgerTabView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReverseLedgerTabView()
        {
            // Only loads the XAML, which holds an empty Grid, so the tab shows nothing of its own
            // until content is placed in it.
            InitializeComponent();
        }
    }
}
