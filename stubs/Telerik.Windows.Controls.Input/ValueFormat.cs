// Stand-in for Telerik UI for WPF's ValueFormat: how a numeric up-down shows its value.
namespace Telerik.Windows.Controls
{
    public enum ValueFormat
    {
        Numeric,
        Currency,
        Percentage
    }
}
