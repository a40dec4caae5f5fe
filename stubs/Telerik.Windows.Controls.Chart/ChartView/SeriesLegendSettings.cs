// Stand-in for Telerik UI for WPF's SeriesLegendSettings: how a series appears in the legend; usable as {SeriesLegendSettings Title=...}.
using System;

namespace Telerik.Windows.Controls.ChartView
{
    public class SeriesLegendSettings : System.Windows.Markup.MarkupExtension
    {
        public object Title { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
