// Stand-in for Telerik UI for WPF's TaskBoardColumn: a column of a task board.

namespace Telerik.Windows.Controls.TaskBoard
{
    public class TaskBoardColumn
    {
        public string GroupName { get; set; }
    }
}
