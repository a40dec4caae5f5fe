/*
 * A code-behind for a WPF UserControl that only loads its XAML and adds no behaviour.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.EmissionSources
{
    /// <summary>
    /// Interaction logic for EmissionSourcesTabView.xaml
    /// </summary>
    public partial class EmissionSourcesTabView : UserControl
    {
        public EmissionSourcesTabView()
        {
            // Builds the visual tree from the markup, so it must run first.
            InitializeComponent();
        }
    }
}
