// Stand-in for Telerik UI for WPF's CategoryCollection: the categories of a task board.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.TaskBoard
{
    public class CategoryCollection : ObservableCollection<CategoryModel>
    {
    }
}
