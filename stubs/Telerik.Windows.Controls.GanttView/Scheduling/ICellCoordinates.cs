// Stand-in for Telerik UI for WPF's ICellCoordinates: an item placed in given rows of the time ruler.
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.Scheduling
{
    public interface ICellCoordinates
    {
        Range<int> CellCoordinates { get; }
    }
}
