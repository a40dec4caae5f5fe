/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Reports
{
    public partial class GeneralLedgerReportView : UserControl
    {
        public GeneralLedgerReportView()
        {
            // InitializeComponent is generated from the XAML, and without it the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
