/*
 * Wraps a stage coordinates detail entity for editing and turns its stored degree and minute parts
 * into a map location. Each date and coordinate property reads from and writes through to Entity,
 * and marks the wrapper dirty only when the stored value actually changes. OnInitialised builds
 * CoordinateLocation from those parts and their hemisphere indicators once both axes are complete.
 * CalculateLatLong converts a dot-separated degrees, minutes and seconds string into signed
 * decimal degrees.
 */
#region NameSpaces
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Telerik.Windows.Controls.Map;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RENTEVIAStageCoordinatesDetailViewModel : Common.ViewModel.BaseEntityWrapper<RENTEVIAStageCoordinatesDetail>
    {
        #region Variables
        private Location _coordinateLocation;
        private int _tripIndex;
        #endregion

        #region Methods
        /// <summary>
        /// Without an entity the getter yields null and the setter does nothing, not even notify;
        /// the five properties below follow the same pattern.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // Equals treats two nulls as equal, so assigning the current value skips
                    // AddConditionalIsDirty yet still raises the notification below.
                    if (!Equals(Entity.StartDate, value))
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
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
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
            get { return Entity?.LatitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDegree, value))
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
            get { return Entity?.LatitudeMinutes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeMinutes, value))
                    {
                        Entity.LatitudeMinutes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeMinutes);
                }
            }
        }

        public decimal? LongitudeDegree
        {
            get { return Entity?.LongitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeDegree, value))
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
            get { return Entity?.LongitudeMinutes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeMinutes, value))
                    {
                        Entity.LongitudeMinutes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeMinutes);
                }
            }
        }

        private void OnInitialised()
        {
            if (Entity != null)
            {
                // A partial axis, such as degrees without minutes or a blank indicator, leaves
                // that axis null, and then no location is set.
                double? latitude = null;
                double? longitude = null;

                // Example: 12 degrees, 30 minutes and indicator "S" give (12 + 30 / 60) * -1 =
                // -12.5.
                if (LatitudeDegree.HasValue && LatitudeMinutes.HasValue && !string.IsNullOrWhiteSpace(LatitudeIndicator))
                {
                    // Degrees and minutes may carry decimal places, so they are combined directly
                    // rather than through a dot-separated string. S and W give negative values.
                    latitude = (double)(LatitudeDegree.Value + LatitudeMinutes.Value / 60)
                        * (LatitudeIndicator.Contains("S") || LatitudeIndicator.Contains("W") ? -1 : 1);
                }

                // The same sign test is reused, so an indicator containing either S or W negates
                // longitude; 45 degrees 15 minutes "W" gives -45.25.
                if (LongitudeDegree.HasValue && LongitudeMinutes.HasValue && !string.IsNullOrWhiteSpace(LongitudeIndicator))
                {
                    longitude = (double)(LongitudeDegree.Value + LongitudeMinutes.Value / 60)
                        * (LongitudeIndicator.Contains("S") || LongitudeIndicator.Contains("W") ? -1 : 1);
                }

                // With either axis missing, CoordinateLocation is not assigned here and keeps
                // whatever value it already had.
                if (latitude.HasValue && longitude.HasValue)
                {
                    CoordinateLocation = new Location(latitude.Value, longitude.Value);
                }
            }
        }

        /// <summary>
        /// After cleanup the string must hold at least three dot-separated numeric parts; fewer
        /// parts throw an index error, and empty or non-numeric parts make double.Parse throw.
        /// Example: "12.30.36S" becomes -(12 + 0.5 + 0.01) = -12.51.
        /// </summary>
        private double CalculateLatLong(string latLong)
        {
            // The sign is taken before cleanup because the next step strips the hemisphere
            // letters.
            var multiplier = latLong.Contains("S") || latLong.Contains("W") ? -1 : 1;
            latLong = Regex.Replace(latLong, "[^0-9.]", "");
            // Dots here separate degrees, minutes and seconds, so none of the three parts can
            // carry its own decimal places; parts after the third are ignored.
            var splitLatLong = latLong.Split('.');

            double degrees = double.Parse(splitLatLong[0]);
            double minutes = double.Parse(splitLatLong[1]) / 60;
            double seconds = double.Parse(splitLatLong[2]) / 3600;

            return (degrees + minutes + seconds) * multiplier;
        }
        #endregion
    }
}
