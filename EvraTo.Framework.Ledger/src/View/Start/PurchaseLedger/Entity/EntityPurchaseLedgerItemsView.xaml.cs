using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity
{
    /// <summary>
    /// View of the object items of the Entity Purchase Ledger 
    /// </summary>
    public partial class EntityPurchaseLedgerItemsView : UserControl
    {
        #region Constructor (s)

        /// <summary>
        /// Create a new instance of the <see cref="EntityPurchaseLedgerItemsView"/>
        /// </summary>
        public EntityPurchaseLedgerItemsView()
        {
            // Builds the side list, TreeViewVessels and ListBoxSideList from the XAML. These named
            // fields are null before this call, so any setup that touches them must follow it.
            this.InitializeComponent();
        }

        #endregion
    }
}
