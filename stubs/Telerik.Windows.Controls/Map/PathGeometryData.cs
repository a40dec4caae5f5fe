// Stand-in for Telerik UI for WPF's PathGeometryData: the figures of a path.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.Map
{
    public class PathGeometryData
    {
        public ObservableCollection<PathFigureData> Figures { get; } = new ObservableCollection<PathFigureData>();
    }
}
