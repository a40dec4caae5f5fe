// Stand-in for Telerik UI for WPF's GroupDescriptor: groups data items by a member.
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    public class GroupDescriptor : IGroupDescriptor
    {
        public string Member { get; set; }

        public ListSortDirection? SortDirection { get; set; }
    }
}
