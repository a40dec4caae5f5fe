/*
 * Wraps a region coordinate record for binding and adds LocationValue, a map Location built from
 * the decimal latitude and longitude. Both constructors hand an entity to the base and then call
 * OnInitialised, which builds LocationValue once. After that the coordinates and LocationValue are
 * independent, so editing one does not update the other. The first constructor wraps a fresh
 * entity as new and the second wraps an existing one.
 */
using System;
using Telerik.Windows.Controls.Map;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RENTEVIARegionCoordinatesDetailViewModel : BaseEntityWrapper<RENTEVIARegionCoordinatesDetail>
    {
        /// <summary>
        /// Stays null when either coordinate was missing at construction.
        /// </summary>
        private Location _locationValue;
        public string ErcId
        {
            get => Entity == null ? null : Entity.ErcId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ErcId, value))
                    {
                        Entity.ErcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErcId);
                }
            }
        }
        public string RegionName
        {
            get => Entity == null ? null : Entity.RegionName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegionName, value))
                    {
                        Entity.RegionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegionName);
                }
            }
        }
        public Decimal? LatitudeCoordinate
        {
            get => Entity == null ? null : Entity.LatitudeCoordinate;
            set
            {
                if (Entity != null)
                {
                    // Nullable<decimal>.Equals compares numerically, so 1.0 and 1.00 count as
                    // equal and do not mark the record dirty, while null to 0 does.
                    if (!Entity.LatitudeCoordinate.Equals(value))
                    {
                        Entity.LatitudeCoordinate = value;
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged fires for LatitudeCoordinate only, and LocationValue keeps
                    // the point built at construction; the longitude setter behaves the same way.
                    RaisePropertyChanged(() => LatitudeCoordinate);
                }
            }
        }
        public Decimal? LongitudeCoordinate
        {
            get => Entity == null ? null : Entity.LongitudeCoordinate;
            set
            {
                if (Entity != null)
                {
                    if (!Entity.LongitudeCoordinate.Equals(value))
                    {
                        Entity.LongitudeCoordinate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeCoordinate);
                }
            }
        }

        /// <summary>
        /// Always wraps a new empty RENTEVIARegionCoordinatesDetail before calling OnInitialised.
        /// </summary>
        public RENTEVIARegionCoordinatesDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new RENTEVIARegionCoordinatesDetail(), context, true, isStartMarkingDirty, true)
        {
            // The fresh entity's own coordinates decide whether a location is built here, and
            // LocationValue stays null unless both already hold values.
            this.OnInitialised();
        }
        /// <summary>
        /// Wraps a coordinate the service returned; both coordinates must be set.
        /// </summary>
        public RENTEVIARegionCoordinatesDetailViewModel(RENTEVIARegionCoordinatesDetail entity, INavigationContext context) : base(entity, context)
        {
            // If the entity lacks either coordinate, construction still succeeds and LocationValue
            // stays null.
            this.OnInitialised();
        }
        private void OnInitialised()
        {
            // .Value throws InvalidOperationException when a coordinate is null, so the location
            // is only built when both are set. The decimal to double cast may lose trailing precision, e.g.
            // 12.3456789012345678 becomes about 12.345678901234567.
            if (LatitudeCoordinate.HasValue && LongitudeCoordinate.HasValue)
                LocationValue = new Location((Double)LatitudeCoordinate.Value, (Double)LongitudeCoordinate.Value);
        }

        public Location LocationValue
        {
            get { return _locationValue; }
            set
            {
                // Setting it neither writes the coordinates back to the entity nor calls
                // AddConditionalIsDirty, so a change made only through this property leaves the
                // record unchanged.
                _locationValue = value;
                RaisePropertyChanged(() => LocationValue);
            }
        }
    }
}
