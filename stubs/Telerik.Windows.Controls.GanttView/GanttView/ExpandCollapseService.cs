// Stand-in for Telerik UI for WPF's ExpandCollapseService: expands and collapses the tasks of a Gantt view.
using System.Collections.Generic;

namespace Telerik.Windows.Controls.GanttView
{
    public class ExpandCollapseService
    {
        private readonly HashSet<object> _collapsed = new HashSet<object>();

        public void CollapseItem(object item)
        {
            _collapsed.Add(item);
        }

        internal bool IsItemExpanded(object item)
        {
            return !_collapsed.Contains(item);
        }
    }
}
