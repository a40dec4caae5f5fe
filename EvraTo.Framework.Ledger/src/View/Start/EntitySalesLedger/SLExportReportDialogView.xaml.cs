/*
 * Code-behind for a WPF user control whose content is defined wholly in its XAML.
 */
namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger
{
    using System.Windows.Controls;

    public partial class SLExportReportDialogView : UserControl
    {
        public SLExportReportDialogView()
        {
            this.InitializeComponent();
        }
    }
}
