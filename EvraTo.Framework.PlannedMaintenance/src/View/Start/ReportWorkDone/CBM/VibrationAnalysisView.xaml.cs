/*
 * A WPF user control that adds no behavior beyond its XAML layout.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone.CBM
{
    using System.Windows.Controls;
    public partial class VibrationAnalysisView : UserControl
    {
        public VibrationAnalysisView()
        {
            // Builds the XAML content; without this call the control would render empty.
            this.InitializeComponent();
        }
    }
}
