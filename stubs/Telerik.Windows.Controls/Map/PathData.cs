// Stand-in for Telerik UI for WPF's PathData: a path shape's data.

namespace Telerik.Windows.Controls.Map
{
    public class PathData
    {
        public PathGeometryData Data { get; set; }
    }
}
