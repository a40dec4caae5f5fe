// Stand-in for the DevExpress WPF docking item list: keeps each item's parent group.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Docking
{
    internal class LayoutItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutGroup _owner;

        public LayoutItemCollection(LayoutGroup owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }
}
