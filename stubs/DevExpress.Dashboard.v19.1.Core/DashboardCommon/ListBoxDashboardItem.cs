// Stand-in for the DevExpress dashboard model's list box filter item.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class ListBoxDashboardItem : DataDashboardItem
    {
        private readonly List<Dimension> _filterDimensions = new List<Dimension>();

        public List<Dimension> FilterDimensions
        {
            get { return _filterDimensions; }
        }

        public bool EnableSearch { get; set; }
    }
}
