/*
 * Code-behind holding only the constructor; all the visible content of this control is declared in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedgerConsolidated
{
    /// <summary>
    /// Interaction logic for CustomerStatementReportConsolidatedDialogView.xaml
    /// </summary>
    public partial class CustomerStatementReportConsolidatedDialogView : UserControl
    {
        public CustomerStatementReportConsolidatedDialogView()
        {
            // Must come first in the constructor so the XAML-defined content exists before any
            // code touches it.
            InitializeComponent();
        }
    }
}
