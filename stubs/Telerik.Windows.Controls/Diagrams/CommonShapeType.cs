// Stand-in for Telerik UI for WPF's CommonShapeType: the built-in shapes this tree names.
namespace Telerik.Windows.Controls.Diagrams
{
    public enum CommonShapeType
    {
        Ellipse,
        StarThreePoints
    }
}
