using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen wrapper over a LocationPartDetail holding stock counts for a part. Reads and writes
    /// go straight to Entity.
    /// </summary>
    public class LocationPartDetailViewModel : BaseEntityWrapper<LocationPartDetail>
    {
        public string VesselInventoryId
        {
            get { return Entity != null ? Entity.VesselInventoryId : null; }
            set
            {
                // Without an Entity the value is discarded and bindings are not told.
                if (Entity != null)
                {
                    // Dirty marking happens only when the stored value actually differs.
                    if (!object.Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }
        public string VesselInventoryName
        {
            get { return Entity != null ? Entity.VesselInventoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }
        public int? RemainingOnBoard
        {
            // Null when there is no Entity, which a bound field shows as empty rather than as
            // zero.
            get { return Entity?.RemainingOnBoard; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }
        public long? LocationStock
        {
            get { return Entity?.LocationStock; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationStock, value))
                    {
                        Entity.LocationStock = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires on every assignment, changed or not.
                    RaisePropertyChanged(() => LocationStock);
                }
            }
        }
        public long? VesselStock
        {
            get { return Entity?.VesselStock; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselStock, value))
                    {
                        Entity.VesselStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStock);
                }
            }
        }
        
        #region Constructors

        public LocationPartDetailViewModel(LocationPartDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Wraps a supplied entity; isStartMarkingDirty goes to the base unchanged.
        /// </summary>
        public LocationPartDetailViewModel(LocationPartDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public LocationPartDetailViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates its own empty LocationPartDetail so edits have somewhere to land.
        /// </summary>
        public LocationPartDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LocationPartDetail(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Does no set-up of its own; the properties still read null while Entity is null.
        /// </summary>
        public LocationPartDetailViewModel()
        {

        }

        #endregion
    }
}
