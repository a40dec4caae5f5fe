using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity
{
    /// <summary>
    /// View of the main form of Entity Purchase Ledger
    /// </summary>
    public partial class EntityPurchaseLedgerMainView : UserControl
    {
        #region Constructor (s)
        /// <summary>
        /// Create a new instance of the <see cref="EntityPurchaseLedgerMainView"/>
        /// </summary>
        public EntityPurchaseLedgerMainView()
        {
            // Builds the export ribbon, viewSideList and viewDetail from the XAML. Both child
            // views are null until this call completes.
            this.InitializeComponent();
        }
        #endregion
    }
}
