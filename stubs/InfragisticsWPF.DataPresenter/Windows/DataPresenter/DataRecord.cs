// Stand-in for Infragistics' data record: one grid row over a data item.
namespace Infragistics.Windows.DataPresenter
{
    public class DataRecord
    {
        public DataRecord(object dataItem)
        {
            DataItem = dataItem;
        }

        public object DataItem { get; private set; }
    }
}
