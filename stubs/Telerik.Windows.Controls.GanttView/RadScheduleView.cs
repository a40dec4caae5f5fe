// Stand-in for Telerik UI for WPF's RadScheduleView: a scheduler; a plain stand-in that keeps its selected appointments.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadScheduleView : Control
    {
        public event SelectionChangedEventHandler AppointmentSelectionChanged;

        public ObservableCollection<object> SelectedAppointments { get; } = new ObservableCollection<object>();

        protected void OnAppointmentSelectionChanged(SelectionChangedEventArgs e)
        {
            AppointmentSelectionChanged?.Invoke(this, e);
        }
    }
}
