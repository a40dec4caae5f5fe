// Stand-in for the DevExpress WPF dashboard's layout tree node: a layout node, its view model and its children.
using System.Collections.Generic;
using DevExpress.DashboardCommon.Layout;

namespace DevExpress.DashboardWpf.Internal
{
    public class DashboardItemWrapper : IDashboardItemWrapper
    {
        private readonly List<DashboardItemWrapper> _children = new List<DashboardItemWrapper>();

        public IDashboardLayoutNode DashboardLayoutNode { get; set; }

        public ILayoutItemViewModel ViewModel { get; set; }

        public IEnumerable<DashboardItemWrapper> Children
        {
            get { return _children; }
        }

        public void AddChild(DashboardItemWrapper child)
        {
            _children.Add(child);
        }
    }
}
