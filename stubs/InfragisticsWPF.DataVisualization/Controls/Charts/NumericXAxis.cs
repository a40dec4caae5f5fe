// Stand-in for Infragistics' horizontal numeric axis.
namespace Infragistics.Controls.Charts
{
    public class NumericXAxis : Axis
    {
    }
}
