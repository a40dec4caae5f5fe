// Stand-in for the DevExpress dashboard model's Measure: a data item that is summarised.
namespace DevExpress.DashboardCommon
{
    public class Measure : DataItem
    {
        public SummaryType SummaryType { get; set; }

        public MeasureCalculation Calculation { get; set; }

        public MeasureWindowDefinition WindowDefinition { get; set; }

        public bool ShowValues { get; set; }
    }
}
