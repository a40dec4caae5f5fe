// Stand-in for Telerik UI for WPF's HierarchicalItem: an item of a hierarchy as the Gantt view lays it out in rows.

namespace Telerik.Windows.Core
{
    public class HierarchicalItem
    {
        public HierarchicalItem(object sourceItem, int index)
        {
            SourceItem = sourceItem;
            Index = index;
        }

        public object SourceItem { get; }

        public int Index { get; }
    }
}
