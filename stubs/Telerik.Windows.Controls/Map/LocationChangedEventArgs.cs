// Stand-in for Telerik UI for WPF's LocationChangedEventArgs: the old and new location of a map item.
using System;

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
