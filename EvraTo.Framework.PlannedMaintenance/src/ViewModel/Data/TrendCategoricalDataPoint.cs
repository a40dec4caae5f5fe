/*
 * Categorical chart data point carrying an extra condition colour string and an optional sort
 * order.
 */
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class TrendCategoricalDataPoint : CategoricalDataPoint
    {
        public string ConditionColor { get; set; }
        public int? SortOrder { get; set; }
    }
}
