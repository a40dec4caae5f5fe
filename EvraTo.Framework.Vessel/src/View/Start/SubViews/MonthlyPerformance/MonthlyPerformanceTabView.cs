/*
 * WPF user-control code-behind that only loads the content defined in its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance
{
    public partial class MonthlyPerformanceTabView : UserControl
    {
        public MonthlyPerformanceTabView()
        {
            // Builds the markup's elements; named children stay null until this call.
            InitializeComponent();
        }
    }
}
