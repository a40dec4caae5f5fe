/*
 * A WPF user control that adds no logic beyond its markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone.CBM
{
    using System.Windows.Controls;
    public partial class FluidAnalysisFuelOilView : UserControl
    {
        public FluidAnalysisFuelOilView()
        {
            // Loads the paired XAML, so named elements are only usable after this call.
            this.InitializeComponent();
        }
    }
}
