/*
 * Code-behind for a WPF user control whose constructor only builds the content defined in its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone.CBM
{
    /// <summary>
    /// Interaction logic for ParameterAnalysisView.xaml
    /// </summary>
    public partial class ParameterAnalysisView : UserControl
    {
        public ParameterAnalysisView()
        {
            this.InitializeComponent();
        }
    }
}
