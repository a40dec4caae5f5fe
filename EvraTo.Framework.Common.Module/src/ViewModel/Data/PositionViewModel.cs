/*
 * Describes one leg of a vessel's track on a map: two locations, a heading angle and an opacity,
 * and, in the richer constructor, the vessel preview and the insight details. That constructor
 * derives the reported time, speed and weather readings once and then marks the instance loaded,
 * so later assignments to Details leave those readings unchanged. DistanceTravelled is computed
 * from the two locations on each read. A change of IswithinCharterTolerance is passed on as
 * SignalPropertyChanged only where the richer constructor attached the handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.VesselRoutingInfo;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	public class PositionViewModel : BaseViewModel
	{
		private readonly Location _fromLocation;
		private readonly Location _toLocation;
		private double _angle;
		private readonly double _opacity;
		private InsightInfo _details;
		private VesselPreview _entity;
		private bool _isChecked;
		private DateTime? _reported;
		private bool _isLoaded;
		private bool _iswithinCharterTolerance;
		private double _speedReported;
		private double _AirPressure;
		private int _WindDirection;
		private double _WindSpeed;
		private int _waveDirection;
		private int _waveHeight;
		private DateTime _ForecastTime;

		public Location FromLocation => this._fromLocation;

		public Location ToLocation => this._toLocation;

		public double DistanceTravelled
		{
			get
			{
				// Degrees become radians by multiplying by pi/180. The haversine formula then
				// gives the central angle, and 3440, the Earth's radius in nautical miles, turns
				// that angle into a distance; e.g. from (0,0) to (0,1) the angle is about 0.01745
				// rad, or about 60.0 nautical miles.
				var toLatitude = this.ToLocation.Latitude * 0.017453292519943295;
				var toLongitude = this.ToLocation.Longitude * 0.017453292519943295;
				var fromLatitude = this.FromLocation.Latitude * 0.017453292519943295;
				var fromLongitude = this.FromLocation.Longitude * 0.017453292519943295;
				var latitudeDelta = fromLatitude - toLatitude;
				var longitudeDelta = fromLongitude - toLongitude;
				var haversine = Math.Pow(Math.Sin(latitudeDelta / 2.0), 2.0) + Math.Cos(toLatitude) * Math.Cos(fromLatitude) * Math.Pow(Math.Sin(longitudeDelta / 2.0), 2.0);
				var centralAngle = 2.0 * Math.Atan2(Math.Sqrt(haversine), Math.Sqrt(1.0 - haversine));
				return 3440.0 * centralAngle;
			}
		}

		public double Angle
		{
			get => this._angle;
			set => this._angle = value;
		}

		public double Opacity => this._opacity;

		public InsightInfo Details
		{
			get => this._details;
			set => this._details = value;
		}

		public VesselPreview Entity
		{
			get => this._entity;
			set => this._entity = value;
		}

		/// <summary>
		/// Shows "Unknown" while no entity is set, including after Cleanup.
		/// </summary>
		public string ManagementStatus => this.Entity == null ? "Unknown" : this.Entity.Status;

		public bool IsChecked
		{
			get => this._isChecked;
			set => this.Set(() => this.IsChecked, ref this._isChecked, value);
		}

		public DateTime? Reported => this._reported;

	    public bool IsLoaded => this._isLoaded;

		public bool IswithinCharterTolerance {
			get => this._iswithinCharterTolerance;
		    set => this.Set(() => this.IswithinCharterTolerance, ref this._iswithinCharterTolerance, value);
		}

		public double SpeedReported =>  this._speedReported;

        public double AirPressure => this._AirPressure;

        public int WindDirection => this._WindDirection;

        public double WindSpeed => this._WindSpeed;

        public int WaveDirection => this._waveDirection;

        public int WaveHeight => this._waveHeight;

        public DateTime ForecastTime => this._ForecastTime;

        public event EventHandler SignalPropertyChanged;

        public PositionViewModel(
		  Location fromLoc,
		  Location toLoc,
		  double opacity,
		  double angle)
		{
			this._fromLocation = fromLoc;
			this._toLocation = toLoc;
			this._opacity = opacity;
			this._angle = angle;
			// This constructor attaches no PropertyChanged handler, so this change never reaches
			// SignalPropertyChanged.
			this.IswithinCharterTolerance = true;
		}

		public PositionViewModel(
		  Location fromLoc,
		  Location toLoc,
		  double opacity,
		  double angle,
		  VesselPreview entity,
		  InsightInfo details)
		{
			// Attached before the tolerance flag is set, so the change from false to true runs the
			// handler; SignalPropertyChanged has no subscribers yet, so nothing is signalled.
			this.PropertyChanged += PositionViewModel_PropertyChanged;
			this.IswithinCharterTolerance = true;
			this._fromLocation = fromLoc;
			this._toLocation = toLoc;
			this._opacity = opacity;
			// Only this constructor rounds the angle, to one decimal, e.g. 45.26 becomes 45.3.
			this._angle = Math.Round(angle, 1);
			this._entity = entity;
			this._details = details;
			if (details != null)
			{
				if (DateTime.TryParse(details.dateReported, out var result))
					this._reported = result;
				// The speed over ground is scaled by 0.539957 and rounded to one decimal, e.g. 20
				// becomes 10.8.
				this._speedReported = Math.Round(Details.sog * 0.539957, 1); 
                if (Details.weather != null && Details.weather.objects.Any<EvraTo.Framework.Common.Model.VesselRoutingInfo.Object>())
				{
				    // Each reading comes from the first weather object with that exact name, and
				    // FirstOrDefault supplies the default when no name matches. Pressure is scaled
				    // by 0.01 and later rounded to a whole number, e.g. 101325 gives 1013.
				    var airpressure = Convert.ToDouble((Details.weather.objects.Where(x => x.name.Equals("PRMSL_GDS0_SFC_10"))).Select(x => x.value).FirstOrDefault())*0.01;
				    var windspeedx = Convert.ToDouble((Details.weather.objects.Where(x => x.name.Equals("U_GRD_GDS0_HTGL_10"))).Select(x => x.value).FirstOrDefault());
				    var windspeedy = Convert.ToDouble((Details.weather.objects.Where(x => x.name.Equals("V_GRD_GDS0_HTGL_10"))).Select(x => x.value).FirstOrDefault());
				    var winddir = Convert.ToDouble((Details.weather.objects.Where(x => x.name.Equals("DIRPW_GDS0_SFC_10"))).Select(x => x.value).FirstOrDefault());
				    var waveheight = Convert.ToDouble((Details.weather.objects.Where(x => x.name.Equals("HTSGW_GDS0_SFC_10"))).Select(x => x.value).FirstOrDefault());
				    var forecasttime = Convert.ToDateTime(Details.weather.meta.nearest_time);
                    this._AirPressure = Math.Round(airpressure, 0);
                    // The magnitude of the two components is multiplied by 1.94384, e.g.
                    // components 3 and 4 give 5 and then 9.7.
                    this._WindSpeed = Math.Round(Math.Sqrt(windspeedx * windspeedx + windspeedy * windspeedy) * 1.94384, 1);
                    // Converts to degrees (180/pi) from the negated components, e.g. x 5 and y 0
                    // gives atan2(-5, -0) = -90, which the next step shifts to 270.
                    this._WindDirection = Convert.ToInt32(57.29577951308232 * Math.Atan2(-windspeedx, -windspeedy));
				    if (this.WindDirection < 0)
				        this._WindDirection += 360;
				    else if (this.WindDirection > 360)
				        this._WindDirection -= 360;
				    this._waveDirection = Convert.ToInt32(winddir);
				    this._waveHeight = Convert.ToInt32(waveheight);
                    this._ForecastTime =forecasttime;
				}
				else
				{
				    // Without weather objects every reading is zeroed and the forecast time
				    // becomes DateTime.MinValue.
				    this._AirPressure = 0;
				    this._WindSpeed = 0;
				    this._WindDirection = 0;
				    this._waveDirection = 0;
				    this._waveHeight = 0;
				    this._ForecastTime = DateTime.MinValue;
				}
			}
			else
			{
				this._reported = new DateTime?();
				// Without details the angle passed in is discarded and set to 0.
				this.Angle = 0.0;
			    this._speedReported = 0;
			}
			this._isLoaded = true;
		}

		private void PositionViewModel_PropertyChanged(
		  object sender,
		  PropertyChangedEventArgs e)
		{
			var propertyName = e.PropertyName;
			if (propertyName == "IswithinCharterTolerance")
			{
				this.OnChanged();
			}
		}

		public void OnChanged()
		{
			var propertyChanged = this.SignalPropertyChanged;
			if (propertyChanged == null)
				return;
			propertyChanged(this, EventArgs.Empty);
		}

		public override void Cleanup()
		{
			this.PropertyChanged -= new PropertyChangedEventHandler(this.PositionViewModel_PropertyChanged);
			// Clearing the event drops every SignalPropertyChanged subscriber, so this instance no
			// longer holds references to them.
			this.SignalPropertyChanged = null;
			this.Details = null;
			this.Entity = null;
			base.Cleanup();
		}
	}
}
