/*
 * Code-behind for a control whose XAML holds an Infragistics pie chart, with a handler that
 * toggles a slice when it is clicked.
 */
using System.Windows.Controls;
using Infragistics.Controls.Charts;

namespace EvraTo.Framework.Dashboard.HSEQManager.View
{
    public partial class JobSafetyAnalysisView : UserControl
    {
        public JobSafetyAnalysisView()
        {
            this.InitializeComponent();

        }
        private void pieChart_SliceClick(object sender, SliceClickEventArgs e)
        {
            // Flipping the flag means a second click on the same slice pulls it back in.
            e.IsExploded = !e.IsExploded;
        }
    }
}
