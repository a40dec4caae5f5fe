// Stand-in for Telerik UI for WPF's SortDescriptorCollection: the sort order of a data control.

namespace Telerik.Windows.Data
{
    public class SortDescriptorCollection : RadObservableCollection<SortDescriptor>
    {
    }
}
