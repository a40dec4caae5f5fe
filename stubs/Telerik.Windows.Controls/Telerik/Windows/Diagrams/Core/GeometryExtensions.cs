// Stand-in for Telerik UI for WPF's geometry helpers: path markup to geometry.
using System.Windows.Media;

namespace Telerik.Windows.Diagrams.Core
{
    public static class GeometryExtensions
    {
        public static Geometry GetPathGeometry(this string pathData)
        {
            return string.IsNullOrWhiteSpace(pathData) ? Geometry.Empty : Geometry.Parse(pathData);
        }
    }
}
