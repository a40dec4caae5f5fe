// Stand-in for Telerik UI for WPF's IGroup: a group of data items.
using System.Collections;

namespace Telerik.Windows.Data
{
    public interface IGroup
    {
        object Key { get; }

        IEnumerable Items { get; }
    }
}
