using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Permission;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps stock held at one location, split into new, reconditioned and used quantities. It
    /// keeps a cached total, locks editing when any Pil id is present, and can offer a location
    /// lookup that fills PltId and the location text.
    /// </summary>
    public class InventoryStockDetailsViewModel : BaseEntityWrapper<InventoryStockDetails>
    {
        /// <summary>
        /// Cached sum of the three quantities, with nulls counted as 0.
        /// </summary>
        private int _totalQuantity = 0;
        private bool _isReadOnly = false;
        private LocationLookupControlViewModel _locationLookup;

        #region properties

        public string LocationName
        {
            get => Entity?.LocationName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationName);
                }
            }
        }

        public int? NewStockQuantity
        {
            get => Entity?.NewStockQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewStockQuantity, value))
                    {
                        Entity.NewStockQuantity = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, so the recalculated
                        // total includes it. The other two quantity setters work the same way.
                        OnNewStockQuantityChanged();
                    }

                    RaisePropertyChanged(() => NewStockQuantity);
                }
            }
        }

        public int? ReconditionedQuantity
        {
            get => Entity?.ReconditionedQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReconditionedQuantity, value))
                    {
                        Entity.ReconditionedQuantity = value;
                        AddConditionalIsDirty();
                        OnReconditionedQuantityChanged();
                    }

                    RaisePropertyChanged(() => ReconditionedQuantity);
                }
            }
        }

        public int? UsedStockQuantity
        {
            get => Entity?.UsedStockQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UsedStockQuantity, value))
                    {
                        Entity.UsedStockQuantity = value;
                        AddConditionalIsDirty();
                        OnUsedStockQuantityChanged();
                    }

                    RaisePropertyChanged(() => UsedStockQuantity);
                }
            }
        }

        public string PilIdNew
        {
            get => Entity?.PilIdNew;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilIdNew, value))
                    {
                        Entity.PilIdNew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilIdNew);
                }
            }
        }

        public string PilIdReconditioned
        {
            get => Entity?.PilIdReconditioned;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilIdReconditioned, value))
                    {
                        Entity.PilIdReconditioned = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilIdReconditioned);
                }
            }
        }

        public string PilIdUsedNoValue
        {
            get => Entity?.PilIdUsedNoValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilIdUsedNoValue, value))
                    {
                        Entity.PilIdUsedNoValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilIdUsedNoValue);
                }
            }
        }

        public string PltId
        {
            get => Entity?.PltId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PltId, value))
                    {
                        Entity.PltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PltId);
                }
            }
        }

        public string LocationHierarchy
        {
            get => Entity?.LocationHierarchy;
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

        #region Constructor

        public InventoryStockDetailsViewModel(InventoryStockDetails entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public InventoryStockDetailsViewModel(InventoryStockDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public InventoryStockDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        public InventoryStockDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InventoryStockDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so there is no validation, IsReadOnly stays false and the total
        /// stays 0.
        /// </summary>
        public InventoryStockDetailsViewModel()
        {
        }

        #endregion

        private void OnInitialised()
        {
            // Example: new 3, reconditioned null and used 2 give a total of 5.
            _totalQuantity = NewStockQuantity.GetValueOrDefault() + ReconditionedQuantity.GetValueOrDefault() + UsedStockQuantity.GetValueOrDefault();
            // Read-only when any of the three Pil ids is non-blank. This is evaluated once here,
            // and later changes to those ids do not update it.
            IsReadOnly = !string.IsNullOrWhiteSpace(PilIdNew) || !string.IsNullOrWhiteSpace(PilIdReconditioned) || !string.IsNullOrWhiteSpace(PilIdUsedNoValue);
            CreateValidations();
        }

        private void OnNewStockQuantityChanged()
        {
            // Recomputed from all three fields rather than adjusted by the difference, so the
            // total cannot drift from the entity values.
            _totalQuantity = NewStockQuantity.GetValueOrDefault() + ReconditionedQuantity.GetValueOrDefault() + UsedStockQuantity.GetValueOrDefault();
        }

        private void OnReconditionedQuantityChanged()
        {
            _totalQuantity = NewStockQuantity.GetValueOrDefault() + ReconditionedQuantity.GetValueOrDefault() + UsedStockQuantity.GetValueOrDefault();
        }

        private void OnUsedStockQuantityChanged()
        {
            _totalQuantity = NewStockQuantity.GetValueOrDefault() + ReconditionedQuantity.GetValueOrDefault() + UsedStockQuantity.GetValueOrDefault();
        }

        /// <summary>
        /// Returns the cached value. No property-changed event is raised for it when the quantities
        /// change.
        /// </summary>
        public int TotalQuantity
        {
            get
            {
                return _totalQuantity;
            }
        }

        /// <summary>
        /// Set raises property-changed only when the value actually changes.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }

        /// <summary>
        /// Chains to the (entity, context) constructor first. Validation and IsReadOnly are
        /// therefore in place before the lookup exists, and NavigationContext is already set by the
        /// base.
        /// </summary>
        public InventoryStockDetailsViewModel(INavigationContext context, InventoryStockDetails entity, string vesselId) : this(entity, context)
        {
            LocationLookup = new LocationLookupControlViewModel(NavigationContext, vesselId, (selectedLocation) =>
            {
                // A null selection, or one without an entity, clears all three location fields,
                // which then fails the PltId rule.
                if (selectedLocation != null && selectedLocation.Entity != null)
                {
                    // Each assignment goes through its own setter, so each can mark dirty and
                    // raise its own event.
                    PltId = selectedLocation.Entity.Identifier;
                    // LocationName and LocationHierarchy both take the selected entity's
                    // Description.
                    LocationName = selectedLocation.Entity.Description;
                    LocationHierarchy = selectedLocation.Entity.Description;
                }
                else
                {
                    PltId = null;
                    LocationName = null;
                    LocationHierarchy = null;
                }
            });
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => PltId, () =>
            {
                // The rule checks PltId, not the display name, so a LocationName set without an id
                // still fails.
                if (string.IsNullOrWhiteSpace(PltId))
                {
                    return "Location cannot be blank.";
                }

                return string.Empty;
            });
        }
    }
}
