// Stand-in for the DevExpress WPF dashboard's layout manager: the tree of item places.
using System.Linq;
using DevExpress.Xpf.Docking;

namespace DevExpress.DashboardWpf
{
    public class DashboardLayoutManager : DockLayoutManager
    {
        /// <summary>
        /// The layout item with that name anywhere under the root, or null.
        /// </summary>
        public BaseLayoutItem GetItem(string name)
        {
            return Find(LayoutRoot, name);
        }

        private static BaseLayoutItem Find(BaseLayoutItem item, string name)
        {
            if (item == null)
                return null;
            if (item.Name == name)
                return item;
            LayoutGroup group = item as LayoutGroup;
            if (group == null)
                return null;
            return group.Items.Select(i => Find(i, name)).FirstOrDefault(i => i != null);
        }
    }
}
