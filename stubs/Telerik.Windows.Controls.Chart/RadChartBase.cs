// Stand-in for Telerik UI for WPF's RadChartBase: a chart; a plain stand-in that keeps its parts (series, axes) but draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls
{
    public abstract class RadChartBase : Control
    {
        private readonly List<object> _parts = new List<object>();

        /// <summary>
        /// An entry for each series that has legend settings.
        /// </summary>
        public LegendItemCollection LegendItems { get; } = new LegendItemCollection();

        protected override IEnumerator LogicalChildren
        {
            get { return _parts.GetEnumerator(); }
        }

        /// <summary>
        /// Makes the part a logical child so that it inherits the chart's data context and names.
        /// </summary>
        protected void AdoptPart(object oldPart, object newPart)
        {
            if (oldPart != null)
            {
                _parts.Remove(oldPart);
                RemoveLogicalChild(oldPart);
            }

            if (newPart != null)
            {
                _parts.Add(newPart);
                AddLogicalChild(newPart);
            }
        }

        protected void OnPartsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (object part in e.OldItems)
                {
                    AdoptPart(part, null);
                }
            }

            if (e.NewItems != null)
            {
                foreach (object part in e.NewItems)
                {
                    AdoptPart(null, part);
                }
            }

            UpdateLegend();
        }

        protected abstract IEnumerable<ChartSeries> AllSeries();

        private void UpdateLegend()
        {
            LegendItems.Clear();
            foreach (ChartSeries series in AllSeries())
            {
                if (series.LegendSettings != null)
                {
                    LegendItems.Add(new LegendItem { Title = series.LegendSettings.Title });
                }
            }
        }
    }
}
