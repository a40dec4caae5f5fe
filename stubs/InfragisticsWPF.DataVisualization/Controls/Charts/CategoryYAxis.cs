// Stand-in for Infragistics' vertical category axis.
namespace Infragistics.Controls.Charts
{
    public class CategoryYAxis : Axis
    {
    }
}
