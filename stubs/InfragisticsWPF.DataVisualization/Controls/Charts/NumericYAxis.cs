// Stand-in for Infragistics' vertical numeric axis.
namespace Infragistics.Controls.Charts
{
    public class NumericYAxis : Axis
    {
    }
}
