// Stand-in for the DevExpress dashboard model's grid settings.
namespace DevExpress.DashboardCommon
{
    public class GridOptions
    {
        public GridColumnWidthMode ColumnWidthMode { get; set; }

        public bool EnableBandedRows { get; set; }

        public bool ShowVerticalLines { get; set; }

        public bool WordWrap { get; set; }
    }
}
