// Stand-in for Telerik UI for WPF's IFilterDescriptor: a filter over data items.

namespace Telerik.Windows.Data
{
    public interface IFilterDescriptor
    {
        bool SatisfiesFilter(object item);
    }
}
