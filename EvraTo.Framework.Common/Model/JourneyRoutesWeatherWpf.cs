using System;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// A weather warning shown as a marker on a vessel's map: the wind at a point of the route, its
    /// tooltip, and whether the marker is drawn as wind barbs.
    /// </summary>
    public class JourneyRoutesWeatherWpf : ObservableObject
    {
        private bool _isBarbs;

        public string Imo { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Direction { get; set; }

        public int SpeedBeaufort { get; set; }

        public decimal SpeedMS { get; set; }

        public DateTime? WeatherDate { get; set; }

        public string ToolTip { get; set; }

        /// <summary>
        /// Gets or sets the warning the marker stands for.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets or sets whether the marker is drawn as wind barbs rather than as an arrow.
        /// </summary>
        public bool IsBarbs
        {
            get { return _isBarbs; }
            set { Set(() => IsBarbs, ref _isBarbs, value); }
        }
    }
}
