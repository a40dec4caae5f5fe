// Stand-in for Telerik UI for WPF's RadPieChart: a pie or doughnut chart (drawing nothing).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Markup;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    [ContentProperty(nameof(Series))]
    public class RadPieChart : RadChartBase
    {
        public RadPieChart()
        {
            Series.CollectionChanged += OnPartsChanged;
        }

        public ObservableCollection<PieSeries> Series { get; } = new ObservableCollection<PieSeries>();

        protected override IEnumerable<ChartSeries> AllSeries()
        {
            return Series.Cast<ChartSeries>();
        }
    }
}
