// Stand-in for Telerik UI for WPF's RadTimePicker: a date-time picker that picks a time of day.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadTimePicker : RadDateTimePicker
    {
        static RadTimePicker()
        {
            InputModeProperty.OverrideMetadata(typeof(RadTimePicker), new PropertyMetadata(InputMode.TimePicker));
        }
    }
}
