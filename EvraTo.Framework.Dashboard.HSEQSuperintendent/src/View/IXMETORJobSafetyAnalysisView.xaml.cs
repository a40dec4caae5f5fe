/*
 * Code-behind for the job safety analysis tile. Its pie chart slices switch between exploded and
 * normal when clicked.
 */
using Infragistics.Controls.Charts;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View
{
    /// <summary>
    /// Interaction logic for IXMETORJobSafetyAnalysisView.xaml
    /// </summary>
    public partial class IXMETORJobSafetyAnalysisView : UserControl
    {
        public IXMETORJobSafetyAnalysisView()
        {
            InitializeComponent();
        }

        private void pieChart_SliceClick(object sender, SliceClickEventArgs e)
        {
            // Flipping the flag means a second click on the same slice pulls it back in.
            e.IsExploded = !e.IsExploded;
        }
    }
}
