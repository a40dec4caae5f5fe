/*
 * Wraps an InventoryStockDetails entity so stock can be edited in three quantity categories: new,
 * reconditioned and used. Each quantity setter writes through to the entity, marks the view model
 * dirty and recomputes _totalQuantity. OnInitialised seeds that total and decides IsReadOnly from
 * the three PilId fields. It also registers a rule that the location identifier must not be blank.
 * The vessel-aware constructor builds a location lookup whose selection callback copies the chosen
 * location into PltId, LocationName and LocationHierarchy, or clears all three.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryStockDetailsViewModel : BaseEntityWrapper<InventoryStockDetails>
    {
        #region Properties

        #region Mapped Properties

        /// <summary>
        /// With no Entity the assigned value is discarded and no notification is raised. The dirty
        /// flag and the total refresh happen only on a real change, but the notification is raised
        /// even when the value is unchanged.
        /// </summary>
        public int? NewStockQuantity
        {
            get { return Entity == null ? null : Entity.NewStockQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewStockQuantity, value))
                    {
                        Entity.NewStockQuantity = value;
                        AddConditionalIsDirty();
                        OnNewStockQuantityChanged();
                    }

                    RaisePropertyChanged(() => NewStockQuantity);
                }
            }
        }

        /// <summary>
        /// Follows the NewStockQuantity pattern; a real change refreshes the total through
        /// OnReconditionedQuantityChanged.
        /// </summary>
        public int? ReconditionedQuantity
        {
            get { return Entity == null ? null : Entity.ReconditionedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReconditionedQuantity, value))
                    {
                        Entity.ReconditionedQuantity = value;
                        AddConditionalIsDirty();
                        OnReconditionedQuantityChanged();
                    }

                    RaisePropertyChanged(() => ReconditionedQuantity);
                }
            }
        }

        /// <summary>
        /// Follows the NewStockQuantity pattern; a real change refreshes the total through
        /// OnUsedStockQuantityChanged.
        /// </summary>
        public int? UsedStockQuantity
        {
            get { return Entity == null ? null : Entity.UsedStockQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsedStockQuantity, value))
                    {
                        Entity.UsedStockQuantity = value;
                        AddConditionalIsDirty();
                        OnUsedStockQuantityChanged();
                    }

                    RaisePropertyChanged(() => UsedStockQuantity);
                }
            }
        }

        #endregion

        #region Unmapped Properties

        /// <summary>
        /// Sum of the three quantities, with null counted as zero: new 5, reconditioned null and
        /// used 2 give 7.
        /// </summary>
        private int _totalQuantity;
        private bool _isReadOnly;
        private LocationLookupControlViewModel _locationLookup;

        #endregion

        #endregion

        #region Methods

        #region Validations



        /// <summary>
        /// The rule returns an empty string when valid; a whitespace-only PltId counts as blank.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(
               () => PltId,
                () => string.IsNullOrWhiteSpace(PltId) ? "Location cannot be blank." : string.Empty);
        }

        #endregion

        #region Events

        private void OnInitialised()
        {
            // The same sum as the change handlers, so the total is right before any quantity is
            // edited.
            _totalQuantity = NewStockQuantity.GetValueOrDefault() + ReconditionedQuantity.GetValueOrDefault() + UsedStockQuantity.GetValueOrDefault();
            // Editable only when PilIdNew, PilIdReconditioned and PilIdUsedNoValue are all blank;
            // any one of them holding text makes the record read-only.
            IsReadOnly = !(string.IsNullOrWhiteSpace(PilIdNew) && string.IsNullOrWhiteSpace(PilIdReconditioned)) || !string.IsNullOrWhiteSpace(PilIdUsedNoValue);
            CreateValidations();
        }

        private void OnNewStockQuantityChanged()
        {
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

        #endregion

        #region Constructor

        /// <summary>
        /// The chained (entity, context) constructor runs first, so Entity and NavigationContext
        /// are set before the lookup is built with NavigationContext.
        /// </summary>
        public InventoryStockDetailsViewModel(INavigationContext context, InventoryStockDetails entity, string vesselId) : this( entity, context)
        {
            LocationLookup = new LocationLookupControlViewModel(NavigationContext, vesselId, (BaseScrollItem<Lookup> selectedLocation) =>
            {
                // A null selection, or a selection without an Entity, clears the location, which
                // the PltId rule then reports as blank.
                if (selectedLocation != null && selectedLocation.Entity != null)
                {
                    PltId = selectedLocation.Entity.Identifier;
                    LocationName = selectedLocation.Entity.Description;
                    // The hierarchy field receives the same Description as LocationName.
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

        #endregion

        #endregion
    }
}
