// Stand-in for Telerik UI for WPF's DateSelectionMode: how dates are picked.
namespace Telerik.Windows.Controls.Calendar
{
    public enum DateSelectionMode
    {
        Day,
        Month,
        Year,
        Single,
        Multiple
    }
}
