// Stand-in for Telerik UI for WPF's ButtonSize: the size of a ribbon button.
namespace Telerik.Windows.Controls
{
    public enum ButtonSize
    {
        Small,
        Medium,
        Large
    }
}
