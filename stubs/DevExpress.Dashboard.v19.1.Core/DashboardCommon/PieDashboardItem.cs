// Stand-in for the DevExpress dashboard model's pie item.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class PieDashboardItem : DataDashboardItem
    {
        /// <summary>
        /// Both lists are plain Lists here, but DevExpress exposes these as DimensionCollection and
        /// MeasureCollection.
        /// </summary>
        private readonly List<Dimension> _arguments = new List<Dimension>();
        private readonly List<Measure> _values = new List<Measure>();

        public List<Dimension> Arguments
        {
            get { return _arguments; }
        }

        public List<Measure> Values
        {
            get { return _values; }
        }

        public PieValueType LabelContentType { get; set; }

        public PieValueType TooltipContentType { get; set; }

        public bool ShowPieCaptions { get; set; }
    }
}
