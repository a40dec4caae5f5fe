// Stand-in for Telerik UI for WPF's CategoryModel: a task board card category.
using System.Windows.Media;

namespace Telerik.Windows.Controls.TaskBoard
{
    public class CategoryModel
    {
        public string CategoryName { get; set; }

        public Brush CategoryBrush { get; set; }
    }
}
