/*
 * Wraps one defect-report work-order part-used record as a bindable view model. Almost every
 * property reads through to the wrapped entity. On a real change it writes the value back, marks
 * the wrapper dirty and raises a change notice, and a few setters also call partial hooks. The
 * constructors that take a navigation context run OnInitialised, which registers the validation
 * rules and computes stock warning flags and a message from the values already loaded into the
 * entity. Unticking the reorder mark clears its quantity and remarks and then calls the
 * OnReorderAction callback. Four cached commands open spare, stock, allocation and pending-order
 * views keyed on VivId, VesselId and ComponentId.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectReportWorkOrderPartsUsedViewModel : BaseEntityWrapper<DefectReportWorkOrderPartsUsed>
    {
        /// <summary>
        /// Wraps an existing entity by passing isNew as false to the base, and runs OnInitialised
        /// so the validation rules and warning flags exist before anything binds;
        /// isStartMarkingDirty goes straight to the base.
        /// </summary>
        public DefectReportWorkOrderPartsUsedViewModel(DefectReportWorkOrderPartsUsed entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shortcut for an existing entity that starts marking dirty at once, by passing true as
        /// isStartMarkingDirty to the constructor above.
        /// </summary>
        public DefectReportWorkOrderPartsUsedViewModel(DefectReportWorkOrderPartsUsed entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Same as the first constructor, but the caller also decides the isNew value handed to the
        /// base.
        /// </summary>
        public DefectReportWorkOrderPartsUsedViewModel(DefectReportWorkOrderPartsUsed entity, Services.INavigationContext context, bool isNew, bool isStartMarkingDirty)
            : base(entity, context, isNew, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty part used.
        /// </summary>
        public DefectReportWorkOrderPartsUsedViewModel(Services.INavigationContext context)
            : base(new DefectReportWorkOrderPartsUsed(), context, true, true, true)
        {
            // If the new entity's quantities are null, every warning comparison in OnInitialised
            // yields false and SpareAllocatedText stays unset.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no validation rules are registered and every warning flag stays
        /// false until it is set through its property.
        /// </summary>
        public DefectReportWorkOrderPartsUsedViewModel()
        {
        }

        #region Privtae Member Variables

        /// <summary>
        /// Read only by the QuantityUsed rule; while true, that rule reports no error whatever the
        /// quantity.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// The warning flags are computed once in OnInitialised and exposed through the public
        /// properties at the end of the class.
        /// </summary>
        private bool _isRobBelowConsumptionRate;
        private bool _isRobBelowWorkOrderAllocatedQuantity;
        /// <summary>
        /// Holds the allocation check from OnInitialised and only decides whether
        /// SpareAllocatedText gets written.
        /// </summary>
        private bool _isSpareAllocatedToJob;
        private string _spareAllocatedText;
        private bool _isQuantityRequiredGreaterThanROB;
        private bool _isTotalAllocatedQuantityGreaterThanROB;
        /// <summary>
        /// Callback the owner can attach. It is invoked after each real change of
        /// IsMarkedForReorder, on ticking as well as unticking, and set to null in Cleanup.
        /// </summary>
        public Action OnReorderAction;

        #endregion Privtae Member Variables

        #region Properties

        /// <summary>
        /// Context values kept on the wrapper rather than on the entity, so changing them never
        /// goes through AddConditionalIsDirty and never marks the record dirty.
        /// </summary>
        private string _vesselId;
        private string _sourceTypeId;
        private string _sourceId;

        /// <summary>
        /// The vessel the part was used on; set by the list that loads the parts.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
            // from the current one.
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// The kind of record the part was allocated to, such as planned maintenance.
        /// </summary>
        public string SourceTypeId
        {
            get { return _sourceTypeId; }
            set { Set(() => SourceTypeId, ref _sourceTypeId, value); }
        }

        /// <summary>
        /// The record the part was allocated to, such as the defect work order.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
            set { Set(() => SourceId, ref _sourceId, value); }
        }

        public string DrpId
        {
            get
            {
                // With no entity wrapped this reads as null, so bindings show an empty value
                // instead of throwing.
                return Entity?.DrpId;
            }
            set
            {
                // With no entity, the assignment is dropped silently and no change notice is
                // raised.
                if (Entity != null)
                {
                    // Only a real change reaches the entity and AddConditionalIsDirty, so
                    // rebinding the same value leaves the dirty state alone.
                    if (!Equals(Entity.DrpId, value))
                    {
                        Entity.DrpId = value;
                        AddConditionalIsDirty();
                    }
                    // The notice is raised even when the value did not change, provided an entity
                    // is present; every entity-backed property below follows this pattern.
                    RaisePropertyChanged(() => DrpId);
                }
            }
        }
        public string DrwId
        {
            get
            {
                return Entity?.DrwId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrwId, value))
                    {
                        Entity.DrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrwId);
                }
            }
        }
        public string PilId
        {
            get
            {
                return Entity?.PilId;
            }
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
            get
            {
                return Entity?.VivId;
            }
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
        public string PltId
        {
            get
            {
                return Entity?.PltId;
            }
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
        public string MlaId
        {
            get
            {
                return Entity?.MlaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaId, value))
                    {
                        Entity.MlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaId);
                }
            }
        }
        public string SpareType
        {
            get
            {
                return Entity?.SpareType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpareType, value))
                    {
                        Entity.SpareType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareType);
                }
            }
        }
        public string PartName
        {
            get
            {
                return Entity?.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get
            {
                return Entity?.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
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
            get
            {
                return Entity?.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public string DrawingPositionNumber
        {
            get
            {
                return Entity?.DrawingPositionNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPositionNumber, value))
                    {
                        Entity.DrawingPositionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPositionNumber);
                }
            }
        }
        public string Location
        {
            get
            {
                return Entity?.Location;
            }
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
        public string Condition
        {
            get
            {
                return Entity?.Condition;
            }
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
        /// The QuantityUsed rule uses this as its upper limit, and a null stock counts as 0 there.
        /// </summary>
        public int? Stock
        {
            get
            {
                return Entity?.Stock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Stock, value))
                    {
                        Entity.Stock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Stock);
                }
            }
        }
        public int? QuantityUsed
        {
            get
            {
                return Entity?.QuantityUsed;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityUsed, value))
                    {
                        Entity.QuantityUsed = value;
                        AddConditionalIsDirty();
                        // The hook runs only after the entity holds the new value and the dirty
                        // mark is added, and before the property notice.
                        OnQuantityUsedChanged();
                    }
                    RaisePropertyChanged(() => QuantityUsed);
                }
            }
        }
        public bool IsMarkedForReorder
        {
            get
            {
                // With no entity this reads as not marked, so the reorder rules pass.
                return Entity?.IsMarkedForReorder ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMarkedForReorder, value))
                    {
                        Entity.IsMarkedForReorder = value;
                        AddConditionalIsDirty();
                        // The entity and dirty mark are already updated, so the clean-up inside
                        // sees the new state. The ReorderQuantity and Remarks notices and the
                        // callback all come before this property's own notice.
                        OnIsMarkedForReorderChanged();

                    }
                    RaisePropertyChanged(() => IsMarkedForReorder);
                }
            }
        }
        /// <summary>
        /// Checked by the Remarks rule only while IsMarkedForReorder is true, and reset to null
        /// when the mark is cleared.
        /// </summary>
        public string Remarks
        {
            get
            {
                return Entity?.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                        OnRemarksChanged();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
        /// <summary>
        /// Validated by ValidateReorderQuantity, and reset to null when the reorder mark is
        /// cleared.
        /// </summary>
        public int? ReorderQuantity
        {
            get
            {
                return Entity?.ReorderQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReorderQuantity, value))
                    {
                        Entity.ReorderQuantity = value;
                        AddConditionalIsDirty();
                        OnReorderQuantityChanged();
                    }
                    RaisePropertyChanged(() => ReorderQuantity);
                }
            }
        }
        public bool? IsCritical
        {
            get
            {
                return Entity?.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public int? AdjustStock
        {
            get
            {
                return Entity?.AdjustStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdjustStock, value))
                    {
                        Entity.AdjustStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustStock);
                }
            }
        }
        public int? AvailableStock
        {
            get
            {
                return Entity?.AvailableStock;
            }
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
        /// <summary>
        /// Compared with QuantityRob in OnInitialised to set both allocation flags and choose the
        /// message.
        /// </summary>
        public int? TotalBlockedQuantity
        {
            get
            {
                return Entity?.TotalBlockedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalBlockedQuantity, value))
                    {
                        Entity.TotalBlockedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalBlockedQuantity);
                }
            }
        }
        /// <summary>
        /// Any value, zero included, makes OnInitialised treat the spare as allocated, because only
        /// HasValue is tested.
        /// </summary>
        public int? AllocatedSpare
        {
            get
            {
                return Entity?.AllocatedSpare;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllocatedSpare, value))
                    {
                        Entity.AllocatedSpare = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedSpare);
                }
            }
        }
        public int? PendingOrderCount
        {
            get
            {
                return Entity?.PendingOrderCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderCount);
                }
            }
        }
        /// <summary>
        /// Compared with QuantityRob in OnInitialised for IsRobBelowConsumptionRate; a change also
        /// calls OnConsumptionRateChanged.
        /// </summary>
        public int? ConsumptionRate
        {
            get
            {
                return Entity?.ConsumptionRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConsumptionRate, value))
                    {
                        Entity.ConsumptionRate = value;
                        AddConditionalIsDirty();
                        OnConsumptionRateChanged();
                    }
                    RaisePropertyChanged(() => ConsumptionRate);
                }
            }
        }
        /// <summary>
        /// The baseline for all three warning comparisons in OnInitialised.
        /// </summary>
        public int? QuantityRob
        {
            get
            {
                return Entity?.QuantityRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityRob, value))
                    {
                        Entity.QuantityRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityRob);
                }
            }
        }
        public int? QuantityRequired
        {
            get
            {
                return Entity?.QuantityRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityRequired, value))
                    {
                        Entity.QuantityRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityRequired);
                }
            }
        }
        public string ComponentId
        {
            get
            {
                return Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string ParentComponentId
        {
            get
            {
                return Entity?.ParentComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }
        public int? VesselStock
        {
            get
            {
                return Entity?.VesselStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselStock, value))
                    {
                        Entity.VesselStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStock);
                }
            }
        }

        public int? PendingOrderQty
        {
            get
            {
                return Entity?.PendingOrderQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrderQty, value))
                    {
                        Entity.PendingOrderQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderQty);
                }
            }
        }

        public string CurrencyId
        {
            get
            {
                return Entity?.CurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public decimal? TotalSparesPrice
        {
            get
            {
                return Entity?.TotalSparesPrice;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on decimals compares the numeric value, so replacing 1.0 with 1.00
                    // counts as no change and does not mark the record dirty.
                    if (!Equals(Entity.TotalSparesPrice, value))
                    {
                        Entity.TotalSparesPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalSparesPrice);
                }
            }
        }

        #endregion Properties

        #region Initialisation

        /// <summary>
        /// Registers the validation rules first, then sets the flags from the loaded values. Lifted
        /// comparisons with a null operand give false, so a missing ROB or quantity never raises a
        /// warning. The backing fields are written directly and the notices are raised by hand, so
        /// the flag setters are not used here.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
            _isTotalAllocatedQuantityGreaterThanROB = TotalBlockedQuantity > QuantityRob;
            RaisePropertyChanged(() => IsTotalAllocatedQuantityGreaterThanROB);
            _isRobBelowConsumptionRate = QuantityRob < ConsumptionRate;
            RaisePropertyChanged(() => IsRobBelowConsumptionRate);
            // This is the same comparison as the total-allocated flag above written the other way
            // round, so the two flags agree at this point.
            _isRobBelowWorkOrderAllocatedQuantity = QuantityRob < TotalBlockedQuantity;
            RaisePropertyChanged(() => IsRobBelowWorkOrderAllocatedQuantity);
            // Example: AllocatedSpare null, ROB 3 and allocated 5 gives true from the ROB check;
            // AllocatedSpare 2 with ROB 10 and allocated 4 gives true from HasValue alone.
            _isSpareAllocatedToJob = AllocatedSpare.HasValue || _isRobBelowWorkOrderAllocatedQuantity;
            if (_isSpareAllocatedToJob)
            {
                // A ROB shortfall takes precedence over the plain allocation message. With ROB 3
                // and allocated 5 the text reads 'ROB is less than Allocated Quantity. ROB is 3
                // and Allocated Quantity is 5.', and with AllocatedSpare 2 and no shortfall it
                // reads 'Spares are allocated for the work order. Qty is 2.'. When neither holds,
                // the text is left as it was.
                SpareAllocatedText = _isRobBelowWorkOrderAllocatedQuantity ? $"ROB is less than Allocated Quantity. ROB is {QuantityRob} and Allocated Quantity is {TotalBlockedQuantity}." :
                                                                            $"Spares are allocated for the work order. Qty is {AllocatedSpare}.";
            }
        }

        #endregion Initialisation

        #region Action



        /// <summary>
        /// Runs from the IsMarkedForReorder setter, only after the mark really changed.
        /// </summary>
        private void OnIsMarkedForReorderChanged()
        {
            // Unticking clears the reorder quantity and remarks through their own setters, which
            // mark dirty, raise notices and fire their hooks. Their rules then read the already
            // cleared mark and pass.
            if (!IsMarkedForReorder)
            {
                ReorderQuantity = null;
                Remarks = null;
            }
            // The owner is notified on ticking as well as unticking, after any clearing is done.
            ExecuteOnReorderAction();
        }
        #endregion Action

        #region Commands

        private RelayCommand _viewSpareDetailCommand;

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // Created on first access and cached, and Cleanup drops the cache so a later
                // access builds a new one. It can execute only when CanViewSpareDetail finds an
                // inventory item id.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        private RelayCommand _navigateStockDetailCommand;

        public RelayCommand NavigateStockDetailCommand
        {
            get
            {
                // No can-execute check is given, so the command runs with whatever VivId and
                // VesselId the row holds, null included.
                return _navigateStockDetailCommand ?? (_navigateStockDetailCommand = new RelayCommand(NavigateStockDetail));
            }
        }
        private RelayCommand _viewAllocatedSpareDetailCommand;

        public RelayCommand ViewAllocatedSpareDetailCommand
        {
            get
            {
                return _viewAllocatedSpareDetailCommand ?? (_viewAllocatedSpareDetailCommand = new RelayCommand(NavigateToAllocatedSpareDetail));
            }
        }
        private RelayCommand _getPendingOrderDetailCommand;

        public RelayCommand GetPendingOrderDetailCommand
        {
            get
            {
                return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand(GetPendingOrderDetail));
            }
        }

        #endregion Commands

        #region Validation

        /// <summary>
        /// Each rule returns a message when the value fails and string.Empty when it passes.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => QuantityUsed, () =>
            {
                // View mode skips both QuantityUsed checks.
                if (!_isViewMode)
                {
                    // A null QuantityUsed makes both lifted comparisons false, so an empty field
                    // passes; 0 or below fails.
                    if (QuantityUsed <= 0)
                    {
                        return "Quantity used should be greater than 0.";
                    }
                    // Example: stock 3 with 4 used fails. A null stock counts as 0, so any
                    // positive quantity then fails.
                    if (QuantityUsed > Stock.GetValueOrDefault())
                    {
                        return "Quantity used cannot be greater than stock.";
                    }
                }
                return string.Empty;
            });

            // Remarks are required only while the row is marked for reorder, and whitespace-only
            // text counts as blank.
            AddPropertyValidation(() => Remarks, () => IsMarkedForReorder && string.IsNullOrWhiteSpace(Remarks)
                ? "Remarks cannot be blank"
                : string.Empty);

            AddPropertyValidation(() => ReorderQuantity, () => ValidateReorderQuantity());
        }
        private string ValidateReorderQuantity()
        {
            // Unmarked rows always pass. Marked rows need a quantity of at least 1: null gives the
            // blank message, and 0 or less gives the range message.
            if (IsMarkedForReorder)
            {
                if (ReorderQuantity == null)
                {
                    return "Reorder QTY cannot be blank.";
                }
                else if (ReorderQuantity <= 0)
                {
                    return "Reorder quantity should be greater than 0.";
                }
                else
                {
                    return string.Empty;
                }
            }
            else { return string.Empty; }
        }
        #endregion Validation

        #region Helpers


        private void ExecuteOnReorderAction()
        {
            // The null check lets the class work with no owner attached, and the callback is
            // invoked directly on the setter's call path.
            if (OnReorderAction != null)
            {
                OnReorderAction();
            }
        }
        #endregion Helpers

        #region Navigation
        /// <summary>
        /// The spare opens when the row names its inventory item.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // Whitespace-only ids count as absent, the same as null.
            return !string.IsNullOrWhiteSpace(VivId);
        }

        private void ViewSpareDetail()
        {
            // The menu item carries the vessel as its identifier and the work-orders type, and the
            // spare editor receives it together with the inventory and component ids.
            var pmUserMenu = new UserMenuItem() {Identifier = this.VesselId, UserMenuItemType = UserMenuItemType.WorkOrders };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(
                NavigationContext,
                pmUserMenu,
                this.VivId,
                this.ComponentId,
                null,
                true);
        }
        private void NavigateStockDetail()
        {
            // Opens the stock-by-location details for this inventory item on this vessel.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateStockLocationDetails(NavigationContext, VivId, VesselId);

        }

        private void NavigateToAllocatedSpareDetail()
        {
            // ParentId is the wrapper's own ID from the base. SourceTypeId and SourceId travel as
            // null unless the loading list has set them.
            var navigationParameter = new PMSNavigationParameter()
            {
                VesselInventoryId = this.VivId,
                VesselId = this.VesselId,
                ComponentId = this.ComponentId,
                ParentId = this.ID,
                SourceTypeId = this.SourceTypeId,
                SourceId = this.SourceId
            };

            VMService.ModuleNavigationService.Common.NavigateToAllocatedSpareDetailView(NavigationContext, navigationParameter);
        }

        private void GetPendingOrderDetail()
        {
            // Opens the pending orders for this inventory item, vessel and component.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOrdersView(NavigationContext, VivId, VesselId, ComponentId);
        }
        #endregion Navigation

        #region Clean Up

        /// <summary>
        /// Drops the cached commands and the reorder callback before the base clean-up, so the
        /// wrapper no longer holds the owner's delegate.
        /// </summary>
        public override void Cleanup()
        {
            _getPendingOrderDetailCommand = null;
            _navigateStockDetailCommand = null;
            _viewAllocatedSpareDetailCommand = null;
            _viewSpareDetailCommand = null;
            OnReorderAction = null;
            base.Cleanup();
        }

        #endregion Clean Up
        /// <summary>
        /// These hooks are called by the matching setters only after a real change. A partial
        /// method with no implementing declaration is removed by the compiler together with its
        /// calls.
        /// </summary>
        partial void OnQuantityUsedChanged();
        partial void OnRemarksChanged();
        partial void OnReorderQuantityChanged();
        partial void OnConsumptionRateChanged();

        /// <summary>
        /// The setter writes without an equality check or dirty mark, so each assignment raises a
        /// notice and the entity is never touched.
        /// </summary>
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
        /// Holds the same result as IsTotalAllocatedQuantityGreaterThanROB after initialisation,
        /// but each can be overwritten independently.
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

        /// <summary>
        /// OnInitialised writes this only when a spare allocation or ROB shortfall is found;
        /// otherwise it stays null unless assigned here.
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
        /// True after initialisation when the blocked quantity exceeds ROB, and false if either
        /// value is null.
        /// </summary>
        public bool IsTotalAllocatedQuantityGreaterThanROB
        {
            get { return _isTotalAllocatedQuantityGreaterThanROB; }
            set
            {
                _isTotalAllocatedQuantityGreaterThanROB = value;
                RaisePropertyChanged(() => IsTotalAllocatedQuantityGreaterThanROB);
            }
        }
    }
}
