using System;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Map;
using System.Text.RegularExpressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one RENTEVIA stage coordinate row and derives a map Location from its degree, minute and
    /// hemisphere fields.
    /// </summary>
    public class RENTEVIAStageCoordinatesDetailViewModel : BaseEntityWrapper<RENTEVIAStageCoordinatesDetail>
    {
        #region Properties

        /// <summary>
        /// Set once in OnInitialised. Later edits to the degree, minute or indicator properties do
        /// not refresh it, and it stays null unless both axes are complete.
        /// </summary>
        private Location _coordinateLocation;

        public Location CoordinateLocation
        {
            get => _coordinateLocation;
            set => Set(() => CoordinateLocation, ref _coordinateLocation, value);
        }

        private int _tripIndex;

        public int TripIndex
        {
            get => _tripIndex;
            set => Set(() => TripIndex, ref _tripIndex, value);
        }

        /// <summary>
        /// Same setter pattern throughout. Without an Entity an assignment is ignored, and an equal
        /// value skips the dirty flag but still raises PropertyChanged.
        /// </summary>
        public string StageName
        {
            get => Entity == null ? null : Entity.StageName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StageName, value))
                    {
                        Entity.StageName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StageName);
                }
            }
        }
        public string EquipmentName
        {
            get => Entity == null ? null : Entity.EquipmentName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }
        public DateTime? StartDate
        {
            get => Entity == null ? (DateTime?)null : Entity.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get => Entity == null ? (DateTime?)null : Entity.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public decimal? LatitudeDegree
        {
            get => Entity == null ? (decimal?)null : Entity.LatitudeDegree;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatitudeDegree, value))
                    {
                        Entity.LatitudeDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeDegree);
                }
            }
        }

        public decimal? LatitudeMinutes
        {
            get => Entity == null ? (decimal?)null : Entity.LatitudeMinutes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatitudeMinutes, value))
                    {
                        Entity.LatitudeMinutes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeMinutes);
                }
            }
        }

        public string LatitudeIndicator
        {
            get => Entity == null ? null : Entity.LatitudeIndicator;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatitudeIndicator, value))
                    {
                        Entity.LatitudeIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeIndicator);
                }
            }
        }

        public decimal? LongitudeDegree
        {
            get => Entity == null ? (decimal?)null : Entity.LongitudeDegree;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeDegree, value))
                    {
                        Entity.LongitudeDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeDegree);
                }
            }
        }

        public decimal? LongitudeMinutes
        {
            get => Entity == null ? (decimal?)null : Entity.LongitudeMinutes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeMinutes, value))
                    {
                        Entity.LongitudeMinutes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeMinutes);
                }
            }
        }

        public string LongitudeIndicator
        {
            get => Entity == null ? null : Entity.LongitudeIndicator;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeIndicator, value))
                    {
                        Entity.LongitudeIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeIndicator);
                }
            }
        }
        #endregion Properties

        #region Construction and Initialization

        public RENTEVIAStageCoordinatesDetailViewModel(RENTEVIAStageCoordinatesDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public RENTEVIAStageCoordinatesDetailViewModel(RENTEVIAStageCoordinatesDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public RENTEVIAStageCoordinatesDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public RENTEVIAStageCoordinatesDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RENTEVIAStageCoordinatesDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so CoordinateLocation is never computed for an instance built this
        /// way.
        /// </summary>
        public RENTEVIAStageCoordinatesDetailViewModel()
        {
        }

        private void OnInitialised()
        {
            if (Entity != null)
            {
                double? latitudeValue = null, longitudeValue = null;
                // Degrees, minutes and indicator are all needed. If any one is missing,
                // latitudeValue stays null and no location is set.
                if (LatitudeDegree.HasValue && LatitudeMinutes.HasValue && !string.IsNullOrWhiteSpace(LatitudeIndicator))
                {
                    // Builds "degrees.minutes.0indicator" with seconds fixed at zero. For example,
                    // 51, 30 and "N" give "51.30.0N", which CalculateLatLong turns into 51.5.
                    string latitude = LatitudeDegree.ToString() + "." + LatitudeMinutes.ToString() + ".0" + LatitudeIndicator;
                    latitudeValue = CalculateLatLong(latitude);
                }

                if (LongitudeDegree.HasValue && LongitudeMinutes.HasValue && !string.IsNullOrWhiteSpace(LongitudeIndicator))
                {
                    // Longitude uses the same layout. For example, 1, 15 and "W" give "1.15.0W",
                    // which becomes -1.25.
                    string longitude = LongitudeDegree.ToString() + "." + LongitudeMinutes.ToString() + ".0" + LongitudeIndicator;
                    longitudeValue = CalculateLatLong(longitude);
                }

                // A location needs both axes; a single complete axis is discarded.
                if (latitudeValue.HasValue && longitudeValue.HasValue)
                {
                    CoordinateLocation = new Location(latitudeValue.Value, longitudeValue.Value);
                }
            }
        }

        /// <summary>
        /// Expects "degrees.minutes.seconds" plus a hemisphere letter, and returns signed decimal
        /// degrees.
        /// </summary>
        private double CalculateLatLong(string latLong)
        {
            // The sign comes from an uppercase S or W anywhere in the text. A lowercase letter, or
            // any other indicator, yields a positive value.
            int sign = latLong.Contains("S") || latLong.Contains("W") ? -1 : 1;
            // Removes everything except digits and dots, including the letter and any minus sign,
            // so the indicator alone decides the sign.
            latLong = Regex.Replace(latLong, "[^0-9.]", "");

            // At least three dot-separated parts are needed. Fewer throw IndexOutOfRangeException,
            // an empty part makes double.Parse throw FormatException, and parts beyond the third
            // are ignored.
            string[] strArry = latLong.Split('.');

            double degrees = double.Parse(strArry[0]);
            // Minutes divide by 60 and seconds by 3600, so 30 minutes adds 0.5 and 36 seconds adds
            // 0.01.
            double minutes = double.Parse(strArry[1]) / 60;
            double seconds = double.Parse(strArry[2]) / 3600;

            return (degrees + minutes + seconds) * sign;
        }


        #endregion Construction and Initialization

        #region Methods

        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion Methods
    }
}
