/*
 * Code-behind for a WPF user control whose layout and behaviour come entirely from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Vessel
{
    /// <summary>
    /// Interaction logic for VesselPurchaseLedgerItemView.xaml
    /// </summary>
    public partial class VesselPurchaseLedgerItemView : UserControl
    {
        #region Constructors

        public VesselPurchaseLedgerItemView()
        {
            // Builds the control's elements from its XAML; without this call the control would
            // render empty.
            InitializeComponent();
        }

        #endregion
    }
}
