// Stand-in for the DevExpress dashboard model's grid item.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class GridDashboardItem : DataDashboardItem
    {
        /// <summary>
        /// Both lists are plain Lists here, but DevExpress exposes these as GridColumnCollection
        /// and GridItemFormatRuleCollection.
        /// </summary>
        private readonly List<GridColumnBase> _columns = new List<GridColumnBase>();
        private readonly List<GridItemFormatRule> _formatRules = new List<GridItemFormatRule>();
        private readonly GridOptions _gridOptions = new GridOptions();

        public List<GridColumnBase> Columns
        {
            get { return _columns; }
        }

        public List<GridItemFormatRule> FormatRules
        {
            get { return _formatRules; }
        }

        public GridOptions GridOptions
        {
            get { return _gridOptions; }
        }
    }
}
