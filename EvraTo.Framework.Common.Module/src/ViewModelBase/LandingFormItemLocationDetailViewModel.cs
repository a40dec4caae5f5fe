/*
 * Wraps a landing form item location record for binding on a vessel screen. Each entity-backed
 * property reads from Entity and writes back to it, and marks the wrapper dirty only when the
 * value really changes. The vessel-aware constructors build a LocationLookupControlViewModel for
 * that vessel and pass it OnSelectedLocationChanged, so picking a location copies its identifier,
 * description and long description into LocationId, Location and LocationHierarchy. A row that
 * already carries a PilId opens read-only. The condition stock counts and IsReadOnly are plain
 * fields that this class never writes to the entity.
 */
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandingFormItemLocationDetailViewModel : BaseEntityWrapper<LandingFormItemLocationDetail>
    {
        /// <summary>
        /// Set once by the vessel-aware constructors and also handed to the location lookup. It
        /// stays null when only the context-and-flag constructor runs.
        /// </summary>
        private readonly string _vesselId;

        /// <summary>
        /// Wraps a loaded location of an item landed on the given vessel.
        /// </summary>
        public LandingFormItemLocationDetailViewModel(LandingFormItemLocationDetail entity, Services.INavigationContext context, string vesselId)
            : base(entity, context, false, true, true)
        {
            _vesselId = vesselId;
            // Initialise runs after the base constructor has stored Entity, so its PilId check
            // sees the loaded value. A loaded row with a PilId therefore starts read-only.
            Initialise(vesselId);
        }

        /// <summary>
        /// A new location of an item landed on the given vessel.
        /// </summary>
        public LandingFormItemLocationDetailViewModel(Services.INavigationContext context, string vesselId)
            : this(context, true)
        {
            // Chaining has already put a fresh LandingFormItemLocationDetail into Entity, so
            // Initialise works on that new record.
            _vesselId = vesselId;
            Initialise(vesselId);
        }

        /// <summary>
        /// The vessel the item was landed on; its locations are chosen from that vessel.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
        }

        /// <summary>
        /// Builds a new entity with the given marking flag but never calls Initialise. Used on its
        /// own, it leaves LocationLookup null, VesselId null and IsReadOnly false.
        /// </summary>
        public LandingFormItemLocationDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingFormItemLocationDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Per-condition stock counts kept only in this view model. Their setters raise change
        /// notifications but neither write to Entity nor call AddConditionalIsDirty.
        /// </summary>
        private int? _newConditionStock;
        private int? _reconditionedConditionStock;
        private int? _usedConditionStock;
        private MaintenanceAttributeLookup _selectedCondition;
        /// <summary>
        /// Turned on by Initialise when the row has a PilId. It is not stored on the entity.
        /// </summary>
        private bool _isReadOnly;

        #region Has Changes
        /// <summary>
        /// Every setter in this region follows one rule. With no Entity it does nothing and raises
        /// nothing. A differing value is written and AddConditionalIsDirty is called. An equal
        /// value skips the write but still raises PropertyChanged.
        /// </summary>
        public string LfdId
        {
            get { return Entity?.LfdId; }
            set
            {
                if(Entity != null)
                {
                    // Strings compare by value here, so null and "" count as different: assigning
                    // "" over null writes the value and marks dirty.
                    if(!Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LfdId);
                }
            }
        }

        public string LfiId
        {
            get { return Entity?.LfiId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LfiId, value))
                    {
                        Entity.LfiId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LfiId);
                }
            }
        }

        public string LocationId
        {
            get { return Entity?.LocationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        public string Location
        {
            get { return Entity?.Location; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string ConditionId
        {
            get { return Entity?.ConditionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }

        public string Condition
        {
            get { return Entity?.Condition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        /// <summary>
        /// Nullable ints compare by value: 5 over 5 only raises the notification, while 0 over null
        /// counts as a change.
        /// </summary>
        public int? AvailableStock
        {
            get { return Entity?.AvailableStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvailableStock, value))
                    {
                        Entity.AvailableStock = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AvailableStock);
                }
            }
        }

        public int? LandingQuantity
        {
            get { return Entity?.LandingQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingQuantity, value))
                    {
                        Entity.LandingQuantity = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingQuantity);
                }
            }
        }

        public int? ReceivedQuantity
        {
            get { return Entity?.ReceivedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQuantity, value))
                    {
                        Entity.ReceivedQuantity = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedQuantity);
                }
            }
        }

        public string PilId
        {
            get { return Entity?.PilId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilId);
                }
            }
        }

        public string VivId
        {
            get { return Entity?.VivId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string LocationHierarchy
        {
            get { return Entity?.LocationHierarchy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationHierarchy, value))
                    {
                        Entity.LocationHierarchy = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationHierarchy);
                }
            }
        }
        #endregion

        /// <summary>
        /// Backing field for LocationLookup. The callback given to the lookup keeps the three
        /// location properties in step with its selection.
        /// </summary>
        private LocationLookupControlViewModel _locationLookup;

        /// <summary>
        /// Shared setup for both vessel-aware constructors. It only ever turns IsReadOnly on, never
        /// off, so an existing PilId locks the row from the start.
        /// </summary>
        private void Initialise(string vesselId)
        {
            LocationLookup = new LocationLookupControlViewModel(this.NavigationContext, vesselId, OnSelectedLocationChanged);

            if (!string.IsNullOrWhiteSpace(PilId))
                IsReadOnly = true;

            // Called last, once the lookup and read-only state have been assigned. Neither of
            // those is entity-backed, so setting them does not go through AddConditionalIsDirty.
            SetStartMarkDirty();
        }


        /// <summary>
        /// Callback invoked by the lookup. A selection whose Entity is null is handled the same as
        /// no selection.
        /// </summary>
        private void OnSelectedLocationChanged(BaseScrollItem<Lookup> selectedLocation)
        {
            if (selectedLocation is not null && selectedLocation.Entity is not null)
            {
                // Each assignment goes through the property setter, so a location that differs
                // from the stored one marks the wrapper dirty. Reselecting the same location
                // raises notifications only.
                LocationId = selectedLocation.Entity.Identifier;
                Location = selectedLocation.Entity.Description;
                LocationHierarchy = selectedLocation.Entity.LongDescription;
            }
            else
            {
                // Clearing all three keeps LocationId, Location and LocationHierarchy from
                // describing a location that is no longer selected.
                LocationId = null;
                Location = null;
                LocationHierarchy = null;
            }
        }


        /// <summary>
        /// Not persisted. It raises a notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        /// <summary>
        /// Assigned by Initialise. Replacing it does not re-run the PilId check or rewire the
        /// location fields on its own.
        /// </summary>
        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                _locationLookup = value;
                RaisePropertyChanged(() => LocationLookup);
            }
        }

        public int? NewConditionStock
        {
            get { return _newConditionStock; }
            set
            {
                _newConditionStock = value;
                RaisePropertyChanged(() => NewConditionStock);
            }
        }

        public int? ReconditionedConditionStock
        {
            get { return _reconditionedConditionStock; }
            set
            {
                _reconditionedConditionStock = value;
                RaisePropertyChanged(() => ReconditionedConditionStock);
            }
        }

        public int? UsedConditionStock
        {
            get { return _usedConditionStock; }
            set
            {
                _usedConditionStock = value;
                RaisePropertyChanged(() => UsedConditionStock);
            }
        }

    }
}
