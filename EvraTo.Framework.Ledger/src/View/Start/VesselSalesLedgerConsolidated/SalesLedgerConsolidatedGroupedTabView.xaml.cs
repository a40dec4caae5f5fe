/*
 * WPF user control code-behind whose constructor only loads the visual tree declared in its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedgerConsolidated
{
    /// <summary>
    /// Interaction logic for SalesLedgerConsolidatedGroupedTabView.xaml
    /// </summary>
    public partial class SalesLedgerConsolidatedGroupedTabView : UserControl
    {
        public SalesLedgerConsolidatedGroupedTabView()
        {
            // Builds the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
