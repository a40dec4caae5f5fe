/*
 * Wraps an InventoryLocation for a view where a user picks a location and splits a received
 * quantity across it. Constructors either wrap a given entity or create a fresh InventoryLocation,
 * and every path ends in OnInitialised, which registers the blank-location and blank-quantity
 * validations. The extended constructors also store the received and damaged totals and build a
 * LocationLookupControlViewModel that calls OnLocationSelect back. When a pick is made, that
 * callback copies the lookup entry into the entity and, for a new location, fills the quantity
 * split and fires OnValueChanged. PltId, VivId, LocationName, AppId, Quantity and
 * LocationHierarchy are stored on the entity. The quantity-split properties live only in this view
 * model and never call AddConditionalIsDirty.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryLocationViewModel : BaseEntityWrapper<InventoryLocation>
    {
        public InventoryLocationViewModel(InventoryLocation entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; this differs from the fresh-entity constructor below only in
        /// the new InventoryLocation and the third base argument.
        /// </summary>
        public InventoryLocationViewModel(InventoryLocation entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public InventoryLocationViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public InventoryLocationViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InventoryLocation(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Public Fields
        /// <summary>
        /// Public delegate field that a parent sets to hear when OnLocationSelect recomputes the
        /// quantity split; Cleanup clears it.
        /// </summary>
        public Action OnValueChanged;

        #endregion Public Fields

        #region Private fields
        private bool _isNewLocation;
        private int? _damagedQuantity;
        /// <summary>
        /// Total passed in at construction, used as the base for the split; distinct from
        /// _totalReceivedQuantity, the computed figure shown to the user.
        /// </summary>
        private int _totalReceived;
        private LocationLookupControlViewModel _locationLookup;
        private bool _isReadOnly;
        private int? _receivedQuantity;
        private int? _reconditioned;
        private int? _usedNoValue;
        private int _totalReceivedQuantity;
        #endregion

        #region Properties
        public string PltId
        {
            get { return this.Entity == null ? null : this.Entity.PltId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PltId, value))
                    {
                        this.Entity.PltId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PltId);
                }
            }
        }
        public string VivId
        {
            get { return this.Entity == null ? null : this.Entity.VivId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VivId, value))
                    {
                        this.Entity.VivId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VivId);
                }
            }
        }
        public string LocationName
        {
            get { return this.Entity == null ? null : this.Entity.LocationName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LocationName, value))
                    {
                        this.Entity.LocationName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LocationName);
                }
            }
        }
        public string AppId
        {
            get { return this.Entity == null ? null : this.Entity.AppId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AppId, value))
                    {
                        this.Entity.AppId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AppId);
                }
            }
        }
        /// <summary>
        /// Unlike the other setters, this compares boxed ints by value, so assigning the same
        /// number skips AddConditionalIsDirty.
        /// </summary>
        public int Quantity
        {
            get { return this.Entity == null ? 0 : this.Entity.Quantity; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Quantity, value))
                    {
                        this.Entity.Quantity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Quantity);
                }
            }
        }
        public string LocationHierarchy
        {
            get { return this.Entity == null ? null : this.Entity.LocationHierarchy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LocationHierarchy, value))
                    {
                        this.Entity.LocationHierarchy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LocationHierarchy);
                }
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Extended form for an existing entity; it never sets _damagedQuantity, so a later pick
        /// yields a null ReceivedQuantity and the allocated-quantity validation message.
        /// </summary>
        public InventoryLocationViewModel(InventoryLocation entity, INavigationContext context, string vesselId, int receivedQuantity, bool isNewLocation)
            : this(entity, context)
        {
            _totalReceived = receivedQuantity;
            _isNewLocation = isNewLocation;
            // Created after the chained constructor so NavigationContext is already set; the
            // lookup reports picks through OnLocationSelect.
            LocationLookup = new LocationLookupControlViewModel(NavigationContext, vesselId, OnLocationSelect);
            // A location already chosen on the entity is locked against editing.
            if (!string.IsNullOrWhiteSpace(PltId))
            {
                IsReadOnly = true;
            }
        }
        public InventoryLocationViewModel(INavigationContext context, string vesselId, int receivedQuantity, bool isNewLocation, int? damagedQuantity)
         : this(context)
        {
            _totalReceived = receivedQuantity;
            _isNewLocation = isNewLocation;
            // Only this constructor records damaged stock, which OnLocationSelect subtracts from
            // the received total.
            _damagedQuantity = damagedQuantity;
            LocationLookup = new LocationLookupControlViewModel(NavigationContext, vesselId, OnLocationSelect);
            if (!string.IsNullOrWhiteSpace(PltId))
            {
                IsReadOnly = true;
            }
        }
        #endregion

        #region Events
        private void OnLocationSelect(BaseScrollItem<Lookup> selectedItem)
        {
            // A null selection, or one without an entity, clears these three fields to empty
            // strings rather than null.
            this.PltId = (selectedItem != null && selectedItem.Entity != null) ? selectedItem.Entity.Identifier : string.Empty;
            this.LocationName = (selectedItem != null && selectedItem.Entity != null) ? selectedItem.Entity.Description : string.Empty;
            this.LocationHierarchy = (selectedItem != null && selectedItem.Entity != null) ? selectedItem.Entity.LongDescription : string.Empty;
            // Checked after the assignments above, so it sees the new name; a cleared pick leaves
            // an empty name and skips the recalculation. The split is computed only for a new
            // location with no VivId.
            if (this.Entity != null && this.Entity.VivId == null && !string.IsNullOrWhiteSpace(this.Entity.LocationName) && _isNewLocation)
            {
                UsedNoValue = _damagedQuantity;
                // Example: received 10, damaged 3 gives UsedNoValue 3 and ReceivedQuantity 7; an
                // unknown damaged count leaves ReceivedQuantity null.
                ReceivedQuantity = _damagedQuantity == null ? null : _totalReceived - _damagedQuantity;
                // Nulls count as zero here, so ReceivedQuantity 7 with no Reconditioned value
                // gives a total of 7.
                TotalReceivedQuantity = ReceivedQuantity.GetValueOrDefault() + Reconditioned.GetValueOrDefault();
                if (OnValueChanged != null)
                {
                    OnValueChanged();
                }
            }
        }

        #endregion

        #region Methods
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // Each rule returns an empty string when valid and a message otherwise;
            // ReceivedQuantity is checked only for presence, not range.
            this.AddPropertyValidation(() => this.LocationName, () => string.IsNullOrWhiteSpace(this.LocationName) ? "Location cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.ReceivedQuantity, () => !this.ReceivedQuantity.HasValue ? "Allocated quantity cannot be blank." : string.Empty);
        }
        #endregion

        /// <summary>
        /// Clears the callback first so a parent is not called back while the child lookup is torn
        /// down, then releases the lookup before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }

            //clean child
            if (_locationLookup != null)
            {
                _locationLookup.Cleanup();
                _locationLookup = null;
            }

            base.Cleanup();
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                _locationLookup = value;
                RaisePropertyChanged(() => LocationLookup);
            }
        }

        /// <summary>
        /// Set by the extended constructors when the entity already has a PltId; nothing else in
        /// this class resets it.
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
        /// Allocated quantity held in the view model only; OnLocationSelect sets it and a null
        /// value fails validation.
        /// </summary>
        public int? ReceivedQuantity
        {
            get { return _receivedQuantity; }
            set
            {
                _receivedQuantity = value;
                RaisePropertyChanged(() => ReceivedQuantity);
            }
        }

        public int? Reconditioned
        {
            get { return _reconditioned; }
            set
            {
                _reconditioned = value;
                RaisePropertyChanged(() => Reconditioned);
            }
        }

        public int? UsedNoValue
        {
            get { return _usedNoValue; }
            set
            {
                _usedNoValue = value;
                RaisePropertyChanged(() => UsedNoValue);
            }
        }

        /// <summary>
        /// Not derived on read; it changes only when OnLocationSelect or a caller assigns it, so
        /// editing Reconditioned does not update it.
        /// </summary>
        public int TotalReceivedQuantity
        {
            get { return _totalReceivedQuantity; }
            set
            {
                _totalReceivedQuantity = value;
                RaisePropertyChanged(() => TotalReceivedQuantity);
            }
        }
    }
}
