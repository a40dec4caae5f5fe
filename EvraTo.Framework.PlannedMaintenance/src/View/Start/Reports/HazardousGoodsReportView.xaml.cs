/*
 * A WPF user control that adds no logic beyond its markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    using System.Windows.Controls;
    public partial class HazardousGoodsReportView : UserControl
    {
        public HazardousGoodsReportView()
        {
            // Loads the paired XAML, so named elements are only usable after this call.
            this.InitializeComponent();
        }
    }
}
