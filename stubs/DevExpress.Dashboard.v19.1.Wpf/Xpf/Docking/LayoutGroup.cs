// Stand-in for the DevExpress WPF docking layout group: items laid out in a row or column.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly LayoutItemCollection _items;

        public LayoutGroup()
        {
            _items = new LayoutItemCollection(this);
        }

        public Orientation Orientation { get; set; }

        public Collection<BaseLayoutItem> Items
        {
            get { return _items; }
        }
    }
}
