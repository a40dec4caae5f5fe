// Stand-in for the DevExpress dashboard model's chart coloring settings.
namespace DevExpress.DashboardCommon
{
    public class ChartColoringOptions
    {
        public ColoringMode MeasuresColoringMode { get; set; }
    }
}
