// Stand-in for Telerik UI for WPF's CartesianChartGrid: the grid lines of a cartesian chart.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView
{
    public class CartesianChartGrid : Control
    {
        public static readonly DependencyProperty MajorLinesVisibilityProperty =
            DependencyProperty.Register(nameof(MajorLinesVisibility), typeof(GridLineVisibility), typeof(CartesianChartGrid), new PropertyMetadata(GridLineVisibility.None));

        public GridLineVisibility MajorLinesVisibility
        {
            get { return (GridLineVisibility)GetValue(MajorLinesVisibilityProperty); }
            set { SetValue(MajorLinesVisibilityProperty, value); }
        }
    }
}
