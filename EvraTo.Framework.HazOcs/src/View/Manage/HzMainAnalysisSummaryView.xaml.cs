/*
 * Code-behind for the analysis summary control, registered without a view model; its constructor
 * only loads the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// Interaction logic for HzMainAnalysisSummaryView.xaml
    /// </summary>
    public partial class HzMainAnalysisSummaryView : UserControl
    {
        public HzMainAnalysisSummaryView()
        {
            InitializeComponent();
        }
    }
}
