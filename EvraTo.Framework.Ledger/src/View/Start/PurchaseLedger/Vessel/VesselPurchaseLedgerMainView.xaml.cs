using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Vessel
{
    /// <summary>
    /// View of the main form of Vessel-based Purchase Ledger
    /// </summary>
    public partial class VesselPurchaseLedgerMainView : UserControl
    {

        #region Constructor (s)
        
        /// <summary>
        /// Create a new instance of the <see cref="VesselPurchaseLedgerMainView"/>
        /// </summary>
        public VesselPurchaseLedgerMainView()
        {
            // Loads the XAML that builds the ribbon groups, the filter panel and viewDetail. Named
            // fields such as viewDetail stay null until this call returns.
            this.InitializeComponent();
        }
 
        #endregion
              
    }
}
