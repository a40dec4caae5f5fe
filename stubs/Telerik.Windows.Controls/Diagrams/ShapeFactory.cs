// Stand-in for Telerik UI for WPF's ShapeFactory: the geometries of the built-in shapes, in a 100 by 100 box.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Diagrams
{
    public static class ShapeFactory
    {
        private static readonly Dictionary<CommonShapeType, Geometry> _commonGeometries = new Dictionary<CommonShapeType, Geometry>
        {
            { CommonShapeType.Ellipse, new EllipseGeometry(new Point(50, 50), 50, 50) },
            { CommonShapeType.StarThreePoints, Geometry.Parse("M50,0 L63,43 L100,75 L50,62 L0,75 L37,43 z") }
        };

        public static IDictionary<CommonShapeType, Geometry> CommonGeometries
        {
            get { return _commonGeometries; }
        }
    }
}
