// Stand-in for the DevExpress dashboard model's Dimension: a data item that groups.
namespace DevExpress.DashboardCommon
{
    /// <summary>
    /// TopNOptions is one instance per dimension, made with it; the other settings keep their type
    /// defaults until set.
    /// </summary>
    public class Dimension : DataItem
    {
        private readonly DimensionTopNOptions _topNOptions = new DimensionTopNOptions();

        public DimensionSortOrder SortOrder { get; set; }

        public Measure SortByMeasure { get; set; }

        public ColoringMode ColoringMode { get; set; }

        public DateTimeGroupInterval DateTimeGroupInterval { get; set; }

        public TextGroupInterval TextGroupInterval { get; set; }

        public DimensionTopNOptions TopNOptions
        {
            get { return _topNOptions; }
        }
    }
}
