/*
 * Wraps one landing-basket row so a grid can select it for landing, fill in a quantity and a
 * reason, and open the spare it refers to. The entity-backed properties read and write the wrapped
 * LandingBasketResponse and mark the wrapper dirty on real changes. UI-only state such as the
 * selected reason lookup and the read-only flag lives in private fields and never marks it dirty.
 * OnInitialised runs once from the entity constructors: it computes the location and inventory
 * flags, locks the quantity and registers the validations, both of which only complain while the
 * row is selected. OnIsSelectedChanged sets or clears the landing input and then notifies any
 * SelectionChanged listener.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandingBasketResponseViewModel : BaseEntityWrapper<LandingBasketResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingBasketResponseViewModel(LandingBasketResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingBasketResponseViewModel(LandingBasketResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor so that Entity is already set when PilId and VivId
            // are read for the initial flags.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingBasketResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingBasketResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingBasketResponse(), context, true, isStartMarkingDirty, true)
        {
            // Same initialisation as for an existing entity, here on a fresh
            // LandingBasketResponse, so every id starts out empty and both IsLocationAvailable and
            // IsInventory start false.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public LandingBasketResponseViewModel()
        {
        }

        private bool _isSelected;
        /// <summary>
        /// Single callback raised after each pass of OnIsSelectedChanged; null means nobody
        /// listens, and plain assignment replaces any earlier handler.
        /// </summary>
        public Action SelectionChanged;

        private RelayCommand _viewSpareDetailCommand;
        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // Created on first access and then reused; CanViewSpareDetail is passed as the
                // can-execute check, so the command stays disabled for rows without an inventory
                // id.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }
        /// <summary>
        /// The spare opens when the row names its inventory item.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // Null, empty or whitespace VivId disables the command, because ViewSpareDetail needs
            // it to locate the spare.
            return !string.IsNullOrWhiteSpace(VivId);
        }

        private void ViewSpareDetail()
        {
            // The menu item carries the vessel id and the Spares type; together with VivId and
            // PtrId it tells the planned-maintenance navigation which spare to open for add or
            // edit.
            UserMenuItem userMenuItem = new UserMenuItem();
            userMenuItem.Identifier = VesselId;
            userMenuItem.UserMenuItemType = UserMenuItemType.Spares;
            // The named flag is passed as true on every call from this row.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenuItem, VivId, PtrId, isScreenHavingMaintenanceGridView: true);
        }

        /// <summary>
        /// Invokes the callback only when one is attached, so a row with no listener can still
        /// change selection.
        /// </summary>
        private void RaiseOnSelectionChange()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        #region Validations

        /// <summary>
        /// Both rules are registered once per construction, through OnInitialised, and both return
        /// an empty string when the rule passes.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => LandingQuantity, () =>
            {
                // Unselected rows never fail, so a grid can hold many rows with blank quantities.
                if (IsSelected)
                {
                    if (!LandingQuantity.HasValue)
                    {
                        return "Landing qty. cannot be blank.";
                    }
                    else if (LandingQuantity > AvailableStock)
                    {
                        return "Landing qty. should be less than or equal to available stock.";
                    }
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SelectedLandingReason, () =>
            {
                // The rule checks the lookup object, not MlaIdReason, so a row whose reason id is
                // set but whose SelectedLandingReason is null still fails.
                if (IsSelected && SelectedLandingReason == null)
                {
                    return "Reason for landing cannot be blank.";
                }
                return string.Empty;
            });
        }
        #endregion Validations

        #region Methods

        /// <summary>
        /// Sets the landing input to match the current IsSelected value, then reports the change.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                // A row with a serial number stands for a single item, so its quantity is fixed at
                // 1. The read-only flag is left as it was, which is true after OnInitialised, so
                // the user cannot edit it.
                if (!string.IsNullOrWhiteSpace(SerialNumber))
                {
                    LandingQuantity = 1;
                }
                else
                {
                    // Without a serial number the user must type the quantity, and the
                    // LandingQuantity rule then requires it and caps it at AvailableStock.
                    IsLandedQtyReadOnly = false;
                }
            }
            else
            {
                IsLandedQtyReadOnly = true;
                // Clears the landing input so a deselected row carries no quantity, reason or
                // remark back into the entity.
                LandingQuantity = null;
                SelectedLandingReason = null;
                Remark = null;
            }
            IsLandedQtyReadOnly = IsLandedQtyReadOnly && IsSelected;
            // Counts the selection change itself toward the dirty state, on top of any calls the
            // setters above have made.
            AddConditionalIsDirty();
            // Listeners are notified last, so they see the quantity, reason and read-only flag
            // already settled.
            RaiseOnSelectionChange();
        }

        /// <summary>
        /// Copies the chosen lookup's id and name into the entity fields; a null lookup clears both
        /// so the entity never keeps a stale reason.
        /// </summary>
        private void OnSelectedLandingReasonChanged()
        {
            if (SelectedLandingReason != null)
            {
                MlaIdReason = SelectedLandingReason.AttributeId;
                LandingReason = SelectedLandingReason.AttributeName;
            }
            else
            {
                MlaIdReason = null;
                LandingReason = null;
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern: the getter returns null (or false)
        /// when there is no Entity, and the setter then ignores the write. The entity field is only
        /// written, and AddConditionalIsDirty only called, when object.Equals reports a real
        /// change. PropertyChanged is raised on every set, even when the value is unchanged.
        /// </summary>
        public string LfbId
        {
            get { return Entity == null ? null : Entity.LfbId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LfbId, value))
                    {
                        Entity.LfbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LfbId);
                }
            }
        }

        /// <summary>
        /// Also used as the identifier of the menu item built by ViewSpareDetail.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string MlaIdUISource
        {
            get { return Entity == null ? null : Entity.MlaIdUISource; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdUISource, value))
                    {
                        Entity.MlaIdUISource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdUISource);
                }
            }
        }
        public string UISourceDescription
        {
            get { return Entity == null ? null : Entity.UISourceDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UISourceDescription, value))
                    {
                        Entity.UISourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UISourceDescription);
                }
            }
        }
        public string MlaIdSource
        {
            get { return Entity == null ? null : Entity.MlaIdSource; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }
        public string SourceDescription
        {
            get { return Entity == null ? null : Entity.SourceDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceDescription, value))
                    {
                        Entity.SourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceDescription);
                }
            }
        }
        public string SourceId
        {
            get { return Entity == null ? null : Entity.SourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        /// <summary>
        /// Its value at construction decides IsLocationAvailable; the setter does not recompute
        /// that flag.
        /// </summary>
        public string PilId
        {
            get { return Entity == null ? null : Entity.PilId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }
        public string LocationId
        {
            get { return Entity == null ? null : Entity.LocationId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationId, value))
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
            get { return Entity == null ? null : Entity.Location; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Location, value))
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
            get { return Entity == null ? null : Entity.ConditionId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionId, value))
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
            get { return Entity == null ? null : Entity.Condition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }
        /// <summary>
        /// Upper bound for LandingQuantity in the validation rule; a null value leaves the quantity
        /// unbounded.
        /// </summary>
        public int? AvailableStock
        {
            get { return Entity == null ? null : Entity.AvailableStock; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvailableStock, value))
                    {
                        Entity.AvailableStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableStock);
                }
            }
        }
        /// <summary>
        /// Set to 1 or to null by OnIsSelectedChanged, and checked by the first validation rule
        /// only while the row is selected.
        /// </summary>
        public int? LandingQuantity
        {
            get { return Entity == null ? null : Entity.LandingQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingQuantity, value))
                    {
                        Entity.LandingQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingQuantity);
                }
            }
        }
        /// <summary>
        /// Filled from SelectedLandingReason.AttributeId by OnSelectedLandingReasonChanged, and
        /// cleared with it.
        /// </summary>
        public string MlaIdReason
        {
            get { return Entity == null ? null : Entity.MlaIdReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdReason, value))
                    {
                        Entity.MlaIdReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdReason);
                }
            }
        }
        /// <summary>
        /// Holds the display name of the chosen lookup, copied next to MlaIdReason.
        /// </summary>
        public string LandingReason
        {
            get { return Entity == null ? null : Entity.LandingReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingReason, value))
                    {
                        Entity.LandingReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingReason);
                }
            }
        }
        /// <summary>
        /// Cleared together with quantity and reason when the row is deselected.
        /// </summary>
        public string Remark
        {
            get { return Entity == null ? null : Entity.Remark; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }
        public bool? IsReceiveApplicable
        {
            get { return Entity == null ? null : Entity.IsReceiveApplicable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReceiveApplicable, value))
                    {
                        Entity.IsReceiveApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReceiveApplicable);
                }
            }
        }
        /// <summary>
        /// Passed to the spare navigation together with VivId.
        /// </summary>
        public string PtrId
        {
            get { return Entity == null ? null : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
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
            get { return Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get { return Entity == null ? null : Entity.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string PlateSheetNumber
        {
            get { return Entity == null ? null : Entity.PlateSheetNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get { return Entity == null ? null : Entity.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public string MeasurementUnit
        {
            get { return Entity == null ? null : Entity.MeasurementUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }
        public string PartType
        {
            get { return Entity == null ? null : Entity.PartType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartType, value))
                    {
                        Entity.PartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartType);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so a missing Entity reads as false instead of null.
        /// </summary>
        public bool IsDangerousGood
        {
            get { return Entity == null ? false : Entity.IsDangerousGood; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDangerousGood, value))
                    {
                        Entity.IsDangerousGood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGood);
                }
            }
        }
        public string InventoryName
        {
            get { return Entity == null ? null : Entity.InventoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryName, value))
                    {
                        Entity.InventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryName);
                }
            }
        }
        /// <summary>
        /// Decides in OnIsSelectedChanged whether the quantity is fixed at 1 or typed by the user.
        /// </summary>
        public string SerialNumber
        {
            get { return Entity == null ? null : Entity.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        /// <summary>
        /// Enables ViewSpareDetailCommand and, at construction, sets IsInventory; a change through
        /// this setter does not refresh either flag.
        /// </summary>
        public string VivId
        {
            get { return Entity == null ? null : Entity.VivId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public bool IsAddedToLandingBasket
        {
            get { return Entity == null ? false : Entity.IsAddedToLandingBasket; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAddedToLandingBasket, value))
                    {
                        Entity.IsAddedToLandingBasket = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAddedToLandingBasket);
                }
            }
        }

        /// <summary>
        /// Backing fields for UI state that is kept outside the entity; their setters raise
        /// PropertyChanged but never mark the wrapper dirty.
        /// </summary>
        private bool _isLandedQtyReadOnly;
        private MaintenanceAttributeLookup _selectedLandingReason;
        private bool _isNewItem;
        private bool _isLocationAvailable;
        private bool _isInventory;

        /// <summary>
        /// The flags are written through their fields and raised explicitly, so these first values
        /// go out as property notifications without going through the public setters.
        /// </summary>
        private void OnInitialised()
        {
            // The quantity starts locked until the row is selected without a serial number.
            IsLandedQtyReadOnly = true;
            // Computed once from the values at construction; for example, a row with PilId set
            // shows its location as available.
            _isLocationAvailable = !string.IsNullOrWhiteSpace(PilId);
            RaisePropertyChanged(() => IsLocationAvailable);

            _isInventory = !string.IsNullOrWhiteSpace(VivId);
            RaisePropertyChanged(() => IsInventory);
            // Registered last, after the flags, so the rules are in place before any user edit.
            CreateValidations();
        }
        #endregion Properties

        public bool IsLandedQtyReadOnly
        {
            get { return _isLandedQtyReadOnly; }
            set
            {
                _isLandedQtyReadOnly = value;
                RaisePropertyChanged(() => IsLandedQtyReadOnly);
            }
        }

        /// <summary>
        /// Only stores the lookup; OnSelectedLandingReasonChanged copies its id and name into the
        /// entity.
        /// </summary>
        public MaintenanceAttributeLookup SelectedLandingReason
        {
            get { return _selectedLandingReason; }
            set
            {
                _selectedLandingReason = value;
                RaisePropertyChanged(() => SelectedLandingReason);
            }
        }

        public bool IsLocationAvailable
        {
            get { return _isLocationAvailable; }
            set
            {
                _isLocationAvailable = value;
                RaisePropertyChanged(() => IsLocationAvailable);
            }
        }

        public bool IsInventory
        {
            get { return _isInventory; }
            set
            {
                _isInventory = value;
                RaisePropertyChanged(() => IsInventory);
            }
        }
    }
}
