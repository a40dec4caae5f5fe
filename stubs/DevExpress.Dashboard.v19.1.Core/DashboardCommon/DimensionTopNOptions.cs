// Stand-in for the DevExpress dashboard model's Top N settings of a dimension.
namespace DevExpress.DashboardCommon
{
    public class DimensionTopNOptions
    {
        public bool Enabled { get; set; }

        public int Count { get; set; }

        public Measure Measure { get; set; }
    }
}
