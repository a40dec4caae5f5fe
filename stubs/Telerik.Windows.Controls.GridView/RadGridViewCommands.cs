// Stand-in for Telerik UI for WPF's RadGridViewCommands: the grid's routed commands that this tree sends (BeginInsert).
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public static class RadGridViewCommands
    {
        public static readonly RoutedUICommand BeginInsert = new RoutedUICommand("Begin insert", "BeginInsert", typeof(RadGridViewCommands));
    }
}
