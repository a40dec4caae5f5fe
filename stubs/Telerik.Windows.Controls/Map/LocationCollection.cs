// Stand-in for Telerik UI for WPF's LocationCollection: a list of points.
using System.Collections.Generic;
using System.Collections.ObjectModel;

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
