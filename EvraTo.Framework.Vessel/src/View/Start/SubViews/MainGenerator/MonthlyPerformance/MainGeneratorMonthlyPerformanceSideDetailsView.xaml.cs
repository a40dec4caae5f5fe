/*
 * WPF user control code-behind with no logic of its own; the constructor only calls
 * InitializeComponent to build its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MainGenerator.MonthlyPerformance
{
    public partial class MainGeneratorMonthlyPerformanceSideDetailsView : UserControl
    {
        public MainGeneratorMonthlyPerformanceSideDetailsView()
        {
            InitializeComponent();
        }
    }
}
