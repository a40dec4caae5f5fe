// Stand-in for Telerik UI for WPF's InputMode: what a date-time picker edits.
namespace Telerik.Windows.Controls
{
    public enum InputMode
    {
        DatePicker,
        TimePicker,
        DateTimePicker
    }
}
