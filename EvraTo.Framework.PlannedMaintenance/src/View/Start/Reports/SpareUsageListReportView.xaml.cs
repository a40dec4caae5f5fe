/*
 * A WPF user control that adds no behavior beyond its XAML layout.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    using System.Windows.Controls;
    public partial class SpareUsageListReportView : UserControl
    {
        public SpareUsageListReportView()
        {
            // Builds the XAML content; without this call the control would render empty.
            this.InitializeComponent();
        }
    }
}
