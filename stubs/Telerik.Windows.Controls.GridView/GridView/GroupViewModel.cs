// Stand-in for Telerik UI for WPF's GroupViewModel: a group of rows as a group header shows it.
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class GroupViewModel
    {
        public GroupViewModel(IGroup group)
        {
            Group = group;
        }

        public IGroup Group { get; }
    }
}
