// Stand-in for Telerik UI for WPF's FilterDescriptorCollection: the filters of a data control; an item passes when it passes them all.
using System.Linq;

namespace Telerik.Windows.Data
{
    public class FilterDescriptorCollection : RadObservableCollection<IFilterDescriptor>
    {
        public bool SatisfiesAll(object item)
        {
            return this.All(filter => filter.SatisfiesFilter(item));
        }
    }
}
