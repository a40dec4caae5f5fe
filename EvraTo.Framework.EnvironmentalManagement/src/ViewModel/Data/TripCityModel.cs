/*
 * Map item models for a trip: city and ship-mark points that report moves through
 * INotifyLocationChanged, and a leg between two locations with a computed mid point. The point
 * setters ignore assignments whose latitude and longitude both match the stored location; any
 * other assignment raises LocationChanged with the old and new values. Copy builds a new instance
 * at another location, keeping the name and trip index.
 */
using Telerik.Windows.Controls.Map;
using GalaSoft.MvvmLight;
using System.Windows;
using System.Windows.Controls;
using System;
using Telerik.Windows.Controls.ChartView;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class TripCityModel : ViewModelBase, INotifyLocationChanged
    {
        public string City { get; set; }
        private Location location;
        public int TripIndex { get; set; }

        public Location Location
        {
            get
            {
                return this.location;
            }
            set
            {
                // Only a change in latitude or longitude counts; assigning an equal location
                // raises nothing.
                if (this.location.Latitude != value.Latitude || this.location.Longitude != value.Longitude)
                {
                    Location oldValue = this.location;
                    this.location = value;
                    this.OnLocationChanged(oldValue, value);
                }
            }
        }

        public TripCityModel(string city, Location loc, int tripIndex, bool isFlightStart)
        {
            this.City = city;
            this.Location = loc;
            this.TripIndex = tripIndex;
            string imageName = isFlightStart ? "plane_16" : "bus_16";
        }

        /// <summary>
        /// Copy always passes true for the start flag and keeps City and TripIndex; subscribers of
        /// LocationChanged are not carried over, since a new instance is built.
        /// </summary>
        public static TripCityModel Copy(TripCityModel from, Location newLocation)
        {
            var copy = new TripCityModel(from.City, newLocation, from.TripIndex,true);
            return copy;
        }

        public event EventHandler<LocationChangedEventArgs> LocationChanged;

        /// <summary>
        /// The event is null when nobody has subscribed, so the check avoids invoking it empty.
        /// </summary>
        private void OnLocationChanged(Location oldValue, Location newValue)
        {
            if (this.LocationChanged != null)
            {
                this.LocationChanged(this, new LocationChangedEventArgs(oldValue, newValue));
            }
        }
    }

    public class TripMarkModel : ViewModelBase, INotifyLocationChanged
    {
        public string Mark { get; set; }
        private Location location;
        public int TripIndex { get; set; }

        public Location Location
        {
            get
            {
                return this.location;
            }
            set
            {
                if (this.location.Latitude != value.Latitude || this.location.Longitude != value.Longitude)
                {
                    Location oldValue = this.location;
                    this.location = value;
                    // Unlike TripCityModel, this setter also raises PropertyChanged for Location,
                    // before LocationChanged.
                    this.RaisePropertyChanged("Location");
                    this.OnLocationChanged(oldValue, value);
                }
            }
        }

        public string ImagePath { get; set; }

        public TripMarkModel(string Mark, Location loc, int tripIndex, bool isShipStart)
        {
            this.Mark = Mark;
            this.Location = loc;
            this.TripIndex = tripIndex;
            string imageName = isShipStart ? "ship" : "shipHalt";
            this.ImagePath = string.Format("../Images/ship.png", imageName);
        }

        /// <summary>
        /// ImagePath is copied from the source after construction, so the copy shows the same image
        /// whatever the constructor set.
        /// </summary>
        public static TripMarkModel Copy(TripMarkModel from, Location newLocation)
        {
            var copy = new TripMarkModel(from.Mark, newLocation, from.TripIndex,true);
            copy.ImagePath = from.ImagePath;
            return copy;
        }

        public event EventHandler<LocationChangedEventArgs> LocationChanged;

        private void OnLocationChanged(Location oldValue, Location newValue)
        {
            if (this.LocationChanged != null)
            {
                this.LocationChanged(this, new LocationChangedEventArgs(oldValue, newValue));
            }
        }
    }

    /// <summary>
    /// One leg of a trip, between a departure and an arrival location.
    /// </summary>
    public class TripPartModel
    {
        public TripPartModel(Location start, Location end)
        {
            this.DepartureLocation = start;
            this.ArrivalLocation = end;
        }
        public Location DepartureLocation { get; set; }
        public Location ArrivalLocation { get; set; }

        /// <summary>
        /// Recomputed on each read from the current end points, with tension 8.
        /// </summary>
        public Location MiddleLocation
        {
            get
            {
                return CalculateMiddleLocation(DepartureLocation, ArrivalLocation, 8);
            }
        }

        /// <summary>
        /// Longitude is the average of the two ends; latitude is lifted above the higher end by the
        /// longitude span divided by tension. For example, start (lat 10, lon 20) and end (lat 14,
        /// lon 36) with tension 8 give longitude 28 and latitude 14 + 16/8 = 16. A larger tension
        /// gives a smaller lift.
        /// </summary>
        public static Location CalculateMiddleLocation(Location start, Location end, double tension)
        {
            return new Location()
            {
                Longitude = (start.Longitude + end.Longitude) / 2,
                Latitude = Math.Max(start.Latitude, end.Latitude) + Math.Abs(start.Longitude - end.Longitude) / tension
            };
        }
    }
}
