// Stand-in for the DevExpress dashboard model's data item container of a column or series: its data items by role.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class DataItemContainer
    {
        private readonly Dictionary<string, DataItem> _items = new Dictionary<string, DataItem>();

        public void AddDataItem(string role, DataItem dataItem)
        {
            _items[role] = dataItem;
        }
    }
}
