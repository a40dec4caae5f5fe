using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.RecentTransaction
{
    /// <summary>
    /// Interaction logic for RecentTransactionView.xaml
    /// </summary>
    public partial class RecentTransactionView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RecentTransactionView()
        {
            // Loads the export button and transaction grid; the code-behind adds no handlers, so
            // behaviour comes from outside this class.
            InitializeComponent();
        }
    }
}
