// Stand-in for Telerik UI for WPF's PathFigureData: a figure of a path.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.Map
{
    public class PathFigureData
    {
        public Location StartPoint { get; set; }

        public ObservableCollection<PathSegmentData> Segments { get; } = new ObservableCollection<PathSegmentData>();
    }
}
