// Stand-in for Telerik UI for WPF's AggregateFunctionCollection: the aggregate functions of a column.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Data
{
    public class AggregateFunctionCollection : ObservableCollection<AggregateFunction>
    {
    }
}
