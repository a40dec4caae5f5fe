// Stand-in for Telerik UI for WPF's RadTreeListView: a grid of hierarchical items (the stand-in shows the top level).
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadTreeListView : GridViewDataControl
    {
        public ObservableCollection<TreeListViewTableDefinition> ChildTableDefinitions { get; } = new ObservableCollection<TreeListViewTableDefinition>();
    }
}
