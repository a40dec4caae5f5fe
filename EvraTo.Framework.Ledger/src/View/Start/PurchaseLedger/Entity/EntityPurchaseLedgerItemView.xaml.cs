using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity
{
    /// <summary>
    /// View of the details object item of the Entity Purchase Ledger list
    /// </summary>
    public partial class EntityPurchaseLedgerItemView : UserControl
    {
        #region Constructor (s)

        /// <summary>
        /// Create a new instance of the <see cref="EntityPurchaseLedgerItemView"/>
        /// </summary>
        public EntityPurchaseLedgerItemView()
        {
            // Creates the tab, the status control and the currency and cutoff text blocks. Code
            // that fills these fields must run only after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
