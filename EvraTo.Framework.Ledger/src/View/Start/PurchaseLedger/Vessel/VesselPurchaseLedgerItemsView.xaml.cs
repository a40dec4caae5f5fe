using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Vessel
{
    /// <summary>
    /// Interaction logic for VesselPurchaseLedgerItemsView.xaml
    /// </summary>
    public partial class VesselPurchaseLedgerItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselPurchaseLedgerItemsView"/> class.
        /// </summary>
        public VesselPurchaseLedgerItemsView()
        {
            // The vessel lookup and the filter tree are named so outside code can bind their items
            // and selection.
            InitializeComponent();
        }
    }
}
