/*
 * Wraps a coordinate entity for binding and keeps three forms of the position in step. The first
 * is the decimal Latitude/Longitude on the entity. The second is the degree, minute and direction
 * parts, also stored on the entity. The third is the display strings and map Location, which are
 * held only in the view model. Every constructor runs OnInitialised, which builds the strings and
 * Location from the decimals. SetUpIndividualLatLongProperties splits the decimals into parts, and
 * SetLatLongFromIndividualProperties rebuilds the decimals from the parts before refreshing
 * Location and the strings, so edits to the parts reach the map only after that call.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Map;
using Location = Telerik.Windows.Controls.Map.Location;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CoordinateDetailResponseViewModel : BaseEntityWrapper<CoordinateDetailResponse>
    {
        /// <summary>
        /// Read-only text joining City, State and RegionName, where City and State are each
        /// followed by ", " only when not blank; City "A", a blank State and RegionName "R" give
        /// "A, R". The new modifier hides an inherited Address member.
        /// </summary>
        public new string Address
        {
            get { return $"{(!string.IsNullOrWhiteSpace(City) ? City+ ", " : string.Empty)}{(!string.IsNullOrWhiteSpace(State) ? State + ", " : string.Empty)}{RegionName}"; }
        }
        /// <summary>
        /// Formats a decimal coordinate as whole degrees, minutes to one decimal and a hemisphere
        /// letter, so -33.8688 as a latitude gives "33° 52.1' S". The sign of the input only
        /// chooses the letter, because degrees are printed as an absolute value and ExtractMinutes
        /// works on the absolute value.
        /// </summary>
        private string DecimalToDegreeConversion(double coord, bool isLatitude)
        {
            var deg = ExtractDegrees(coord);
            var min = ExtractMinutes(coord);

            char direction;

            // Zero counts as north or east, because only strictly negative values take S or W.
            if (isLatitude)
            {
                direction = coord < 0 ? 'S' : 'N';
            }
            else
            {
                direction = coord < 0 ? 'W' : 'E';
            }
            return string.Format("{0}° {1}' {2}", Math.Abs(deg), min, direction);
        }

        /// <summary>
        /// Whole degrees of a decimal coordinate, truncated toward zero: 10.25 gives 10 and -10.25
        /// gives -10.
        /// </summary>
        private int ExtractDegrees(double value)
        {
            return (int)Math.Truncate(value);
        }

        /// <summary>
        /// Takes the fractional part of the absolute value times 60 and rounds it to one decimal;
        /// 10.25 and -10.25 both give 15.0, and 33.8688 gives 52.128, rounded to 52.1.
        /// </summary>
        private double ExtractMinutes(double value)
        {
            value = Math.Abs(value);
            return Math.Round((value - ExtractDegrees(value)) * 60, 1);
        }

        /// <summary>
        /// Seconds left over after the rounded minutes of ExtractMinutes, measured against the
        /// unrounded minutes; 10.2505 gives exact minutes 15.03 and rounded minutes 15.0, and 0.03
        /// × 60 = 1.8 rounds to 2.
        /// </summary>
        private int ExtractSeconds(double value)
        {
            value = Math.Abs(value);
            var exactMinutes = (value - ExtractDegrees(value)) * 60;
            return (int)Math.Round((exactMinutes - ExtractMinutes(value)) * 60);
        }

        /// <summary>
        /// Map position for this coordinate; only OnInitialised and
        /// SetLatLongFromIndividualProperties set it, not the Latitude or Longitude setters.
        /// </summary>
        private Telerik.Windows.Controls.Map.Location _location;

        /// <summary>
        /// Display text produced by DecimalToDegreeConversion; it lives only in the view model, not
        /// on the entity.
        /// </summary>
        private string _latitudeString;

        private string _longitudeString;

        /// <summary>
        /// View-model-only state; ResetFields clears it but leaves the negation field below
        /// untouched.
        /// </summary>
        private int? _vesselRotationAngle;

        private int? _vesselRotationAngleNegation;

        

        /// <summary>
        /// Turns degrees, minutes and seconds into a signed decimal, treating a missing part as 0.
        /// It negates only for the exact strings "S" or "W", so any other value, including null or
        /// lowercase, gives a positive result; 33, 52.1, null, "S" gives -(33 + 52.1/60) =
        /// -33.868333.
        /// </summary>
        public double ConvertegreeToDecimalCoordinate(double? degrees, double? minutes, double? seconds, string direction)

        {

            var negationValue = Equals(direction, "S") || Equals(direction, "W") ? -1 : 1;

            var coordinate = negationValue * ((degrees ?? 0) + ((minutes ?? 0) / 60) + ((seconds ?? 0) / 3600));

            return coordinate;

        }

        /// <summary>
        /// Fills the degree, minute and direction properties of this view model's entity from the
        /// decimals of the entity passed in, and does nothing when that argument is null. A
        /// latitude of -33.8688 becomes 33, 52.1 and "S"; degrees are stored as positive numbers
        /// because the sign is carried by the direction string.
        /// </summary>
        public void SetUpIndividualLatLongProperties(CoordinateDetailResponse entity)
        {
            if (entity != null)
            {
                LatitudeDeg = Math.Abs(ExtractDegrees(entity.Latitude));
                // ExtractMinutes has already rounded to one decimal, so the stored minutes carry
                // that rounding.
                LatitudeMin = (decimal)ExtractMinutes(entity.Latitude);
                LatitudeDirection = entity.Latitude < 0 ? "S" : "N";

                LongitudeDeg = Math.Abs(ExtractDegrees(entity.Longitude));
                LongitudeMin = (decimal)ExtractMinutes(entity.Longitude);
                LongitudeDirection = entity.Longitude < 0 ? "W" : "E";

            }
        }

        public void SetLatLongFromIndividualProperties()
        {
            Latitude = ConvertegreeToDecimalCoordinate(Convert.ToDouble(LatitudeDeg), Convert.ToDouble(LatitudeMin), null, LatitudeDirection);
            Longitude = ConvertegreeToDecimalCoordinate(Convert.ToDouble(LongitudeDeg), Convert.ToDouble(LongitudeMin), null, LongitudeDirection);
            Location = new Location(Latitude, Longitude);
            // Manual set of degrees minute seconds
            LatitudeString = DecimalToDegreeConversion(Latitude, true);
            LongitudeString = DecimalToDegreeConversion(Longitude, false);
        }

        /// <summary>
        /// Clears the part fields, the display strings and VesselRotationAngle; Latitude,
        /// Longitude, Location and VesselRotationAngleNegation keep their values.
        /// </summary>
        public void ResetFields()
        {
            LatitudeDeg = null;
            LatitudeMin = null;
            LatitudeDirection = null;
            LongitudeDeg = null;
            LongitudeMin = null;
            LongitudeDirection = null;
            LatitudeString = null;
            LongitudeString = null;
            VesselRotationAngle = null;
        }

        /// <summary>
        /// Same pattern as every entity-backed property below. With no entity, it reads the default
        /// and ignores writes. Otherwise it calls AddConditionalIsDirty only on a real change but
        /// raises PropertyChanged on every write. Setting it does not refresh Location or
        /// LatitudeString.
        /// </summary>
        public double Latitude
        {
            get
            {
                return Entity != null ? Entity.Latitude : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Latitude, value))
                    {
                        Entity.Latitude = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Latitude);
                }

            }
        }
        public double Longitude
        {
            get
            {
                return Entity != null ? Entity.Longitude : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Longitude, value))
                    {
                        Entity.Longitude = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Longitude);
                }

            }
        }
        /// <summary>
        /// OnInitialised rounds this to two decimals once, through this setter.
        /// </summary>
        public double Distance
        {
            get
            {
                return Entity != null ? Entity.Distance : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Distance, value))
                    {
                        Entity.Distance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Distance);
                }

            }
        }
        public string DistanceUnit
        {
            get
            {
                return Entity != null ? Entity.DistanceUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistanceUnit, value))
                    {
                        Entity.DistanceUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DistanceUnit);
                }

            }
        }
        public string RegionName
        {
            get
            {
                return Entity != null ? Entity.RegionName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RegionName, value))
                    {
                        Entity.RegionName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegionName);
                }

            }
        }
        public string CountryId
        {
            get
            {
                return Entity != null ? Entity.CountryId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryId);
                }

            }
        }
        /// <summary>
        /// Written by SetUpIndividualLatLongProperties as an absolute value and read back by
        /// SetLatLongFromIndividualProperties.
        /// </summary>
        public decimal? LatitudeDeg
        {
            get
            {
                return Entity != null ? Entity.LatitudeDeg : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDeg, value))
                    {
                        Entity.LatitudeDeg = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeDeg);
                }

            }
        }
        public decimal? LatitudeMin
        {
            get
            {
                return Entity != null ? Entity.LatitudeMin : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeMin, value))
                    {
                        Entity.LatitudeMin = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeMin);
                }

            }
        }
        /// <summary>
        /// Only the exact value "S" makes the rebuilt latitude negative.
        /// </summary>
        public string LatitudeDirection
        {
            get
            {
                return Entity != null ? Entity.LatitudeDirection : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDirection, value))
                    {
                        Entity.LatitudeDirection = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatitudeDirection);
                }

            }
        }
        public decimal? LongitudeDeg
        {
            get
            {
                return Entity != null ? Entity.LongitudeDeg : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeDeg, value))
                    {
                        Entity.LongitudeDeg = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeDeg);
                }

            }
        }
        public decimal? LongitudeMin
        {
            get
            {
                return Entity != null ? Entity.LongitudeMin : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeMin, value))
                    {
                        Entity.LongitudeMin = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeMin);
                }

            }
        }
        /// <summary>
        /// Only the exact value "W" makes the rebuilt longitude negative.
        /// </summary>
        public string LongitudeDirection
        {
            get
            {
                return Entity != null ? Entity.LongitudeDirection : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeDirection, value))
                    {
                        Entity.LongitudeDirection = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LongitudeDirection);
                }

            }
        }
        public double AngleOfVessel
        {
            get
            {
                return Entity != null ? Entity.AngleOfVessel : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AngleOfVessel, value))
                    {
                        Entity.AngleOfVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AngleOfVessel);
                }

            }
        }
        public string State
        {
            get
            {
                return Entity != null ? Entity.State : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => State);
                }

            }
        }
        public string City
        {
            get
            {
                return Entity != null ? Entity.City : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.City, value))
                    {
                        Entity.City = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => City);
                }

            }
        }
        /// <summary>
        /// Derives the display strings and Location from the entity's decimals, then rounds
        /// Distance to two places; nothing happens when there is no entity. Because the rounding
        /// goes through the Distance setter, a value with more digits counts as a change and passes
        /// through AddConditionalIsDirty.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                LatitudeString = DecimalToDegreeConversion(Entity.Latitude, true);
                LongitudeString = DecimalToDegreeConversion(Entity.Longitude, false);
                Location = new Location(Entity.Latitude, Entity.Longitude);
                Distance = Math.Round(Distance, 2);
            }
        }

        /// <summary>
        /// View-model state with change notification; it is not written to the entity.
        /// </summary>
        public string LatitudeString
        {
            get { return _latitudeString; }
            set
            {
                _latitudeString = value;
                RaisePropertyChanged(() => LatitudeString);
            }
        }

        public string LongitudeString
        {
            get { return _longitudeString; }
            set
            {
                _longitudeString = value;
                RaisePropertyChanged(() => LongitudeString);
            }
        }

        public int? VesselRotationAngle
        {
            get { return _vesselRotationAngle; }
            set
            {
                _vesselRotationAngle = value;
                RaisePropertyChanged(() => VesselRotationAngle);
            }
        }

        public Telerik.Windows.Controls.Map.Location Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }
        /// <summary>
        /// Starts from a new entity with dirty marking switched on.
        /// </summary>
        public CoordinateDetailResponseViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a fresh CoordinateDetailResponse and passes true as the third base argument, where
        /// the overload taking an existing entity passes false.
        /// </summary>
        public CoordinateDetailResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CoordinateDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity; OnInitialised then builds the strings and Location from its
        /// stored coordinates.
        /// </summary>
        public CoordinateDetailResponseViewModel(CoordinateDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Stored and announced only; nothing here computes it from VesselRotationAngle or
        /// AngleOfVessel.
        /// </summary>
        public int? VesselRotationAngleNegation
        {
            get { return _vesselRotationAngleNegation; }
            set
            {
                _vesselRotationAngleNegation = value;
                RaisePropertyChanged(() => VesselRotationAngleNegation);
            }
        }
    }
}
