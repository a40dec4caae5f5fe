// Stand-in for Telerik UI for WPF's LocationRect: a geographical rectangle.

namespace Telerik.Windows.Controls.Map
{
    public struct LocationRect
    {
        public LocationRect(Location northWest, Location southEast)
        {
            Northwest = northWest;
            Southeast = southEast;
        }

        public Location Northwest { get; set; }

        public Location Southeast { get; set; }

        public double Top
        {
            get { return Northwest.Latitude; }
        }

        public double Left
        {
            get { return Northwest.Longitude; }
        }

        public double Bottom
        {
            get { return Southeast.Latitude; }
        }

        public double Right
        {
            get { return Southeast.Longitude; }
        }
    }
}
