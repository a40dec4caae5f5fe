// Stand-in for Infragistics' doughnut chart; draws nothing.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class XamDoughnutChart : Control
    {
    }
}
