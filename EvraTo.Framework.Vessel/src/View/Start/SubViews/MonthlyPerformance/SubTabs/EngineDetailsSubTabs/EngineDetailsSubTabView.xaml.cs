/*
 * WPF user control code-behind that only loads its XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs.EngineDetailsSubTabs
{
    /// <summary>
    /// Interaction logic for EngineDetailsSubTabView.xaml
    /// </summary>
    public partial class EngineDetailsSubTabView : UserControl
    {
        public EngineDetailsSubTabView()
        {
            // Builds the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }

    }

}
