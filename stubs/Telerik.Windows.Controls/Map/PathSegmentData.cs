// Stand-in for Telerik UI for WPF's PathSegmentData: a segment of a path figure.

namespace Telerik.Windows.Controls.Map
{
    public abstract class PathSegmentData
    {
    }
}
