// Stand-in for Telerik UI for WPF's RadCartesianChart: a chart with axes, series, grid and annotations (drawing nothing).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    [ContentProperty(nameof(Series))]
    public class RadCartesianChart : RadChartBase
    {
        public static readonly DependencyProperty HorizontalAxisProperty = RegisterPart(nameof(HorizontalAxis), typeof(Axis));
        public static readonly DependencyProperty VerticalAxisProperty = RegisterPart(nameof(VerticalAxis), typeof(Axis));
        public static readonly DependencyProperty GridProperty = RegisterPart(nameof(Grid), typeof(CartesianChartGrid));
        public static readonly DependencyProperty SeriesProviderProperty = RegisterPart(nameof(SeriesProvider), typeof(ChartSeriesProvider));

        public RadCartesianChart()
        {
            Series.CollectionChanged += OnPartsChanged;
            Annotations.CollectionChanged += OnPartsChanged;
        }

        public ObservableCollection<CartesianSeries> Series { get; } = new ObservableCollection<CartesianSeries>();

        /// <summary>
        /// Here this holds only grid-line annotations; Telerik's collection takes other kinds of
        /// cartesian annotation as well.
        /// </summary>
        public ObservableCollection<CartesianGridLineAnnotation> Annotations { get; } = new ObservableCollection<CartesianGridLineAnnotation>();

        public Axis HorizontalAxis { get { return (Axis)GetValue(HorizontalAxisProperty); } set { SetValue(HorizontalAxisProperty, value); } }

        public Axis VerticalAxis { get { return (Axis)GetValue(VerticalAxisProperty); } set { SetValue(VerticalAxisProperty, value); } }

        public CartesianChartGrid Grid { get { return (CartesianChartGrid)GetValue(GridProperty); } set { SetValue(GridProperty, value); } }

        /// <summary>
        /// A provider adds no series in this stub, unlike Telerik's chart, which creates series
        /// from the provider's source.
        /// </summary>
        public ChartSeriesProvider SeriesProvider { get { return (ChartSeriesProvider)GetValue(SeriesProviderProperty); } set { SetValue(SeriesProviderProperty, value); } }

        protected override IEnumerable<ChartSeries> AllSeries()
        {
            return Series.Cast<ChartSeries>();
        }

        private static DependencyProperty RegisterPart(string name, System.Type type)
        {
            return DependencyProperty.Register(name, type, typeof(RadCartesianChart),
                new PropertyMetadata(null, (d, e) => ((RadCartesianChart)d).AdoptPart(e.OldValue, e.NewValue)));
        }
    }
}
