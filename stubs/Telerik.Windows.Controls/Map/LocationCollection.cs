// Stand-in for Telerik UI for WPF's LocationCollection: a list of points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Map
{
    public class LocationCollection : ObservableCollection<Location>
    {
        public void AddRange(IEnumerable<Location> locations)
        {
            foreach (Location location in locations)
            {
                Add(location);
            }
        }
    }
}
