// Stand-in for Telerik UI for WPF's TextSearchMode: how an auto-complete box matches typed text.
namespace Telerik.Windows.Controls
{
    public enum TextSearchMode
    {
        Contains,
        StartsWith,
        ContainsCaseSensitive,
        StartsWithCaseSensitive
    }
}
