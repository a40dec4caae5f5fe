using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;

namespace EvraTo.Framework.Ledger.View.Start.AccountBalance
{
    /// <summary>
    /// Description for EntityAuxAccountBalanceDialogView.
    /// </summary>
    public partial class EntityAuxAccountBalanceDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the EntityAuxAccountBalanceDialogView class.
        /// </summary>
        public EntityAuxAccountBalanceDialogView()
        {
            // This loads the same layout as AuxAccountBalanceDialogView, so a layout change made
            // in one XAML file has to be repeated in the other.
            InitializeComponent();
        }
    }
}
