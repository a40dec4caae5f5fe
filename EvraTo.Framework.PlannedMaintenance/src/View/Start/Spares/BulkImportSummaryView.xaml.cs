/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined content when
 * constructed.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// BulkImportSummaryView
    /// </summary>
    public partial class BulkImportSummaryView : System.Windows.Controls.UserControl
    {
        public BulkImportSummaryView()
        {
            InitializeComponent();
        }
    }
}
