// Stand-in for Telerik UI for WPF's RadDatePicker: a date-time picker that picks a date.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadDatePicker : RadDateTimePicker
    {
        static RadDatePicker()
        {
            InputModeProperty.OverrideMetadata(typeof(RadDatePicker), new PropertyMetadata(InputMode.DatePicker));
        }
    }
}
