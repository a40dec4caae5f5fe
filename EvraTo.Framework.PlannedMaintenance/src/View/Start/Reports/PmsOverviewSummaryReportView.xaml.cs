/*
 * A WPF user control whose code-behind only builds its markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    using System.Windows.Controls;
    public partial class PmsOverviewSummaryReportView : UserControl
    {
        public PmsOverviewSummaryReportView()
        {
            // Must run first in the constructor, because it creates the markup-defined content.
            this.InitializeComponent();
        }
    }
}
