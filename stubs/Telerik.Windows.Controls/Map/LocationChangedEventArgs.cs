// Stand-in for Telerik UI for WPF's LocationChangedEventArgs: the old and new location of a map item.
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
    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location oldLocation, Location newLocation)
        {
            OldLocation = oldLocation;
            NewLocation = newLocation;
        }

        public Location OldLocation { get; }

        public Location NewLocation { get; }
    }
}
