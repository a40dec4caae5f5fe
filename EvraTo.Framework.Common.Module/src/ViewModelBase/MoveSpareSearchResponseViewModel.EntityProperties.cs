/*
 * Presents one move-spares search row to a bound view and tracks edits to it. Entity-backed
 * properties read through to the wrapped MoveSpareSearchResponse and return null or 0 when none is
 * wrapped. Their setters write back, mark the row dirty only on a real change, and raise
 * notification on every assignment that has an entity. Setting any of the three transfer counts
 * stores it, marks the row dirty and recomputes TotalTransferStock, which validation then checks
 * against LocationStock. A real selection change is passed on to the SelectionChanged listener,
 * and Cleanup drops that listener and the cached navigate command.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View-model for one row of a move-spares search result. The condition counts and stock
    /// figures live on the wrapped entity. The transfer quantities and VesselId are held only on
    /// this view-model.
    /// </summary>
    public partial class MoveSpareSearchResponseViewModel : BaseEntityWrapper<MoveSpareSearchResponse>
    {
        /// <summary>
        /// Delegates to the three-argument overload with isStartMarkingDirty set to true, so
        /// OnInitialised runs once, through that overload.
        /// </summary>
        public MoveSpareSearchResponseViewModel(MoveSpareSearchResponse entity, INavigationContext context) :
            this(entity, context, true)
        {

        }

        /// <summary>
        /// Entity-based constructors pass false as the base's third argument. The context-only
        /// constructors pass true along with a new empty MoveSpareSearchResponse.
        /// </summary>
        public MoveSpareSearchResponseViewModel(MoveSpareSearchResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Runs after the base constructor has stored the entity, so VesselStock reads the
            // entity's value. If the entity passed in is null, VesselStock falls back to 0 and
            // IsTotalSpareZero becomes true.
            OnInitialised();
        }

        

        /// <summary>
        /// Delegates to the two-argument context overload with isStartMarkingDirty set to true.
        /// </summary>
        public MoveSpareSearchResponseViewModel(INavigationContext context) :
          this(context, true)
        {

        }

        /// <summary>
        /// Wraps a newly created MoveSpareSearchResponse, so Entity is not null and the wrapper
        /// getters read that object rather than their null or 0 fallbacks.
        /// </summary>
        public MoveSpareSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MoveSpareSearchResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// Does not call OnInitialised, so IsTotalSpareZero keeps its default of false.
        /// </summary>
        public MoveSpareSearchResponseViewModel()
        {
        }

        /// <summary>
        /// Called directly by the two constructors that invoke the base. The shorter overloads
        /// reach it by delegating to them.
        /// </summary>
        private void OnInitialised()
        {
            // Evaluated once, at construction only. Later changes to VesselStock do not update
            // this flag.
            IsTotalSpareZero = VesselStock == 0;
        }

        #region Properties
        #region VesselId
        /// <summary>
        /// Held only on this view-model and not written to the entity, so setting it does not mark
        /// the row dirty. ViewSpareDetail sends it as the menu item Identifier. Set raises
        /// notification only when the value differs.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        #endregion
        #region IsTotalSpareZero

        /// <summary>
        /// View state, not stored on the entity and not dirty-tracked. OnInitialised sets it, and
        /// the view may assign it afterwards.
        /// </summary>
        public bool IsTotalSpareZero
        {
            get { return _isTotalSpareZero; }
            set
            {
                Set(() => IsTotalSpareZero, ref _isTotalSpareZero, value);
            }
        }
        #endregion         

        #region Entity Wrappers

        public string VivId
        {
            get
            {
                return Entity != null ? Entity.VivId : null;
            }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        // Only a real change marks the row dirty.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment.
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as VivId: write-through to the entity, dirty only on a real
        /// change, and notification on every assignment that has an entity.
        /// </summary>
        public string VivName
        {
            get
            {
                return Entity != null ? Entity.VivName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VivName, value))
                    {
                        Entity.VivName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivName);
                }
            }
        }
        /// <summary>
        /// HasMultipleMappedComponents is computed from this value. The setter raises notification
        /// for MappedComponentCount itself.
        /// </summary>
        public int MappedComponentCount
        {
            get
            {
                return Entity != null ? Entity.MappedComponentCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        public string MakerReference
        {
            get
            {
                return Entity != null ? Entity.MakerReference : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerReference, value))
                    {
                        Entity.MakerReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReference);
                }
            }
        }

        public string DrawingPosition
        {
            get
            {
                return Entity != null ? Entity.DrawingPosition : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string PlateSheetNumber
        {
            get
            {
                return Entity != null ? Entity.PlateSheetNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        public string MeasurementUnitId
        {
            get
            {
                return Entity != null ? Entity.MeasurementUnitId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MeasurementUnitId, value))
                    {
                        Entity.MeasurementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnitId);
                }
            }
        }

        public string LocationId
        {
            get
            {
                return Entity != null ? Entity.LocationId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        public string PtrId
        {
            get
            {
                return Entity != null ? Entity.PtrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Upper bound for TotalTransferStock in CreateValidationsForMoveSpare. For example, a
        /// location stock of 4 rejects a total of 5.
        /// </summary>
        public int LocationStock
        {
            get
            {
                return Entity != null ? Entity.LocationStock : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LocationStock, value))
                    {
                        Entity.LocationStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationStock);
                }
            }
        }

        /// <summary>
        /// Read once by OnInitialised to set IsTotalSpareZero. Assigning it here updates the entity
        /// and marks the row dirty, but leaves that flag as it was.
        /// </summary>
        public int VesselStock
        {
            get
            {
                return Entity != null ? Entity.VesselStock : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselStock, value))
                    {
                        Entity.VesselStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStock);
                }
            }
        }

        public string LocationName
        {
            get
            {
                return Entity != null ? Entity.LocationName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationName);
                }
            }
        }

        /// <summary>
        /// Limit for NewTransferCount in validation, and the default that SetInitialCounts copies
        /// into it.
        /// </summary>
        public int NewStockCount
        {
            get
            {
                return Entity != null ? Entity.NewStockCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewStockCount, value))
                    {
                        Entity.NewStockCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewStockCount);
                }
            }
        }

        /// <summary>
        /// Limit for ReconditionedTransferCount in validation, and the default that
        /// SetInitialCounts copies into it.
        /// </summary>
        public int ReconditionedStockCount
        {
            get
            {
                return Entity != null ? Entity.ReconditionedStockCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReconditionedStockCount, value))
                    {
                        Entity.ReconditionedStockCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReconditionedStockCount);
                }
            }
        }

        /// <summary>
        /// Limit for UsedTransferCount in validation, and the default that SetInitialCounts copies
        /// into it.
        /// </summary>
        public int UsedStockCount
        {
            get
            {
                return Entity != null ? Entity.UsedStockCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UsedStockCount, value))
                    {
                        Entity.UsedStockCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsedStockCount);
                }
            }
        }

        #endregion
        #region IsSelected
        /// <summary>
        /// View state only: selection is neither written to the entity nor marked dirty.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Set returns true only when the stored value actually changed, and only then is
                // the change handler reached.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }
        #endregion

        #region HasMultipleMappedComponents
        public bool HasMultipleMappedComponents
        {
            get
            {
                // Derived on every read and has no setter. For example, 2 mapped components give
                // true, while 1 or 0 give false.
                return MappedComponentCount > 1;
            }
        }

        #endregion
        #region Transfer Stock Properties
        #region NewTransferCount
        public int NewTransferCount
        {
            get
            {
                return _newTransferCount;
            }
            set
            {
                // The result of Set is ignored. Dirty marking and the total recalculation happen
                // even when the value is unchanged.
                Set(() => NewTransferCount, ref _newTransferCount, value);
                AddConditionalIsDirty();
                // Must run after Set so the total reads the new value of this field.
                SetTotalTransperCount();
            }
        }

        #endregion
        #region ReconditionedTransferCount
        /// <summary>
        /// Follows the same sequence as NewTransferCount: store the value, mark the row dirty, then
        /// recompute the total from the updated field.
        /// </summary>
        public int ReconditionedTransferCount
        {
            get
            {
                return _reconditionedTransferCount;
            }
            set
            {
                Set(() => ReconditionedTransferCount, ref _reconditionedTransferCount, value);
                AddConditionalIsDirty();
                SetTotalTransperCount();
            }
        }

        #endregion
        #region UsedTransferCount
        /// <summary>
        /// Follows the same sequence as NewTransferCount. Because SetInitialCounts assigns this
        /// count last, the total it leaves behind includes all three defaults.
        /// </summary>
        public int UsedTransferCount
        {
            get
            {
                return _usedTransferCount;
            }
            set
            {
                Set(() => UsedTransferCount, ref _usedTransferCount, value);
                AddConditionalIsDirty();
                SetTotalTransperCount();
            }
        }

        #endregion
        #region TotalTransferStock
        /// <summary>
        /// Held only on this view-model. CreateValidationsForMoveSpare requires it to be above 0
        /// and no greater than LocationStock.
        /// </summary>
        public int TotalTransferStock
        {
            get
            {
                return _totalTransferStock;
            }
            set
            {
                // Normally written only by SetTotalTransperCount. A direct assignment is
                // overwritten the next time any of the three condition counts is set.
                Set(() => TotalTransferStock, ref _totalTransferStock, value);
                AddConditionalIsDirty();
            }
        }

        #endregion
        #endregion
        #endregion
        #region Commands
        #region NavigateStockDetailCommand
        #endregion
        #region ViewSpareDetailCommand
        #endregion

        /// <summary>
        /// Writes through the TotalTransferStock setter, so each recomputation marks the row dirty
        /// again and notifies when the sum changes. For example, with reconditioned 1 and used 0,
        /// raising new from 2 to 4 moves the total from 3 to 5.
        /// </summary>
        private void SetTotalTransperCount()
        {
            // For example, new 2 + reconditioned 1 + used 0 gives a total of 3.
            TotalTransferStock = NewTransferCount + ReconditionedTransferCount + UsedTransferCount;
        }

        /// <summary>
        /// The inventory id comes from the command parameter supplied by the view, not from this
        /// row.
        /// </summary>
        private void NavigateStockDetail(string vesselInventoryId)
        {
            // Uses this row's navigation context and passes null as the last argument.
            VMService.ModuleNavigationService.PlannedMaintenance
                .NavigateStockLocationDetails(NavigationContext, vesselInventoryId, null);
        }

        #endregion

        #region OnChanged Methods

        /// <summary>
        /// Reached only when Set reports a real change, so setting the same value again does not
        /// notify listeners.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            RaiseSelectionChanged();
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Drops the selection listener so this row no longer holds a reference to its owner. The
        /// cached navigate command is dropped too, and a later read of NavigateStockDetailCommand
        /// creates a new one.
        /// </summary>
        public override void Cleanup()
        {
            // Cleared before base.Cleanup, so the owner no longer receives selection events from
            // this row during or after teardown.
            SelectionChanged = null;
            _navigateStockDetailCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
