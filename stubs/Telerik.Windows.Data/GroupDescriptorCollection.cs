// Stand-in for Telerik UI for WPF's GroupDescriptorCollection: the grouping of a data control.

namespace Telerik.Windows.Data
{
    public class GroupDescriptorCollection : RadObservableCollection<IGroupDescriptor>
    {
    }
}
