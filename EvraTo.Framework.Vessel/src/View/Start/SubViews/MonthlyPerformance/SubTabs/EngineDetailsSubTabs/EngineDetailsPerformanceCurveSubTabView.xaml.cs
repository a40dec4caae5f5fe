/*
 * WPF user control code-behind that adds no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs.EngineDetailsSubTabs
{
    public partial class EngineDetailsPerformanceCurveSubTabView : UserControl
    {
        public EngineDetailsPerformanceCurveSubTabView()
        {
            // Creates the XAML-declared elements and named fields, so it runs first in the
            // constructor.
            InitializeComponent();
        }
    }
}
