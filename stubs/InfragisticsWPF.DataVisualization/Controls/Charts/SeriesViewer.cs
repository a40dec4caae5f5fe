// Stand-in for Infragistics' series viewer: the control that shows series (a chart or a map).
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public abstract class SeriesViewer : Control
    {
    }
}
