// Stand-in for Infragistics' chart axis.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public abstract class Axis : Control
    {
    }
}
