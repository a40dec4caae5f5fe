// Stand-in for Telerik UI for WPF's GridViewTabStop: how the Tab key stops on a column's cells (the flags are set by number).
namespace Telerik.Windows.Controls.GridView
{
    [System.Flags]
    public enum GridViewTabStop
    {
    }
}
