// Stand-in for the DevExpress dashboard model's pivot item.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class PivotDashboardItem : DataDashboardItem
    {
        /// <summary>
        /// These are plain Lists here, but DevExpress exposes them as DimensionCollection and
        /// MeasureCollection.
        /// </summary>
        private readonly List<Dimension> _columns = new List<Dimension>();
        private readonly List<Dimension> _rows = new List<Dimension>();
        private readonly List<Measure> _values = new List<Measure>();

        public List<Dimension> Columns
        {
            get { return _columns; }
        }

        public List<Dimension> Rows
        {
            get { return _rows; }
        }

        public List<Measure> Values
        {
            get { return _values; }
        }

        public PivotLayoutType LayoutType { get; set; }

        public bool ShowColumnGrandTotals { get; set; }

        public bool ShowColumnTotals { get; set; }

        public bool ShowRowGrandTotals { get; set; }

        public bool ShowRowTotals { get; set; }
    }
}
