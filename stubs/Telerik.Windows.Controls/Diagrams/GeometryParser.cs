// Stand-in for Telerik UI for WPF's GeometryParser: turns path markup into a geometry.
using System.Windows.Media;

namespace Telerik.Windows.Controls.Diagrams
{
    public static class GeometryParser
    {
        public static Geometry GetGeometry(string geometryString)
        {
            return string.IsNullOrWhiteSpace(geometryString) ? Geometry.Empty : Geometry.Parse(geometryString);
        }
    }
}
