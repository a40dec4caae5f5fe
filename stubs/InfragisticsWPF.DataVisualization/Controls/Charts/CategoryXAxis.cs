// Stand-in for Infragistics' horizontal category axis.
namespace Infragistics.Controls.Charts
{
    public class CategoryXAxis : Axis
    {
    }
}
