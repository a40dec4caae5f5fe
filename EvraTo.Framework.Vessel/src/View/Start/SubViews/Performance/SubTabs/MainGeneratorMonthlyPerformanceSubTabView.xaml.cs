/*
 * A user control defined only by its paired XAML markup, with no state or logic here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs {
    /// <summary>
    /// Interaction logic for MainGeneratorMonthlyPerformanceSubTabView.xaml
    /// </summary>
    public partial class MainGeneratorMonthlyPerformanceSubTabView : UserControl {
        public MainGeneratorMonthlyPerformanceSubTabView() {
            // Skipping this call would leave the control empty.
            InitializeComponent();
        }
    }
}
