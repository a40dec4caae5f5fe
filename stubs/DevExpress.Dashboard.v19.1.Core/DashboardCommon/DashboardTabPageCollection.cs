// Stand-in for the DevExpress dashboard model's tab page list: pages by position or component name.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.DashboardCommon
{
    public class DashboardTabPageCollection : Collection<DashboardTabPage>
    {
        private readonly TabContainerDashboardItem _owner;

        internal DashboardTabPageCollection(TabContainerDashboardItem owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The page with that component name, or null.
        /// </summary>
        public DashboardTabPage this[string componentName]
        {
            get { return this.FirstOrDefault(p => p.ComponentName == componentName); }
        }

        public void AddRange(IEnumerable<DashboardTabPage> pages)
        {
            foreach (DashboardTabPage page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, DashboardTabPage item)
        {
            base.InsertItem(index, item);
            if (_owner != null)
                item.TabContainer = _owner;
        }
    }
}
