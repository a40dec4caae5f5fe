// Stand-in for Telerik UI for WPF's MapMouseRoutedEventArgs: a mouse event on the map with the geographical point under the mouse.
using System.Windows;

namespace Telerik.Windows.Controls.Map
{
    public class MapMouseRoutedEventArgs : RoutedEventArgs
    {
        public MapMouseRoutedEventArgs(Location location)
        {
            Location = location;
        }

        public Location Location { get; }
    }
}
