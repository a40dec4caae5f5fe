// Stand-in for Telerik UI for WPF's AutoCompleteSelectionMode: how many items an auto-complete box selects.
namespace Telerik.Windows.Controls
{
    public enum AutoCompleteSelectionMode
    {
        Single,
        Multiple
    }
}
