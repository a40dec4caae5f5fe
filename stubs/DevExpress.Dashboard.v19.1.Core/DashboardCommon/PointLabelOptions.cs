// Stand-in for the DevExpress dashboard model's point label settings of a series.
namespace DevExpress.DashboardCommon
{
    public class PointLabelOptions
    {
        public PointLabelContentTypeEx ContentType { get; set; }

        public bool ShowForZeroValues { get; set; }
    }
}
