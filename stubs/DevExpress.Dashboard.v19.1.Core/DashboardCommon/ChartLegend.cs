// Stand-in for the DevExpress dashboard model's chart legend settings.
namespace DevExpress.DashboardCommon
{
    public class ChartLegend
    {
        public ChartLegend()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }
}
