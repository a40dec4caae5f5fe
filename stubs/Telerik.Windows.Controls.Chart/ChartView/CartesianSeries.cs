// Stand-in for Telerik UI for WPF's CartesianSeries: a series of a cartesian chart.
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class CartesianSeries : ChartSeries
    {
        public static readonly DependencyProperty VerticalAxisProperty =
            DependencyProperty.Register(nameof(VerticalAxis), typeof(Axis), typeof(CartesianSeries), new PropertyMetadata(null));

        /// <summary>
        /// A null axis stays null in this stub and nothing falls back, unlike Telerik, which plots
        /// the series on the chart's own axes.
        /// </summary>
        public Axis VerticalAxis
        {
            get { return (Axis)GetValue(VerticalAxisProperty); }
            set { SetValue(VerticalAxisProperty, value); }
        }

        public static readonly DependencyProperty HorizontalAxisProperty =
            DependencyProperty.Register(nameof(HorizontalAxis), typeof(Axis), typeof(CartesianSeries), new PropertyMetadata(null));

        public Axis HorizontalAxis
        {
            get { return (Axis)GetValue(HorizontalAxisProperty); }
            set { SetValue(HorizontalAxisProperty, value); }
        }
    }
}
