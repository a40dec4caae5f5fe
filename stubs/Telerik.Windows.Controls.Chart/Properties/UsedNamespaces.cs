// Stand-in for namespaces of Telerik UI for WPF that this tree names in using directives but takes no type from;
// each gets an internal marker so that those usings compile.

namespace Telerik.Windows.Controls.Chart
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Charting
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.DataVisualization
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.DataVisualization.Charting
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.DataVisualization.Map
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Gauge
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.IndicatorChart
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.ChartView.Gauge
{
    internal static class NamespaceMarker
    {
    }
}
