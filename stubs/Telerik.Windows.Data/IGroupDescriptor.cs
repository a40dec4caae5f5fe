// Stand-in for Telerik UI for WPF's IGroupDescriptor: a grouping of data items.
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    public interface IGroupDescriptor
    {
        ListSortDirection? SortDirection { get; set; }
    }
}
