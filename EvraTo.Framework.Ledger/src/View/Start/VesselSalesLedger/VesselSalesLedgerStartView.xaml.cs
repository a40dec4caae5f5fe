/*
 * WPF user control with no logic beyond loading the layout declared in its XAML counterpart.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedger
{
    /// <summary>
    /// Interaction logic for VesselSalesLedgerStartView.xaml
    /// </summary>
    public partial class VesselSalesLedgerStartView : UserControl
    {
        public VesselSalesLedgerStartView()
        {
            // Builds the element tree from the XAML; named elements exist only after it runs.
            InitializeComponent();
        }
    }
}
