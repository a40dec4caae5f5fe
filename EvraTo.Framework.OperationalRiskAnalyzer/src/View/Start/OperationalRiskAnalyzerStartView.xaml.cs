/*
 * Code-behind for the start screen's user control, whose constructor only loads its XAML markup
 * through InitializeComponent.
 */
namespace EvraTo.Framework.OperationalRiskAnalyzer.View.Start
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OperationalRiskAnalyzerStartView.xaml
    /// </summary>
    public partial class OperationalRiskAnalyzerStartView : UserControl
    {
        public OperationalRiskAnalyzerStartView()
        {
            this.InitializeComponent();
        }
    }
}
