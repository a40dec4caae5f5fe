// Stand-in for the DevExpress dashboard model's simple chart series.
namespace DevExpress.DashboardCommon
{
    public class SimpleSeries : ChartSeries
    {
        private readonly PointLabelOptions _pointLabelOptions = new PointLabelOptions();

        public SimpleSeriesType SeriesType { get; set; }

        public PointLabelOptions PointLabelOptions
        {
            get { return _pointLabelOptions; }
        }
    }
}
