/*
 * Wraps a SearchPartResponse spare-part entity as a bindable row for a spares grid. Most
 * properties read through to the entity. On a real change they write to it and call
 * AddConditionalIsDirty, and they raise change notifications in every case. Each constructor ends
 * in OnInitialised, which registers the validation rules and works out the stock warning flags,
 * the allocation message and the first total cost from the loaded values. Edits to the required
 * quantity, the reorder mark and the block flag run hooks that write other wrapped properties
 * through their setters, recompute values and then call the public Action fields so the owning
 * screen can react. The commands open other planned-maintenance screens with this row's ids, and
 * Cleanup detaches the callbacks and commands.
 */
using EvraTo.Framework.Common.Services;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchPartResponseViewModel : Framework.Common.ViewModel.BaseEntityWrapper<SearchPartResponse>
    {
        #region Fields
        /// <summary>
        /// Gates the required-quantity rule in CreateValidation. While this is false, a null or
        /// zero QuantityRequired passes validation.
        /// </summary>
        private bool _isQuantityRequired;
        /// <summary>
        /// These callbacks are plain public delegate fields, not events. The owner assigns them
        /// directly, and assigning with = replaces any earlier handler. Each is invoked with a null
        /// check, so one that was never set or was cleared is skipped.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Invoked at the start of OnQuantityRequiredChanged, before the ROB flag and TotalCost are
        /// recomputed. A listener that reads those two values during the call still sees the old
        /// ones, although the entity already holds the new quantity.
        /// </summary>
        public Action QuantityValueChanged;
        public Action DeleteCommandChanges;
        /// <summary>
        /// Invoked when the reorder mark flips. RaiseAction and then OnMarkOrderChanged follow it,
        /// in that order.
        /// </summary>
        public Action OnReorder;
        /// <summary>
        /// This one notification fires after a reorder-mark change and after a block-flag change,
        /// so a handler cannot tell from the call alone which of the two happened.
        /// </summary>
        public Action RaiseAction;
        /// <summary>
        /// Fired last in OnIsMarkedForReorderChanged, invoked directly there.
        /// </summary>
        public Action OnMarkOrderChanged;
        public Action OnTotalCostChanged;
        /// <summary>
        /// Stays false in the two constructors that do not take isViewModel, so those rows get
        /// every quantity rule.
        /// </summary>
        private bool _isViewModel;
        /// <summary>
        /// Backing field for the required-versus-ROB flag. OnInitialised and
        /// OnQuantityRequiredChanged write it through the public setter.
        /// </summary>
        private bool _isQuantityRequiredGreaterThanROB;

        private bool _hasMultipleComponents;
        private string _commments;
        private decimal? _lastPurchaseCost;
        private DateTime _lastServiceDate;
        private decimal? _lastServiceCost;
        private bool _isSelected;
        private bool _isNewRecord;
        private bool _isInitialLoad;
        private string _mappedTo;
        private bool _isEnabled;
        private string _vesselId;
        /// <summary>
        /// SourceTypeId's backing field. The block-quantity rule compares it by string equality
        /// with the key EnumsHelper returns for the Sendsure source.
        /// </summary>
        private string _sourceId;
        private string _sourceTypeId;
        private bool _isTotalAllocatedQuantityGreaterThanROB;
        private bool _isRobBelowConsumptionRate;
        private bool _isSpareAllocatedToJob;
        private string _spareAllocatedText;
        private bool _isRobBelowWorkOrderAllocatedQuantity;
        /// <summary>
        /// TotalCost is held on the wrapper and not on the entity. Its setter raises
        /// PropertyChanged on every write and never marks the row dirty.
        /// </summary>
        private decimal? _totalCost;

        private RelayCommand _getPendingOrderDetailCommand;
        private RelayCommand _viewSpareDetailCommand;
        private RelayCommand _viewAllocatedSpareDetailCommand;
        private RelayCommand _navigateStockDetailCommand;
        private RelayCommand _navigateSparesCommand;
        private bool _isPartSelectable = true;

        #endregion

        #region Properties
        /// <summary>
        /// Every wrapped property follows this pattern: a differing value is written to the entity
        /// and marks the row dirty, while PropertyChanged is raised even when the value is
        /// unchanged. Some setters also run a change hook after the write. With no entity the
        /// setter does nothing and the getter returns null.
        /// </summary>
        public int? QuantityROB { get { return Entity == null ? null : Entity.QuantityROB; } set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values. Null equals null and 3
                    // equals 3, while going from null to 0 counts as a change and marks the row
                    // dirty.
                    if (!object.Equals(Entity.QuantityROB, value))
                    {
                        Entity.QuantityROB = value;
                        AddConditionalIsDirty();
                    }
                    // ROB is an operand of the required-quantity flag, the three stock flags and
                    // the block rule. Changing it here does not recompute
                    // IsQuantityRequiredGreaterThanROB, the stock flags or TotalCost.
                    RaisePropertyChanged(() => QuantityROB);
                }
            } }

        /// <summary>
        /// This is a float, unlike the integer stock quantities. Comparisons and the reorder and
        /// cost maths convert it to match the other operand.
        /// </summary>
        public float? QuantityRequired { get { return Entity == null ? null : Entity.QuantityRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuantityRequired, value))
                    {
                        Entity.QuantityRequired = value;
                        AddConditionalIsDirty();
                        // The hook runs only on a real change, after the entity holds the new
                        // value, so the ROB flag and total cost are computed from it.
                        OnQuantityRequiredChanged();
                    }
                    // QuantityRequired's own notification comes after the hook, so the flag and
                    // TotalCost notifications raised inside the hook reach bindings first.
                    RaisePropertyChanged(() => QuantityRequired);
                }
            }
        }

        /// <summary>
        /// Used only as the upper limit in the QuantityUsed rule. Changing it runs no hook, so an
        /// error on QuantityUsed reflects the stock at the moment the rule is evaluated.
        /// </summary>
        public int? AvailableStock { get { return Entity == null ? null : Entity.AvailableStock; }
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

        public int? AdjustStock { get { return Entity == null ? null : Entity.AdjustStock; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustStock, value))
                    {
                        Entity.AdjustStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustStock);
                }
            }
        }

        public int? NewStock { get { return Entity == null ? null : Entity.NewStock; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewStock, value))
                    {
                        Entity.NewStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewStock);
                }
            }
        }

        /// <summary>
        /// Changing this raises its own hook. Validation allows it only when it is greater than 0
        /// and no more than AvailableStock.
        /// </summary>
        public int? QuantityUsed { get { return Entity == null ? null : Entity.QuantityUsed; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuantityUsed, value))
                    {
                        Entity.QuantityUsed = value;
                        AddConditionalIsDirty();
                        // The hook is a partial method. With no implementing declaration the call
                        // has no effect, and the setter still writes, marks dirty and notifies.
                        OnQuantityUsedChanged();
                    }
                    RaisePropertyChanged(() => QuantityUsed);
                }
            }
        }

        public bool? IsCritical { get { return Entity == null ? null : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public int? RecommendedQuantity { get { return Entity == null ? null : Entity.RecommendedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecommendedQuantity, value))
                    {
                        Entity.RecommendedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecommendedQuantity);
                }
            }
        }

        public int? NumberFitted { get { return Entity == null ? null : Entity.NumberFitted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberFitted, value))
                    {
                        Entity.NumberFitted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberFitted);
                }
            }
        }

        public bool? IsCertificateRequired { get { return Entity == null ? null : Entity.IsCertificateRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }

        /// <summary>
        /// The unit price for CalculateTotalCost. Changing it here does not recompute TotalCost.
        /// Only initialisation and QuantityRequired changes do that, so a price edit leaves the
        /// shown total stale until the quantity changes.
        /// </summary>
        public decimal? EstimatedPrice { get { return Entity == null ? null : Entity.EstimatedPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedPrice, value))
                    {
                        Entity.EstimatedPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedPrice);
                }
            }
        }

        public int? PendingOrderCount { get { return Entity == null ? null : Entity.PendingOrderCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderCount);
                }
            }
        }

        public bool? IsTechnicalCritical { get { return Entity == null ? null : Entity.IsTechnicalCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTechnicalCritical);
                }
            }
        }

        public bool? IsOperationalCritical
        {
            get { return Entity == null ? null : Entity.IsOperationalCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOperationalCritical);
                }
            }
        }

        public bool? IsDangerousGoods { get { return Entity == null ? null : Entity.IsDangerousGoods; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }

        /// <summary>
        /// Changing this runs OnReorderQuantityChanged. Clearing the reorder mark writes null here,
        /// which goes through this setter and its hook.
        /// </summary>
        public int? ReorderQuantity { get { return Entity == null ? null : Entity.ReorderQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReorderQuantity, value))
                    {
                        Entity.ReorderQuantity = value;
                        AddConditionalIsDirty();
                        // Runs after the entity write. When the reorder mark is cleared, this
                        // fires inside OnIsMarkedForReorderChanged, before that method raises its
                        // own callbacks.
                        OnReorderQuantityChanged();
                    }
                    RaisePropertyChanged(() => ReorderQuantity);
                   
                }
            }
        }

        public int? OperationalMinimumStock
        {
            get { return Entity == null ? null : Entity.OperationalMinimumStock; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalMinimumStock, value))
                    {
                        Entity.OperationalMinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalMinimumStock);
                }
            }
        }

        public bool? IsRenewSpares
        {
            get { return Entity == null ? null : Entity.IsRenewSpares; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRenewSpares, value))
                    {
                        Entity.IsRenewSpares = value;
                        AddConditionalIsDirty();
                        OnIsRenewSparesChanged();
                    }
                    RaisePropertyChanged(() => IsRenewSpares);
                }
            }
        }

        /// <summary>
        /// Compared with ROB only at initialisation. Later edits here leave
        /// IsTotalAllocatedQuantityGreaterThanROB, IsRobBelowWorkOrderAllocatedQuantity and
        /// SpareAllocatedText as they were.
        /// </summary>
        public int? TotalBlockedQuantity { get { return Entity == null ? null : Entity.TotalBlockedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalBlockedQuantity, value))
                    {
                        Entity.TotalBlockedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalBlockedQuantity);
                }
            }
        }

        /// <summary>
        /// Shown as the quantity in the allocated message that OnInitialised builds. Editing it
        /// later does not rebuild SpareAllocatedText.
        /// </summary>
        public int? AllocatedSpare { get { return Entity == null ? null : Entity.AllocatedSpare; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllocatedSpare, value))
                    {
                        Entity.AllocatedSpare = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedSpare);
                }
            }
        }

        /// <summary>
        /// Compared with ROB once, at initialisation. ROB 2 with a rate of 5 sets
        /// IsRobBelowConsumptionRate, and a null on either side leaves it false.
        /// </summary>
        public int? ConsumptionRate { get { return Entity == null ? null : Entity.ConsumptionRate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConsumptionRate, value))
                    {
                        Entity.ConsumptionRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConsumptionRate);
                }
            }
        }

        /// <summary>
        /// Unmarking the block writes null here. Marking it copies the required quantity here. Both
        /// paths go through this setter.
        /// </summary>
        public int? BlockQuantity { get { return Entity == null ? null : Entity.BlockQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BlockQuantity, value))
                    {
                        Entity.BlockQuantity = value;
                        AddConditionalIsDirty();
                        OnBlockQuantityChanged();
                    }
                    RaisePropertyChanged(() => BlockQuantity);
                }
            }
        }
        /// <summary>
        /// Unlike the nullable flags, this reads false rather than null when there is no entity.
        /// </summary>
        public bool IsBlocked { get { return Entity != null && Entity.IsBlocked; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBlocked, value))
                    {
                        Entity.IsBlocked = value;
                        AddConditionalIsDirty();
                        // Runs after the entity write, so OnIsBlockedChanged reads the new
                        // IsBlocked and updates BlockQuantity through that property's setter.
                        OnIsBlockedChanged();
                    }
                    RaisePropertyChanged(() => IsBlocked);
                }
            }
        }

        public int? VesselStock { get { return Entity == null ? null : Entity.VesselStock; }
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

        /// <summary>
        /// Stored on the entity and kept apart from TotalCost. CalculateTotalCost neither reads nor
        /// writes it.
        /// </summary>
        public decimal? TotalSparesPrice { get { return Entity == null ? null : Entity.TotalSparesPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalSparesPrice, value))
                    {
                        Entity.TotalSparesPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalSparesPrice);
                }
            }
        }

        /// <summary>
        /// The string ids use the same read-through pattern. default(string) is null, so without an
        /// entity they read as null.
        /// </summary>
        public string LocationId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.LocationId;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value here. An empty string and null are different, so
                    // changing one to the other marks the row dirty.
                    if (!(Object.Equals(Entity.LocationId, value)))
                    {
                        Entity.LocationId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        public string MlaId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.MlaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.MlaId, value)))
                    {
                        Entity.MlaId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaId);
                }
            }
        }

        /// <summary>
        /// The inventory id goes to every navigation command in this class. The view-detail command
        /// and NavigateSpares act only when it is not blank.
        /// </summary>
        public string VesselInventoryId
        {
            get { return Entity != null ? Entity.VesselInventoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        /// <summary>
        /// Reads the entity flag and not the _isPartSelectable field, so without an entity this
        /// returns false.
        /// </summary>
        public bool IsPartSelectable
        {
            get { return Entity != null ? Entity.IsPartSelectable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPartSelectable, value))
                    {
                        Entity.IsPartSelectable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPartSelectable);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Sets up validation and the derived flags once the entity is in place. The flag fields
        /// are assigned directly and raised by hand, so each flag is worked out once here and not
        /// by a setter.
        /// </summary>
        private void OnInitialised()
        {
            // Rules are registered before any flag is set, so they already exist when the setters
            // below raise their notifications.
            CreateValidation();

            // Lifted comparison: if either value is null the result is false. For example,
            // required 4.5 with ROB 4 gives true.
            IsQuantityRequiredGreaterThanROB = QuantityRequired > QuantityROB;

            // Blocked 6 with ROB 4 gives true. Blocked 4 with ROB 4 gives false because the
            // comparison is strict, and a null on either side also gives false.
            _isTotalAllocatedQuantityGreaterThanROB = TotalBlockedQuantity > QuantityROB;
            RaisePropertyChanged(() => IsTotalAllocatedQuantityGreaterThanROB);

            // ROB 2 with consumption rate 5 gives true. ROB 5 with rate 5 gives false.
            _isRobBelowConsumptionRate = QuantityROB < ConsumptionRate;
            RaisePropertyChanged(() => IsRobBelowConsumptionRate);

            // This is the comparison two steps above with the operands swapped, so at this point
            // it always holds the same value as IsTotalAllocatedQuantityGreaterThanROB.
            _isRobBelowWorkOrderAllocatedQuantity = QuantityROB < TotalBlockedQuantity;
            RaisePropertyChanged(() => IsRobBelowWorkOrderAllocatedQuantity);

            // A display label taken from the entity's IsMappedToJob. Nothing here updates it if
            // IsMappedToJob changes later.
            MappedTo = IsMappedToJob ? "Job" : "Component";
            // A row counts as allocated when it has any AllocatedSpare value, including 0, or when
            // the ROB flag above is set. The ROB message takes priority over the
            // allocated-quantity message.
            _isSpareAllocatedToJob = AllocatedSpare != null || _isRobBelowWorkOrderAllocatedQuantity;
            // When neither condition holds, the flag is false and SpareAllocatedText keeps its
            // previous value, null on a new wrapper. For example, ROB 3 with blocked 5 gives "ROB
            // is less than Allocated Quantity. ROB is 3 and Allocated Quantity is 5."
            if (_isSpareAllocatedToJob)
            {
                // In the second branch the ROB flag is false, so the row got here through a
                // non-null AllocatedSpare. With AllocatedSpare 2 the text reads "Qty is 2.".
                SpareAllocatedText = _isRobBelowWorkOrderAllocatedQuantity
                    ? $"ROB is less than Allocated Quantity. ROB is {QuantityROB} and Allocated Quantity is {TotalBlockedQuantity}."
                    : $"Spares are allocated for the work order. Qty is {AllocatedSpare}.";
            }
            // Runs last so the initial total uses the loaded quantity and price.
            CalculateTotalCost();
        }

        /// <summary>
        /// Called from the QuantityRequired setter only on a real change. A null requirement makes
        /// the flag false and sets TotalCost to 0.
        /// </summary>
        private void OnQuantityRequiredChanged()
        {
            RaiseQuantityValueChanged();
            // Flag and cost are recomputed on every change to the required quantity. Listeners are
            // notified first, through QuantityValueChanged.
            IsQuantityRequiredGreaterThanROB = QuantityRequired > QuantityROB;
            CalculateTotalCost();


        }

        /// <summary>
        /// Unmarking clears the reorder quantity and remarks, so the "Remarks cannot be blank" rule
        /// stops applying. Marking fills in a suggested quantity only when more is required than is
        /// on board.
        /// </summary>
        private void OnIsMarkedForReorderChanged()
        {
            if (!IsMarkedForReorder)
            {
                // Writing through the property runs OnReorderQuantityChanged and marks the row
                // dirty. Writing the entity directly would skip both.
                ReorderQuantity = default(int?);
                // Setting Remarks to null marks the row dirty when remarks were present, and
                // notifies even when they were already null.
                Remarks = null;
            }
            else
            {
                // Reads the stored flag. QuantityRequired edits keep it current, but ROB edits do
                // not. When the flag is false, marking leaves any existing ReorderQuantity as it
                // was, and if that is null the reorder rule reports it as blank.
                if (IsQuantityRequiredGreaterThanROB)
                {
                    // A flag written through its public setter can be true while a value is null,
                    // so both values are checked before converting.
                    if (QuantityRequired != null && QuantityROB != null)
                    {
                        // Convert.ToInt32 rounds to the nearest integer, with ties going to even,
                        // and does not truncate. Required 7.6 with ROB 3 gives 8 - 3 = 5. Required
                        // 3.2 with ROB 3 gives 3 - 3 = 0, which reorder validation then rejects.
                        int requiredQauntity = Convert.ToInt32(QuantityRequired);
                        // The subtraction mixes int and int?, so the result is int?. It goes
                        // through the property setter, which runs OnReorderQuantityChanged and
                        // marks the row dirty. Required 10.0 with ROB 4 gives 6.
                        ReorderQuantity = requiredQauntity - QuantityROB;
                    }
                }
            }
            // The events fire after ReorderQuantity and Remarks are updated, so listeners see the
            // final values.
            RaiseOnReorderChanged();
            OnRaiseAction();
            OnMarkOrderChanged?.Invoke();
        }

        /// <summary>
        /// Called from the IsBlocked setter only on a real change, after the entity holds the new
        /// flag.
        /// </summary>
        private void OnIsBlockedChanged()
        {
            if (!IsBlocked)
            {
                // Clears the quantity through its setter, which marks the row dirty and runs
                // OnBlockQuantityChanged when a value was present.
                BlockQuantity = default(int?);
            }
            else
            {
                // The float-to-int cast truncates: 2.9 required gives a block quantity of 2. A
                // null requirement gives null, which Sendsure validation reports as blank.
                BlockQuantity = (int?)(QuantityRequired ?? null);
            }
            // RaiseAction fires for both blocking and unblocking, after BlockQuantity has been
            // updated.
            OnRaiseAction();
        }

        private void OnBlockQuantityChanged()
        {
            if (_sourceTypeId == EnumsHelper.GetKeyValue(AllocateSpareSource.Sendsure) && string.IsNullOrWhiteSpace(PtsId))
            {
            }

        }

        /// <summary>
        /// Each command is created lazily on first access and reused afterwards. Cleanup drops the
        /// instances.
        /// </summary>
        public RelayCommand GetPendingOrderDetailCommand
        {
            get
            {
                return _getPendingOrderDetailCommand ??
                       (_getPendingOrderDetailCommand = new RelayCommand(GetPendingOrderDetail));
            }
        }

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // The view-detail command also has a can-execute check, CanViewSpareDetail. The
                // other commands can always execute.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        public RelayCommand ViewAllocatedSpareDetailCommand
        {
            get
            {
                return _viewAllocatedSpareDetailCommand ??
                       (_viewAllocatedSpareDetailCommand = new RelayCommand(NavigateToAllocatedSpareDetail));
            }
        }

        public RelayCommand NavigateStockDetailCommand
        {
            get
            {
                return _navigateStockDetailCommand ??
                       (_navigateStockDetailCommand = new RelayCommand(NavigateStockDetail));
            }
        }

        public RelayCommand NavigateSparesCommand
        {
            get
            {
                return _navigateSparesCommand ??
                       (_navigateSparesCommand = new RelayCommand(NavigateSpares));
            }
        }

        private void OnRaiseAction()
        {
            // The null-conditional call skips a callback that was never assigned or was cleared by
            // Cleanup.
            RaiseAction?.Invoke();
        }

        private void RaiseOnReorderChanged()
        {
            OnReorder?.Invoke();
        }

        private void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        private void RaiseQuantityValueChanged()
        {
            QuantityValueChanged?.Invoke();
        }

        private void RaiseDeleteCommandchanges()
        {
            DeleteCommandChanges?.Invoke();
        }

        /// <summary>
        /// Rules are registered once, at initialisation. ReorderQuantity and Remarks are always
        /// checked. The quantity rules are skipped when _isViewModel is set. An empty string means
        /// the value is valid.
        /// </summary>
        private void CreateValidation()
        {

            // The lambda delays the call, so each evaluation reads the current mark and quantity
            // and not their values at registration.
            AddPropertyValidation(() => ReorderQuantity, () => ValidateReorderQuantity());
            // Remarks are required only while the row is marked. Whitespace-only text counts as
            // blank, and the rule reads IsMarkedForReorder at evaluation time.
            AddPropertyValidation(() => Remarks, () => IsMarkedForReorder && string.IsNullOrWhiteSpace(Remarks) ? "Remarks cannot be blank" : string.Empty);
            if (!_isViewModel)
            {
                // When QuantityUsed is null both comparisons are false, so no error is shown. A
                // null AvailableStock counts as 0, so any positive usage then fails. For example,
                // used 5 with stock 3 gives "cannot be greater than stock".
                AddPropertyValidation(() => QuantityUsed,
                    () => (QuantityUsed <= 0 || QuantityUsed > AvailableStock.GetValueOrDefault())
                        ? ((QuantityUsed <= 0)
                            ? "Quantity used should be greater than 0."
                            : "Quantity used cannot be greater than stock.")
                        : string.Empty);
                // This check applies only when _isQuantityRequired is set. A negative value
                // passes, because only null and exactly 0 are rejected.
                AddPropertyValidation(() => QuantityRequired,
                    () => _isQuantityRequired
                        ? (QuantityRequired == null
                            ? "Required quantity cannot be blank."
                            : (QuantityRequired == 0 ? "Quantity required should be greater than zero." : string.Empty))
                        : string.Empty);
                // The allocation checks apply only to the Sendsure source while the row is
                // blocked. If ROB is null, the comparison with ROB is false and any positive
                // quantity passes.
                AddPropertyValidation(() => BlockQuantity,
                  () =>
                      (_sourceTypeId == EnumsHelper.GetKeyValue(AllocateSpareSource.Sendsure) && IsBlocked
                          ? (BlockQuantity == null ? "Quantity to be allocated cannot be blank." : (BlockQuantity <= 0 ? "Quantity to be allocated should be greater than zero." : (BlockQuantity > QuantityROB ? "Quantity to be allocated should be less than or equal to Rob." : string.Empty)))
                          : string.Empty));
            }
        }

        /// <summary>
        /// Reorder quantity is checked only while the row is marked for reorder. It must then be
        /// present and at least 1.
        /// </summary>
        private string ValidateReorderQuantity()
        {
            // While the row is unmarked, any ReorderQuantity is accepted, including null, zero or
            // a negative value.
            if (IsMarkedForReorder)
            {
                if (ReorderQuantity == null)
                {
                    return "Reorder QTY cannot be blank.";
                }
                else if (ReorderQuantity <= 0)
                {
                    // Negative values also end here, because the check is less than or equal to
                    // zero.
                    return "Reorder quantity should be greater than 0.";
                }
                else
                {
                    return string.Empty;
                }
            }
            else
                return string.Empty;
        }

        private void GetPendingOrderDetail()
        {
            // VesselId comes from the wrapper's own field and not from the entity, so it is null
            // unless the owner has set it.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOrdersView(NavigationContext, VesselInventoryId, VesselId, ComponentId);
        }

        private void ViewSpareDetail()
        {
            // Opens the spare in a vessel context, using this row's inventory and component. The
            // last argument, true, is passed to the navigation service as given.
            var UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
            {
                Identifier = VesselId,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
            };
            // The can-execute check guarantees a non-blank VesselInventoryId before this runs.
            // VesselId is not checked here, and ComponentId goes with it.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, UserMenuItem, VesselInventoryId, ComponentId, null, true);
        }

        private void NavigateToAllocatedSpareDetail()
        {
            // The target screen receives this row's ID as ParentId, plus its source type and
            // source, so it can show the allocations for this row.
            var parameter = new PMSNavigationParameter()
            {
                VesselInventoryId = VesselInventoryId,
                VesselId = _vesselId,
                ComponentId = ComponentId,
                ParentId = ID,
                SourceTypeId = SourceTypeId,
                SourceId = SourceId
            };
            // Uses the Common navigation service, while the other commands use PlannedMaintenance.
            // VesselId in the parameter comes from the _vesselId field, the same value the
            // VesselId property returns.
            VMService.ModuleNavigationService.Common.NavigateToAllocatedSpareDetailView(NavigationContext, parameter);
        }
        private void NavigateStockDetail()
        {
            // Passes only the inventory and vessel ids. No component goes to the stock location
            // screen.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateStockLocationDetails(NavigationContext, VesselInventoryId, VesselId);
        }

        /// <summary>
        /// Detaching every callback stops outside subscribers and this wrapper from keeping each
        /// other alive after the screen closes. Commands are dropped so they are rebuilt if the
        /// wrapper is used again.
        /// </summary>
        public override void Cleanup()
        {
            SelectionChanged = null;
            QuantityValueChanged = null;
            OnReorder = null;
            DeleteCommandChanges = null;
            OnMarkOrderChanged = null;
            RaiseAction = null;
            _getPendingOrderDetailCommand = null;
            _viewSpareDetailCommand = null;
            _viewAllocatedSpareDetailCommand = null;
            _navigateStockDetailCommand = null;
            _navigateSparesCommand = null;
            OnTotalCostChanged = null;
            // The base cleanup runs last, after every callback and cached command here has been
            // detached.
            base.Cleanup();
        }

        private void OnOnMarkOrderChanged()
        {
            OnMarkOrderChanged?.Invoke();
        }


        /// <summary>
        /// The total is the estimated unit price times the required quantity. A missing operand
        /// gives 0, never null. For example, price 12.50 and quantity 4 give 50.00.
        /// Convert.ToDecimal keeps only about 7 significant digits of the float.
        /// </summary>
        public void CalculateTotalCost()
        {
            if (QuantityRequired != null && EstimatedPrice != null)
            {
                // Decimal times decimal is lifted, but EstimatedPrice is non-null in this branch,
                // so the product is a value. Quantity 2.5 with price 10 gives 25.
                TotalCost = EstimatedPrice * Convert.ToDecimal(QuantityRequired);
            }
            else
            {
                // Set through the property, so PropertyChanged is raised even when the total was
                // already 0.
                TotalCost = 0;
            }
        }

        #endregion

        private void NavigateSpares()
        {
            // Navigates only when both the inventory and vessel ids are present. Otherwise the
            // command does nothing, and no component id is passed.
            if (!string.IsNullOrWhiteSpace(VesselInventoryId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                // The menu item sets a vessel context keyed by VesselId, built the same way as in
                // ViewSpareDetail.
                var UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem();
                UserMenuItem.UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel;
                UserMenuItem.Identifier = VesselId;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, UserMenuItem, VesselInventoryId, null, null, true);
            }
        }
        /// <summary>
        /// Partial hooks called from the QuantityUsed, ReorderQuantity and IsRenewSpares setters
        /// after a real change. They return void, so a missing implementation leaves those setters
        /// working as before.
        /// </summary>
        partial void OnQuantityUsedChanged();
        partial void OnReorderQuantityChanged();
        partial void OnIsRenewSparesChanged();

        /// <summary>
        /// The setter has no change check, so writing the same value still raises PropertyChanged.
        /// OnIsMarkedForReorderChanged reads this stored value instead of comparing the quantities
        /// again.
        /// </summary>
        public bool IsQuantityRequiredGreaterThanROB
        {
            get { return _isQuantityRequiredGreaterThanROB; }
            set
            {
                _isQuantityRequiredGreaterThanROB = value;
                RaisePropertyChanged(() => IsQuantityRequiredGreaterThanROB);
            }
        }

        /// <summary>
        /// OnInitialised sets this to "Job" or "Component". It lives on the wrapper, so writing it
        /// never marks the row dirty.
        /// </summary>
        public string MappedTo
        {
            get { return _mappedTo; }
            set
            {
                _mappedTo = value;
                RaisePropertyChanged(() => MappedTo);
            }
        }

        /// <summary>
        /// Held on the wrapper and not on the entity, so setting it does not mark the row dirty.
        /// The pending-order, spare and stock commands pass it to navigation, and NavigateSpares
        /// does nothing while it is blank.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Passed to the allocated-spare screen with SourceTypeId. It is not stored on the entity.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        /// <summary>
        /// Writing this does not re-run validation here, but the block rule reads the backing field
        /// each time it is evaluated, so the next check uses the new value.
        /// </summary>
        public string SourceTypeId
        {
            get { return _sourceTypeId; }
            set
            {
                _sourceTypeId = value;
                RaisePropertyChanged(() => SourceTypeId);
            }
        }

        public bool IsTotalAllocatedQuantityGreaterThanROB
        {
            get { return _isTotalAllocatedQuantityGreaterThanROB; }
            set
            {
                _isTotalAllocatedQuantityGreaterThanROB = value;
                RaisePropertyChanged(() => IsTotalAllocatedQuantityGreaterThanROB);
            }
        }

        public bool IsRobBelowConsumptionRate
        {
            get { return _isRobBelowConsumptionRate; }
            set
            {
                _isRobBelowConsumptionRate = value;
                RaisePropertyChanged(() => IsRobBelowConsumptionRate);
            }
        }

        /// <summary>
        /// Null unless OnInitialised found an allocation or a ROB shortfall, and not rebuilt
        /// afterwards.
        /// </summary>
        public string SpareAllocatedText
        {
            get { return _spareAllocatedText; }
            set
            {
                _spareAllocatedText = value;
                RaisePropertyChanged(() => SpareAllocatedText);
            }
        }

        /// <summary>
        /// OnInitialised builds SpareAllocatedText from the backing field. Writing this property
        /// later changes neither the message nor _isSpareAllocatedToJob.
        /// </summary>
        public bool IsRobBelowWorkOrderAllocatedQuantity
        {
            get { return _isRobBelowWorkOrderAllocatedQuantity; }
            set
            {
                _isRobBelowWorkOrderAllocatedQuantity = value;
                RaisePropertyChanged(() => IsRobBelowWorkOrderAllocatedQuantity);
            }
        }

        public decimal? TotalCost
        {
            get { return _totalCost; }
            set
            {
                _totalCost = value;
                RaisePropertyChanged(() => TotalCost);
            }
        }

        /// <summary>
        /// Wraps a loaded entity. _isViewModel stays false here, so every quantity rule is
        /// registered.
        /// </summary>
        public SearchPartResponseViewModel(SearchPartResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Runs after the base constructor. The flags and cost read the wrapped properties,
            // which return null without an entity.
            OnInitialised();
        }

        /// <summary>
        /// Builds a new, empty entity for a row added on screen and passes isStartMarkingDirty
        /// through to the base.
        /// </summary>
        public SearchPartResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchPartResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs the same initialisation as the other constructors, against the new entity.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a loaded spare. With isViewModel set the row is for viewing, and the quantity rules
        /// are not checked.
        /// </summary>
        public SearchPartResponseViewModel(SearchPartResponse entity, INavigationContext context, bool isStartMarkingDirty, bool isViewModel = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Assigned before OnInitialised because CreateValidation reads this flag only once,
            // when it registers the rules. Setting it afterwards would have no effect.
            _isViewModel = isViewModel;
            OnInitialised();
        }

        public bool IsNewRecord
        {
            get { return _isNewRecord; }
            // MvvmLight's Set raises PropertyChanged only when the value differs, unlike the
            // hand-written setters above. The value lives on the wrapper and does not mark the row
            // dirty.
            set { Set(() => IsNewRecord, ref _isNewRecord, value); }
        }

        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : default(string); }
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

        public bool IsMarkedForReorder
        {
            get { return Entity != null ? Entity.IsMarkedForReorder : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMarkedForReorder, value))
                    {
                        Entity.IsMarkedForReorder = value;
                        AddConditionalIsDirty();
                        // The hook runs before IsMarkedForReorder's own notification, so the
                        // ReorderQuantity, Remarks and callback effects come first.
                        OnIsMarkedForReorderChanged();
                    }
                    RaisePropertyChanged(() => IsMarkedForReorder);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : default(string); }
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

        public string MeasurUnit
        {
            get { return Entity != null ? Entity.MeasurUnit : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurUnit, value))
                    {
                        Entity.MeasurUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurUnit);
                }
            }
        }

        /// <summary>
        /// A non-nullable int, so it reads 0 rather than null without an entity.
        /// </summary>
        public int MinimunStock
        {
            get { return Entity != null ? Entity.MinimunStock : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinimunStock, value))
                    {
                        Entity.MinimunStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimunStock);
                }
            }
        }

        public string PartId
        {
            get { return Entity != null ? Entity.PartId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }

        public string PartName
        {
            get { return Entity != null ? Entity.PartName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return Entity != null ? Entity.PlateSheetNumber : default(string); }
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

        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Sent with the pending-order, spare-detail and allocated-spare navigations.
        /// NavigateSpares and NavigateStockDetail do not pass it.
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwhId);
                }
            }
        }

        public string PwpId
        {
            get { return Entity != null ? Entity.PwpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwpId, value))
                    {
                        Entity.PwpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwpId);
                }
            }
        }

        public bool IsMappedToJob
        {
            get { return Entity != null ? Entity.IsMappedToJob : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMappedToJob, value))
                    {
                        Entity.IsMappedToJob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsMappedToJob);
                }
            }
        }

        public string PtsId
        {
            get { return Entity != null ? Entity.PtsId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtsId, value))
                    {
                        Entity.PtsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtsId);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// The spare can only be opened when the row has an inventory id.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            return !string.IsNullOrWhiteSpace(VesselInventoryId);
        }

        public string PilId
        {
            get { return Entity != null ? Entity.PilId : default(string); }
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

        public string SsnId
        {
            get { return Entity != null ? Entity.SsnId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        /// <summary>
        /// IsShared, OperationImpactDesc and OperationImpactName are held in fields on the wrapper
        /// and not on the entity. They change through Set, so they notify only when the value
        /// differs.
        /// </summary>
        private bool _isShared;

        public bool IsShared
        {
            get { return _isShared; }
            set { Set(() => IsShared, ref _isShared, value); }
        }

        public string MlaIdPartType
        {
            get { return Entity != null ? Entity.MlaIdPartType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdPartType, value))
                    {
                        Entity.MlaIdPartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaIdPartType);
                }
            }
        }

        private string _operationImpactDesc;

        public string OperationImpactDesc
        {
            get { return _operationImpactDesc; }
            set { Set(() => OperationImpactDesc, ref _operationImpactDesc, value); }
        }

        private string _operationImpactName;

        public string OperationImpactName
        {
            get { return _operationImpactName; }
            set { Set(() => OperationImpactName, ref _operationImpactName, value); }
        }

        public string PartType
        {
            get { return Entity != null ? Entity.PartType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartType, value))
                    {
                        Entity.PartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PartType);
                }
            }
        }
    }
}
