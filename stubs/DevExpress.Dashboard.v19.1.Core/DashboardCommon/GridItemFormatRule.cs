// Stand-in for the DevExpress dashboard model's conditional format rule of a grid.
namespace DevExpress.DashboardCommon
{
    public class GridItemFormatRule
    {
        public GridItemFormatRule()
        {
            Enabled = true;
        }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public DataItem DataItem { get; set; }

        public DataItem DataItemApplyTo { get; set; }

        public FormatConditionBase Condition { get; set; }
    }
}
