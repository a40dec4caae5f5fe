// Stand-in for Infragistics' data chart: holds its axes; draws nothing.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : SeriesViewer
    {
        private readonly AxisCollection _axes = new AxisCollection();

        public AxisCollection Axes
        {
            get { return _axes; }
        }
    }
}
