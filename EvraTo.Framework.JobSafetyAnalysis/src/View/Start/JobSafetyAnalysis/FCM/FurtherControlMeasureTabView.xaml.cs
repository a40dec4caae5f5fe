/*
 * Partial class paired with XAML markup; constructing it just loads that markup.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.FCM
{
    public partial class FurtherControlMeasureTabView
    {
        public FurtherControlMeasureTabView()
        {
            InitializeComponent();
        }
    }
}
