using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;

namespace EvraTo.Framework.Ledger.View.Start.AccountBalance
{
    /// <summary>
    /// Description for AuxAccountBalanceDialogView.
    /// </summary>
    public partial class AuxAccountBalanceDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the AuxAccountBalanceDialogView class.
        /// </summary>
        public AuxAccountBalanceDialogView()
        {
            // This loads the auxiliary balance grid and totals. Any code that touches
            // GridViewAuxList or ContextMenuForGrid must run after this call.
            InitializeComponent();
        }
    }
}
