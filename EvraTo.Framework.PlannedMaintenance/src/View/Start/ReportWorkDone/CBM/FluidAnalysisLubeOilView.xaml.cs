/*
 * A WPF user control whose code-behind only builds its markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone.CBM
{
    using System.Windows.Controls;
    public partial class FluidAnalysisLubeOilView : UserControl
    {
        public FluidAnalysisLubeOilView()
        {
            // Must run first in the constructor, because it creates the markup-defined content.
            this.InitializeComponent();
        }
    }
}
