// Stand-in for the DevExpress dashboard model's data item repository: an item's data items by id.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class DataItemRepository
    {
        private readonly Dictionary<string, DataItem> _items = new Dictionary<string, DataItem>();

        public void Add(DataItem dataItem, string id)
        {
            _items[id] = dataItem;
        }

        public void Clear()
        {
            _items.Clear();
        }

        internal IEnumerable<DataItem> DataItems
        {
            get { return _items.Values; }
        }
    }
}
