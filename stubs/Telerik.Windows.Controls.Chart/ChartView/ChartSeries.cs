// Stand-in for Telerik UI for WPF's ChartSeries: a series of a chart.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class ChartSeries : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries), new PropertyMetadata(null));

        /// <summary>
        /// No data points are built from these items here, unlike Telerik's series, which makes a
        /// point for each item.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty LegendSettingsProperty =
            DependencyProperty.Register(nameof(LegendSettings), typeof(SeriesLegendSettings), typeof(ChartSeries), new PropertyMetadata(null));

        public SeriesLegendSettings LegendSettings
        {
            get { return (SeriesLegendSettings)GetValue(LegendSettingsProperty); }
            set { SetValue(LegendSettingsProperty, value); }
        }
    }
}
