/*
 * Wraps a purchase basket line entity for data binding: it exposes the entity's stock, cost and
 * criticality values as properties that raise change notifications, and derives an estimated
 * price, stock-level flags and a tooltip from them. Most properties read from and write to the
 * wrapped entity directly and return defaults when no entity is attached. The constructor runs
 * OnInitialised once, which sets the initial selection and computes the derived values. Three
 * lazily built commands navigate to the spare editor or fetch, on demand, the requesting sources
 * and pending orders. Each fetched list is cached in a field, and Cleanup releases those lists and
 * the commands.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PurchaseBasketResponseViewModel : BaseEntityWrapper<PurchaseBasketResponse>
    {
        /// <summary>
        /// Backs CanViewSpareDetail and starts as false, so the spare detail command is built with
        /// false unless the property is set before the command is first read.
        /// </summary>
        private bool _canViewSpareDetail;
        #region Properties

        /// <summary>
        /// Occurs when {Selection} changed.
        /// </summary>
        public System.Action SelectionChanged;

        /// <summary>
        /// Copied from the constructor argument and read only once, in OnInitialised, where it
        /// becomes the initial value of the selection field.
        /// </summary>
        private bool _showDefaultSelection;
        /// <summary>
        /// Backs EstimatedPrice. OnInitialised fills it from RequestedQuantity and
        /// LastPurchaseCost; the setters of those two properties do not change it.
        /// </summary>
        private decimal? _estimatedPrice;

        /// <summary>
        /// Gets or sets the component identifier.
        /// </summary>
        /// <value>
        /// The component identifier.
        /// </value>
        public string ComponentId
        {
            // Reads through to the entity and returns null when no entity is attached; every
            // entity-backed property in the class follows this same getter shape.
            get { return this.Entity != null ? this.Entity.ComponentId : default(string); }
            // Every entity-backed setter follows this shape: nothing happens without an entity,
            // the entity is written and the dirty hook runs only when the value differs, and the
            // notification is raised whenever an entity exists.
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals copes with null on either side, so null to null counts as
                    // unchanged, while null to an empty string counts as a change and marks the
                    // wrapper dirty.
                    if (!object.Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings refresh on every
                    // assignment as long as the entity exists.
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        /// <value>
        /// The name of the component.
        /// </value>
        public string ComponentName
        {
            get { return this.Entity != null ? this.Entity.ComponentName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public string Model
        {
            get { return this.Entity != null ? this.Entity.Model : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Model, value))
                    {
                        this.Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Model);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel inventory identifier.
        /// </summary>
        /// <value>
        /// The vessel inventory identifier.
        /// </value>
        public string VesselInventoryId
        {
            get { return this.Entity != null ? this.Entity.VesselInventoryId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselInventoryId, value))
                    {
                        this.Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselInventoryId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the part.
        /// </summary>
        /// <value>
        /// The name of the part.
        /// </value>
        public string PartName
        {
            get { return this.Entity != null ? this.Entity.PartName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PartName, value))
                    {
                        this.Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PartName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maker reference number.
        /// </summary>
        /// <value>
        /// The maker reference number.
        /// </value>
        public string MakerReferenceNumber
        {
            get { return this.Entity != null ? this.Entity.MakerReferenceNumber : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MakerReferenceNumber, value))
                    {
                        this.Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the drawing position.
        /// </summary>
        /// <value>
        /// The drawing position.
        /// </value>
        public string DrawingPosition
        {
            get { return this.Entity != null ? this.Entity.DrawingPosition : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DrawingPosition, value))
                    {
                        this.Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        /// <summary>
        /// Gets or sets the plate sheet number.
        /// </summary>
        /// <value>
        /// The plate sheet number.
        /// </value>
        public string PlateSheetNumber
        {
            get { return this.Entity != null ? this.Entity.PlateSheetNumber : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlateSheetNumber, value))
                    {
                        this.Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the measurement unit.
        /// </summary>
        /// <value>
        /// The measurement unit.
        /// </value>
        public string MeasurementUnit
        {
            get { return this.Entity != null ? this.Entity.MeasurementUnit : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MeasurementUnit, value))
                    {
                        this.Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rob.
        /// </summary>
        /// <value>
        /// The rob.
        /// </value>
        public int? ROB
        {
            // Null here is not the same as zero. The ROB comparison properties treat a missing
            // value as no shortfall instead of reading it as zero stock.
            get { return this.Entity != null ? this.Entity.ROB : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ROB, value))
                    {
                        this.Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ROB);
                }
            }
        }

        /// <summary>
        /// Gets or sets the requested quantity.
        /// </summary>
        /// <value>
        /// The requested quantity.
        /// </value>
        public int? RequestedQuantity
        {
            // Read in OnInitialised as the quantity factor of EstimatedPrice; a null quantity
            // there counts as zero.
            get { return this.Entity != null ? this.Entity.RequestedQuantity : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedQuantity, value))
                    {
                        this.Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedQuantity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the is critical.
        /// </summary>
        /// <value>
        /// The is critical.
        /// </value>
        public bool? IsCritical
        {
            // Nullable flag: null, false and true are three distinct values to object.Equals, so
            // moving from null to false marks the wrapper dirty.
            get { return this.Entity != null ? this.Entity.IsCritical : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is technical critical.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is technical critical; otherwise, <c>false</c>.
        /// </value>
        public bool? IsTechnicalCritical
        {
            get { return this.Entity != null ? this.Entity.IsTechnicalCritical : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsTechnicalCritical, value))
                    {
                        this.Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsTechnicalCritical);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is operational critical.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is operational critical; otherwise, <c>false</c>.
        /// </value>
        public bool? IsOperationalCritical
        {
            get { return this.Entity != null ? this.Entity.IsOperationalCritical : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOperationalCritical, value))
                    {
                        this.Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOperationalCritical);
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum stock.
        /// </summary>
        /// <value>
        /// The minimum stock.
        /// </value>
        public int? MinimumStock
        {
            get { return this.Entity != null ? this.Entity.MinimumStock : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MinimumStock, value))
                    {
                        this.Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MinimumStock);
                }
            }
        }

        /// <summary>
        /// Gets or sets the technical minimum stock.
        /// </summary>
        /// <value>
        /// The technical minimum stock.
        /// </value>
        public int? TechnicalMinStock
        {
            // One side of the IsROBLessThanTechMin comparison; a null here makes that flag false
            // whatever ROB holds.
            get { return this.Entity != null ? this.Entity.TechnicalMinStock : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TechnicalMinStock, value))
                    {
                        this.Entity.TechnicalMinStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalMinStock);
                }
            }
        }

        /// <summary>
        /// Gets or sets the operational minimum stock.
        /// </summary>
        /// <value>
        /// The operational minimum stock.
        /// </value>
        public int? OperationalMinStock
        {
            // One side of the IsROBLessThanOprMin comparison; a null here makes that flag false
            // whatever ROB holds.
            get { return this.Entity != null ? this.Entity.OperationalMinStock : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OperationalMinStock, value))
                    {
                        this.Entity.OperationalMinStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OperationalMinStock);
                }
            }
        }

        /// <summary>
        /// Gets or sets the recommended rob.
        /// </summary>
        /// <value>
        /// The recommended rob.
        /// </value>
        public int? RecommendedROB
        {
            get { return this.Entity != null ? this.Entity.RecommendedROB : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RecommendedROB, value))
                    {
                        this.Entity.RecommendedROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RecommendedROB);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reorder level quantity.
        /// </summary>
        /// <value>
        /// The reorder level quantity.
        /// </value>
        public int? ReorderLevelQuantity
        {
            get { return this.Entity != null ? this.Entity.ReorderLevelQuantity : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReorderLevelQuantity, value))
                    {
                        this.Entity.ReorderLevelQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReorderLevelQuantity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the pending orders.
        /// </summary>
        /// <value>
        /// The pending orders.
        /// </value>
        public int? PendingOrders
        {
            // Read in OnInitialised to set IsPendingOrderCountZero; changing it afterwards through
            // this setter does not update that flag.
            get { return this.Entity != null ? this.Entity.PendingOrders : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PendingOrders, value))
                    {
                        this.Entity.PendingOrders = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PendingOrders);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last purchase cost.
        /// </summary>
        /// <value>
        /// The last purchase cost.
        /// </value>
        public decimal? LastPurchaseCost
        {
            // Feeds EstimatedPrice at construction and LastPurchaseCostValue on every read. A null
            // cost gives a null estimate and a zero value.
            get { return this.Entity != null ? this.Entity.LastPurchaseCost : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastPurchaseCost, value))
                    {
                        this.Entity.LastPurchaseCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastPurchaseCost);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dangerous goods.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dangerous goods; otherwise, <c>false</c>.
        /// </value>
        public bool? IsDangerousGoods
        {
            get { return this.Entity != null ? this.Entity.IsDangerousGoods : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDangerousGoods, value))
                    {
                        this.Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDangerousGoods);
                }
            }
        }

        /// <summary>
        /// Gets or sets the source identifier.
        /// </summary>
        /// <value>
        /// The source identifier.
        /// </value>
        public string SourceId
        {
            get { return this.Entity != null ? this.Entity.SourceId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SourceId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public string Source
        {
            get { return this.Entity != null ? this.Entity.Source : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Source, value))
                    {
                        this.Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Source);
                }
            }
        }

        /// <summary>
        /// Gets or sets the purchase basket identifier.
        /// </summary>
        /// <value>
        /// The purchase basket identifier.
        /// </value>
        public string PurchaseBasketId
        {
            get { return this.Entity != null ? this.Entity.PurchaseBasketId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PurchaseBasketId, value))
                    {
                        this.Entity.PurchaseBasketId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PurchaseBasketId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the requested by.
        /// </summary>
        /// <value>
        /// The requested by.
        /// </value>
        public string RequestedBy
        {
            get { return this.Entity != null ? this.Entity.RequestedBy : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedBy, value))
                    {
                        this.Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the remark.
        /// </summary>
        /// <value>
        /// The remark.
        /// </value>
        public string Remark
        {
            get { return this.Entity != null ? this.Entity.Remark : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        /// <summary>
        /// Gets or sets the requested date.
        /// </summary>
        /// <value>
        /// The requested date.
        /// </value>
        public System.DateTime? RequestedDate
        {
            // Nullable date compared through object.Equals, so assigning the same instant again
            // does not mark the wrapper dirty but still raises the notification.
            get { return this.Entity != null ? this.Entity.RequestedDate : default(System.DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedDate, value))
                    {
                        this.Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedDate);
                }
            }
        }

        /// <summary>
        /// Cache of requesting sources. GetOrdersRequestedFromList fetches only while this is null,
        /// so the first successful, non-empty load is kept until Cleanup clears it.
        /// </summary>
        private List<RequestedQuantityDetailViewModel> _requestedFromSourceList;
        private bool _isSelected;
        private bool _isSorted;
        /// <summary>
        /// Cache of pending orders, loaded by GetPendingOrder only while null and cleared in
        /// Cleanup.
        /// </summary>
        private List<PendingOrderDetailResponseViewModel> _pendingOrderlist;
        /// <summary>
        /// Backs IsPendingOrderCountZero. OnInitialised sets it to true only when PendingOrders is
        /// above zero.
        /// </summary>
        private bool _isPendingOrderCountZero;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Shorter constructor: forwards with dirty marking switched on and the default selection
        /// switched off, so the line starts unselected.
        /// </summary>
        public PurchaseBasketResponseViewModel(PurchaseBasketResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, entity, true, false)
        {
        }

        /// <summary>
        /// Wraps a basket line; with showDefaultSelection the line starts selected.
        /// </summary>
        public PurchaseBasketResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, PurchaseBasketResponse entity, bool isStartMarkingDirty, bool showDefaultSelection)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Must be stored before OnInitialised runs, because that method copies this value into
            // the selection field.
            _showDefaultSelection = showDefaultSelection;
            // Runs after the base constructor has attached the entity, so the derived values are
            // computed from the entity's loaded data.
            OnInitialised();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Computes the initial state once per instance: the selection, the pending orders flag and
        /// the estimated price. Later edits to the source properties do not rerun it.
        /// </summary>
        private void OnInitialised()
        {
            // The field is written directly and the change is announced by the explicit
            // notification that follows, instead of going through a property assignment.
            _isSelected = _showDefaultSelection;

            RaisePropertyChanged(() => IsSelected);

            // True only for a positive count: PendingOrders 3 gives true, while 0 or null gives
            // false, since a lifted comparison with null yields false.
            IsPendingOrderCountZero = PendingOrders > 0 && PendingOrders.HasValue;

            // The quantity falls back to zero when null, and multiplying by a null cost gives
            // null. For example, quantity 4 and cost 12.50 give 50.00, while a null quantity and
            // cost 12.50 give 0.00.
            decimal? estPrice = System.Convert.ToDecimal(RequestedQuantity.GetValueOrDefault()) * LastPurchaseCost;

            // A null cost always yields a null estimate, so a missing price is never shown as
            // zero.
            EstimatedPrice = LastPurchaseCost == null ? default(decimal?) : estPrice;
        }

        /// <summary>
        /// Non-nullable view of LastPurchaseCost: for example 12.50 stays 12.50 and null becomes
        /// 0.00, so callers can do arithmetic without null checks.
        /// </summary>
        public decimal LastPurchaseCostValue
        {
            get
            {
                return LastPurchaseCost.HasValue ? LastPurchaseCost.GetValueOrDefault() : 0.00m;
            }
        }

        /// <summary>
        /// Compares ROB against TechnicalMinStock. It is true only when both values are present
        /// and ROB is strictly lower. For example, ROB 2 with minimum 3 gives true, ROB 3 with
        /// minimum 3 gives false, and a null on either side gives false.
        /// </summary>
        public bool IsROBLessThanTechMin
        {
            get
            {
                // The HasValue checks are needed because GetValueOrDefault turns null into 0.
                // Without them, ROB null and minimum 3 would compare 0 < 3 and wrongly report a
                // shortfall.
                return (ROB.GetValueOrDefault() < TechnicalMinStock.GetValueOrDefault()) && (ROB.HasValue && TechnicalMinStock.HasValue);
            }
        }

        /// <summary>
        /// Same rule as the technical check, applied to OperationalMinStock: ROB 1 with minimum 2
        /// gives true, ROB 2 with minimum 2 gives false, and a null on either side gives false.
        /// </summary>
        public bool IsROBLessThanOprMin
        {
            get
            {
                return (ROB.GetValueOrDefault() < OperationalMinStock.GetValueOrDefault()) && (ROB.HasValue && OperationalMinStock.HasValue);
            }
        }

        public string ToolTipRobAsPerTechOprMin
        {
            get
            {
                // The combined case must be tested first; otherwise a line below both minimums
                // would match only the operational branch. For example, ROB 1 with both minimums
                // at 5 returns the combined message.
                if (IsROBLessThanTechMin && IsROBLessThanOprMin)
                {
                    return "ROB is less than Tech Min and Opr Min.";
                }
                else if (IsROBLessThanOprMin)
                {
                    return "ROB is less than Opr Min.";
                }
                else if (IsROBLessThanTechMin)
                {
                    return "ROB is less than Tech Min.";
                }
                else
                {
                    // An empty string when ROB is not below either minimum, including when any of
                    // the three values is null.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Entity-backed text that follows the same null-entity and change-check pattern as the
        /// other entity properties.
        /// </summary>
        public string OperationImpactName
        {
            get { return this.Entity != null ? this.Entity.OperationImpactName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OperationImpactName, value))
                    {
                        this.Entity.OperationImpactName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OperationImpactName);
                }
            }
        }

        public string OperationImpactDesc
        {
            get { return this.Entity != null ? this.Entity.OperationImpactDesc : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OperationImpactDesc, value))
                    {
                        this.Entity.OperationImpactDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OperationImpactDesc);
                }
            }
        }

        /// <summary>
        /// Identifier passed as the first argument when requested-quantity details are fetched; it
        /// is held only in this wrapper, not on the entity.
        /// </summary>
        private string _mainComponentId;
        /// <summary>
        /// Each command field is created on first read of its property and set back to null in
        /// Cleanup, so a read after Cleanup builds a new command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _getPendingOrderDetailCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _getOrdersRequestedFromCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewSpareDetailCommand;

        /// <summary>
        /// Lazily creates the command with ??, then reuses the same instance on later reads until
        /// Cleanup clears it.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand GetPendingOrderDetailCommand
        {
            get
            {
                return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetPendingOrderDetail));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand GetOrdersRequestedFromCommand
        {
            get
            {
                return _getOrdersRequestedFromCommand ?? (_getOrdersRequestedFromCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetOrdersRequestedFromDetails));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // The second argument is the current CanViewSpareDetail value, read once when the
                // command is first built, not a delegate. Setting CanViewSpareDetail later does
                // not change the command instance that is already cached.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        /// <summary>
        /// Opens the spare add-or-edit screen for this line's inventory item and component, using
        /// the vessel identifier as the menu item's identifier.
        /// </summary>
        private void ViewSpareDetail()
        {
            // Menu context for the navigation: the vessel identifier combined with the job
            // description menu type.
            UserMenuItem userMenuItem = new UserMenuItem()
            {
                Identifier = this.VesselId,
                UserMenuItemType = UserMenuItemType.JobDescription
            };

            // Passes VesselInventoryId and ComponentId from the wrapped entity; either may be null
            // when no entity is attached.
            base.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenuItem, VesselInventoryId, ComponentId, null, true);
        }

        /// <summary>
        /// Loads the sources that requested this spare.
        /// </summary>
        private async void GetOrdersRequestedFromDetails()
        {
            // An async void handler is needed because the command takes a plain action; it only
            // awaits the loader that follows.
            await GetOrdersRequestedFromList();
        }

        /// <summary>
        /// Fetches the requesting sources once and fills RequestedFromSourceList. If the list is
        /// already set, it skips the service call and leaves the list as it is.
        /// </summary>
        private async System.Threading.Tasks.Task GetOrdersRequestedFromList()
        {
            List<RequestedQuantityDetail> data = null;

            // Releases the previous token and makes a new one before the cache check, so even a
            // call that fetches nothing replaces the current token.
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();

            // Acts as the cache guard: only a null list triggers a fetch. An empty result also
            // leaves the list null, so the next call tries again.
            if (RequestedFromSourceList == null)
            {
                // The busy counter is raised before the await and lowered in finally, so the busy
                // indicator is cleared even when the call is cancelled or throws.
                base.AddIsBusy();
                try
                {
                    // Uses MainComponentId, which is not set anywhere in this class, so the owner
                    // must assign it before this command runs to pass a value.
                    data = await base.VMService.DataService.VesselPMSService.GetRequestedQtyDetail(MainComponentId, VesselInventoryId, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    base.RemoveIsBusy();
                }
            }
            // An empty or null result never overwrites the list, so a previously shown list is not
            // replaced with nothing.
            if (data != null && data.Any())
            {
                // Wraps each returned detail in its own view model sharing this line's navigation
                // context, then assigns the list through the property so the bindings are
                // notified.
                RequestedFromSourceList = new List<RequestedQuantityDetailViewModel>(data.Select(x => new RequestedQuantityDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Loads the pending orders of this spare.
        /// </summary>
        private async void GetPendingOrderDetail()
        {
            await GetPendingOrder();
        }

        /// <summary>
        /// Same fetch-once pattern as the requested-sources loader, keyed by VesselInventoryId and
        /// cached in PendingOrderlist.
        /// </summary>
        private async System.Threading.Tasks.Task GetPendingOrder()
        {
            List<PendingOrderDetailResponse> data = null;

            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();
            // The request carries only the inventory identifier of this line; a null identifier is
            // sent as it is.
            PendingOrderDetailRequest pendingOrderRequest = new PendingOrderDetailRequest()
            {
                VivId = VesselInventoryId
            };

            // A fetch happens only while no list is cached; an empty result keeps the list null
            // and allows a retry.
            if (PendingOrderlist == null)
            {
                base.AddIsBusy();
                try
                {
                    data = await base.VMService.DataService.PurchasingDataserviceAPI.GetPendingOrdersByInventoryId(pendingOrderRequest, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    base.RemoveIsBusy();
                }
            }
            if (data != null && data.Any())
            {
                // Each pending order wrapper is stamped with this line's VesselId and ComponentId
                // through its initializer, after its constructor has run.
                PendingOrderlist = new List<PendingOrderDetailResponseViewModel>(data.Select(x => new PendingOrderDetailResponseViewModel(x, NavigationContext)
                {
                    VesselId = VesselId,
                    ComponentId = this.ComponentId
                }));
            }
        }


        /// <summary>
        /// Empties and drops both cached lists, clears the selection callback and the three command
        /// fields, and then hands over to the base cleanup. Any later fetch or command read starts
        /// from scratch.
        /// </summary>
        public override void Cleanup()
        {
            if (_requestedFromSourceList != null)
            {
                // The list is cleared before its reference is dropped, so any other holder of the
                // same list object also sees it emptied.
                _requestedFromSourceList.Clear();
                _requestedFromSourceList = null;
            }
            if (_pendingOrderlist != null)
            {
                _pendingOrderlist.Clear();
                _pendingOrderlist = null;
            }

            // Clearing the callback stops later selection notifications from reaching whichever
            // object assigned it.
            SelectionChanged = null;
            _viewSpareDetailCommand = null;
            _getOrdersRequestedFromCommand = null;
            _getPendingOrderDetailCommand = null;

            // Called last, so the base class tears down its own state after this subclass has
            // released its lists and commands.
            base.Cleanup();
        }

        #endregion Methods

        /// <summary>
        /// Plain backing-field property that is not tied to the entity. Setting it raises a
        /// notification every time, even with an unchanged value, and never marks the wrapper
        /// dirty.
        /// </summary>
        public decimal? EstimatedPrice
        {
            get { return _estimatedPrice; }
            set
            {
                _estimatedPrice = value;
                RaisePropertyChanged(() => EstimatedPrice);
            }
        }

        /// <summary>
        /// Set by GetOrdersRequestedFromList after a non-empty fetch; a null value here means the
        /// next command run fetches again.
        /// </summary>
        public List<RequestedQuantityDetailViewModel> RequestedFromSourceList
        {
            get { return _requestedFromSourceList; }
            set
            {
                _requestedFromSourceList = value;
                RaisePropertyChanged(() => RequestedFromSourceList);
            }
        }

        /// <summary>
        /// Set by GetPendingOrder after a non-empty fetch; a null value here means the next command
        /// run fetches again.
        /// </summary>
        public List<PendingOrderDetailResponseViewModel> PendingOrderlist
        {
            get { return _pendingOrderlist; }
            set
            {
                _pendingOrderlist = value;
                RaisePropertyChanged(() => PendingOrderlist);
            }
        }

        /// <summary>
        /// Set once in OnInitialised from PendingOrders, where it is true for a positive count; it
        /// can also be assigned directly by the owner.
        /// </summary>
        public bool IsPendingOrderCountZero
        {
            get { return _isPendingOrderCountZero; }
            set
            {
                _isPendingOrderCountZero = value;
                RaisePropertyChanged(() => IsPendingOrderCountZero);
            }
        }

        /// <summary>
        /// Stored only in this wrapper and used solely as the first argument of the
        /// requested-quantity fetch.
        /// </summary>
        public string MainComponentId
        {
            get { return _mainComponentId; }
            set
            {
                _mainComponentId = value;
                RaisePropertyChanged(() => MainComponentId);
            }
        }

        /// <summary>
        /// Changing this after the view spare command has been created does not affect that
        /// command, which captured the value when it was built.
        /// </summary>
        public bool CanViewSpareDetail
        {
            get { return _canViewSpareDetail; }
            set
            {
                _canViewSpareDetail = value;
                RaisePropertyChanged(() => CanViewSpareDetail);
            }
        }

        /// <summary>
        /// Entity-backed like the other properties, but also read to build the spare navigation
        /// menu item and copied into each pending order wrapper.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
    }
}
