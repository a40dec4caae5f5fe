// Stand-in for Telerik UI for WPF's RadScheduleView: a scheduler; a plain stand-in that keeps its selected appointments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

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
